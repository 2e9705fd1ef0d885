// Stands in for Unity's audio: no sound is made. An AudioSource keeps its clip and settings and
// whether it plays; a clip that does not loop stops playing once its length has passed.
using System;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		private float m_Length = 1f;
		private int m_Channels = 2;
		private int m_Frequency = 44100;

		// Placeholder sound: Resources makes clips with this constructor.
		private AudioClip()
		{
		}

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			clip.m_Channels = channels;
			clip.m_Frequency = frequency;
			clip.m_Length = frequency > 0 ? (float)lengthSamples / frequency : 0f;
			return clip;
		}

		public float length { get { return m_Length; } set { m_Length = value; } }
		public int channels { get { return m_Channels; } }
		public int frequency { get { return m_Frequency; } }
		public int samples { get { return (int)(m_Length * m_Frequency); } }
	}

	public class AudioSource : Behaviour
	{
		private AudioClip m_Clip;
		private bool m_Loop;
		private float m_Volume = 1f;
		private float m_Pitch = 1f;
		private bool m_Mute;
		private bool m_PlayOnAwake = true;
		private int m_Priority = 128;
		private float m_SpatialBlend;
		private bool m_Playing;
		private bool m_Paused;
		private float m_StartTime;
		private float m_PausedAt;

		public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
		public bool loop { get { return m_Loop; } set { m_Loop = value; } }
		public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
		public float pitch { get { return m_Pitch; } set { m_Pitch = value; } }
		public bool mute { get { return m_Mute; } set { m_Mute = value; } }
		public bool playOnAwake { get { return m_PlayOnAwake; } set { m_PlayOnAwake = value; } }
		public int priority { get { return m_Priority; } set { m_Priority = value; } }
		public float spatialBlend { get { return m_SpatialBlend; } set { m_SpatialBlend = value; } }

		public bool isPlaying
		{
			get
			{
				if (!m_Playing || m_Paused) return false;
				if (m_Loop || m_Clip == null) return m_Clip != null;
				if (Elapsed() >= m_Clip.length)
				{
					m_Playing = false;
					return false;
				}
				return true;
			}
		}

		public float time
		{
			get
			{
				if (!m_Playing || m_Clip == null) return 0f;
				float t = m_Paused ? m_PausedAt : Elapsed();
				return m_Loop && m_Clip.length > 0f ? t % m_Clip.length : Math.Min(t, m_Clip.length);
			}
			set { m_StartTime = Time.time - value / (m_Pitch != 0f ? m_Pitch : 1f); }
		}

		private float Elapsed()
		{
			return (Time.time - m_StartTime) * m_Pitch;
		}

		public void Play()
		{
			m_Playing = m_Clip != null;
			m_Paused = false;
			m_StartTime = Time.time;
		}

		public void Play(ulong delay)
		{
			Play();
		}

		public void PlayDelayed(float delay)
		{
			Play();
			m_StartTime = Time.time + delay;
		}

		public void Stop()
		{
			m_Playing = false;
			m_Paused = false;
		}

		public void Pause()
		{
			if (!m_Playing || m_Paused) return;
			m_PausedAt = Elapsed();
			m_Paused = true;
		}

		public void UnPause()
		{
			if (!m_Paused) return;
			m_Paused = false;
			m_StartTime = Time.time - m_PausedAt / (m_Pitch != 0f ? m_Pitch : 1f);
		}

		// A one-shot plays over the source's clip and leaves its state alone.
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
	}
}
