// Stand-in for DG.Tweening.Ease: the eases the game names (Linear) and the one a tween has when none
// is set (OutQuad, DOTween's documented default), with their standard (Penner) formulas.
namespace DG.Tweening
{
	public enum Ease
	{
		Linear = 1,
		OutQuad = 6
	}

	static class EaseFormulas
	{
		/// <summary>The eased share of the way for a share t (0..1) of the duration.</summary>
		internal static float Evaluate(Ease ease, float t)
		{
			switch (ease)
			{
				case Ease.OutQuad:
					return -t * (t - 2f);
				default:
					return t;
			}
		}
	}
}
