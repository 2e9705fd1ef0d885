// Stands in for Unity's UI (UnityEngine.UI and the Canvas): the components keep their state
// plainly and draw nothing. A Button invokes onClick when Engine.Click reaches it; Slider,
// InputField and ScrollRect raise their value events when their value is set.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public enum RenderMode
	{
		ScreenSpaceOverlay = 0,
		ScreenSpaceCamera = 1,
		WorldSpace = 2
	}

	public sealed class Canvas : Behaviour
	{
		private RenderMode m_RenderMode;
		private Camera m_WorldCamera;
		private int m_SortingOrder;
		private string m_SortingLayerName = "Default";
		private bool m_OverrideSorting;

		public RenderMode renderMode { get { return m_RenderMode; } set { m_RenderMode = value; } }
		public Camera worldCamera { get { return m_WorldCamera; } set { m_WorldCamera = value; } }
		public int sortingOrder { get { return m_SortingOrder; } set { m_SortingOrder = value; } }
		public string sortingLayerName { get { return m_SortingLayerName; } set { m_SortingLayerName = value; } }
		public bool overrideSorting { get { return m_OverrideSorting; } set { m_OverrideSorting = value; } }

		// Without a renderer the order a canvas is drawn in is its sorting order.
		public int renderOrder { get { return m_SortingOrder; } }
	}
}

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		private Color m_Color = new Color(1f, 1f, 1f, 1f);
		private bool m_RaycastTarget = true;
		private Material m_Material;
		private float m_CrossFadeAlpha = 1f;
		private static Material s_DefaultMaterial;

		public virtual Color color { get { return m_Color; } set { m_Color = value; } }
		public virtual bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }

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

		// The fade is not timed: the alpha it ends at is kept.
		public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			m_CrossFadeAlpha = alpha;
		}
	}

	public abstract class MaskableGraphic : Graphic
	{
		private bool m_Maskable = true;

		public bool maskable { get { return m_Maskable; } set { m_Maskable = value; } }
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

		public enum FillMethod
		{
			Horizontal = 0,
			Vertical = 1,
			Radial90 = 2,
			Radial180 = 3,
			Radial360 = 4
		}

		private Sprite m_Sprite;
		private Sprite m_OverrideSprite;
		private Type m_Type;
		private FillMethod m_FillMethod = FillMethod.Radial360;
		private float m_FillAmount = 1f;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
		public Sprite overrideSprite { get { return m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; } set { m_OverrideSprite = value; } }
		public Type type { get { return m_Type; } set { m_Type = value; } }
		public FillMethod fillMethod { get { return m_FillMethod; } set { m_FillMethod = value; } }
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }

		// The rect takes the sprite's pixel size.
		public override void SetNativeSize()
		{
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
		public Rect uvRect { get { return m_UVRect; } set { m_UVRect = value; } }

		// The rect takes the texture's pixel size scaled by uvRect.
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
		private Font m_Font;
		private int m_FontSize = 14;
		private FontStyle m_FontStyle;
		private TextAnchor m_Alignment;

		public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
		public Font font { get { return m_Font; } set { m_Font = value; } }
		public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }
		public FontStyle fontStyle { get { return m_FontStyle; } set { m_FontStyle = value; } }
		public TextAnchor alignment { get { return m_Alignment; } set { m_Alignment = value; } }
	}

	public class Selectable : UIBehaviour
	{
		private bool m_Interactable = true;
		private Graphic m_TargetGraphic;

		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
		public Graphic targetGraphic { get { return m_TargetGraphic; } set { m_TargetGraphic = value; } }

		public virtual bool IsInteractable()
		{
			return m_Interactable;
		}
	}

	public class Button : Selectable, IPointerClickHandler
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

		// A click on an active, interactable button runs its listeners.
		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (!IsActive() || !IsInteractable()) return;
			m_OnClick.Invoke();
		}
	}

	public class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float>
		{
		}

		private float m_MinValue;
		private float m_MaxValue = 1f;
		private bool m_WholeNumbers;
		private float m_Value;
		private SliderEvent m_OnValueChanged = new SliderEvent();

		public float minValue { get { return m_MinValue; } set { m_MinValue = value; Set(m_Value, false); } }
		public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; Set(m_Value, false); } }
		public bool wholeNumbers { get { return m_WholeNumbers; } set { m_WholeNumbers = value; Set(m_Value, false); } }
		public SliderEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

		public virtual float value { get { return m_Value; } set { Set(value, true); } }

		public float normalizedValue
		{
			get { return Mathf.Approximately(m_MinValue, m_MaxValue) ? 0f : Mathf.InverseLerp(m_MinValue, m_MaxValue, m_Value); }
			set { this.value = Mathf.Lerp(m_MinValue, m_MaxValue, value); }
		}

		// The value is kept in [minValue, maxValue] (whole if wholeNumbers); a change is reported.
		protected virtual void Set(float input, bool sendCallback)
		{
			float v = Mathf.Clamp(input, Math.Min(m_MinValue, m_MaxValue), Math.Max(m_MinValue, m_MaxValue));
			if (m_WholeNumbers) v = Mathf.Round(v);
			if (m_Value == v) return;
			m_Value = v;
			if (sendCallback) m_OnValueChanged.Invoke(v);
		}
	}

	public class InputField : Selectable
	{
		public class SubmitEvent : UnityEvent<string>
		{
		}

		public class OnChangeEvent : UnityEvent<string>
		{
		}

		private string m_Text = "";
		private int m_CharacterLimit;
		private Text m_TextComponent;
		private SubmitEvent m_OnEndEdit = new SubmitEvent();
		private OnChangeEvent m_OnValueChanged = new OnChangeEvent();

		public int characterLimit { get { return m_CharacterLimit; } set { m_CharacterLimit = Math.Max(0, value); } }
		public Text textComponent { get { return m_TextComponent; } set { m_TextComponent = value; } }
		public SubmitEvent onEndEdit { get { return m_OnEndEdit; } set { m_OnEndEdit = value; } }
		public OnChangeEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

		// The text is cut to characterLimit, shown in textComponent, and a change is reported.
		public string text
		{
			get { return m_Text; }
			set
			{
				string v = value ?? "";
				if (m_CharacterLimit > 0 && v.Length > m_CharacterLimit) v = v.Substring(0, m_CharacterLimit);
				if (v == m_Text) return;
				m_Text = v;
				if (m_TextComponent != null) m_TextComponent.text = v;
				m_OnValueChanged.Invoke(v);
			}
		}
	}

	public class ScrollRect : UIBehaviour
	{
		public class ScrollRectEvent : UnityEvent<Vector2>
		{
		}

		private RectTransform m_Content;
		private bool m_Horizontal = true;
		private bool m_Vertical = true;
		private Vector2 m_Velocity;
		private Vector2 m_NormalizedPosition = new Vector2(0f, 1f);
		private ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();

		public RectTransform content { get { return m_Content; } set { m_Content = value; } }
		public bool horizontal { get { return m_Horizontal; } set { m_Horizontal = value; } }
		public bool vertical { get { return m_Vertical; } set { m_Vertical = value; } }
		public Vector2 velocity { get { return m_Velocity; } set { m_Velocity = value; } }
		public ScrollRectEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

		// The scroll position is kept as a plain value (0 left/bottom, 1 right/top); a change is reported.
		public Vector2 normalizedPosition
		{
			get { return m_NormalizedPosition; }
			set
			{
				if (m_NormalizedPosition == value) return;
				m_NormalizedPosition = value;
				m_OnValueChanged.Invoke(value);
			}
		}

		public float horizontalNormalizedPosition
		{
			get { return m_NormalizedPosition.x; }
			set { normalizedPosition = new Vector2(value, m_NormalizedPosition.y); }
		}

		public float verticalNormalizedPosition
		{
			get { return m_NormalizedPosition.y; }
			set { normalizedPosition = new Vector2(m_NormalizedPosition.x, value); }
		}

		public void StopMovement()
		{
			m_Velocity = Vector2.zero;
		}
	}

	public abstract class LayoutGroup : UIBehaviour
	{
		private RectOffset m_Padding = new RectOffset();
		private TextAnchor m_ChildAlignment = TextAnchor.UpperLeft;

		public RectOffset padding { get { return m_Padding; } set { m_Padding = value; } }
		public TextAnchor childAlignment { get { return m_ChildAlignment; } set { m_ChildAlignment = value; } }
	}

	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
		private float m_Spacing;
		private bool m_ChildForceExpandWidth = true;
		private bool m_ChildForceExpandHeight = true;

		public float spacing { get { return m_Spacing; } set { m_Spacing = value; } }
		public bool childForceExpandWidth { get { return m_ChildForceExpandWidth; } set { m_ChildForceExpandWidth = value; } }
		public bool childForceExpandHeight { get { return m_ChildForceExpandHeight; } set { m_ChildForceExpandHeight = value; } }
	}

	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
	}

	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
	}

	public class GridLayoutGroup : LayoutGroup
	{
		public enum Constraint
		{
			Flexible = 0,
			FixedColumnCount = 1,
			FixedRowCount = 2
		}

		private Vector2 m_CellSize = new Vector2(100f, 100f);
		private Vector2 m_Spacing = Vector2.zero;
		private Constraint m_Constraint;
		private int m_ConstraintCount = 2;

		public Vector2 cellSize { get { return m_CellSize; } set { m_CellSize = value; } }
		public Vector2 spacing { get { return m_Spacing; } set { m_Spacing = value; } }
		public Constraint constraint { get { return m_Constraint; } set { m_Constraint = value; } }
		public int constraintCount { get { return m_ConstraintCount; } set { m_ConstraintCount = Math.Max(1, value); } }
	}

	public class LayoutElement : UIBehaviour
	{
		private bool m_IgnoreLayout;
		private float m_MinWidth = -1f;
		private float m_MinHeight = -1f;
		private float m_PreferredWidth = -1f;
		private float m_PreferredHeight = -1f;
		private float m_FlexibleWidth = -1f;
		private float m_FlexibleHeight = -1f;

		public bool ignoreLayout { get { return m_IgnoreLayout; } set { m_IgnoreLayout = value; } }
		public float minWidth { get { return m_MinWidth; } set { m_MinWidth = value; } }
		public float minHeight { get { return m_MinHeight; } set { m_MinHeight = value; } }
		public float preferredWidth { get { return m_PreferredWidth; } set { m_PreferredWidth = value; } }
		public float preferredHeight { get { return m_PreferredHeight; } set { m_PreferredHeight = value; } }
		public float flexibleWidth { get { return m_FlexibleWidth; } set { m_FlexibleWidth = value; } }
		public float flexibleHeight { get { return m_FlexibleHeight; } set { m_FlexibleHeight = value; } }
	}

	public class RectMask2D : UIBehaviour
	{
	}

	public class Mask : UIBehaviour
	{
		private bool m_ShowMaskGraphic = true;

		public bool showMaskGraphic { get { return m_ShowMaskGraphic; } set { m_ShowMaskGraphic = value; } }
	}

	public abstract class BaseMeshEffect : UIBehaviour
	{
	}

	public class Shadow : BaseMeshEffect
	{
		private Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);
		private Vector2 m_EffectDistance = new Vector2(1f, -1f);

		public Color effectColor { get { return m_EffectColor; } set { m_EffectColor = value; } }
		public Vector2 effectDistance { get { return m_EffectDistance; } set { m_EffectDistance = value; } }
	}

	public class Outline : Shadow
	{
	}
}
