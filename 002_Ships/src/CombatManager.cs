/*
 * Holds inspector-wired references to the combat scene's managers and views, reached through
 * Combat.Manager. SettingsMew lazily loads the player's four projectile prefabs from Resources,
 * using the gun names stored in the current save.
 */
using Dominions;
using Ships;
using System;
using UnityEngine;
using Weapons;

public class CombatManager : MonoBehaviour
{
    public CollisionManager collisionManager;

    public SettingsMew _settings;
    public DamageManager damageManager;

    public ModalPanelView horizontalModal;

    public WinLoseManager winLoseManager;

    public DronesShip dronesShips;
    public EnemyFormationView enemyFormationView;

    public Transform hint;

    public AchievementsDescriptionView achievementsDescriptionView;
    public CombatPopupDescriptionView combatPopupDescriptionView;

    public EquipmentPanelView equipmentPanelView;
}

[Serializable]
public class SettingsMew
{
    /// <summary>
    /// Private and not serialized, so the prefab cache starts empty each session and fills on first
    /// access.
    /// </summary>
    private GameObject _alterProjectileLeft;
    private GameObject _alterProjectileRight;
    private GameObject _mainProjectileLeft;
    private GameObject _mainProjectileRight;

    public EffectManager effectManager;

    public HUDManager hudManager;

    public ModalPanel panel;

    public Ship shipPrefab;

    public GameObject mainProjectileLeft
    {
        // Any empty slot reloads all four prefabs. A path that Resources cannot find leaves the
        // field null, so that slot reloads on every read.
        get
        {
            if (!_mainProjectileLeft)
            {
                LoadProjectiles();
            }
            return _mainProjectileLeft;
        }
    }
    public GameObject alterProjectileLeft
    {
        get
        {
            if (!_alterProjectileLeft)
            {
                LoadProjectiles();
            }
            return _alterProjectileLeft;
        }
    }
    public GameObject mainProjectileRight
    {
        get
        {
            if (!_mainProjectileRight)
            {
                LoadProjectiles();
            }
            return _mainProjectileRight;
        }
    }
    public GameObject alterProjectileRight
    {
        get
        {
            if (!_alterProjectileRight)
            {
                LoadProjectiles();
            }
            return _alterProjectileRight;
        }
    }

    private void LoadProjectiles()
    {
        ShipData skirmishShipData = Common.manager.SaveManager.LoadCurrentSaveData().skirmishShipData;
        // Paths are built from the saved gun name plus "Main" or "Alter"; firstGun feeds the left
        // prefabs and secondGun feeds the right ones.
        _mainProjectileLeft = Resources.Load<GameObject>($"Projectiles/Player/{skirmishShipData.firstGun}Main");
        _alterProjectileLeft = Resources.Load<GameObject>($"Projectiles/Player/{skirmishShipData.firstGun}Alter");
        _mainProjectileRight = Resources.Load<GameObject>($"Projectiles/Player/{skirmishShipData.secondGun}Main");
        _alterProjectileRight = Resources.Load<GameObject>($"Projectiles/Player/{skirmishShipData.secondGun}Alter");
    }
}
