/*
 * Adds a looping, stopped AudioSource for a clip at volume 0.2, sharing another source's mixer
 * group.
 */
using UnityEngine;

namespace Ships{
	class ShipConstructor{
		public static AudioSource CreateLoopSource(GameObject place, AudioSource src, AudioClip clip){
			var a = place.AddComponent<AudioSource>();
			a.outputAudioMixerGroup = src.outputAudioMixerGroup;
			a.loop = true;
			a.clip = clip;
			a.Stop();
			a.volume = 0.2f;
			return a;
		}
	}
}
