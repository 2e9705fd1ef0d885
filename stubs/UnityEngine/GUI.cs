// Stands in for Unity's immediate-mode GUI (OnGUI): nothing is drawn and no button is ever
// pressed. Styles, fonts and offsets keep the values set on them.
using System;

namespace UnityEngine
{
	public enum TextAnchor
	{
		UpperLeft = 0,
		UpperCenter = 1,
		UpperRight = 2,
		MiddleLeft = 3,
		MiddleCenter = 4,
		MiddleRight = 5,
		LowerLeft = 6,
		LowerCenter = 7,
		LowerRight = 8
	}

	public enum FontStyle
	{
		Normal = 0,
		Bold = 1,
		Italic = 2,
		BoldAndItalic = 3
	}

	public sealed class Font : Object
	{
		public Font()
		{
		}

		public Font(string name)
		{
			this.name = name;
		}
	}

	public class RectOffset
	{
		private int m_Left;
		private int m_Right;
		private int m_Top;
		private int m_Bottom;

		public RectOffset()
		{
		}

		public RectOffset(int left, int right, int top, int bottom)
		{
			m_Left = left;
			m_Right = right;
			m_Top = top;
			m_Bottom = bottom;
		}

		public int left { get { return m_Left; } set { m_Left = value; } }
		public int right { get { return m_Right; } set { m_Right = value; } }
		public int top { get { return m_Top; } set { m_Top = value; } }
		public int bottom { get { return m_Bottom; } set { m_Bottom = value; } }
		public int horizontal { get { return m_Left + m_Right; } }
		public int vertical { get { return m_Top + m_Bottom; } }

		public override string ToString()
		{
			return string.Format("RectOffset (l:{0} r:{1} t:{2} b:{3})", m_Left, m_Right, m_Top, m_Bottom);
		}
	}

	public class GUIStyleState
	{
		private Texture2D m_Background;
		private Color m_TextColor = new Color(0f, 0f, 0f, 1f);

		public Texture2D background { get { return m_Background; } set { m_Background = value; } }
		public Color textColor { get { return m_TextColor; } set { m_TextColor = value; } }
	}

	public class GUIStyle
	{
		private GUIStyleState m_Normal = new GUIStyleState();
		private GUIStyleState m_Hover = new GUIStyleState();
		private GUIStyleState m_Active = new GUIStyleState();
		private int m_FontSize;
		private FontStyle m_FontStyle;
		private TextAnchor m_Alignment;
		private bool m_WordWrap;
		private bool m_RichText = true;
		private Font m_Font;
		private RectOffset m_Padding = new RectOffset();
		private RectOffset m_Margin = new RectOffset();

		public GUIStyle()
		{
		}

		public GUIStyle(GUIStyle other)
		{
			m_Normal = other.m_Normal;
			m_Hover = other.m_Hover;
			m_Active = other.m_Active;
			m_FontSize = other.m_FontSize;
			m_FontStyle = other.m_FontStyle;
			m_Alignment = other.m_Alignment;
			m_WordWrap = other.m_WordWrap;
			m_RichText = other.m_RichText;
			m_Font = other.m_Font;
		}

		public static GUIStyle none { get { return new GUIStyle(); } }

		public GUIStyleState normal { get { return m_Normal; } set { m_Normal = value; } }
		public GUIStyleState hover { get { return m_Hover; } set { m_Hover = value; } }
		public GUIStyleState active { get { return m_Active; } set { m_Active = value; } }
		public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }
		public FontStyle fontStyle { get { return m_FontStyle; } set { m_FontStyle = value; } }
		public TextAnchor alignment { get { return m_Alignment; } set { m_Alignment = value; } }
		public bool wordWrap { get { return m_WordWrap; } set { m_WordWrap = value; } }
		public bool richText { get { return m_RichText; } set { m_RichText = value; } }
		public Font font { get { return m_Font; } set { m_Font = value; } }
		public RectOffset padding { get { return m_Padding; } set { m_Padding = value; } }
		public RectOffset margin { get { return m_Margin; } set { m_Margin = value; } }
	}

	public sealed class GUISkin : Object
	{
		private GUIStyle m_Label = new GUIStyle();
		private GUIStyle m_Button = new GUIStyle();
		private GUIStyle m_Box = new GUIStyle();
		private GUIStyle m_TextField = new GUIStyle();

		public Font font { get; set; }
		public GUIStyle label { get { return m_Label; } set { m_Label = value; } }
		public GUIStyle button { get { return m_Button; } set { m_Button = value; } }
		public GUIStyle box { get { return m_Box; } set { m_Box = value; } }
		public GUIStyle textField { get { return m_TextField; } set { m_TextField = value; } }
	}

	public enum ScaleMode
	{
		StretchToFill = 0,
		ScaleAndCrop = 1,
		ScaleToFit = 2
	}

	public static class GUI
	{
		private static GUISkin s_Skin;

		public static Color color = new Color(1f, 1f, 1f, 1f);
		public static Color backgroundColor = new Color(1f, 1f, 1f, 1f);
		public static Color contentColor = new Color(1f, 1f, 1f, 1f);
		public static bool enabled = true;
		public static int depth;

		public static GUISkin skin
		{
			get { if (s_Skin == null) s_Skin = new GUISkin(); return s_Skin; }
			set { s_Skin = value; }
		}

		public static void Label(Rect position, string text) { }
		public static void Label(Rect position, string text, GUIStyle style) { }
		public static void Box(Rect position, string text) { }
		public static void Box(Rect position, string text, GUIStyle style) { }
		public static void DrawTexture(Rect position, Texture image) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { }
		public static bool Button(Rect position, string text) { return false; }
		public static bool Button(Rect position, string text, GUIStyle style) { return false; }
	}
}
