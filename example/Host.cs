// What Unity, the host, does before the game's code runs: an empty scene with its main camera, then /Main
// with Main on it, its inspector values set as the editor would have set them: blank placeholders (scene
// objects at "/<field>", blank assets, arrays of blanks long enough for the indexes the code uses), and the
// same for the scene components that Main is wired to (incinerator, UnityAdsScript), and the scene objects that
// carry the game's own components or tags, which a placeholder can't make up (the one-room flats, the cafe's
// chairs). Then Awake runs.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static class Host
	{
		// Lengths of the inspector arrays: costumes go up to 29, the lock items are the 29 buttons (8, 2)..(8, 30),
		// the points up to 23.
		static Dictionary<string, int> lengths = new Dictionary<string, int> { { "LockItems", 29 }, { "points", 24 } };
		const int blanks = 32;
		// The cafe's food counter, tagged as the scene holds it (Main.Awake finds it by the tag).
		public static readonly string[] cafeFoods = { "Cola", "water_bottle", "Cake", "Donuts", "Hambuger", "HamEgg", "IceCream", "Milk", "Waffle", "conserv", "fish" };

		public static Yandere.Main Start()
		{
			EngineLoop.Reset();
			GameObject camera = GameObject.Find("/Main Camera");
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
			camera.AddComponent<AudioSource>();
			camera.AddComponent<AudioSource>();
			for (int i = 4; i <= 7; i++) Place<Yandere.OneRoom>("/OneRooms/OneRoomM" + i);
			for (int i = 0; i < 4; i++) Place<Yandere.chair>("/Cafe/Chair (" + i + ")").tag = "CafeChair";
			foreach (string f in cafeFoods) GameObject.Find("/Cafe/Food/" + f).tag = "CafeFood";
			Transform rooms = GameObject.Find("/CLASSROOMS").transform;
			for (int i = 0; i < 6; i++) {
				Transform clock = Part(Part(rooms, "CLASSROOM"), "clock01");
				Part(clock, "long");
				Part(clock, "short");
			}
			GameObject main = new GameObject("Main");
			main.SetActive(false);
			Yandere.Main game = main.AddComponent<Yandere.Main>();
			Wire(game);
			main.SetActive(true);
			return game;
		}

		// A scene object at the path with the game's component on it, wired before it wakes.
		public static T Place<T>(string path) where T : Component
		{
			GameObject go = GameObject.Find(path);
			go.SetActive(false);
			T c = go.AddComponent<T>();
			Wire(c);
			go.SetActive(true);
			return c;
		}

		// A new part of that name under the parent, beside any others of the same name.
		static Transform Part(Transform parent, string name)
		{
			Transform t = new GameObject(name).transform;
			t.SetParent(parent, false);
			return t;
		}

		static void Wire(Component c)
		{
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
				object v = f.GetValue(c);
				if (v != null && !(v is Array && ((Array)v).Length == 0)) continue;
				Type t = f.FieldType;
				if (t.IsArray && typeof(UnityEngine.Object).IsAssignableFrom(t.GetElementType()) && (t != typeof(GameObject[]) || lengths.ContainsKey(f.Name))) {
					Array a = Array.CreateInstance(t.GetElementType(), lengths.ContainsKey(f.Name) ? lengths[f.Name] : blanks);
					for (int i = 0; i < a.Length; i++) a.SetValue(Blank(t.GetElementType(), f.Name + i), i);
					f.SetValue(c, a);
				} else if (!t.IsArray && typeof(UnityEngine.Object).IsAssignableFrom(t) && t != typeof(Yandere.Character)) {
					f.SetValue(c, Blank(t, f.Name));
				}
			}
		}

		static UnityEngine.Object Blank(Type t, string name)
		{
			if (t == typeof(GameObject)) return GameObject.Find("/" + name);
			if (typeof(Component).IsAssignableFrom(t) && t.Assembly == typeof(GameObject).Assembly) return GameObject.Find("/" + name).AddComponent(t);
			if (typeof(Component).IsAssignableFrom(t)) return (Component)typeof(Host).GetMethod("Place").MakeGenericMethod(t).Invoke(null, new object[] { "/" + name });
			UnityEngine.Object o = t == typeof(Texture2D) ? new Texture2D(1, 1) : (UnityEngine.Object)Activator.CreateInstance(t);
			o.name = name;
			return o;
		}
	}
}
