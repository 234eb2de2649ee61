using UnityEngine;

namespace RoleSystem
{
	/// <summary>
	/// Класс для изменений характеристик
	/// </summary>
	public interface IStatChanger
	{
		/// <summary>
		/// The value is passed by ref, so the changer edits the caller's stat in place, and several
		/// changers stack in the order they are called.
		/// </summary>
		void Change(ref float statValue);
	}
}
