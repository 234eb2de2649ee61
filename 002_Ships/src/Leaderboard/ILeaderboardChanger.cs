using System.Collections.Generic;
using UnityEngine;

namespace Leaderboard
{
	public enum LeaderboardChangers
	{
		/// <summary>
		/// None is zero, so the default selects no leaderboard backend.
		/// </summary>
		None,
		/// <summary>
		/// Steam is the only real backend listed; adding one means adding a member here.
		/// </summary>
		Steam
	}

	/// <summary>
	/// Интрфейс класса для выставления и получения стат
	/// </summary>
	public interface ILeaderboardChanger
	{
		/// <summary>
		/// Gets the current stat value.
		/// </summary>
		/// <returns>The current stat value.</returns>
		/// <param name="statName">Stat name.</param>
		int GetCurrentStatValue(string statName);

		/// <summary>
		/// Устанавливает значения статистики
		/// </summary>
		/// <param name="statName">Имя</param>
		/// <param name="value">Значение</param>
		void SetStatValue(string statName, int value);
		/// <summary>
		/// Получает список пользователей
		/// </summary>
		/// <returns>Список</returns>
		/// <param name="statName">Название статистики</param>
		/// <param name="positions">Сколько получить</param>
		/// <param name="startPos">С какой позиции</param>
		List<UserEntry> GetGlobalLeaderboard(string statName, int positions, int startPos);
		/// <summary>
		/// Получает список пользователей нашего уровня по статистике
		/// </summary>
		/// <returns>Список</returns>
		/// <param name="statName">Название статистики</param>
		/// <param name="above">Сколько показать выше себя</param>
		/// <param name="before">Сколько показать ниже себя</param>
		List<UserEntry> GetAroundLeaderboard(string statName, int above, int before);
	}
}
