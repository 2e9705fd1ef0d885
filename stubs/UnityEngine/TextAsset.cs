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

		// For binary files: bytes as read, text as UTF-8.
		public TextAsset(byte[] bytes)
		{
			m_Bytes = bytes ?? new byte[0];
			m_Text = Encoding.UTF8.GetString(m_Bytes);
		}

		public string text { get { return m_Text; } }
		public byte[] bytes { get { return m_Bytes; } }

		public override string ToString() { return m_Text; }
	}
}
