// Stands in for Unity's rendering objects: renderers, materials, shaders, textures, meshes and
// sprites. Nothing is drawn; each object keeps the values set on it, and art is a blank placeholder.
using System;
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode
	{
		Off = 0,
		On = 1,
		TwoSided = 2,
		ShadowsOnly = 3
	}
}

namespace UnityEngine
{
	public class Renderer : Component
	{
		private bool m_Enabled = true;
		private Material[] m_SharedMaterials = new Material[0];
		private int m_InstancedBy;		// instance id of the renderer that made its own copies (a clone makes new ones)
		private int m_SortingOrder;
		private string m_SortingLayerName = "Default";
		private Rendering.ShadowCastingMode m_ShadowCastingMode = Rendering.ShadowCastingMode.On;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public int sortingOrder { get { return m_SortingOrder; } set { m_SortingOrder = value; } }
		public string sortingLayerName { get { return m_SortingLayerName; } set { m_SortingLayerName = value; } }
		public Rendering.ShadowCastingMode shadowCastingMode { get { return m_ShadowCastingMode; } set { m_ShadowCastingMode = value; } }

		// Like Unity, reading material gives the renderer its own copies of the shared materials;
		// a renderer without any gets a blank one.
		public Material material
		{
			get
			{
				Instance();
				return m_SharedMaterials[0];
			}
			set { SetFirst(value); m_InstancedBy = GetInstanceID(); }
		}

		public Material sharedMaterial
		{
			get { return m_SharedMaterials.Length > 0 ? m_SharedMaterials[0] : null; }
		}

		public Material[] materials
		{
			get
			{
				Instance();
				return (Material[])m_SharedMaterials.Clone();
			}
			set { m_SharedMaterials = value != null ? (Material[])value.Clone() : new Material[0]; m_InstancedBy = GetInstanceID(); }
		}

		private void SetFirst(Material value)
		{
			if (m_SharedMaterials.Length == 0) m_SharedMaterials = new Material[1];
			else m_SharedMaterials = (Material[])m_SharedMaterials.Clone();
			m_SharedMaterials[0] = value;
		}

		private void Instance()
		{
			if (m_SharedMaterials.Length == 0)
			{
				m_SharedMaterials = new Material[] { new Material(Shader.Find("Standard")) };
				m_InstancedBy = GetInstanceID();
				return;
			}
			if (m_InstancedBy == GetInstanceID()) return;
			Material[] copies = new Material[m_SharedMaterials.Length];
			for (int i = 0; i < copies.Length; i++)
			{
				Material m = m_SharedMaterials[i];
				copies[i] = m != null ? new Material(m) : new Material(Shader.Find("Standard"));
				copies[i].name = (m != null ? m.name : "Default-Material") + " (Instance)";
			}
			m_SharedMaterials = copies;
			m_InstancedBy = GetInstanceID();
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
		private Mesh m_SharedMesh;
		private Transform[] m_Bones = new Transform[0];

		public Mesh sharedMesh { get { return m_SharedMesh; } set { m_SharedMesh = value; } }
		public Transform[] bones { get { return m_Bones; } set { m_Bones = value; } }
	}

	public struct CombineInstance
	{
		private Mesh m_Mesh;
		private int m_SubMeshIndex;

		public Mesh mesh { get { return m_Mesh; } set { m_Mesh = value; } }
		public int subMeshIndex { get { return m_SubMeshIndex; } set { m_SubMeshIndex = value; } }
	}

	// A mesh holds only its uvs and sub-mesh count.
	public sealed class Mesh : Object
	{
		private Vector2[] m_UV = new Vector2[0];
		private int m_SubMeshCount = 1;

		public Mesh()
		{
		}

		public Vector2[] uv { get { return (Vector2[])m_UV.Clone(); } set { m_UV = value != null ? (Vector2[])value.Clone() : new Vector2[0]; } }
		public int subMeshCount { get { return m_SubMeshCount; } set { m_SubMeshCount = value; } }

