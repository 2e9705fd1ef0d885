// Stands in for Unity's immediate-mode GUI (OnGUI): nothing is drawn and no button is ever
// pressed. Styles and offsets keep the values set on them.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity's RectOffset, this one has no bottom and no horizontal or vertical sums; left,
	/// right and top only keep what is set on them.
	/// </summary>
	public class RectOffset
	{
		private int m_Left;
		private int m_Right;
		private int m_Top;

		public RectOffset()
		{
		}

		public int left { get { return m_Left; } set { m_Left = value; } }
		public int right { get { return m_Right; } set { m_Right = value; } }
		public int top { get { return m_Top; } set { m_Top = value; } }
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
		private int m_FontSize;

		public GUIStyle()
		{
		}

		public GUIStyleState normal { get { return m_Normal; } set { m_Normal = value; } }
		public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }
	}

	public sealed class GUISkin : Object
	{
		private GUIStyle m_Button = new GUIStyle();
		private GUIStyle m_Box = new GUIStyle();

		public GUIStyle button { get { return m_Button; } set { m_Button = value; } }
		public GUIStyle box { get { return m_Box; } set { m_Box = value; } }
	}

	public static class GUI
	{
		private static GUISkin s_Skin;

		public static GUISkin skin
		{
			get { if (s_Skin == null) s_Skin = new GUISkin(); return s_Skin; }
			set { s_Skin = value; }
		}

		public static void Label(Rect position, string text, GUIStyle style) { }
		public static bool Button(Rect position, string text) { return false; }
	}
}
