using UnityEngine;

	/// <summary>
	/// 	Раз в определенный промежуток времени и/или при нанесении урона: Повышает прочность корабля игрока, Увеличивает урон от стрельбы, Сокращает время перезарядки(Время действия способности - 20сек)
	/// </summary>
[RequireComponent(typeof(MaranathaMediator))]
public class Maranatha : Souls.Soul 
{
	/// <summary>
	/// Filled from SoulsSettings at setup rather than in the Inspector.
	/// </summary>
	[HideInInspector]
	public Souls.SoulsSettings.MaranathaSettings settings;

	public GameObject buffEffect, ImmuneEffect;
}
