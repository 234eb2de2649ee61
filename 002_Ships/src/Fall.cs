using UnityEngine;

	/// <summary>
	/// 	Самоуничтожает корабль игрока и уничтожает все вражеские корабли находящиеся на экране(Время действия способности - 3)
	/// </summary>

[RequireComponent(typeof(FallMediator))]
public class Fall : Souls.Soul 
{  
    /// <summary>
    /// Filled from SoulsSettings at setup rather than in the Inspector.
    /// </summary>
    [HideInInspector]
    public Souls.SoulsSettings.FallSettings settings;

    public AudioSource SFX;
    public AudioClip explosionSFX;
    public float transitionRange, hitDelay, hitEffectDuration;
    public GameObject effectPrefab, hitEffectPrefab;
}
