using UnityEngine;
using Souls;
using Ships;
using Weapons;
using SFX;

	/// <summary>
	/// 	Уничтожает вражеский корабль совпадающий по цвету с действующим цветом местоположения корабля(Время действия способности - 0)
	/// </summary>

public class BaseEpistleMediator : BaseSoulMediator
{
    protected Epistle view;
    protected override float baseSoulDamage => view.settings.baseDamage;

    protected override void AdditionalSettings(SoulsSettings settings)
    {
        view.settings = settings.epistle;
        view.hitEffect = Combat.Manager._settings.effectManager.manager.GetEffectByName("SpawnEnemy", EffectManager.EffectHolder.Enemy);

        view.colorHUD = GameObject.FindObjectOfType<HUDManager>().AddColorHUDComponent();
    }

    protected virtual void DamageEnemy(Collider2D col, SpellProjectile proj)
    {
        // Non-boss enemies of the projectile colour, and any purple enemy, are moved to a random
        // point. A collider without an Enemy component (the screen border) is left alone.
        if (((!col.GetComponent<BossView>() && col.GetComponent<Enemy>() && col.GetComponent<Enemy>().shipColor == proj.color) || (col.GetComponent<Enemy>() && col.GetComponent<Enemy>().shipColor == EnemyColor.purple)))
        {
            col.transform.position = RandomPosition();

            new Effect(view.hitEffect).StartEffect(col.transform.position);
        }
        // The projectile is consumed even when the colour does not match.
        proj.Destroy();
    }

    #region [Methods]
    protected override void SoulFire()
    {
        if (view.ship.blockEquipment[view.GetType().ToString()] ||
            !Combat.Manager.damageManager.TakeDamageBySpirit(view.settings.cost,
            view.isSpellUseStructure, view.spellMultyCount))
            return;

        base.SoulFire();
    }

	/// <summary>
	/// 	Determines the ability as "True" and Переводит ее в режим обработки.
	/// </summary>
	protected override void Fire()
    {
        var localVO = new PoolProjectileVo(view.settings.projectile, transform, 1);

        Combat.CreateProjectileSignal.Dispatch(localVO);

        var cast = localVO.newProjectile;
        var spellProj = cast.GetComponent<SpellProjectile>();

        spellProj.SetProjectileUp(transform.position);

        spellProj.GetComponent<Rigidbody2D>().velocity = Vector3.up * view.settings.speed;

        spellProj.collisionEnterSignal.AddListener(DamageEnemy);

        spellProj.needSetColor = true;

        // Read once because each read advances the HUD colour.
        var mainColor = view.getMainColor;
        spellProj.SetColor(mainColor);

        foreach (var trans in spellProj.GetComponentsInChildren<Transform>())
            NewSetColorCommand.SetColorHSV(mainColor, trans, 1f);
    }
    #endregion


    /// <summary>
    /// Lands within the middle 80 percent of width and 25 to 90 percent of screen height, in world
    /// space.
    /// </summary>
    private Vector3 RandomPosition() => (Vector2)Camera.main.ScreenToWorldPoint(
                     new Vector3(Random.Range(Screen.width * 0.1f, Screen.width * 0.9f),
                     Random.Range(Screen.height * 0.25f, Screen.height * 0.9f)));
}
