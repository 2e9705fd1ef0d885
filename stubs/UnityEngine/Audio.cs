// Stands in for Unity's audio: no sound is made. An AudioSource keeps its clip and settings and
// whether it plays; a clip that does not loop stops playing once its length has passed.
using System;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		private float m_Length = 1f;

		// Placeholder sound: Resources makes clips with this constructor.
		private AudioClip()
		{
		}

		public float length { get { return m_Length; } set { m_Length = value; } }
	}

	public class AudioSource : Behaviour
	{
		private AudioClip m_Clip;
		private bool m_Loop;
		private float m_Pitch = 1f;
		private bool m_Playing;
		private float m_StartTime;

		public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
		public bool loop { get { return m_Loop; } set { m_Loop = value; } }
		public float pitch { get { return m_Pitch; } set { m_Pitch = value; } }

		public bool isPlaying
		{
			get
			{
				if (!m_Playing) return false;
				if (m_Loop || m_Clip == null) return m_Clip != null;
				if (Elapsed() >= m_Clip.length)
				{
					m_Playing = false;
					return false;
				}
				return true;
			}
		}

		private float Elapsed()
		{
			return (Time.time - m_StartTime) * m_Pitch;
		}

		public void Play()
		{
			m_Playing = m_Clip != null;
			m_StartTime = Time.time;
		}

		public void Stop()
		{
			m_Playing = false;
		}
	}
}
