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
		private int m_SortingLayerID;
		private Rendering.ShadowCastingMode m_ShadowCastingMode = Rendering.ShadowCastingMode.On;
		private bool m_ReceiveShadows = true;
		private int m_LightmapIndex = -1;
		private Vector4 m_LightmapScaleOffset = new Vector4(1f, 1f, 0f, 0f);

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public bool isVisible { get { return m_Enabled && gameObject.activeInHierarchy; } }
		public int sortingOrder { get { return m_SortingOrder; } set { m_SortingOrder = value; } }
		public string sortingLayerName { get { return m_SortingLayerName; } set { m_SortingLayerName = value; } }
		public int sortingLayerID { get { return m_SortingLayerID; } set { m_SortingLayerID = value; } }
		public Rendering.ShadowCastingMode shadowCastingMode { get { return m_ShadowCastingMode; } set { m_ShadowCastingMode = value; } }
		public bool receiveShadows { get { return m_ReceiveShadows; } set { m_ReceiveShadows = value; } }
		public int lightmapIndex { get { return m_LightmapIndex; } set { m_LightmapIndex = value; } }
		public Vector4 lightmapScaleOffset { get { return m_LightmapScaleOffset; } set { m_LightmapScaleOffset = value; } }
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		public Material sharedMaterial
		{
			get { return m_SharedMaterials.Length > 0 ? m_SharedMaterials[0] : null; }
			set { SetFirst(value); m_InstancedBy = 0; }
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])m_SharedMaterials.Clone(); }
			set { m_SharedMaterials = value != null ? (Material[])value.Clone() : new Material[0]; m_InstancedBy = 0; }
		}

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
		private Transform m_RootBone;
		private bool m_UpdateWhenOffscreen;

		public Mesh sharedMesh { get { return m_SharedMesh; } set { m_SharedMesh = value; } }
		public Transform[] bones { get { return m_Bones; } set { m_Bones = value; } }
		public Transform rootBone { get { return m_RootBone; } set { m_RootBone = value; } }
		public bool updateWhenOffscreen { get { return m_UpdateWhenOffscreen; } set { m_UpdateWhenOffscreen = value; } }
	}

	public struct CombineInstance
	{
		private Mesh m_Mesh;
		private int m_SubMeshIndex;

		public Mesh mesh { get { return m_Mesh; } set { m_Mesh = value; } }
		public int subMeshIndex { get { return m_SubMeshIndex; } set { m_SubMeshIndex = value; } }
	}

	public sealed class Mesh : Object
	{
		private Vector3[] m_Vertices = new Vector3[0];
		private Vector2[] m_UV = new Vector2[0];
		private int[] m_Triangles = new int[0];
		private int m_SubMeshCount = 1;

		public Mesh()
		{
		}

		public Vector3[] vertices { get { return (Vector3[])m_Vertices.Clone(); } set { m_Vertices = value != null ? (Vector3[])value.Clone() : new Vector3[0]; } }
		public Vector2[] uv { get { return (Vector2[])m_UV.Clone(); } set { m_UV = value != null ? (Vector2[])value.Clone() : new Vector2[0]; } }
		public int[] triangles { get { return (int[])m_Triangles.Clone(); } set { m_Triangles = value != null ? (int[])value.Clone() : new int[0]; } }
		public int vertexCount { get { return Math.Max(m_Vertices.Length, m_UV.Length); } }
		public int subMeshCount { get { return m_SubMeshCount; } set { m_SubMeshCount = value; } }

		public void Clear()
		{
			m_Vertices = new Vector3[0];
			m_UV = new Vector2[0];
			m_Triangles = new int[0];
		}

		public void RecalculateBounds() { }
		public void RecalculateNormals() { }

		public void CombineMeshes(CombineInstance[] combine)
		{
			CombineMeshes(combine, true, true);
		}

		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes)
		{
			CombineMeshes(combine, mergeSubMeshes, true);
		}

		// The vertex data of each mesh is appended once (a mesh named by several sub-mesh entries
		// shares its vertices), one sub-mesh per entry unless merged.
		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
		{
			List<Vector3> verts = new List<Vector3>();
			List<Vector2> uvs = new List<Vector2>();
			List<Mesh> seen = new List<Mesh>();
			for (int i = 0; i < combine.Length; i++)
			{
				Mesh m = combine[i].mesh;
				if (m == null || seen.Contains(m)) continue;
				seen.Add(m);
				verts.AddRange(m.m_Vertices);
				uvs.AddRange(m.m_UV);
			}
			m_Vertices = verts.ToArray();
			m_UV = uvs.ToArray();
			m_SubMeshCount = mergeSubMeshes ? 1 : Math.Max(1, combine.Length);
		}
	}

	public sealed class Shader : Object
	{
		private static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();
		private int m_MaximumLOD = -1;

		private Shader()
		{
		}

		// Every shader name is found: a named placeholder, the same object for the same name.
		public static Shader Find(string name)
		{
			Shader shader;
			if (!s_Shaders.TryGetValue(name, out shader) || shader == null)
			{
				shader = new Shader();
				shader.name = name;
				s_Shaders[name] = shader;
			}
			return shader;
		}

		public bool isSupported { get { return true; } }
		public int maximumLOD { get { return m_MaximumLOD; } set { m_MaximumLOD = value; } }
		public static int globalMaximumLOD = -1;

		public static int PropertyToID(string name)
		{
			return name.GetHashCode();
		}
	}

	public class Material : Object
	{
		private Shader m_Shader;
		private int m_RenderQueue = -1;
		private readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		private readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		private readonly Dictionary<string, Vector4> m_Vectors = new Dictionary<string, Vector4>();
		private readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
		private readonly Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();
		private readonly Dictionary<string, Vector2> m_Scales = new Dictionary<string, Vector2>();
		private readonly List<string> m_Keywords = new List<string>();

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
			foreach (KeyValuePair<string, Vector2> p in source.m_Offsets) m_Offsets[p.Key] = p.Value;
			foreach (KeyValuePair<string, Vector2> p in source.m_Scales) m_Scales[p.Key] = p.Value;
			m_Keywords.AddRange(source.m_Keywords);
			name = source.name;
		}

		public Shader shader { get { return m_Shader; } set { m_Shader = value; } }
		public int renderQueue { get { return m_RenderQueue < 0 ? 2000 : m_RenderQueue; } set { m_RenderQueue = value; } }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
		public string[] shaderKeywords { get { return m_Keywords.ToArray(); } set { m_Keywords.Clear(); if (value != null) m_Keywords.AddRange(value); } }

		// The placeholder shader has the usual colour and texture; anything set on the material is there too.
		public bool HasProperty(string propertyName)
		{
			return propertyName == "_Color" || propertyName == "_MainTex"
				|| m_Floats.ContainsKey(propertyName) || m_Colors.ContainsKey(propertyName)
				|| m_Vectors.ContainsKey(propertyName) || m_Textures.ContainsKey(propertyName);
		}

		public void SetFloat(string propertyName, float value) { m_Floats[propertyName] = value; }
		public float GetFloat(string propertyName) { float v; return m_Floats.TryGetValue(propertyName, out v) ? v : 0f; }
		public void SetInt(string propertyName, int value) { m_Floats[propertyName] = value; }
		public int GetInt(string propertyName) { return (int)GetFloat(propertyName); }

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
		public Vector4 GetVector(string propertyName)
		{
			Vector4 v;
			if (m_Vectors.TryGetValue(propertyName, out v)) return v;
			Color c = GetColor(propertyName);
			return new Vector4(c.r, c.g, c.b, c.a);
		}

		public void SetTexture(string propertyName, Texture value) { m_Textures[propertyName] = value; }
		public Texture GetTexture(string propertyName) { Texture t; return m_Textures.TryGetValue(propertyName, out t) ? t : null; }

		public void SetTextureOffset(string propertyName, Vector2 value) { m_Offsets[propertyName] = value; }
		public Vector2 GetTextureOffset(string propertyName) { Vector2 v; return m_Offsets.TryGetValue(propertyName, out v) ? v : Vector2.zero; }
		public void SetTextureScale(string propertyName, Vector2 value) { m_Scales[propertyName] = value; }
		public Vector2 GetTextureScale(string propertyName) { Vector2 v; return m_Scales.TryGetValue(propertyName, out v) ? v : new Vector2(1f, 1f); }

		public void EnableKeyword(string keyword) { if (!m_Keywords.Contains(keyword)) m_Keywords.Add(keyword); }
		public void DisableKeyword(string keyword) { m_Keywords.Remove(keyword); }
		public bool IsKeywordEnabled(string keyword) { return m_Keywords.Contains(keyword); }

		public void CopyPropertiesFromMaterial(Material mat)
		{
			Material copy = new Material(mat);
			foreach (KeyValuePair<string, float> p in copy.m_Floats) m_Floats[p.Key] = p.Value;
			foreach (KeyValuePair<string, Color> p in copy.m_Colors) m_Colors[p.Key] = p.Value;
			foreach (KeyValuePair<string, Vector4> p in copy.m_Vectors) m_Vectors[p.Key] = p.Value;
			foreach (KeyValuePair<string, Texture> p in copy.m_Textures) m_Textures[p.Key] = p.Value;
		}
	}

	public enum FilterMode
	{
		Point = 0,
		Bilinear = 1,
		Trilinear = 2
	}

	public enum TextureWrapMode
	{
		Repeat = 0,
		Clamp = 1
	}

	public class Texture : Object
	{
		private int m_Width;
		private int m_Height;
		private FilterMode m_FilterMode = FilterMode.Bilinear;
		private TextureWrapMode m_WrapMode = TextureWrapMode.Repeat;

		protected Texture()
		{
		}

		public virtual int width { get { return m_Width; } set { m_Width = value; } }
		public virtual int height { get { return m_Height; } set { m_Height = value; } }
		public FilterMode filterMode { get { return m_FilterMode; } set { m_FilterMode = value; } }
		public TextureWrapMode wrapMode { get { return m_WrapMode; } set { m_WrapMode = value; } }
	}

	public enum TextureFormat
	{
		Alpha8 = 1,
		ARGB4444 = 2,
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5,
		RGB565 = 7
	}

	public sealed class Texture2D : Texture
	{
		private TextureFormat m_Format = TextureFormat.RGBA32;

		// Placeholder texture for Resources.
		private Texture2D() : this(2, 2)
		{
		}

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			m_Format = format;
		}

		public TextureFormat format { get { return m_Format; } }

		public void Apply() { }
		public void SetPixel(int x, int y, Color color) { }
		public Color GetPixel(int x, int y) { return new Color(1f, 1f, 1f, 1f); }

		public Rect[] PackTextures(Texture2D[] textures, int padding)
		{
			return PackTextures(textures, padding, 2048);
		}

		// Lays the textures side by side in one row and takes that size (at most maxSize a side);
		// each rect is the texture's place in 0..1 atlas coordinates.
		public Rect[] PackTextures(Texture2D[] textures, int padding, int maximumAtlasSize)
		{
			int w = 0, h = 0;
			for (int i = 0; i < textures.Length; i++)
			{
				if (textures[i] == null) continue;
				w += textures[i].width + (i > 0 ? padding : 0);
				h = Math.Max(h, textures[i].height);
			}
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
		Default = 7,
		ARGB2101010 = 8,
		DefaultHDR = 9,
		ARGBFloat = 11,
		RGFloat = 12,
		RGHalf = 13,
		RFloat = 14,
		RHalf = 15,
		R8 = 16
	}

	public class RenderTexture : Texture
	{
		private int m_Depth;
		private RenderTextureFormat m_Format = RenderTextureFormat.Default;
		private bool m_Created;
		private static RenderTexture s_Active;

		private RenderTexture() : this(Screen.width, Screen.height, 24)
		{
		}

		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
			m_Depth = depth;
		}

		public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
		{
			this.width = width;
			this.height = height;
			m_Depth = depth;
			m_Format = format;
		}

		public int depth { get { return m_Depth; } set { m_Depth = value; } }
		public RenderTextureFormat format { get { return m_Format; } set { m_Format = value; } }
		public static RenderTexture active { get { return s_Active; } set { s_Active = value; } }

		public bool Create() { m_Created = true; return true; }
		public bool IsCreated() { return m_Created; }
		public void Release() { m_Created = false; }

		public static RenderTexture GetTemporary(int width, int height)
		{
			return GetTemporary(width, height, 0, RenderTextureFormat.Default);
		}

		public static RenderTexture GetTemporary(int width, int height, int depthBuffer)
		{
			return GetTemporary(width, height, depthBuffer, RenderTextureFormat.Default);
		}

		public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format)
		{
			return new RenderTexture(width, height, depthBuffer, format);
		}

		public static void ReleaseTemporary(RenderTexture temp)
		{
			if (temp != null) temp.Release();
		}
	}

	public sealed class Sprite : Object
	{
		private Texture2D m_Texture;
		private Rect m_Rect;
		private Vector2 m_Pivot;

		// Placeholder art: Resources makes sprites with this constructor.
		private Sprite()
		{
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			Sprite s = new Sprite();
			s.m_Texture = texture;
			s.m_Rect = rect;
			s.m_Pivot = pivot;
			return s;
		}

		public Texture2D texture { get { return m_Texture; } }
		public Rect rect { get { return m_Rect; } }
		public Vector2 pivot { get { return m_Pivot; } }
	}

	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest) { }
		public static void Blit(Texture source, RenderTexture dest, Material mat) { }
		public static void Blit(Texture source, RenderTexture dest, Material mat, int pass) { }
		public static void Blit(Texture source, Material mat) { }
		public static void Blit(Texture source, Material mat, int pass) { }
	}

	public enum FogMode
	{
		Linear = 1,
		Exponential = 2,
		ExponentialSquared = 3
	}

	public static class RenderSettings
	{
		public static bool fog { get; set; }
		public static Color fogColor { get; set; }
		public static FogMode fogMode { get; set; }
		public static float fogDensity { get; set; }
		public static float fogStartDistance { get; set; }
		public static float fogEndDistance { get; set; }
		public static Color ambientLight { get; set; }
		public static Material skybox { get; set; }
	}
}
