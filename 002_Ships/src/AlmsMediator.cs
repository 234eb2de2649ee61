using UnityEngine;
using Ships;

	/// <summary>
	/// 	Ограниченно делает уязвимыми и неуязвимыми корабли противника(Время действия способности - Бесконечно) 
	/// </summary>

public class AlmsMediator : BaseAlmsMediator
{
	/// <summary>
	/// 	Регестрирует способность в системе
	/// </summary>
	public override void OnRegister()
	{	
		// The view must be set before the base registration, which may read it.
		view = GetComponent<Alms>();
		base.OnRegister();
		
		RegisterSoul();
	}
}