		// The uvs of each mesh are appended once (a mesh named by several sub-mesh entries shares
		// its vertices), one sub-mesh per entry unless merged.
		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
		{
			// useMatrices is ignored and only uvs are gathered; Unity also merges vertices and
			// triangles, and applies each instance's transform when useMatrices is true.
			List<Vector2> uvs = new List<Vector2>();
			List<Mesh> seen = new List<Mesh>();
			for (int i = 0; i < combine.Length; i++)
			{
				Mesh m = combine[i].mesh;
				if (m == null || seen.Contains(m)) continue;
				seen.Add(m);
				uvs.AddRange(m.m_UV);
			}
			m_UV = uvs.ToArray();
			m_SubMeshCount = mergeSubMeshes ? 1 : Math.Max(1, combine.Length);
		}
	}

	public sealed class Shader : Object
	{
		private static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

		private Shader()
		{
		}

		// Every shader name is found: a named placeholder, the same object for the same name.
		public static Shader Find(string name)
		{
			// Unity returns null for a name that no shader has; this stub never returns null for a
			// non-null name.
			Shader shader;
			if (!s_Shaders.TryGetValue(name, out shader) || shader == null)
			{
				shader = new Shader();
				shader.name = name;
				s_Shaders[name] = shader;
			}
			return shader;
		}

		/// <summary>
		/// Fixed at true here; Unity reports whether the shader can run on the graphics device.
		/// </summary>
		public bool isSupported { get { return true; } }
	}

	public class Material : Object
	{
		private Shader m_Shader;
		private int m_RenderQueue = -1;
		private readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		private readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		private readonly Dictionary<string, Vector4> m_Vectors = new Dictionary<string, Vector4>();
		private readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();

		// Placeholder material for Resources.
		private Material() : this(Shader.Find("Standard"))
		{
		}

		public Material(Shader shader)
		{
			m_Shader = shader;
			name = "New Material";
		}

		public Material(Material source)
		{
			m_Shader = source.m_Shader;
			m_RenderQueue = source.m_RenderQueue;
			foreach (KeyValuePair<string, float> p in source.m_Floats) m_Floats[p.Key] = p.Value;
			foreach (KeyValuePair<string, Color> p in source.m_Colors) m_Colors[p.Key] = p.Value;
			foreach (KeyValuePair<string, Vector4> p in source.m_Vectors) m_Vectors[p.Key] = p.Value;
			foreach (KeyValuePair<string, Texture> p in source.m_Textures) m_Textures[p.Key] = p.Value;
			name = source.name;
		}

		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		// The placeholder shader has the usual colour and texture; anything set on the material is there too.
		public bool HasProperty(string propertyName)
		{
			// Unity answers from the shader's declared properties, so a value set on a material
			// does not add a property there as it does here.
			return propertyName == "_Color" || propertyName == "_MainTex"
				|| m_Floats.ContainsKey(propertyName) || m_Colors.ContainsKey(propertyName)
				|| m_Vectors.ContainsKey(propertyName) || m_Textures.ContainsKey(propertyName);
		}

		public void SetFloat(string propertyName, float value) { m_Floats[propertyName] = value; }
		public float GetFloat(string propertyName) { float v; return m_Floats.TryGetValue(propertyName, out v) ? v : 0f; }

		public void SetColor(string propertyName, Color value) { m_Colors[propertyName] = value; }
		public Color GetColor(string propertyName)
		{
			Color c;
			if (m_Colors.TryGetValue(propertyName, out c)) return c;
			Vector4 v;
			if (m_Vectors.TryGetValue(propertyName, out v)) return new Color(v.x, v.y, v.z, v.w);
			return propertyName == "_Color" ? new Color(1f, 1f, 1f, 1f) : new Color(0f, 0f, 0f, 0f);
		}

