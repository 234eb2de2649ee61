using Ships;
namespace Acts
{
	/// <summary>
	/// Интерфейс для гнетения
	/// </summary>
	public interface IOpressionBuff
	{
		/// <summary>
		/// Наложить эффект
		/// </summary>
		/// <param name="enemy">Класс врага, который накладывает гнетение</param>
		/// <param name="ship">Корабль</param>
		void Apply(Ships.Enemy enemy, Ship ship);
		/// <summary>
		/// Снять эффект
		/// </summary>
		/// <param name="enemy">Класс врага, который накладывает гнетение</param>
		/// <param name="ship">Корабль</param>
		void Remove(Ships.Enemy enemy, Ship ship = null);
	}
}
