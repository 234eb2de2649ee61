// Stand-in for UnityEngine.UI.Graphic and MaskableGraphic: the base of the drawn UI elements. It
// keeps the colour and the alpha fade that the code sets; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour
	{
		[SerializeField]
		Color m_Color = Color.white;

		float m_FadeFrom = 1f;
		float m_FadeTo = 1f;
		float m_FadeStart;
		float m_FadeDuration;

		public virtual Color color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}

		/// <summary>Fades the alpha the element is drawn with (not color) to alpha over duration seconds.</summary>
		public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			m_FadeFrom = fadeAlpha;
			m_FadeTo = alpha;
			m_FadeStart = Time.time;
			m_FadeDuration = duration;
		}

		/// <summary>The drawn alpha of the fade, at the current time (the stand-in's one clock, also when ignoreTimeScale).</summary>
		internal float fadeAlpha
		{
			get
			{
				if (m_FadeDuration <= 0f)
					return m_FadeTo;
				return Mathf.Lerp(m_FadeFrom, m_FadeTo, (Time.time - m_FadeStart) / m_FadeDuration);
			}
		}
	}

	public abstract class MaskableGraphic : Graphic
	{
	}
}
