// Stand-in for Unity's rendering API (renderers, materials, textures, meshes, TextMesh, Light, Camera, Canvas,
// RectTransform, ParticleSystem, RenderSettings). Nothing is drawn: each keeps the values set on it, a
// renderer's `material(s)` are its own copies of the shared ones as in Unity, a mesh keeps its UV channels,
// PackTextures lays the textures out in a plain grid, and WorldToScreenPoint is a plain perspective projection
// through the camera. It holds no game knowledge.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] mats = new Material[0];

		public Material sharedMaterial {
			get { return mats.Length > 0 ? mats[0] : null; }
			set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; }
		}
		public Material[] sharedMaterials { get { return (Material[])mats.Clone(); } set { mats = (Material[])value.Clone(); } }
		// Reading `material(s)` gives this renderer its own copy of each shared material, as Unity does.
		public Material material { get { return Own(0); } set { sharedMaterial = value; } }
		public Material[] materials {
			get { for (int i = 0; i < mats.Length; i++) Own(i); return (Material[])mats.Clone(); }
			set { sharedMaterials = value; }
		}
		Material Own(int i)
		{
			if (i >= mats.Length || mats[i] == null) return null;
			if (!ReferenceEquals(mats[i].owner, this)) {
				Material m = (Material)mats[i].CloneAsset();
				m.name = mats[i].name + " (Instance)";
				m.owner = this;
				mats[i] = m;
			}
			return mats[i];
		}
	}

	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer { }
	public class TrailRenderer : Renderer { }

	public enum SkinQuality { Auto = 0, Bone1 = 1, Bone2 = 2 }

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
		public SkinQuality quality;
	}

	public class LineRenderer : Renderer
	{
		internal Vector3[] positions = new Vector3[0];
		internal float startWidth = 1f, endWidth = 1f;
		internal Color startColor = Color.white, endColor = Color.white;

		public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
	}

	public class Material : Object
	{
		internal Renderer owner;
		internal Dictionary<string, float> floats = new Dictionary<string, float>();
		public Texture mainTexture;

		public void SetFloat(string name, float value) { floats[name] = value; }

		internal override Object CloneAsset()
		{
			Material m = (Material)base.CloneAsset();
			m.floats = new Dictionary<string, float>(floats);
			m.owner = null;
			return m;
		}
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		internal int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		// The textures laid out in a plain grid of equal cells over the atlas: one UV rect each, inset by the padding.
		public Rect[] PackTextures(Texture2D[] textures, int padding)
		{
			int n = textures.Length;
			int cols = (int)Math.Ceiling(Math.Sqrt(n)), rows = n == 0 ? 0 : (n + cols - 1) / cols;
			float pu = width > 0 ? (float)padding / width : 0f, pv = height > 0 ? (float)padding / height : 0f;
			Rect[] rects = new Rect[n];
			for (int i = 0; i < n; i++) {
				float w = 1f / cols, h = 1f / rows;
				rects[i] = new Rect(i % cols * w + pu, i / cols * h + pv, w - 2f * pu, h - 2f * pv);
			}
			return rects;
		}
	}

	public class Sprite : Object { }

	public class Mesh : Object
	{
		Dictionary<int, List<Vector2>> uvs = new Dictionary<int, List<Vector2>>();

		public void GetUVs(int channel, List<Vector2> result)
		{
			result.Clear();
			List<Vector2> list;
			if (uvs.TryGetValue(channel, out list)) result.AddRange(list);
		}
		public void SetUVs(int channel, List<Vector2> values) { uvs[channel] = new List<Vector2>(values); }

		internal override Object CloneAsset()
		{
			Mesh m = (Mesh)base.CloneAsset();
			m.uvs = new Dictionary<int, List<Vector2>>();
			foreach (KeyValuePair<int, List<Vector2>> e in uvs) m.uvs[e.Key] = new List<Vector2>(e.Value);
			return m;
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public enum LightShadows { None = 0, Hard = 1 }

	public class Light : Behaviour
	{
		public float intensity = 1f;
		public float bounceIntensity = 1f;
		public LightShadows shadows;
	}

	public class Camera : Behaviour
	{
		internal const float fieldOfView = 60f;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		// The first enabled camera on an active object tagged "MainCamera", as Unity answers; null if none.
		public static Camera main {
			get {
				foreach (Component o in EngineLoop.components) {
					Camera c = o as Camera;
					if (c != null && c.enabled && c.tag == "MainCamera" && c.gameObject.activeInHierarchy) return c;
				}
				return null;
			}
		}
	}

	public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1 }

	public class Canvas : Behaviour
	{
		public RenderMode renderMode;
	}

	public class RectTransform : Transform { }

	public static class RectTransformUtility
	{
		// A perspective projection through the camera (vertical field of view, its viewport rect) in screen pixels.
		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
		{
			if (cam == null) return new Vector2(worldPoint.x, worldPoint.y);
			Vector3 p = Quaternion.Inverse(cam.transform.rotation) * (worldPoint - cam.transform.position);
			float w = Screen.width * cam.rect.width, h = Screen.height * cam.rect.height;
			float f = 1f / MathF.Tan(Camera.fieldOfView * 0.5f * MathF.PI / 180f);
			float z = Math.Abs(p.z) < 1e-6f ? 1e-6f : p.z;
			float x = f * p.x / z * (h / w), y = f * p.y / z;
			return new Vector2(Screen.width * cam.rect.x + (x + 1f) * 0.5f * w, Screen.height * cam.rect.y + (y + 1f) * 0.5f * h);
		}
	}

	public class ParticleSystem : Component
	{
		internal bool playing;
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}
}
