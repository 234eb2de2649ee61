// Stand-in for DG.Tweening.Tween and Tweener: a tween that moves a Transform's world or local position
// from where it is when the tween starts (its first update, as in DOTween) to an end value over a
// duration of scaled game time. It plays at once and is dropped when done (DOTween's autoKill) or when
// its target is destroyed.
using System;
using UnityEngine;

namespace DG.Tweening
{
	public abstract class Tween
	{
		internal Ease m_Ease = Ease.OutQuad;
		internal float m_Duration;
		float m_Elapsed;
		bool m_Started;

		internal abstract bool TargetAlive { get; }
		internal abstract void Startup();
		internal abstract void Apply(float easedShare);

		/// <summary>Moves the tween on by dt seconds; true once it has reached its end.</summary>
		internal bool Advance(float dt)
		{
			if (!m_Started)
			{
				m_Started = true;
				Startup();
			}
			m_Elapsed += dt;
			if (m_Duration <= 0f || m_Elapsed >= m_Duration)
			{
				Apply(1f);
				return true;
			}
			Apply(EaseFormulas.Evaluate(m_Ease, m_Elapsed / m_Duration));
			return false;
		}
	}

	public class Tweener : Tween
	{
		readonly Transform m_Target;
		readonly Vector3 m_End;
		readonly bool m_Local;
		readonly bool m_Snapping;
		Vector3 m_Start;

		internal Tweener(Transform target, Vector3 endValue, float duration, bool local, bool snapping)
		{
			m_Target = target;
			m_End = endValue;
			m_Duration = duration;
			m_Local = local;
			m_Snapping = snapping;
		}

		internal override bool TargetAlive { get { return m_Target; } }

		internal override void Startup()
		{
			m_Start = m_Local ? m_Target.localPosition : m_Target.position;
		}

		internal override void Apply(float easedShare)
		{
			Vector3 value = m_Start + (m_End - m_Start) * easedShare;
			if (m_Snapping)
				value = new Vector3((float)Math.Round(value.x), (float)Math.Round(value.y), (float)Math.Round(value.z));
			if (m_Local)
				m_Target.localPosition = value;
			else
				m_Target.position = value;
		}
	}
}
