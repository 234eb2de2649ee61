/*
 * Colored buffs that enemies carry, each changing a speed or stat modifier. They read their
 * multipliers from a shared static settings object. In Apply, a buff builds new modifier objects
 * and stores them in fields, and Remove detaches those same objects. That pairing means one buff
 * instance tracks one Apply at a time, and Remove must follow an Apply that ran to completion.
 * PurpleBuff wraps one instance of each of the other four. The PowerOfOppression act clears the
 * static settings when it is destroyed.
 */
using RoleSystem;
using Ships;
using System.Collections.Generic;
using UnityEngine;
using static RoleSystem.RoleSystemInstance;

namespace Acts
{
    /// <summary>
    /// The constructor replaces the static instance, so the most recently built object wins. Every
    /// Apply below dereferences instance, so one must exist first. Note that the parameter order is
    /// blue, red, yellow, green.
    /// </summary>
    public class OpressionBuffsSettings
    {
        public static OpressionBuffsSettings instance;
        public float BlueBuffMultiplier;
        public float GreenBuffMultiplier;
        public float RedBuffMultiplier;
        public float YellowBuffMultiplier;
        public OpressionBuffsSettings(float blue, float red, float yellow, float green)
        {
            instance = this;
            this.BlueBuffMultiplier = blue;
            this.RedBuffMultiplier = red;
            this.YellowBuffMultiplier = yellow;
            this.GreenBuffMultiplier = green;
        }
    }

    public class YellowBuff : IOpressionBuff
    {
        Ships.EnemyMovement.ISpeedModifier changer;
        private EnemyMovement enemyMovement;
        private bool shouldStopEffect;
        /// <summary>
        /// A second Apply before Remove overwrites both cached fields, so Remove would then undo
        /// only the newer modifier.
        /// </summary>
        public void Apply(Enemy enemy, Ship ship = null)
        {


            if (enemy == null)
                return;
            enemyMovement = enemy.GetComponent<EnemyMovement>();
            changer = new Ships.EnemyMovement.MultiplySpeedModifier(OpressionBuffsSettings.instance.YellowBuffMultiplier);
            enemyMovement.AddSpeedModifier(changer);
            enemy.identityBuff.Apply(enemy);
        }

        public void Remove(Enemy enemy, Ship ship = null)
        {
            // Remove uses the movement component and modifier cached by Apply, not components
            // looked up from the enemy argument.
            enemyMovement.RemoveSpeedModifier(changer);
            enemy.identityBuff.Remove(enemy);
            shouldStopEffect = true;
        }
    }
    public class GreenBuff : IOpressionBuff
    {
        RoleSystem.IStatChanger changer;
        private RoleSystemInstance roleSystem;

        public void Apply(Enemy enemy, Ship ship = null)
        {
            if (enemy == null)
                return;
            roleSystem = enemy.GetComponent<RoleSystemInstance>();
            // The Blast changer is created on every call, even when the stat is absent and the
            // changer is never attached.
            changer = new StatChanger(OpressionBuffsSettings.instance.GreenBuffMultiplier, false);
            // Remove checks the same key, so adding and removing stay symmetric when an enemy has
            // no Blast stat.
            if (roleSystem.ShipStats.ContainsKey(CalculatedStats.Blast.ToString()))
            {
                roleSystem.ShipStats[CalculatedStats.Blast.ToString()].AddChanger(changer);
            }
            enemy.identityBuff.Apply(enemy);
        }

        public void Remove(Enemy enemy, Ship ship = null)
        {
            if (roleSystem.ShipStats.ContainsKey(CalculatedStats.Blast.ToString()))
            {
                roleSystem.ShipStats[CalculatedStats.Blast.ToString()].RemoveChanger(changer);
            }
            enemy.identityBuff.Remove(enemy);
        }
    }
    public class BlueBuff : IOpressionBuff
    {
        RoleSystem.IStatChanger changer;
        RoleSystem.IStatChanger changer2;
        private bool shouldStopEffect;

