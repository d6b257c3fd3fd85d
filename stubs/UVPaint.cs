// Stand-in for the UVPaint decal painter asset (namespace iRobi); written
// from its callers. Painting is rendering: nothing is drawn; the decals painted on each object are counted
// (UVPaint.Count) and FullRestore clears them.
using System.Runtime.CompilerServices;
using UnityEngine;

namespace iRobi
{
	public class UVPaint_Options { }

	public static class UVPaint
	{
		class Decals { public int count; }
		static ConditionalWeakTable<GameObject, Decals> decals = new ConditionalWeakTable<GameObject, Decals>();

		public static void Create(GameObject target, Vector3 position, Quaternion rotation, Texture2D decal, UVPaint_Options[] options)
		{
			decals.GetValue(target, t => new Decals()).count++;
		}

		public static void FullRestore(GameObject target, UVPaint_Options[] options) { decals.Remove(target); }

		public static int Count(GameObject target) { Decals d; return decals.TryGetValue(target, out d) ? d.count : 0; }
	}
}
