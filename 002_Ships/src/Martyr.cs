using UnityEngine;

/// <summary>
/// 	Уничтожает корабль игрока через определенный промежуток времени и уничтожает все вражеские корабли на экране(Время действия способности - 30)
/// </summary>

[RequireComponent(typeof(MartyrMediator))]
public class Martyr : Souls.Soul 
{
	/// <summary>
	/// Filled from SoulsSettings at setup rather than in the Inspector.
	/// </summary>
	[HideInInspector]
	public Souls.SoulsSettings.MartyrSettings settings;

	public GameObject effect;

	public GameObject hitEffect;

	public float hitDelay;

	public float hitEffectDuration;

	public Ships.HealthPoint HP;
}
