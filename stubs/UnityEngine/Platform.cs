// Stand-in for Unity's platform classes (Input, Application, Screen) and UnityEngine.SceneManagement,
// written from the game's callers. Input answers what the host or a test sets (default: nothing pressed,
// axes 0); Application and Screen hold plain settable values; scenes are not rebuilt: loading one only
// records its name as the active scene. It holds no game knowledge.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public sealed class Gyroscope
	{
		public bool enabled;
	}

	// Set by the host or a test: Input.axes["Horizontal"] = 1f; Input.held.Add("joystick button 0") (GetKey),
	// Input.down (GetKeyDown, pressed this frame), Input.up (GetKeyUp, released this frame).
	// They stay until changed; ResetInputAxes() clears them all, as Unity's does.
	public static class Input
	{
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static HashSet<string> held = new HashSet<string>();
		public static HashSet<string> down = new HashSet<string>();
		public static HashSet<string> up = new HashSet<string>();
		public static readonly Gyroscope gyro = new Gyroscope();

		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
		public static bool GetKey(string name) { return held.Contains(name); }
		public static bool GetKeyDown(string name) { return down.Contains(name); }
		public static bool GetKeyUp(string name) { return up.Contains(name); }
		public static void ResetInputAxes() { axes.Clear(); held.Clear(); down.Clear(); up.Clear(); }
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public enum SystemLanguage { English = 10, Japanese = 22, Spanish = 34 }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static int targetFrameRate = -1;
		// The last URL that OpenURL was asked to open (nothing is opened).
		public static string openedURL;

		// A folder under the system temp directory, or the one named by UNITY_PERSISTENT_DATA_PATH.
		public static string persistentDataPath {
			get {
				string dir = System.Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Path.GetTempPath(), "UnityStandIn");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		public static void OpenURL(string url) { openedURL = url; }

		[Obsolete("Use SceneManager.LoadScene")]
		public static void LoadLevel(string name) { SceneManager.LoadScene(name); }
		[Obsolete("Use SceneManager.GetActiveScene().name")]
		public static string loadedLevelName { get { return SceneManager.GetActiveScene().name; } }
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
		public static bool fullScreen;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width; Screen.height = height; fullScreen = fullscreen;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal string _name;
		public string name { get { return _name; } }
	}

	// Scenes are not rebuilt: LoadScene records the name as the active scene and counts the loads.
	public static class SceneManager
	{
		static Scene active = new Scene { _name = "Scene" };
		public static int loads;

		public static Scene GetActiveScene() { return active; }
		public static void LoadScene(string sceneName) { active = new Scene { _name = sceneName }; loads++; }
	}
}
