// Stands in for Unity's TextAsset: the content of a text file that Resources loads.
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		private string m_Text;
		private byte[] m_Bytes;

		public TextAsset() : this("")
		{
		}

		public TextAsset(string text)
		{
			m_Text = text ?? "";
			m_Bytes = Encoding.UTF8.GetBytes(m_Text);
		}

		// A file as read: bytes as they are, text as UTF-8 without a byte order mark.
		internal TextAsset(byte[] bytes)
		{
			m_Bytes = bytes ?? new byte[0];
			string s = Encoding.UTF8.GetString(m_Bytes);
			m_Text = s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
		}

		public string text { get { return m_Text; } }

		public override string ToString() { return m_Text; }
	}
}
