// Stand-in for UnityEngine.AudioSource and AudioClip. No sound is played: a source keeps its settings and
// tells its play position and whether it is playing from the game clock and the clip's length.
using System;
using System.Text;
using UnityEngine.Audio;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		int m_Samples;
		int m_Frequency = 44100;

		/// <summary>Seconds; 0 for a blank clip.</summary>
		public float length { get { return m_Frequency > 0 ? (float)m_Samples / m_Frequency : 0f; } }

		/// <summary>A silent clip of lengthSamples samples at frequency per second.</summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, m_Samples = lengthSamples, m_Frequency = frequency };
		}

		/// <summary>The clip of an audio file (stand-in only): a WAV file's clip has the length its header gives (its
		/// data's frames at its rate; the samples are not read); another file's is blank.</summary>
		internal static AudioClip FromFile(byte[] file)
		{
			AudioClip clip = new AudioClip();
			if (file.Length < 12 || Encoding.ASCII.GetString(file, 0, 4) != "RIFF" || Encoding.ASCII.GetString(file, 8, 4) != "WAVE")
				return clip;
			int frameBytes = 0;
			for (int at = 12, size; at + 8 <= file.Length && (size = BitConverter.ToInt32(file, at + 4)) >= 0; at += 8 + size + (size & 1))
			{
				string chunk = Encoding.ASCII.GetString(file, at, 4);
				if (chunk == "fmt " && at + 24 <= file.Length)
				{
					clip.m_Frequency = BitConverter.ToInt32(file, at + 12);
					frameBytes = BitConverter.ToInt16(file, at + 20);
				}
				else if (chunk == "data" && frameBytes > 0)
					clip.m_Samples = size / frameBytes;
			}
			return clip;
		}
	}

	public class AudioSource : Behaviour
	{
		bool m_Playing, m_Paused;
		float m_Start, m_Position, m_OneShotEnd = float.NegativeInfinity;
		float m_Volume = 1f;

		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public AudioMixerGroup outputAudioMixerGroup { get; set; }

		public float volume
		{
			get { return m_Volume; }
			set { m_Volume = Mathf.Clamp01(value); }
		}

		float Elapsed { get { return Time.time - m_Start; } }
		float Length { get { return clip != null ? clip.length : 0f; } }

		/// <summary>Playing the clip (to its end, or for ever when looping and the clip is not empty), or a one-shot.</summary>
		public bool isPlaying
		{
			get { return (m_Playing && (loop ? Length > 0f : Elapsed < Length)) || Time.time < m_OneShotEnd; }
		}

		/// <summary>Seconds into the clip; 0 when stopped or finished.</summary>
		public float time
		{
			get
			{
				if (m_Paused)
					return m_Position;
				if (!m_Playing || Length <= 0f)
					return 0f;
				if (loop)
					return Elapsed % Length;
				return Elapsed < Length ? Elapsed : 0f;
			}
			set
			{
				if (m_Playing)
					m_Start = Time.time - value;
				else
					m_Position = value;
			}
		}

		/// <summary>From the position time was set to while stopped or paused, else from the start.</summary>
		public void Play()
		{
			m_Start = Time.time - m_Position;
			m_Playing = true;
			m_Paused = false;
			m_Position = 0f;
		}

		public void Stop()
		{
			m_Playing = false;
			m_Paused = false;
			m_Position = 0f;
			m_OneShotEnd = float.NegativeInfinity;
		}

		public void Pause()
		{
			if (!m_Playing)
				return;
			m_Position = time;
			m_Playing = false;
			m_Paused = true;
		}

		public void UnPause()
		{
			if (!m_Paused)
				return;
			m_Start = Time.time - m_Position;
			m_Playing = true;
			m_Paused = false;
		}

		/// <summary>Sounds the clip once beside the source's own; the source counts as playing until it ends.</summary>
		public void PlayOneShot(AudioClip clip)
		{
			if (clip != null)
				m_OneShotEnd = Mathf.Max(m_OneShotEnd, Time.time + clip.length);
		}
	}
}
