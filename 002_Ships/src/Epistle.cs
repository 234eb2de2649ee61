using UnityEngine;

	/// <summary>
	/// 	Уничтожает вражеский корабль совпадающий по цвету с действующим цветом местоположения корабля(Время действия способности - 0)
	/// </summary>
[RequireComponent(typeof(EpistleMediator))]
public class Epistle : Souls.Soul 
{
	[HideInInspector]
	public Souls.SoulsSettings.EpistleSettings settings;

	public GameObject hitEffect;

	public Ships.ColorHUD colorHUD;

	/// <summary>
	/// Each read advances the colour HUD to its next colour.
	/// </summary>
	public EnemyColor getMainColor => colorHUD.GetNextColor();
}
