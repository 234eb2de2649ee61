using UnityEngine;
using Souls;
using Weapons;
using SFX;

/// <summary>
/// 	По нажатию кнопки уничтожает все вражеские снаряды с экрана(Время действия способности - 0.5 секунд)
/// </summary>

public class AbsolutionMediator : BaseAbsolutionMediator
{
    /// <summary>
    /// 	Регестрирует способность в системе
    /// </summary>
    public override void OnRegister()
    {
        // The view must be set before the base registration, which may read it.
        view = GetComponent<Absolution>();
        base.OnRegister();

        RegisterSoul();
    }
}
