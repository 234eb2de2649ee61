/*
 * Builds the player's ship when the component starts. It picks ship data from the tutorial or the
 * save, adds saved bonus stats, creates the role system, and attaches the shield, fighter, guns,
 * spells and tactics. In roguelite combat it also adds saved equipment and temporary effects.
 * Several steps are coroutines that poll until a part's mediator or the role system reports ready,
 * so parts finish on later frames. While alive it forwards each tick to the ship's timings, and on
 * destroy it drops its signal listeners.
 */
using UnityEngine;
using Ships;
using static Combat;
using System.Collections;
using System.Collections.Generic;

public class CreateShipMediator : MonoBehaviour
{
    Ship ship;

    private void Start()
    {
        ship = GetComponent<Ship>();
        // Runs after ship is fetched, because CreateShip and the tick handler dereference it.
        OnRegister();
    }

    private void OnDestroy()
    {
        OnRemove();
    }

    public virtual void OnRegister()
    {
        // Subscribed before building, so timings update while parts are still being added on later
        // frames.
        Common.TickUpdateSignal.AddListener(TimingsUpdate);
        CreateShip();
    }

    public virtual void OnRemove()
    {
        Common.TickUpdateSignal.RemoveListener(TimingsUpdate);
        // ship stays null if Start never assigned it, so the death listener is removed only when a
        // ship was fetched.
        if (ship != null)
        {
            PlayerDeathSignal.RemoveListener(ship.Destroy);
        }
    }

    private void TimingsUpdate()
    {
        foreach (var timing in ship.timings)
        {
            timing.Value.Update();
        }
    }

    private void CreateShip()
    {
        ShipData currentShip = null;
        // Tutorial combat takes the ship from the tutorial's current step, and every other combat
        // type loads the saved current ship.
        if (Common.manager.gameManager.CurrentType == CombatType.TutorialCombat)
        {
            currentShip = Common.TutorialManager.tutorialSettings.GetCurrentData().playerShipData;
        } else
        {
            currentShip = Common.manager.SaveManager.LoadCurrentShipsData();
        }
        // Bonus primary stats always come from the saved ship, also in tutorial combat. They go
        // into roleSystemSettings under each PrimaryStats name before AddRoleSystem runs.
        var additionStats = Common.manager.SaveManager.LoadCurrentShipsData().additionalStats;
        ship.roleSystemSettings.AddStat(RoleSystem.RoleSystemInstance.PrimaryStats.Pride.ToString(), additionStats.pride);
        ship.roleSystemSettings.AddStat(RoleSystem.RoleSystemInstance.PrimaryStats.Ardor.ToString(), additionStats.ardor);
        ship.roleSystemSettings.AddStat(RoleSystem.RoleSystemInstance.PrimaryStats.Poise.ToString(), additionStats.poise);
        ship.roleSystemSettings.AddStat(RoleSystem.RoleSystemInstance.PrimaryStats.Acumen.ToString(), additionStats.acumen);
        ship.roleSystemSettings.AddStat(RoleSystem.RoleSystemInstance.PrimaryStats.Splendor.ToString(), additionStats.splendor);
        ship.roleSystemSettings.AddStat(RoleSystem.RoleSystemInstance.PrimaryStats.Transcendence.ToString(), additionStats.transcendence);
        // The role system must exist before the damage manager is configured and the achievement
        // check starts.
        var system = AddRoleSystem(currentShip);
        Manager.damageManager.ConfigureDamageManager(system);
        system.StartCoroutine(CheckForAchievements(system, currentShip));
        AddComponents(system);
        AddSprites(ship, currentShip);
        AddShield(currentShip.shield, currentShip.secondShield);
        AddFighter(currentShip.fighter);
        // Guns, spells and tactics run as concurrent coroutines, because each waits for its parts'
        // mediators before setting them up.
        StartCoroutine(AddGun(currentShip.firstGun, currentShip.secondGun));
        StartCoroutine(AddSpell(currentShip.spell, currentShip.secondSpell));
        StartCoroutine(AddTactic(currentShip.tactic, currentShip.secondTactic));
        if (Common.manager.gameManager.CurrentType == CombatType.Roguelite)
        {
            StartCoroutine(AddRogueliteEquipment());
            StartCoroutine(AddTempEffects());
        }
        PlayerDeathSignal.AddListener(ship.Destroy);
    }

