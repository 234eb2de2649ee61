// Stand-in for UnityEngine.Video (VideoPlayer, VideoClip, VideoSource). Nothing is decoded: a player is
// prepared from the frame after Prepare, and plays for the clip's length in game time.
namespace UnityEngine.Video
{
	public enum VideoSource
	{
		VideoClip = 0,
		Url = 1
	}

	public class VideoClip : Object
	{
		/// <summary>Seconds; 0 for a blank clip.</summary>
		public double length { get; internal set; }
		public uint width { get; internal set; }
		public uint height { get; internal set; }
	}

	public class VideoPlayer : Behaviour
	{
		VideoClip m_Clip;
		bool m_Preparing, m_Playing;
		float m_PrepareStart, m_PlayStart;
		Texture m_Texture;

		public bool playOnAwake { get; set; } = true;
		public VideoSource source { get; set; }
		public bool isLooping { get; set; }

		/// <summary>A new clip drops what was prepared or playing.</summary>
		public VideoClip clip
		{
			get { return m_Clip; }
			set
			{
				if (value == m_Clip)
					return;
				m_Clip = value;
				Stop();
			}
		}

		/// <summary>Preparing takes until the next frame (a later game time); playing counts as prepared.</summary>
		public bool isPrepared { get { return m_Playing || (m_Preparing && Time.time > m_PrepareStart); } }

		public bool isPlaying
		{
			get { return m_Playing && m_Clip != null && (isLooping ? m_Clip.length > 0 : Time.time - m_PlayStart < m_Clip.length); }
		}

		/// <summary>The picture, the clip's size, while prepared; null otherwise.</summary>
		public Texture texture
		{
			get
			{
				if (!isPrepared || m_Clip == null)
					return null;
				return m_Texture ?? (m_Texture = new Texture { width = (int)m_Clip.width, height = (int)m_Clip.height, name = m_Clip.name });
			}
		}

		/// <summary>A clip that has played to its end is stopped: it is prepared again, as a new one is.</summary>
		public void Prepare()
		{
			if (isPlaying || m_Preparing && !m_Playing)
				return;
			m_Preparing = true;
			m_Playing = false;
			m_PrepareStart = Time.time;
		}

		public void Play()
		{
			m_Preparing = true;
			m_Playing = true;
			m_PlayStart = Time.time;
		}

		public void Stop()
		{
			m_Preparing = false;
			m_Playing = false;
			m_Texture = null;
		}
	}
}