		public void SetVector(string propertyName, Vector4 value) { m_Vectors[propertyName] = value; }

		public void SetTexture(string propertyName, Texture value) { m_Textures[propertyName] = value; }
		public Texture GetTexture(string propertyName) { Texture t; return m_Textures.TryGetValue(propertyName, out t) ? t : null; }
	}

	public class Texture : Object
	{
		private int m_Width;
		private int m_Height;

		protected Texture()
		{
		}

		public virtual int width { get { return m_Width; } set { m_Width = value; } }
		public virtual int height { get { return m_Height; } set { m_Height = value; } }
	}

	public sealed class Texture2D : Texture
	{
		// Placeholder texture for Resources.
		private Texture2D() : this(2, 2)
		{
		}

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		// Lays the textures side by side in one row and takes that size (at most 2048 a side);
		// each rect is the texture's place in 0..1 atlas coordinates.
		public Rect[] PackTextures(Texture2D[] textures, int padding)
		{
			const int maximumAtlasSize = 2048;
			int w = 0, h = 0;
			for (int i = 0; i < textures.Length; i++)
			{
				if (textures[i] == null) continue;
				w += textures[i].width + (i > 0 ? padding : 0);
				h = Math.Max(h, textures[i].height);
			}
			// When the row is wider than 2048, the size and rects are clamped rather than scaled,
			// so later textures pile up at 1; Unity shrinks the textures to fit the atlas.
			w = Math.Max(1, Math.Min(w, maximumAtlasSize));
			h = Math.Max(1, Math.Min(h, maximumAtlasSize));
			Rect[] rects = new Rect[textures.Length];
			float x = 0f;
			for (int i = 0; i < textures.Length; i++)
			{
				if (textures[i] == null) continue;
				float tw = textures[i].width, th = textures[i].height;
				rects[i] = new Rect(Math.Min(x / w, 1f), 0f, Math.Min(tw / w, 1f), Math.Min(th / h, 1f));
				x += tw + padding;
			}
			width = w;
			height = h;
			return rects;
		}
	}

	public enum RenderTextureFormat
	{
		ARGB32 = 0,
		Depth = 1,
		ARGBHalf = 2,
		Shadowmap = 3,
		RGB565 = 4,
		ARGB4444 = 5,
		ARGB1555 = 6,
		Default = 7
	}

	public class RenderTexture : Texture
	{
		private int m_Depth;
		private RenderTextureFormat m_Format = RenderTextureFormat.Default;

		private RenderTexture() : this(Screen.width, Screen.height, 24)
		{
		}

		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
			m_Depth = depth;
		}

		public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth)
		{
			m_Format = format;
		}

		public int depth { get { return m_Depth; } set { m_Depth = value; } }
		public RenderTextureFormat format { get { return m_Format; } set { m_Format = value; } }

		/// <summary>
		/// Empty here, so nothing is freed; Unity releases the texture's GPU memory.
		/// </summary>
		public void Release() { }

		public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format)
		{
			// Each call makes a new texture, while Unity hands back pooled textures it can reuse.
			return new RenderTexture(width, height, depthBuffer, format);
		}

		public static void ReleaseTemporary(RenderTexture temp)
		{
			if (temp != null) temp.Release();
		}
	}

	public sealed class Sprite : Object
	{
		private Rect m_Rect;

		// Placeholder art: Resources makes sprites with this constructor.
		private Sprite()
		{
		}

		/// <summary>
		/// Nothing sets m_Rect, so every sprite here has an all-zero rect; in Unity, rect is the
		/// sprite's area in its texture, in pixels.
		/// </summary>
		public Rect rect { get { return m_Rect; } }
	}

	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest) { }
		public static void Blit(Texture source, RenderTexture dest, Material mat) { }
		public static void Blit(Texture source, RenderTexture dest, Material mat, int pass) { }
	}

	public static class RenderSettings
	{
		public static bool fog { get; set; }
	}
}