    private void AddShield(ShieldNames firstShield, ShieldNames secondShield)
    {
        ship.shield = ShieldFactory.AddShield(firstShield, ship);
        Debug.Log("Add first shield: " + firstShield);
        ship.secondShield = ShieldFactory.AddShield(secondShield, ship);
        Debug.Log("Add second shield: " + secondShield);
    }

    private void AddFighter(FighterNames name)
    {
        ship.fighter = FighterFactory.AddFighter(name, ship);
        Debug.Log("Add fighter: " + name);
    }

    /// <summary>
    /// Each gun gets its own child GameObject at the ship's local origin for GunFactory to attach
    /// to. Setup waits, checking at each frame end, until the gun's mediator reports ready. The
    /// first gun's wait finishes before the second's begins, so when both exist SetUp(true) runs
    /// before SetUp(false). A null gun is skipped.
    /// </summary>
    IEnumerator AddGun(GunNames firstGunName, GunNames secondGunName)
    {
        var firstGun = new GameObject("FristGun");
        firstGun.transform.SetParent(ship.transform);
        firstGun.transform.localPosition = Vector3.zero;
        var secondGun = new GameObject("SecondGun");
        secondGun.transform.SetParent(ship.transform);
        secondGun.transform.localPosition = Vector3.zero;
        ship.firstGun = GunFactory.AddGun(firstGunName, ship, firstGun);
        Debug.Log("Add first gun: " + firstGunName);
        ship.secondGun = GunFactory.AddGun(secondGunName, ship, secondGun);
        Debug.Log("Add second gun: " + secondGunName);
        if (ship.firstGun != null)
        {
            while (!ship.firstGun.isInitMediator)
            {
                yield return new WaitForEndOfFrame();
            }
            ship.firstGun.SetUp(true);
        }
        if (ship.secondGun != null)
        {
            while (!ship.secondGun.isInitMediator)
            {
                yield return new WaitForEndOfFrame();
            }
            ship.secondGun.SetUp(false);
        }
    }

    IEnumerator AddTactic(TacticNames firstTactic, TacticNames secondTactic)
    {
        ship.tactic = TacticFactory.AddTactic(firstTactic, ship);
        Debug.Log("Add first tactic: " + firstTactic);
        ship.secondTactic = TacticFactory.AddTactic(secondTactic, ship);
        Debug.Log("Add second tactic: " + secondTactic);
        // Only a second tactic triggers this. It waits until the fighter's mediator is ready, then
        // adds a speed modifier built from StatChanger(0.3f, true, 1).
        if (ship.secondTactic != null)
        {
            while (!ship.fighter.isInitMediator)
            {
                yield return new WaitForEndOfFrame();
            }
            var speedMod = new RoleSystem.StatChanger(0.3f, true, 1);
            ship.fighter.AddSpeedModifier(speedMod);
        }
    }

    /// <summary>
    /// Same pattern as AddGun: each non-null spell waits for its mediator, and the first is set up
    /// with true before the second with false.
    /// </summary>
    IEnumerator AddSpell(SpellNames firstSpell, SpellNames secondSpell)
    {
        ship.spell = SpellFactory.AddSpell(firstSpell, ship);
        Debug.Log("Add first spell: " + firstSpell);
        ship.secondSpell = SpellFactory.AddSpell(secondSpell, ship);
        Debug.Log("Add second spell: " + secondSpell);
        if (ship.spell != null)
        {
            while (!ship.spell.isInitMediator)
            {
                yield return new WaitForEndOfFrame();
            }
            ship.spell.SetUp(true);
        }
        if (ship.secondSpell != null)
        {
            while (!ship.secondSpell.isInitMediator)
            {
                yield return new WaitForEndOfFrame();
            }
            ship.secondSpell.SetUp(false);
        }
    }



