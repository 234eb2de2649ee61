using UnityEngine;

	/// <summary>
	/// 	Уничтожает самый близкий вражеский корабль находящийся на экране(Время действия способности - 0)
	/// </summary>

[RequireComponent(typeof(DamnationMediator))]
public class Damnation : Souls.Soul 
{
	/// <summary>
	/// Assigned by the mediator from SoulsSettings at setup.
	/// </summary>
	[HideInInspector]
	public Souls.SoulsSettings.DamnationSettings settings;

	public LayerMask enemyMask;

	public GameObject hitEffect;

}
