// Stand-in for Unity's physics API (Physics, RaycastHit, LayerMask, colliders, CharacterController, Collision,
// Rigidbody, joints). There is no physics engine: there is nothing to hit, so casts hit nothing and return
// false; each fixed step (Physics.Step, called by the frame loop) moves every non-kinematic Rigidbody of an
// active object by its velocity, slowed by its drag; CharacterController.Move moves its transform and stops on
// the blank scene's ground, the plane y = 0, when it comes to it from above. Colliders
// and joints keep the values set on them. Trigger and collision messages are delivered by EngineLoop.Send,
// as the physics engine would. It holds no game knowledge.
using System;

namespace UnityEngine
{
	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			return false;
		}
		public static bool Linecast(Vector3 start, Vector3 end) { return false; }
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
		{
			hitInfo = new RaycastHit();
			return false;
		}

		// One fixed step of the bodies: velocity (slowed by drag, as Unity does) moves each free body.
		internal static void Step(float dt)
		{
			foreach (Component c in EngineLoop.components.ToArray()) {
				Rigidbody rb = c as Rigidbody;
				if (rb == null || rb.destroyed || rb.isKinematic || rb.velocity == Vector3.zero || !rb.gameObject.activeInHierarchy) continue;
				rb.velocity = rb.velocity * Math.Max(0f, 1f - rb.drag * dt);
				rb.transform.position = rb.transform.position + rb.velocity * dt;
			}
		}
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
	}

	public struct LayerMask
	{
		// Unity's built-in layers; the game's own layers come from a project file that the stand-in does not have.
		static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };

		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			foreach (string n in layerNames) {
				int i = Array.IndexOf(builtIn, n);
				if (i >= 0) mask |= 1 << i;
			}
			return mask;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;
		public int direction = 1;
	}

	public class CharacterController : Collider
	{
		public Vector3 center;
		public float height = 2f;
		// Grounded when the last move touched the ground; the only ground is the plane y = 0.
		public bool isGrounded { get; private set; }

		public void Move(Vector3 motion)
		{
			if (!enabled || !gameObject.activeInHierarchy) return;
			Vector3 to = transform.position + motion;
			isGrounded = transform.position.y >= 0f && to.y <= 0f;
			if (isGrounded) to.y = 0f;
			transform.position = to;
		}
	}

	// The argument of OnCollisionEnter: made by whoever delivers the message (EngineLoop.Send).
	public class Collision
	{
		public GameObject gameObject { get; private set; }
		public Collision(GameObject other) { gameObject = other; }
	}

	public enum ForceMode { Impulse = 1, VelocityChange = 2 }
	public enum RigidbodyConstraints { None = 0 }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float drag;
		public bool isKinematic;
		public RigidbodyConstraints constraints;

		// The mass is Unity's default 1, so an impulse changes the velocity by the force itself.
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic) return;
			velocity = velocity + force;
		}
	}

	public class Joint : Component
	{
		public Rigidbody connectedBody;
		public Vector3 axis = Vector3.right;
		public bool enableCollision;
		public bool enablePreprocessing = true;
	}

	public class FixedJoint : Joint { }

	public class CharacterJoint : Joint
	{
		public Vector3 swingAxis = Vector3.up;
		public SoftJointLimit lowTwistLimit, highTwistLimit, swing1Limit, swing2Limit;
		public bool enableProjection;
	}

	public struct SoftJointLimit
	{
		public float limit;
	}
}
