// Stand-in for Unity's rendering API: renderers and materials keep their values (per-renderer material copies as in Unity), cameras project; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Renderer : Component
	{
		private Material[] mats = new Material[0];
		private readonly HashSet<Material> instances = new HashSet<Material>();

		public bool enabled { get; set; } = true;
		/// <summary>
		/// Unlike Unity, which takes bounds from the mesh, this stub gives a box centred on the
		/// transform, sized by the absolute lossy scale.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, Collider.Abs(transform.lossyScale)); } }

		public Material sharedMaterial
		{
			get { return mats.Length > 0 ? mats[0] : null; }
			set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; }
		}
		public Material[] sharedMaterials { get { return (Material[])mats.Clone(); } set { mats = (Material[])value.Clone(); } }

		public Material material { get { Instance(0); return sharedMaterial; } }
		public Material[] materials
		{
			get { for (int i = 0; i < mats.Length; i++) Instance(i); return (Material[])mats.Clone(); }
			set { mats = (Material[])value.Clone(); }
		}

		private void Instance(int i)
		{
			if (i >= mats.Length || mats[i] == null || instances.Contains(mats[i])) return;
			mats[i] = new Material(mats[i]) { name = mats[i].name + " (Instance)" };
			instances.Add(mats[i]);
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		private readonly Dictionary<int, float> weights = new Dictionary<int, float>();
		public void SetBlendShapeWeight(int index, float value) { weights[index] = value; }
		public float GetBlendShapeWeight(int index) { float w; return weights.TryGetValue(index, out w) ? w : 0f; }
	}

	public class Material : Object
	{
		private readonly Dictionary<string, Color> vectors = new Dictionary<string, Color>();
		private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		private readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
		private readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			vectors = new Dictionary<string, Color>(source.vectors);
			floats = new Dictionary<string, float>(source.floats);
			textures = new Dictionary<string, Texture>(source.textures);
			scales = new Dictionary<string, Vector2>(source.scales);
			offsets = new Dictionary<string, Vector2>(source.offsets);
		}

		public Shader shader { get; set; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }

		public void SetColor(string name, Color value) { vectors[name] = value; }
		public Color GetColor(string name) { Color c; return vectors.TryGetValue(name, out c) ? c : new Color(0, 0, 0, 0); }
		public void SetVector(string name, Vector4 value) { vectors[name] = value; }
		public Vector4 GetVector(string name) { return GetColor(name); }
		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { float f; return floats.TryGetValue(name, out f) ? f : 0f; }
		public void SetTexture(string name, Texture value) { textures[name] = value; }
		public Texture GetTexture(string name) { Texture t; return textures.TryGetValue(name, out t) ? t : null; }
		public void SetTextureScale(string name, Vector2 value) { scales[name] = value; }
		public Vector2 GetTextureScale(string name) { Vector2 v; return scales.TryGetValue(name, out v) ? v : Vector2.one; }
		public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }
		public Vector2 GetTextureOffset(string name) { Vector2 v; return offsets.TryGetValue(name, out v) ? v : Vector2.zero; }
	}

	public class Shader : Object
	{
		private static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
		private static readonly Dictionary<string, float> globals = new Dictionary<string, float>();

		public static Shader Find(string name)
		{
			Shader s;
			// Any name yields a shader here, created and cached on first request, whereas Unity's
			// Shader.Find returns null for a shader it lacks.
			if (!shaders.TryGetValue(name, out s)) shaders[name] = s = new Shader { name = name };
			return s;
		}
		public static void SetGlobalFloat(string name, float value) { globals[name] = value; }
		internal static void Reset() { globals.Clear(); }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format) { this.width = width; this.height = height; this.depth = depth; this.format = format; }
		public int depth { get; set; }
		public RenderTextureFormat format { get; set; }
	}

	/// <summary>A perspective camera: projects with its transform and the screen size.</summary>
	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
		private float Tan { get { return (float)Math.Tan(fieldOfView * Math.PI / 360.0); } }
		private float Aspect { get { return (float)Screen.width / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			float x = (position.x / Screen.width * 2f - 1f) * Tan * Aspect, y = (position.y / Screen.height * 2f - 1f) * Tan;
			return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1f));
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((l.x / (l.z * Tan * Aspect) + 1f) / 2f * Screen.width, (l.y / (l.z * Tan) + 1f) / 2f * Screen.height, l.z);
		}
	}

	public class Light : Behaviour
	{
		public float intensity { get; set; } = 1f;
		public Color color { get; set; } = Color.white;
	}

	public class GUIText : Behaviour
	{
		public string text { get; set; } = "";
	}

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
		public int fontSize { get; set; }
	}
}
