// Stands in for Unity's UI (UnityEngine.UI and the Canvas): the components keep their state
// plainly and draw nothing. A click that reaches a Button stops there; ScrollRect raises its value
// event when its position is set.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public sealed class Canvas : Behaviour
	{
		private Camera m_WorldCamera;
		private int m_SortingOrder;
		private string m_SortingLayerName = "Default";

		public Camera worldCamera { get { return m_WorldCamera; } set { m_WorldCamera = value; } }
		public int sortingOrder { get { return m_SortingOrder; } set { m_SortingOrder = value; } }
		public string sortingLayerName { get { return m_SortingLayerName; } set { m_SortingLayerName = value; } }

		// Without a renderer the order a canvas is drawn in is its sorting order.
		public int renderOrder { get { return m_SortingOrder; } }
	}
}

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		private Color m_Color = new Color(1f, 1f, 1f, 1f);
		private Material m_Material;
		private static Material s_DefaultMaterial;

		public virtual Color color { get { return m_Color; } set { m_Color = value; } }

		public static Material defaultGraphicMaterial
		{
			get
			{
				if (s_DefaultMaterial == null)
				{
					s_DefaultMaterial = new Material(Shader.Find("UI/Default"));
					s_DefaultMaterial.name = "Default UI Material";
				}
				return s_DefaultMaterial;
			}
		}

		public virtual Material material { get { return m_Material != null ? m_Material : defaultGraphicMaterial; } set { m_Material = value; } }

		public RectTransform rectTransform { get { return transform as RectTransform; } }
		public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }

		public virtual void SetNativeSize() { }
	}

	public abstract class MaskableGraphic : Graphic
	{
	}

	public class Image : MaskableGraphic
	{
		public enum Type
		{
			Simple = 0,
			Sliced = 1,
			Tiled = 2,
			Filled = 3
		}

		private Sprite m_Sprite;
		private Sprite m_OverrideSprite;
		private Type m_Type;
		private float m_FillAmount = 1f;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
		public Sprite overrideSprite { get { return m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; } set { m_OverrideSprite = value; } }
		public Type type { get { return m_Type; } set { m_Type = value; } }
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }

		// The rect takes the sprite's pixel size.
		public override void SetNativeSize()
		{
			// Unity divides the sprite's size by the image's pixels per unit; here the raw rect is
			// used, and with the all-zero sprite rect this sets a zero size.
			Sprite s = overrideSprite;
			RectTransform rt = rectTransform;
			if (s == null || rt == null) return;
			rt.sizeDelta = new Vector2(s.rect.width, s.rect.height);
		}
	}

	public class RawImage : MaskableGraphic
	{
		private Texture m_Texture;
		private Rect m_UVRect = new Rect(0f, 0f, 1f, 1f);

		public Texture texture { get { return m_Texture; } set { m_Texture = value; } }

		// The rect takes the texture's pixel size scaled by m_UVRect.
		public override void SetNativeSize()
		{
			RectTransform rt = rectTransform;
			if (m_Texture == null || rt == null) return;
			rt.sizeDelta = new Vector2(m_Texture.width * m_UVRect.width, m_Texture.height * m_UVRect.height);
		}
	}

	public class Text : MaskableGraphic
	{
		private string m_Text = "";

		public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
	}

	public class Selectable : UIBehaviour
	{
	}

	/// <summary>
	/// Unity's Button raises onClick on a click when it is active and interactable; this one has no
	/// onClick event and does nothing.
	/// </summary>
	public class Button : Selectable, IPointerClickHandler
	{
		// A click stops at the button (nothing here adds listeners to it).
		public virtual void OnPointerClick(PointerEventData eventData)
		{
		}
	}

	public class Slider : Selectable
	{
		private float m_MinValue;
		private float m_MaxValue = 1f;
		private bool m_WholeNumbers;
		private float m_Value;

		public virtual float value { get { return m_Value; } set { Set(value, true); } }

		// The value is kept in [m_MinValue, m_MaxValue] (whole if m_WholeNumbers).
		protected virtual void Set(float input, bool sendCallback)
		{
			// sendCallback is ignored and no event is raised; Unity's Slider invokes
			// onValueChanged when the value changes and sendCallback is true.
			float v = Mathf.Clamp(input, Math.Min(m_MinValue, m_MaxValue), Math.Max(m_MinValue, m_MaxValue));
			if (m_WholeNumbers) v = Mathf.Round(v);
			m_Value = v;
		}
	}

	public class InputField : Selectable
	{
		private string m_Text = "";
		private int m_CharacterLimit;
		private Text m_TextComponent;

		// The text is cut to m_CharacterLimit and shown in m_TextComponent.
		public string text
		{
			get { return m_Text; }
			set
			{
				string v = value ?? "";
				if (m_CharacterLimit > 0 && v.Length > m_CharacterLimit) v = v.Substring(0, m_CharacterLimit);
				// No onValueChanged event is raised here; Unity's InputField raises it when the
				// text changes.
				if (v == m_Text) return;
				m_Text = v;
				if (m_TextComponent != null) m_TextComponent.text = v;
			}
		}
	}

	public class ScrollRect : UIBehaviour
	{
		public class ScrollRectEvent : UnityEvent<Vector2>
		{
		}

		private RectTransform m_Content;
		private Vector2 m_NormalizedPosition = new Vector2(0f, 1f);
		private ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();

		public RectTransform content { get { return m_Content; } set { m_Content = value; } }
		public ScrollRectEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

		// The scroll position is kept as a plain value (0 left/bottom, 1 right/top); a change is reported.
		public Vector2 normalizedPosition
		{
			get { return m_NormalizedPosition; }
			set
			{
				// The content is not moved; Unity repositions the content to match the new value.
				if (m_NormalizedPosition == value) return;
				m_NormalizedPosition = value;
				m_OnValueChanged.Invoke(value);
			}
		}

		public float verticalNormalizedPosition
		{
			get { return m_NormalizedPosition.y; }
			set { normalizedPosition = new Vector2(m_NormalizedPosition.x, value); }
		}
	}

	public abstract class LayoutGroup : UIBehaviour
	{
		private RectOffset m_Padding = new RectOffset();

		public RectOffset padding { get { return m_Padding; } set { m_Padding = value; } }
	}

	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
	}

	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
	}

	public class GridLayoutGroup : LayoutGroup
	{
		private Vector2 m_CellSize = new Vector2(100f, 100f);
		private Vector2 m_Spacing = Vector2.zero;

		public Vector2 cellSize { get { return m_CellSize; } set { m_CellSize = value; } }
		public Vector2 spacing { get { return m_Spacing; } set { m_Spacing = value; } }
	}

	public class LayoutElement : UIBehaviour
	{
		private float m_PreferredHeight = -1f;

		public float preferredHeight { get { return m_PreferredHeight; } set { m_PreferredHeight = value; } }
	}

	public class RectMask2D : UIBehaviour
	{
	}

	public class Mask : UIBehaviour
	{
	}

	public abstract class BaseMeshEffect : UIBehaviour
	{
	}

	public class Shadow : BaseMeshEffect
	{
		private Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);

		public Color effectColor { get { return m_EffectColor; } set { m_EffectColor = value; } }
	}

	public class Outline : Shadow
	{
	}
}
