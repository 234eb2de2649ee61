// Stand-in for UnityEngine.Audio (AudioMixer, AudioMixerGroup, AudioMixerSnapshot). Nothing is mixed: a
// mixer keeps the exposed parameters set on it, hands out one group per path, and remembers the
// snapshot it was last sent to.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		readonly Dictionary<string, float> m_Parameters = new Dictionary<string, float>();
		readonly Dictionary<string, AudioMixerGroup> m_Groups = new Dictionary<string, AudioMixerGroup>();
		internal AudioMixerSnapshot m_Snapshot;

		/// <summary>A blank mixer exposes every parameter the code sets.</summary>
		public bool SetFloat(string name, float value)
		{
			m_Parameters[name] = value;
			return true;
		}

		/// <summary>False, and 0, for a parameter never set.</summary>
		public bool GetFloat(string name, out float value)
		{
			return m_Parameters.TryGetValue(name, out value);
		}

		/// <summary>The group at that path ("Master/Effects"), the same one each time; a blank mixer has the groups asked for.</summary>
		public AudioMixerGroup[] FindMatchingGroups(string subPath)
		{
			string path = subPath.Trim('/');
			AudioMixerGroup group;
			if (!m_Groups.TryGetValue(path, out group))
			{
				group = new AudioMixerGroup { name = path.Substring(path.LastIndexOf('/') + 1), audioMixer = this };
				m_Groups[path] = group;
			}
			return new[] { group };
		}
	}

	public class AudioMixerGroup : Object
	{
		public AudioMixer audioMixer { get; internal set; }
	}

	public class AudioMixerSnapshot : Object
	{
		public AudioMixer audioMixer { get; internal set; }

		/// <summary>Its mixer (none for a blank snapshot) takes this snapshot; the fade takes no time here.</summary>
		public void TransitionTo(float timeToReach)
		{
			if (audioMixer != null)
				audioMixer.m_Snapshot = this;
		}
	}
}
