// Stand-in for the core of the Unity engine (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): a plain scene of objects with names, tags, active flags and components.
// Written from the game's callers; it holds no game knowledge. The frame loop is in Loop.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string _name = "";
		public virtual string name { get { return _name; } set { _name = value; } }

		public static implicit operator bool(Object o) { return !IsNull(o); }
		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object && this == (Object)o || o == null && IsNull(this); }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// Only the name is returned here; Unity's ToString also appends the type in parentheses,
		/// as in "Cube (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return name; }

		public static void Destroy(Object o) { Destroy(o, 0f); }
		public static void Destroy(Object o, float t)
		{
			if (IsNull(o)) return;
			EngineLoop.ScheduleDestroy(o, Time.time + t);
		}

		// Destroyed for real: takes effect at the end of the frame (EngineLoop).
		internal virtual void DestroyNow() { destroyed = true; }

		// A copy of an asset that is not a GameObject or Component (Material, Mesh, ...).
		internal virtual Object CloneAsset()
		{
			Object o = (Object)MemberwiseClone();
			o.name = name + "(Clone)";
			return o;
		}

		public static Object Instantiate(Object original) { return Instantiate<Object>(original); }
		public static T Instantiate<T>(T original) where T : Object
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject;
			Component c = original as Component;
			if (go == null && c == null) return (T)original.CloneAsset();
			GameObject src = go != null ? go : c.gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = src.CloneTree(null, map);
			copy.name = src.name + "(Clone)";
			copy.transform.localPosition = src.transform.position;
			copy.transform.localRotation = src.transform.rotation;
			copy.FinishClone(map);
			return go != null ? (T)(Object)copy : (T)map[c];
		}
		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			T o = Instantiate(original);
			TransformOf(o).SetParent(parent, false);
			return o;
		}
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			T o = Instantiate(original);
			Transform t = TransformOf(o);
			t.position = position; t.rotation = rotation;
			return o;
		}
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
		{
			T o = Instantiate(original);
			Transform t = TransformOf(o);
			t.SetParent(parent, false);
			t.position = position; t.rotation = rotation;
			return o;
		}
		static Transform TransformOf(Object o)
		{
			if (o is GameObject) return ((GameObject)o).transform;
			if (o is Component) return ((Component)o).transform;
			throw new ArgumentException("Only GameObjects and Components have a Transform.");
		}
	}

	public class Component : Object
	{
		internal GameObject _gameObject;
		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return _gameObject.transform; } }
		public string tag { get { return _gameObject.tag; } set { _gameObject.tag = value; } }
		public override string name { get { return _gameObject == null ? base.name : _gameObject.name; } set { if (_gameObject == null) base.name = value; else _gameObject.name = value; } }
		public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return _gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return _gameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }

		internal override void DestroyNow()
		{
			base.DestroyNow();
			EngineLoop.Unregister(this);
			if (_gameObject != null) _gameObject.components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field in this stub, so switching it sends no OnEnable or OnDisable; in Unity
		/// enabled is a property whose change sends those messages to the script.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + gameObject.name + "' is inactive!");
				return null;
			}
			return EngineLoop.Start(this, routine);
		}
		public void StopCoroutine(IEnumerator routine) { EngineLoop.Stop(this, routine); }
		public void StopCoroutine(Coroutine routine) { EngineLoop.Stop(this, routine); }
		public void StopAllCoroutines() { EngineLoop.StopAll(this); }
		public void Invoke(string methodName, float time) { EngineLoop.Invoke(this, methodName, Time.time + time); }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool inScene = true;
		internal bool placeholder;
		Transform _transform;
		public Transform transform { get { return _transform; } }
		/// <summary>
		/// Any string is accepted as a tag here; Unity throws when the tag is not defined in the
		/// project's tag list.
		/// </summary>
		public string tag = "Untagged";
		public GameObject gameObject { get { return this; } }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			this.inScene = inScene;
			_transform = new Transform();
			_transform._gameObject = this;
			components.Add(_transform);
			if (inScene) EngineLoop.objects.Add(this);
		}

		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy {
			get {
				if (!inScene || destroyed) return false;
				for (Transform t = _transform; t != null; t = t.parent) {
					if (!t.gameObject.activeSelfFlag) return false;
				}
				return true;
			}
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			// Activation here only wakes behaviours not yet awoken, and deactivation only stops
			// coroutines; Unity also sends OnEnable and OnDisable on each change.
			if (activeSelfFlag == value) return;
			activeSelfFlag = value;
			if (value) EngineLoop.AwakeTree(this);
			else EngineLoop.Deactivated(this);
		}

		// Unity's GetComponent: the first component of the type. A placeholder gets a blank engine component
		// (one of this stand-in's own classes) on first ask; the game's own components are never made up.
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) {
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			}
			if (placeholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && type.Assembly == typeof(GameObject).Assembly) return AddComponent(type);
			return null;
		}
		public T GetComponent<T>()
		{
			Component c = GetComponent(typeof(T));
			return c == null ? default(T) : (T)(object)c;
		}
		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in components) {
				if (!c.destroyed && c is T) list.Add((T)(object)c);
			}
			return list.ToArray();
		}
		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>(false);
			if (all.Length > 0) return all[0];
			return activeInHierarchy ? GetComponent<T>() : default(T);
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			Collect(this, list, includeInactive);
			return list.ToArray();
		}
		static void Collect<T>(GameObject go, List<T> list, bool includeInactive)
		{
			if (!includeInactive && !go.activeSelfFlag) return;
			foreach (Component c in go.components) {
				if (!c.destroyed && c is T) list.Add((T)(object)c);
			}
			foreach (Transform child in go.transform.children) Collect(child.gameObject, list, includeInactive);
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			if (c is MonoBehaviour) SerializedDefaults(c);
			c._gameObject = this;
			components.Add(c);
			if (inScene) EngineLoop.Register(c);
			if (c is MonoBehaviour && activeInHierarchy) EngineLoop.AwakeOne((MonoBehaviour)c);
			return c;
		}
		// Unity's serializer never leaves a serialized field of a script null: a public string is "", an array or
		// a List is empty, a [Serializable] class is a new instance.
		static void SerializedDefaults(Component c)
		{
			for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)) {
					Type ft = f.FieldType;
					if (f.IsInitOnly || f.IsNotSerialized || f.GetValue(c) != null || typeof(Object).IsAssignableFrom(ft)) continue;
					if (ft == typeof(string)) f.SetValue(c, "");
					else if (ft.IsArray && ft.GetArrayRank() == 1) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
					else if (ft.IsClass && ft.IsSerializable && !ft.IsAbstract && ft.GetConstructor(Type.EmptyTypes) != null) f.SetValue(c, Activator.CreateInstance(ft));
				}
			}
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		// Find by name or path ("/A/B" from the root, "A/B" anywhere); only active objects, as Unity does.
		// A path that the scene does not hold at all answers a blank placeholder made at that path.
		public static GameObject Find(string path)
		{
			string[] parts = path.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0) return null;
			bool fromRoot = path.StartsWith("/");
			bool any = false;
			foreach (GameObject go in EngineLoop.objects.ToArray()) {
				if (go.destroyed || go.name != parts[0]) continue;
				if (fromRoot && go.transform.parent != null) continue;
				Transform t = parts.Length == 1 ? go.transform : go.transform.Find(string.Join("/", parts, 1, parts.Length - 1), false);
				if (t == null) continue;
				any = true;
				if (t.gameObject.activeInHierarchy) return t.gameObject;
			}
			if (any) return null;
			return MakePlaceholder(parts);
		}

		static GameObject MakePlaceholder(string[] parts)
		{
			GameObject root = null;
			foreach (GameObject go in EngineLoop.objects) {
				if (!go.destroyed && go.name == parts[0] && go.transform.parent == null) { root = go; break; }
			}
			if (root == null) {
				root = new GameObject(parts[0]);
				root.placeholder = true;
			}
			Transform t = root.transform;
			for (int i = 1; i < parts.Length; i++) t = t.Find(parts[i], true);
			return t.gameObject;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in EngineLoop.objects) {
				// An undefined tag gives an empty array here; Unity throws for a tag not defined
				// in the project's tag list.
				if (go.tag == tag && go.activeInHierarchy) list.Add(go);
			}
			return list.ToArray();
		}

		internal GameObject CloneTree(Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(name, true);
			copy.tag = tag;
			copy.activeSelfFlag = activeSelfFlag;
			copy.placeholder = placeholder;
			map[this] = copy;
			map[transform] = copy.transform;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			if (parent != null) copy.transform.SetParent(parent, false);
			foreach (Component c in components) {
				if (c is Transform || c.destroyed) continue;
				Component cc = (Component)c.CloneComponent();
				cc._gameObject = copy;
				copy.components.Add(cc);
				EngineLoop.Register(cc);
				map[c] = cc;
			}
			foreach (Transform child in transform.children.ToArray()) child.gameObject.CloneTree(copy.transform, map);
			return copy;
		}

		// Fields of the copied components that point into the original tree point into the copy, as Unity does.
		internal void FinishClone(Dictionary<object, object> map)
		{
			foreach (object o in map.Values) {
				Component c = o as Component;
				if (c == null || c is Transform) continue;
				for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object v = f.GetValue(c);
						if (v == null) continue;
						object mapped;
						if (map.TryGetValue(v, out mapped)) f.SetValue(c, mapped);
						else if (v is Array && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType())) {
							Array a = (Array)((Array)v).Clone();
							for (int i = 0; i < a.Length; i++) {
								object e = a.GetValue(i);
								if (e != null && map.TryGetValue(e, out mapped)) a.SetValue(mapped, i);
							}
							f.SetValue(c, a);
						}
					}
				}
			}
			foreach (object o in map.Values) {
				GameObject go = o as GameObject;
				if (go == null || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray()) {
					if (c is MonoBehaviour) EngineLoop.AwakeOne((MonoBehaviour)c);
				}
			}
		}

		/// <summary>
		/// Neither this nor a component's DestroyNow sends OnDisable or OnDestroy to the behaviours
		/// it removes, which Unity does before destroying them.
		/// </summary>
		internal override void DestroyNow()
		{
			foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyNow();
			foreach (Component c in components.ToArray()) { c.destroyed = true; EngineLoop.Unregister(c); }
			destroyed = true;
			if (transform.parent != null) transform.parent.children.Remove(transform);
			EngineLoop.objects.Remove(this);
		}
	}

	internal static class ObjectCloneExtensions
	{
		internal static object CloneComponent(this Component c)
		{
			MethodInfo m = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
			Component copy = (Component)m.Invoke(c, null);
			if (copy is MonoBehaviour) { ((MonoBehaviour)copy).awoken = false; ((MonoBehaviour)copy).started = false; }
			copy.destroyed = false;
			return copy;
		}
	}

	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return _parent; } set { SetParent(value, true); } }
		public Transform root { get { Transform t = this; while (t._parent != null) t = t._parent; return t; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public Vector3 position {
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation {
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale {
			get {
				Vector3 s = localScale;
				for (Transform t = _parent; t != null; t = t._parent) s = Vector3.Scale(s, t.localScale);
				return s;
			}
		}
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = localPosition + localRotation * Vector3.Scale(localScale, p);
			return _parent == null ? v : _parent.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = _parent == null ? p : _parent.InverseTransformPoint(p);
			v = Quaternion.Inverse(localRotation) * (v - localPosition);
			return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
		}
		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position; Quaternion rot = rotation;
			if (_parent != null) _parent.children.Remove(this);
			_parent = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays) { position = pos; rotation = rot; }
			if (p != null && gameObject.activeInHierarchy) EngineLoop.AwakeTree(gameObject);
		}

		public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }
		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) localRotation = localRotation * q;
			else rotation = q * rotation;
		}
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }

		// Unity's Transform.Find: a child path, inactive children included. A placeholder makes the missing child.
		public Transform Find(string path) { return Find(path, gameObject.placeholder); }
		internal Transform Find(string path, bool makeMissing)
		{
			Transform t = this;
			foreach (string part in path.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries)) {
				Transform next = null;
				foreach (Transform c in t.children) {
					if (c.gameObject.name == part && !c.destroyed) { next = c; break; }
				}
				if (next == null) {
					if (!makeMissing) return null;
					GameObject go = new GameObject(part, gameObject.inScene);
					go.placeholder = true;
					go.transform.SetParent(t, false);
					next = go.transform;
				}
				t = next;
			}
			return t;
		}

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
