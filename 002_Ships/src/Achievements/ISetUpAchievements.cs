using System;
using UnityEngine;

namespace Achievements
{
	/// <summary>
	/// Класс для связи достижения со статистикой стима
	/// </summary>
	public interface ISetUpAchievements
	{
		/// <summary>
		/// Установить те ачивки которые есть в файле по id
		/// </summary>
		/// <param name="settings">Настройки ачивок</param>
		/// <param name="name">Имя ачивки</param>
		void SetUp(AchievementSettings settings, string name);
		/// <summary>
		/// Проверка от имени достижения
		/// </summary>
		Func<string, bool> IsDone { get; }
		/// <summary>
		/// Cтат ачивку выданной
		/// </summary>
		Action<string> SetDone { get; }
		/// <summary>
		/// Обновить статк
		/// </summary>
		Action<string, int> UpdateStats { get; }
	}
}
