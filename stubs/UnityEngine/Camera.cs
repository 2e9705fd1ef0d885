// Stands in for Unity's Camera, Screen and RectTransformUtility. Nothing is rendered: a camera
// keeps its settings and maps points with a plain perspective or orthographic projection onto a
// fixed screen.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CameraClearFlags
	{
		Skybox = 1,
		Color = 2,
		SolidColor = 2,
		Depth = 3,
		Nothing = 4
	}

	public class Camera : Behaviour
	{
		private static readonly List<Camera> s_Cameras = new List<Camera>();

		private float m_FieldOfView = 60f;
		/// <summary>
		/// The near plane is fixed at Unity's default of 0.3 with no setter, unlike Unity's
		/// settable nearClipPlane, so every ray from ScreenPointToRay starts at that distance.
		/// </summary>
		private float m_NearClipPlane = 0.3f;
		private bool m_Orthographic;
		private float m_OrthographicSize = 5f;
		private float m_Aspect = -1f;
		private float m_Depth;
		private CameraClearFlags m_ClearFlags = CameraClearFlags.Skybox;
		private Color m_BackgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		private RenderTexture m_TargetTexture;
		/// <summary>
		/// The viewport rectangle is fixed to the whole target and has no rect property, unlike
		/// Unity's Camera.rect, so pixelRect always covers the full screen or render texture.
		/// </summary>
		private Rect m_Rect = new Rect(0f, 0f, 1f, 1f);

		public Camera()
		{
			s_Cameras.Add(this);
		}

		public float fieldOfView { get { return m_FieldOfView; } set { m_FieldOfView = value; } }
		public bool orthographic { get { return m_Orthographic; } set { m_Orthographic = value; } }
		public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }
		public float depth { get { return m_Depth; } set { m_Depth = value; } }
		public CameraClearFlags clearFlags { get { return m_ClearFlags; } set { m_ClearFlags = value; } }
		public Color backgroundColor { get { return m_BackgroundColor; } set { m_BackgroundColor = value; } }
		public RenderTexture targetTexture { get { return m_TargetTexture; } set { m_TargetTexture = value; } }

		public float aspect
		{
			get { return m_Aspect > 0f ? m_Aspect : (pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f); }
			set { m_Aspect = value; }
		}

		private float TargetWidth { get { return m_TargetTexture != null ? m_TargetTexture.width : Screen.width; } }
		private float TargetHeight { get { return m_TargetTexture != null ? m_TargetTexture.height : Screen.height; } }

		public Rect pixelRect
		{
			get { return new Rect(m_Rect.x * TargetWidth, m_Rect.y * TargetHeight, m_Rect.width * TargetWidth, m_Rect.height * TargetHeight); }
		}

		public int pixelWidth { get { return (int)(m_Rect.width * TargetWidth); } }
		public int pixelHeight { get { return (int)(m_Rect.height * TargetHeight); } }

		// The first enabled camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				List<Camera> all = Live();
				for (int i = 0; i < all.Count; i++)
				{
					if (all[i].gameObject.CompareTag("MainCamera")) return all[i];
				}
				return null;
			}
		}

		private static List<Camera> Live()
		{
			List<Camera> live = new List<Camera>();
			for (int i = s_Cameras.Count - 1; i >= 0; i--)
			{
				if (s_Cameras[i] == null) s_Cameras.RemoveAt(i);
			}
			for (int i = 0; i < s_Cameras.Count; i++)
			{
				Camera c = s_Cameras[i];
				if (c.enabled && !c.gameObject.m_Template && c.gameObject.activeInHierarchy) live.Add(c);
			}
			return live;
		}

		// Camera space: x right, y up, z forward from the camera's position (scale plays no part).
		private Vector3 ToCamera(Vector3 world)
		{
			Transform t = transform;
			return Quaternion.Inverse(t.rotation) * (world - t.position);
		}

		private Vector3 FromCamera(Vector3 local)
		{
			Transform t = transform;
			return t.position + t.rotation * local;
		}

		private float HalfHeightAt(float z)
		{
			if (m_Orthographic) return m_OrthographicSize;
			return z * (float)Math.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad);
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 p = ToCamera(position);
			float hh = HalfHeightAt(p.z);
			float hw = hh * aspect;
			if (hh == 0f) return new Vector3(0.5f, 0.5f, p.z);
			return new Vector3(0.5f + 0.5f * p.x / hw, 0.5f + 0.5f * p.y / hh, p.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float hh = HalfHeightAt(position.z);
			float hw = hh * aspect;
			Vector3 local = new Vector3((position.x - 0.5f) * 2f * hw, (position.y - 0.5f) * 2f * hh, position.z);
			return FromCamera(local);
		}


		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			Rect r = pixelRect;
			return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(ToViewport(position));
		}

		private Vector3 ToViewport(Vector3 position)
		{
			Rect r = pixelRect;
			return new Vector3(r.width != 0f ? (position.x - r.x) / r.width : 0f, r.height != 0f ? (position.y - r.y) / r.height : 0f, position.z);
		}

		/// <summary>
		/// Private in this stub, while Unity's ViewportPointToRay is public, so callers here can
		/// only cast rays from screen points.
		/// </summary>
		private Ray ViewportPointToRay(Vector3 position)
		{
			if (m_Orthographic)
			{
				Vector3 origin = ViewportToWorldPoint(new Vector3(position.x, position.y, m_NearClipPlane));
				return new Ray(origin, transform.rotation * Vector3.forward);
			}
			Vector3 near = ViewportToWorldPoint(new Vector3(position.x, position.y, m_NearClipPlane));
			return new Ray(near, near - transform.position);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return ViewportPointToRay(ToViewport(position));
		}
	}

	// A fixed screen of 720×1280.
	public static class Screen
	{
		private static int s_Width = 720;
		private static int s_Height = 1280;

		public static int width { get { return s_Width; } }
		public static int height { get { return s_Height; } }
	}

	public static class RectTransformUtility
	{
		// The screen point's ray (from the camera, or straight into the screen without one) meets
		// the rectangle's plane; the result is that point in the rectangle's local space.
		private static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
		{
			worldPoint = Vector2.zero;
			Ray ray;
			if (cam != null) ray = cam.ScreenPointToRay(new Vector3(screenPoint.x, screenPoint.y, 0f));
			else ray = new Ray(new Vector3(screenPoint.x, screenPoint.y, -100f), Vector3.forward);
			Vector3 normal = rect.rotation * Vector3.back;
			float denom = Vector3.Dot(normal, ray.direction);
			if (Math.Abs(denom) < 1e-6f) return false;
			float t = Vector3.Dot(rect.position - ray.origin, normal) / denom;
			if (t < 0f) return false;
			worldPoint = ray.GetPoint(t);
			return true;
		}

		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			localPoint = Vector2.zero;
			Vector3 world;
			if (!ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out world)) return false;
			localPoint = rect.InverseTransformPoint(world);
			return true;
		}
	}
}
