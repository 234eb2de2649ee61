using UnityEngine;

namespace Ships
{
	/// <summary>
	/// Все эффекты которые можно сделать на корабле
	/// </summary>
	public interface IEffectOnShip
	{
		/// <summary>
		/// This overload takes an explicit duration; the other overload takes none, so its lifetime
		/// comes from the duration property or from StopEffect.
		/// </summary>
		GameObject StartEffect(Vector3 place, float duration, Transform parent);
		GameObject StartEffect(Vector3 place, Transform parent);

		/// <summary>
		/// The default is false, so unless told otherwise the effect is not cut off immediately.
		/// </summary>
		void StopEffect(bool isImmediatelyOff = false);

		float duration { get; }
		GameObject effect { get; }
	}
}
