// Stand-in for DG.Tweening.ShortcutExtensions (DOMove, DOLocalMove) and TweenSettingsExtensions
// (SetEase): the shortcuts create a tween on the Transform and start it; SetEase chains on it.
using UnityEngine;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return Start(new Tweener(target, endValue, duration, false, snapping));
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return Start(new Tweener(target, endValue, duration, true, snapping));
		}

		static Tweener Start(Tweener tween)
		{
			TweenRunner.Add(tween);
			return tween;
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			t.m_Ease = ease;
			return t;
		}
	}
}
