// What Unity, the host, does before the game's code runs: an empty scene, then /Main with Main on it.
using UnityEngine;

namespace Example
{
	public static class Host
	{
		public static Yandere.Main Start()
		{
			EngineLoop.Reset();
			GameObject main = new GameObject("Main");
			return main.AddComponent<Yandere.Main>();
		}
	}
}
