// Part of the DOTween stand-in, in the place of DOTween's hidden [DOTween] object: a behaviour on a
// GameObject kept across scene loads, made on the first tween, that moves every live tween on each
// Update by the game time passed since its last Update (scaled time: a paused game pauses tweens).
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	sealed class TweenRunner : MonoBehaviour
	{
		static TweenRunner s_Runner;
		readonly List<Tween> m_Tweens = new List<Tween>();
		float m_LastTime;

		internal static void Add(Tween tween)
		{
			if (!s_Runner)
			{
				GameObject go = new GameObject("[DOTween]");
				DontDestroyOnLoad(go);
				s_Runner = go.AddComponent<TweenRunner>();
				s_Runner.m_LastTime = Time.time;
			}
			s_Runner.m_Tweens.Add(tween);
		}

		void Update()
		{
			float dt = Mathf.Max(0f, Time.time - m_LastTime);
			m_LastTime = Time.time;
			// In creation order, so of two tweens on one target the newer one sets the value last.
			foreach (Tween tween in m_Tweens.ToArray())
			{
				if (!tween.TargetAlive || tween.Advance(dt))
					m_Tweens.Remove(tween);
			}
		}
	}
}