    /// <summary>
    /// Uses the RoleSystemInstance already on this GameObject rather than adding one. Tutorial
    /// combat builds it from the tutorial's player role system, while other types use
    /// roleSystemSettings as just topped up by CreateShip. Callers that need calculated stats wait
    /// on isCreateRoleSystem.
    /// </summary>
    private RoleSystem.RoleSystemInstance AddRoleSystem(ShipData data)
    {
        var properties = ship.roleSystemSettings.GetType().GetFields();
        var roleSystem = gameObject.gameObject.GetComponent<RoleSystem.RoleSystemInstance>();

        if (Common.manager.gameManager.CurrentType == CombatType.TutorialCombat)
        {
            roleSystem.CreateRoleSystem(Common.TutorialManager.tutorialSettings.GetCurrentData().playerRoleSystem, true);
        } else
        {
            roleSystem.CreateRoleSystem(ship.roleSystemSettings, true);
        }
        return roleSystem;
    }

    private void AddComponents(RoleSystem.RoleSystemInstance roleSystem)
    {
        StartCoroutine(WaitAddComponents(roleSystem));
    }

    /// <summary>
    /// Adds the energy, health and spirit components at once. It then waits one real-time second,
    /// unaffected by Time.timeScale, and then until the role system is created, so the calculated
    /// Energy, Structure and Spirit stats are available. Each setter's return value goes to the
    /// damage manager's AddListener.
    /// </summary>
    private IEnumerator WaitAddComponents(RoleSystem.RoleSystemInstance roleSystem)
    {
        var energy = gameObject.gameObject.AddComponent<Ships.Energy>();
        var health = gameObject.gameObject.AddComponent<Ships.HealthPoint>();
        var spirit = gameObject.gameObject.AddComponent<Spirit>();

        yield return new WaitForSecondsRealtime(1.0f);
        yield return new WaitWhile(() => !roleSystem.isCreateRoleSystem);
        Manager.damageManager.AddListener(energy.SetEnergy(roleSystem.GetStat(RoleSystem.RoleSystemInstance.CalculatedStats.Energy)));
        Manager.damageManager.AddListener(health.SetHeathPointsUp(roleSystem.GetStat(RoleSystem.RoleSystemInstance.CalculatedStats.Structure)));
        Manager.damageManager.AddListener(spirit.SetSpirit(roleSystem.GetStat(RoleSystem.RoleSystemInstance.CalculatedStats.Spirit)));
    }

    /// <summary>
    /// Waits for role system creation so calculated stats exist, then grants at most one stack per
    /// achievement for this build.
    /// </summary>
    private IEnumerator CheckForAchievements(RoleSystem.RoleSystemInstance roleSystem, ShipData data)
    {
        yield return new WaitWhile(() => !roleSystem.isCreateRoleSystem);
        var manager = Achievements.AchievementManager.Instance;
        CheckFaithArmorAchievement(manager, roleSystem, data);
        CheckIHavePoerAchievement(manager, roleSystem);
    }

    private void CheckIHavePoerAchievement(Achievements.AchievementManager manager, RoleSystem.RoleSystemInstance roleSystem)
    {
        // The threshold is inclusive: Regen of exactly 35 earns the stack, and 34.9 does not.
        if (roleSystem.GetStat(RoleSystem.RoleSystemInstance.CalculatedStats.Regen) >= 35f)
        {
            manager.AddStacksToAchievement("I_HAVE_POWER_ACH", 1);
        }
    }

    private void CheckFaithArmorAchievement(Achievements.AchievementManager manager, RoleSystem.RoleSystemInstance roleSystem, ShipData data)
    {
        // Also inclusive: Armor of 60 qualifies, and 59.9 does not.
        if (roleSystem.GetStat(RoleSystem.RoleSystemInstance.CalculatedStats.Armor) >= 60f)
        {
            manager.AddStacksToAchievement("FAITH_ARMOR_ACH", 1);
        }
    }




