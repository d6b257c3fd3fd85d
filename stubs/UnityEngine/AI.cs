// Stand-in for Unity's navigation (UnityEngine.AI: NavMeshAgent, NavMesh, NavMeshHit, NavMeshPath). The only
// navigation mesh is the blank scene's ground, the plane y = 0: SamplePosition answers the point on it below or
// above the sample, where that is within maxDistance, CalculatePath the straight path [from, to]; the
// characters walk the path corners themselves. The agent keeps its flags and Warp moves its transform; it does
// not steer. It holds no game knowledge.
namespace UnityEngine.AI
{
	public struct NavMeshHit
	{
		public Vector3 position { get; internal set; }
	}

	public class NavMeshPath
	{
		public Vector3[] corners { get; internal set; }
		public NavMeshPath() { corners = new Vector3[0]; }
	}

	public static class NavMesh
	{
		public const int AllAreas = -1;

		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
		{
			hit = new NavMeshHit();
			if (Mathf.Abs(sourcePosition.y) > maxDistance) return false;
			hit.position = new Vector3(sourcePosition.x, 0f, sourcePosition.z);
			return true;
		}

		public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
		{
			path.corners = new Vector3[] { sourcePosition, targetPosition };
			return true;
		}
	}

	public class NavMeshAgent : Behaviour
	{
		public bool updatePosition = true;
		public bool updateRotation = true;

		public bool Warp(Vector3 newPosition) { transform.position = newPosition; return true; }
		// The agent never moves along a path of its own, so there is nothing to stop.
		public void Stop() { }
	}
}
