// Stand-in for Unity's Resources folder and TextAsset. There is no Resources folder of the game's art, so
// Resources.Load answers, for a path (matched ignoring case, as Unity does; a file's asset is named after it):
//  - "<path>.txt" found in a Resources folder beside the program: a TextAsset with that text;
//  - "<path>.prefab" found there: a blank placeholder prefab (all its parts are placeholders, see Core.cs) whose
//    lines list its named parts, one a line,
//    as "part/path: Component, Component" ("/" for the root), the components given by their class names,
//    each optionally followed by "field=value" settings (a number for an array of Objects makes that many blanks);
//  - else a blank placeholder GameObject named after the path.
// The Resources folders are copied beside the program by the projects (stubs/Resources and src/Resources).
// Assets are outside the scene: they get no messages until instantiated. It holds no game knowledge.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		internal static Dictionary<string, Object> loaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

		public static Object Load(string path)
		{
			Object o;
			if (loaded.TryGetValue(path, out o)) return o;
			string file;
			if ((file = Find(path + ".txt")) != null) {
				TextAsset t = new TextAsset();
				t.text = File.ReadAllText(file);
				t.name = Path.GetFileNameWithoutExtension(file);
				o = t;
			} else if ((file = Find(path + ".prefab")) != null) {
				o = Prefab(Path.GetFileNameWithoutExtension(file), File.ReadAllLines(file));
			} else {
				GameObject go = new GameObject(Path.GetFileName(path), false);
				go.placeholder = true;
				o = go;
			}
			loaded[path] = o;
			return o;
		}

		// The file in the Resources folder beside the program whose path matches ignoring case, or null.
		static string Find(string path)
		{
			string found = Path.Combine(AppContext.BaseDirectory, "Resources");
			foreach (string part in path.Split('/')) {
				if (!Directory.Exists(found)) return null;
				string match = null;
				foreach (string entry in Directory.GetFileSystemEntries(found)) {
					if (string.Equals(Path.GetFileName(entry), part, StringComparison.OrdinalIgnoreCase)) match = entry;
				}
				if (match == null) return null;
				found = match;
			}
			return File.Exists(found) ? found : null;
		}

		public static void UnloadUnusedAssets() { }

		static GameObject Prefab(string name, string[] lines)
		{
			GameObject root = new GameObject(name, false);
			root.placeholder = true;
			foreach (string line in lines) {
				if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
				int colon = line.IndexOf(':');
				string part = (colon < 0 ? line : line.Substring(0, colon)).Trim();
				Transform t = part == "/" ? root.transform : root.transform.Find(part, true);
				if (colon < 0) continue;
				foreach (string c in line.Substring(colon + 1).Split(',')) {
					string[] words = c.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
					if (words.Length == 0) continue;
					Component added = t.gameObject.AddComponent(ComponentType(words[0]));
					for (int i = 1; i < words.Length; i++) Set(added, words[i].Split('='));
				}
			}
			return root;
		}

		static void Set(object target, string[] setting)
		{
			Type type = target.GetType();
			FieldInfo f = type.GetField(setting[0]);
			PropertyInfo p = f == null ? type.GetProperty(setting[0]) : null;
			Type valueType = f != null ? f.FieldType : p.PropertyType;
			object value;
			if (valueType.IsArray) {
				Array a = Array.CreateInstance(valueType.GetElementType(), int.Parse(setting[1]));
				for (int i = 0; i < a.Length; i++) {
					Object blank = (Object)Activator.CreateInstance(valueType.GetElementType());
					blank.name = setting[0] + i;
					a.SetValue(blank, i);
				}
				value = a;
			} else {
				value = Convert.ChangeType(setting[1], valueType, System.Globalization.CultureInfo.InvariantCulture);
			}
			if (f != null) f.SetValue(target, value);
			else p.SetValue(target, value);
		}

		static Type ComponentType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
				foreach (Type t in a.GetTypes()) {
					if (t.Name == name && typeof(Component).IsAssignableFrom(t)) return t;
				}
			}
			throw new ArgumentException("No component class " + name);
		}
	}
}
