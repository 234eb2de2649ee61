using UnityEngine;

/// <summary>
/// 	По нажатию кнопки уничтожает все вражеские снаряды с экрана(Время действия способности - 0.5 секунд)
/// </summary>

[RequireComponent(typeof(AbsolutionMediator))]
public class Absolution : Souls.Soul
{
    /// <summary>
    /// Filled from SoulsSettings when the mediator applies settings, not from the Inspector.
    /// </summary>
    [HideInInspector]
    public Souls.SoulsSettings.AbsolutionSettings settings;
}