    /// <summary>
    /// FighterNames.Null and ShieldNames.Null mean no sprite is loaded for that slot.
    /// </summary>
    private void AddSprites(Ship reference, ShipData data)
    {
        // shipSprite stays null without a fighter, which also turns off the Sermon repositioning
        // below.
        GameObject shipSprite = null;
        if (data.fighter != FighterNames.Null)
        {
            // The prefab path is the fighter enum name under Ships/Ships/, and the Animator on its
            // root is kept as animFighter.
            shipSprite = Instantiate(Resources.Load<GameObject>("Ships/Ships/" + data.fighter), reference.transform);
            reference.animFighter = shipSprite.GetComponent<Animator>();
        }
        if (data.shield != ShieldNames.Null)
        {
            var shield = Instantiate(Resources.Load("Ships/Dominions/" + data.shield), reference.transform) as GameObject;
            // A Sermon shield moves onto the fighter sprite's ShieldPosition child when both
            // exist, and any other shield keeps the prefab's placement under the ship.
            if (data.shield == ShieldNames.Sermon && shipSprite != null && shield != null)
            {
                var shieldPosition = shipSprite.transform.Find("ShieldPosition");
                if (shieldPosition != null)
                {
                    shield.transform.position = shieldPosition.position;
                }
            }
        }
        if (data.secondShield != ShieldNames.Null)
        {
            var shield = Instantiate(Resources.Load("Ships/Dominions/" + data.secondShield), reference.transform) as GameObject;
            if (data.secondShield == ShieldNames.Sermon && shipSprite != null && shield != null)
            {
                var shieldPosition = shipSprite.transform.Find("ShieldPosition");
                if (shieldPosition != null)
                {
                    shield.transform.position = shieldPosition.position;
                }
            }
        }
    }

    /// <summary>
    /// Temporary effects are created only after the role system exists. Each effect is built once
    /// and that single instance is added count times. So count 3 means one component activated
    /// three times, and count 0 builds it but never activates it.
    /// </summary>
    private IEnumerator AddTempEffects()
    {
        RogueliteData roguliteData = Common.manager.SaveManager.LoadRogueliteData();
        List<RogueliteEquipmentView> list = new List<RogueliteEquipmentView>();

        yield return new WaitWhile(() => !GetComponent<RoleSystem.RoleSystemInstance>().isCreateRoleSystem);
        foreach (RogueliteData.TempEffect tempEffect in roguliteData.tempEffects)
        {
            var equipment = RogueliteEquipmentFactory.AddEquipment(tempEffect.name, ship);
            if (equipment != null)
            {
                for (var i = 0; i < tempEffect.count; i++)
                {
                    list.Add(equipment);
                }
            }
            else
            {
                Debug.LogError(tempEffect.name + " is null");
            }
        }
        foreach (var tempEffect in list)
        {
            // Each entry waits until its equipment reports setup done, and the Unity bool check
            // then skips instances destroyed in the meantime.
            yield return new WaitWhile(() => !tempEffect.isSetUp);
            if (tempEffect)
            {
                tempEffect.Activate();
                Debug.Log("Add temp effect: " + (tempEffect.GetType().Name));
            }
        }
    }

    private IEnumerator AddRogueliteEquipment()
    {
        RogueliteData data = Common.manager.SaveManager.LoadRogueliteData();
        List<RogueliteEquipmentView> list = new List<RogueliteEquipmentView>();
        foreach (RogueliteEquipmentName item in data.equipment)
        {
            // Six and Eight are added only while the roguelite data holds a temp effect of the
            // same name with tickCount above zero. Every other entry is added unconditionally.
            switch (item)
            {
                case RogueliteEquipmentName.Six:
                    if (Common.manager.SaveManager.LoadRogueliteData().ContainsTempEffect(RogueliteEquipmentName.Six) &&
                        Common.manager.SaveManager.LoadRogueliteData().GetTempEffect(RogueliteEquipmentName.Six).tickCount > 0)
                    {
                        AddEquipment(item);
                    }
                    break;
                case RogueliteEquipmentName.Eight:
                    if (Common.manager.SaveManager.LoadRogueliteData().ContainsTempEffect(RogueliteEquipmentName.Eight) &&
                        Common.manager.SaveManager.LoadRogueliteData().GetTempEffect(RogueliteEquipmentName.Eight).tickCount > 0)
                    {
                        AddEquipment(item);
                    }
                    break;
                default:
                    AddEquipment(item);
                    break;
            }
        }
        foreach (var equipment in list)
        {
            yield return new WaitWhile(() => !equipment.isSetUp);
            if (equipment)
            {
                equipment.Activate();
                Debug.Log("Add equip: " + (equipment.GetType().Name));
            }
        }

        // Appends non-null factory results to the list captured from the enclosing coroutine, and
        // logs null results instead.
        void AddEquipment(RogueliteEquipmentName name)
        {
            var equipment = RogueliteEquipmentFactory.AddEquipment(name, ship);
            if (equipment)
            {
                list.Add(equipment);
            }
            else
            {
                Debug.LogError(name + " is null");
            }
        }
    }
}
