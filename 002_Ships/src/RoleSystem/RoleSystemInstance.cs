/*
 * Builds and serves a ship's stat table. It has six primary stats, taken from a settings object or
 * set to zero, and calculated stats. Each calculated stat gets its base value from the settings
 * and a changer that reads a primary stat through the shared magic constants. All stats live in
 * ShipStats, keyed by enum member name, and GetStat returns each stat's recalculated, capped
 * value. In story mode every primary stat gets one extra point. CreateRoleSystem replaces the
 * whole table, so earlier stats and their attached changers are dropped.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RoleSystem
{
    public class RoleSystemInstance : MonoBehaviour
    {
        /// <summary>
        /// Matches the six members of PrimaryStats.
        /// </summary>
        public const int primaryStatCount = 6;
        /// <summary>
        /// Set to true once CreateRoleSystem has built the table.
        /// </summary>
        public bool isCreateRoleSystem = false;
        public Dictionary<string, Stat> ShipStats = new Dictionary<string, Stat>();

        public void CreateRoleSystem(RoleSystemSettings settings, bool addSettingsStat = true)
        {
            // A fresh dictionary each call; without it, Add would throw on a second build because
            // the keys already exist.
            ShipStats = new Dictionary<string, Stat>();
            if (addSettingsStat)
                SetPrimaryStats(settings);
            else
                SetPrimaryStats();
            // Must run after the primary stats, since each calculated stat's changer looks up its
            // primary stat in ShipStats. settings is read for base values even when
            // addSettingsStat is false, so it may not be null.
            SetCalculatedStats(settings, Common.manager.constantSetupScriptable.roleSystemSettings.roleSystemConstants);
            isCreateRoleSystem = true;
        }

        private void SetPrimaryStats(RoleSystemSettings settings)
        {
            // Story mode adds 1 to every primary stat, so a settings pride of 3 becomes 4; other
            // modes add 0.
            int adder = Common.manager.SaveManager.LoadCurrentCombatData().gameMode == GameMode.Story ? 1 : 0;
            ShipStats.Add(PrimaryStats.Pride.ToString(), new PrimaryStat(PrimaryStats.Pride.ToString(), settings.pride + adder));
            ShipStats.Add(PrimaryStats.Splendor.ToString(), new PrimaryStat(PrimaryStats.Splendor.ToString(), settings.splendor + adder));
            ShipStats.Add(PrimaryStats.Transcendence.ToString(), new PrimaryStat(PrimaryStats.Transcendence.ToString(), settings.transcendence + adder));
            ShipStats.Add(PrimaryStats.Acumen.ToString(), new PrimaryStat(PrimaryStats.Acumen.ToString(), settings.acumen + adder));
            ShipStats.Add(PrimaryStats.Poise.ToString(), new PrimaryStat(PrimaryStats.Poise.ToString(), settings.poise + adder));
            ShipStats.Add(PrimaryStats.Ardor.ToString(), new PrimaryStat(PrimaryStats.Ardor.ToString(), settings.ardor + adder));
        }

        private void SetPrimaryStats()
        {
            // Ignores settings, so every primary stat starts at 1 in story mode and 0 otherwise.
            int adder = Common.manager.SaveManager.LoadCurrentCombatData().gameMode == GameMode.Story ? 1 : 0;
            ShipStats.Add(PrimaryStats.Pride.ToString(), new PrimaryStat(PrimaryStats.Pride.ToString(), 0 + adder));
            ShipStats.Add(PrimaryStats.Splendor.ToString(), new PrimaryStat(PrimaryStats.Splendor.ToString(), 0 + adder));
            ShipStats.Add(PrimaryStats.Transcendence.ToString(), new PrimaryStat(PrimaryStats.Transcendence.ToString(), 0 + adder));
            ShipStats.Add(PrimaryStats.Acumen.ToString(), new PrimaryStat(PrimaryStats.Acumen.ToString(), 0 + adder));
            ShipStats.Add(PrimaryStats.Poise.ToString(), new PrimaryStat(PrimaryStats.Poise.ToString(), 0 + adder));
            ShipStats.Add(PrimaryStats.Ardor.ToString(), new PrimaryStat(PrimaryStats.Ardor.ToString(), 0 + adder));
        }

        /// <summary>
        /// Each calculated stat starts from its settings value and gets one changer tied to a
        /// primary stat, so it follows that stat. The modifier's main value is used by default;
        /// passing true selects additionalValue and isMultiplyAdditional.
        /// </summary>
        private void SetCalculatedStats(RoleSystemSettings settings, RoleSystemMagicConstants modifiers)
        {
            // With a summing prideModifier value of 2, damage 10 and pride 4 give 10 + 2*4 = 18.
            CalculatedStat damage = new CalculatedStat(CalculatedStats.Damage.ToString(), settings.damage, new IStatChanger[]
            {
                new StatChanger(modifiers.prideModifier,ShipStats[PrimaryStats.Pride.ToString()])
            }, float.MaxValue);
            ShipStats.Add(CalculatedStats.Damage.ToString(), damage);

            CalculatedStat structure = new CalculatedStat(CalculatedStats.Structure.ToString(), settings.structure, new IStatChanger[]
            {
                new StatChanger(modifiers.splendorModifier,ShipStats[PrimaryStats.Splendor.ToString()])
            }, float.MaxValue);
            ShipStats.Add(CalculatedStats.Structure.ToString(), structure);

            CalculatedStat energy = new CalculatedStat(CalculatedStats.Energy.ToString(), settings.energy, new IStatChanger[]
            {
                new StatChanger(modifiers.transcendenceModifier,ShipStats[PrimaryStats.Transcendence.ToString()])
            }, float.MaxValue);
            ShipStats.Add(CalculatedStats.Energy.ToString(), energy);

            CalculatedStat blast = new CalculatedStat(CalculatedStats.Blast.ToString(), settings.blast, new IStatChanger[]
            {
                new StatChanger(modifiers.acumenModifier,ShipStats[PrimaryStats.Acumen.ToString()]),
            }, float.MaxValue);
            ShipStats.Add(CalculatedStats.Blast.ToString(), blast);

            // Armor uses ardor's additional value and is capped at 80, so a read never returns
            // more than 80 whatever ardor is.
            CalculatedStat armor = new CalculatedStat(CalculatedStats.Armor.ToString(), settings.armor, new IStatChanger[]
            {
                new StatChanger(modifiers.ardorModifier,ShipStats[PrimaryStats.Ardor.ToString()],true),
            }, 80f);
            ShipStats.Add(CalculatedStats.Armor.ToString(), armor);

            // Regen shares ardorModifier with armor but uses its main value instead of the
            // additional one.
            CalculatedStat regen = new CalculatedStat(CalculatedStats.Regen.ToString(), settings.regen, new IStatChanger[]
            {
                new StatChanger(modifiers.ardorModifier,ShipStats[PrimaryStats.Ardor.ToString()]),
            }, float.MaxValue);
            ShipStats.Add(CalculatedStats.Regen.ToString(), regen);

            CalculatedStat spirit = new CalculatedStat(CalculatedStats.Spirit.ToString(), settings.spirit, new IStatChanger[]
            {
                new StatChanger(modifiers.poiseModifier,ShipStats[PrimaryStats.Poise.ToString()]),
            }, float.MaxValue);
            ShipStats.Add(CalculatedStats.Spirit.ToString(), spirit);

            // SpiritRestore uses poise's additional value, while Spirit above uses the main one.
            CalculatedStat spiritRestore = new CalculatedStat(CalculatedStats.SpiritRestore.ToString(), settings.spiritRestore, new IStatChanger[]
            {
                new StatChanger(modifiers.poiseModifier,ShipStats[PrimaryStats.Poise.ToString()],true)
            }, float.MaxValue);
            ShipStats.Add(CalculatedStats.SpiritRestore.ToString(), spiritRestore);

            CalculatedStat debuffTimeReduce = new CalculatedStat(CalculatedStats.DebuffTimeReduce.ToString(), settings.debuffTimeReduce, new IStatChanger[]
            {
                new StatChanger(modifiers.transcendenceModifier,ShipStats[PrimaryStats.Transcendence.ToString()],true)
            }, float.MaxValue);
            ShipStats.Add(CalculatedStats.DebuffTimeReduce.ToString(), debuffTimeReduce);

            // AdditionalArmor and AdditionalDamage start at 0 with a count-0 changer that adds
            // nothing, so only changers added later move them. AdditionalArmor shares armor's cap
            // of 80.
            CalculatedStat addArmor = new CalculatedStat(CalculatedStats.AdditionalArmor.ToString(), 0, new IStatChanger[]
            {
                new StatChanger(1,false,0)
            }, 80f);
            ShipStats.Add(CalculatedStats.AdditionalArmor.ToString(), addArmor);

            CalculatedStat addDamage = new CalculatedStat(CalculatedStats.AdditionalDamage.ToString(), 0, new IStatChanger[]
{
                new StatChanger(1,false,0)
}, float.MaxValue);
            ShipStats.Add(CalculatedStats.AdditionalDamage.ToString(), addDamage);

            // ShootRate keeps its settings base, since its only changer adds nothing.
            CalculatedStat shootRate = new CalculatedStat(CalculatedStats.ShootRate.ToString(), settings.shootRate, new IStatChanger[]
{
                new StatChanger(1,false,0)
}, float.MaxValue);
            ShipStats.Add(CalculatedStats.ShootRate.ToString(), shootRate);
        }

        public float GetStat(CalculatedStats stat)
        {
            return GetStat(stat.ToString());
        }
        public float GetStat(PrimaryStats stat)
        {
            return GetStat(stat.ToString());
        }
        /// <summary>
        /// The null check covers a key mapped to a null stat; a key that is absent throws from the
        /// dictionary indexer instead.
        /// </summary>
        private float GetStat(string stat)
        {
            if (ShipStats[stat] == null)
            {
                Debug.LogError(stat + " is null");
                return 0;
            }
            return ShipStats[stat]._value;
        }

        public enum CalculatedStats
        {
            /// <summary>
            /// Member names double as ShipStats keys, so renaming a member changes its key.
            /// </summary>
            Damage, Structure, Energy, Blast, Armor, Regen, Spirit, SpiritRestore, DebuffTimeReduce, AdditionalDamage, AdditionalArmor, ShootRate
        }

        public enum PrimaryStats
        {
            Pride, Splendor, Transcendence, Acumen, Poise, Ardor
        }
    }
}
