using UnityEngine;

namespace Ships
{
	/// <summary>
	/// Модификатор для поведения
	/// </summary>
	public interface IModifier
    {
        /// <summary>
        /// The returned bool is the only result the caller gets back from the modifier.
        /// </summary>
        bool Modify();
    }
}

namespace Ships
{
	/// <summary>
	/// Модификатор для стрельбы
	/// </summary>
	public interface IFIreModifier
	{
		/// <summary>
		/// Returns a fire mode instead of a flag, so the modifier chooses the mode directly.
		/// </summary>
		Enemy.FireModes Modify();
	}
}
