using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Souls;
using Weapons;
using SFX;

/// <summary>
/// 	По нажатию кнопки уничтожает все вражеские снаряды с экрана(Время действия способности - 0.5 секунд)
/// </summary>

public class BaseAbsolutionMediator : BaseSoulMediator
{
    protected Absolution view;

    protected override float baseSoulDamage => view.settings.baseDamage;


    /// <summary>
    /// 	In writer
    /// </summary>
    protected virtual void RegisterSoul()
    {
        base.RegisterSoul(view);
    }

    /// <summary>
    /// 	Sets the settings.
    /// </summary>
    protected override void AdditionalSettings(SoulsSettings settings)
    {
        view.settings = settings.absolution;
    }

    /// <summary>
    /// 	Определяет способность как "True" и Переводит ее в режим обработки.
    /// </summary>
    protected override void Fire()
    {
        // Returns without effect when no enemy projectile container exists in the scene.
        if (GameObject.Find("EnemyProjectiles") == null)
            return;


        var projectiles = GameObject.Find("EnemyProjectiles").GetComponentsInChildren<EnemyProjectile>();



        if (projectiles == null || projectiles.Length == 0)
            return;

        // The coroutine runs on the view, so it stops if that object is disabled.
        view.StartCoroutine(DestroyProjectiles(projectiles));
    }
    #region [ Methods ] 

    /// <summary>
    /// 	Уничтожает вражеские снаряды.
    /// </summary>
    IEnumerator DestroyProjectiles(EnemyProjectile[] projectiles)
    {
        for (int i = 0; i < projectiles.Length; i++)
        {
            // One projectile is removed per physics step, so clearing N projectiles takes N fixed
            // updates.
            yield return new WaitForFixedUpdate();
            projectiles[i].CollisionProjectile();
        }
    }
    #endregion

    /// <summary>
    /// 	Borrows the soul fire.
    /// </summary>
    protected override void SoulFire()
    {
        // Spirit is charged only when the equipment is not blocked, and the spell fires only if
        // that charge succeeds.
        if (view.ship.blockEquipment[view.GetType().ToString()]||!Combat.Manager.damageManager.TakeDamageBySpirit(view.settings.cost, view.isSpellUseStructure, view.spellMultyCount)
            )
            return;

        base.SoulFire();
    }
}
