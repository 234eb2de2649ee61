using UnityEngine;

[RequireComponent(typeof(IconoclastMediator))]
	/// <summary>
	/// 	Уничтожает все вражеские корабли находящиеся в красной зоне(хп меньше 30%) на экране
	/// </summary>
public class Iconoclast : Souls.Soul 
{
	/// <summary>
	/// Filled from SoulsSettings at setup rather than in the Inspector.
	/// </summary>
	[HideInInspector]
	public Souls.SoulsSettings.IconoclastSettings settings;

	public GameObject hitEffect;
}
