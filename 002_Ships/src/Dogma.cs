using UnityEngine;

	/// <summary>
	/// 	Устанавливает/возвразает точку места прибытия корабля(Время действия способности - 0)
	/// </summary>
[RequireComponent(typeof(DogmaMediator))]
public class Dogma : Souls.Soul 
{
	/// <summary>
	/// Vector3.zero means no point is stored, so the world origin itself cannot be saved.
	/// </summary>
	[HideInInspector]
	public Vector3 lastPosition;
	[HideInInspector]
	public Souls.SoulsSettings.DogmaSettings settings;

	public GameObject setPositionEffect, teleportEffect;

	public GameObject currentSetPosEffect;

	public Ships.ColorHUD colorHUD;
}