        public void Apply(Enemy enemy, Ship ship = null)
        {

            // Unlike the other buffs, this one needs the ship, because the armor term is read from
            // it.
            if (enemy == null || ship == null)
                return;

            changer = new RoleSystem.SimpleStatMultilier(OpressionBuffsSettings.instance.BlueBuffMultiplier);
            // The second factor comes from the ship's armor: an armor of 20 gives 1 - 20 * 0.01 =
            // 0.8, and an armor of 100 gives 0.
            changer2 = new RoleSystem.SimpleStatMultilier(1f - (ship.GetComponent<RoleSystemInstance>().ShipStats[CalculatedStats.Armor.ToString()]._value * 0.01f));
            if (enemy.roleSystem.ShipStats.ContainsKey(CalculatedStats.Damage.ToString()))
            {
                var temp = enemy.roleSystem.ShipStats[CalculatedStats.Damage.ToString()];
                temp.AddChanger(changer2);
                temp.AddChanger(changer);
            }
            enemy.identityBuff.Apply(enemy);

        }

        /// <summary>
        /// Remove looks up enemy.roleSystem again instead of caching it, and detaches both changer
        /// objects that Apply created.
        /// </summary>
        public void Remove(Enemy enemy, Ship ship = null)
        {
            shouldStopEffect = true;
            if (enemy.roleSystem.ShipStats.ContainsKey(CalculatedStats.Damage.ToString()))
            {
                var temp = enemy.roleSystem.ShipStats[CalculatedStats.Damage.ToString()];
                temp.RemoveChanger(changer2);
                temp.RemoveChanger(changer);
            }
            enemy.identityBuff.Remove(enemy);
        }
    }
    public class RedBuff : IOpressionBuff
    {
        RoleSystem.IStatChanger changer;
        private RoleSystemInstance roleSystem;
        private bool shouldStopEffect;

        public void Apply(Enemy enemy, Ship ship = null)
        {
            if (enemy == null)
                return;
            // The role system is cached here, and Remove relies on it rather than on the enemy
            // passed in.
            roleSystem = enemy.GetComponent<RoleSystemInstance>();
            changer = new RoleSystem.SimpleStatMultilier(OpressionBuffsSettings.instance.RedBuffMultiplier);
            if (roleSystem.ShipStats.ContainsKey(CalculatedStats.Damage.ToString()))
            {
                roleSystem.ShipStats[CalculatedStats.Damage.ToString()].AddChanger(changer);
            }
            enemy.identityBuff.Apply(enemy);
        }

        public void Remove(Enemy enemy, Ship ship = null)
        {
            shouldStopEffect = true;
            if (roleSystem.ShipStats.ContainsKey(CalculatedStats.Damage.ToString()))
            {
                roleSystem.ShipStats[CalculatedStats.Damage.ToString()].RemoveChanger(changer);
            }
            enemy.identityBuff.Remove(enemy);
        }
    }
    /// <summary>
    /// Each wrapped buff keeps its own cached state. Because each one calls identityBuff.Apply, the
    /// identity buff is applied four times and removed four times.
    /// </summary>
    public class PurpleBuff : IOpressionBuff
    {

        private readonly BlueBuff blueBuff;
        private readonly GreenBuff greenBuff;
        private readonly RedBuff redBuff;
        private readonly YellowBuff yellowBuff;

        public PurpleBuff()
        {
            this.redBuff = new RedBuff();
            this.yellowBuff = new YellowBuff();
            this.blueBuff = new BlueBuff();
            this.greenBuff = new GreenBuff();
        }
        public void Apply(Enemy enemy, Ship ship = null)
        {
            // Both arguments are required here because BlueBuff reads armor from the ship; without
            // this check only some of the colors would apply.
            if (enemy == null || ship == null)
                return;

            this.redBuff.Apply(enemy, ship);
            this.yellowBuff.Apply(enemy, ship);
            this.blueBuff.Apply(enemy, ship);
            this.greenBuff.Apply(enemy, ship);
        }

        public void Remove(Enemy enemy, Ship ship = null)
        {
            this.redBuff.Remove(enemy);
            this.yellowBuff.Remove(enemy);
            // Only BlueBuff receives the ship; the other three Remove methods ignore it.
            this.blueBuff.Remove(enemy, ship);
            this.greenBuff.Remove(enemy);
        }
    }

    [RequireComponent(typeof(PowerOfOppressionMediator))]

    public class PowerOfOppression : IAct
    {
        public Dictionary<string, int> achievementBuffs = new Dictionary<string, int>();

        /// <summary>
        /// Clearing the static settings means any Apply after this act is destroyed finds no
        /// instance until a new settings object is constructed.
        /// </summary>
        protected void OnDestroy()
        {
            OpressionBuffsSettings.instance = null;
        }

    }


}
