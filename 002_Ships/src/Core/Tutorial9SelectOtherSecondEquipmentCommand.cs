/*
 * A tutorial step that records the name of the ship's current second equipment and then waits
 * until the saved ship data names a different one. The snapshot and SecondEquipment both check the
 * second gun, spell, tactic and shield, in that order, and take the first slot that is not Null.
 * The wait therefore ends as soon as the saved data yields a different name.
 */
namespace Core
{
    using UnityEngine;
    using UnityEngine.UI;
    using strange.extensions.command.impl;
    using static global::Constructor;
    using System.Collections;

    public class Tutorial9SelectOtherSecondEquipmentCommand : TutorialCommand
    {
        public override void Execute()
        {
            base.Execute();
            StartCoroutine(IExecute());
        }

        private IEnumerator IExecute()
        {
            yield return new WaitForEndOfFrame();
            // Turns on the animator's second-button state. It is not reset anywhere in this step.
            Manager.constructorTutorialController.equipmentAnimator.SetBool("SecondButton", true);
            var nowShip = Common.manager.SaveManager.LoadCurrentShipsData();
            // Stays empty when no second slot is set or when no listed entry matches it.
            string secondButton = "";
            if (nowShip.secondGun != GunNames.Null)
            {
                foreach (var item in Manager.firstGun.AllPowers)
                {
                    // There is no break here, so the last matching entry wins. With one entry per
                    // name, the result is the same as SecondEquipment's.
                    if (item.power == nowShip.secondGun)
                        secondButton = item.power.ToString();
                }
            }
            else if (nowShip.secondSpell != SpellNames.Null)
            {
                foreach (var item in Manager.spells.AllSouls)
                {
                    if (item.soul == nowShip.secondSpell)
                        secondButton = item.soul.ToString();
                }
            }
            else if (nowShip.secondTactic != TacticNames.Null)
            {
                foreach (var item in Manager.tactics.AllActs)
                {
                    if (item.act == nowShip.secondTactic)
                        secondButton = item.act.ToString();
                }
            }
            else if (nowShip.secondShield != ShieldNames.Null)
            {
                foreach (var item in Manager.shields.AllDominions)
                {
                    if (item.dominion == nowShip.secondShield)
                        secondButton = item.dominion.ToString();
                }
            }
            // Polls every frame, and SecondEquipment reloads the saved ship data on each call. For
            // example, if the snapshot was one gun's name, the wait continues until the save
            // yields another name. If both values start empty, it waits until some second
            // equipment appears.
            yield return new WaitWhile(()=> secondButton == SecondEquipment());
            EndUseCommandSignal.Dispatch(this);
            Destroy(this);
        }
        /// <summary>
        /// Returns the name of the first non-Null second slot, checked in the order gun, spell,
        /// tactic, shield. It returns an empty string when none is set or no entry matches. For
        /// example, with no second gun but a second spell, it returns the spell's name.
        /// </summary>
        string SecondEquipment()
        {
            string secondEquipment = "";
            // Loaded fresh on every call so that each poll sees the latest save.
            var nowShip = Common.manager.SaveManager.LoadCurrentShipsData();
            if (nowShip.secondGun != GunNames.Null)
            {
                foreach (var item in Manager.firstGun.AllPowers)
                {
                    if (item.power == nowShip.secondGun)
                    {
                        secondEquipment = item.power.ToString();
                        break;
                    }
                }
            }
            else if (nowShip.secondSpell != SpellNames.Null)
            {
                foreach (var item in Manager.spells.AllSouls)
                {
                    if (item.soul == nowShip.secondSpell)
                    {
                        secondEquipment = item.soul.ToString();
                        break;
                    }
                }
            }
            else if (nowShip.secondTactic != TacticNames.Null)
            {
                foreach (var item in Manager.tactics.AllActs)
                {
                    if (item.act == nowShip.secondTactic)
                    {
                        secondEquipment = item.act.ToString();
                        break;
                    }
                }
            }
            else if (nowShip.secondShield != ShieldNames.Null)
            {
                foreach (var item in Manager.shields.AllDominions)
                {
                    if (item.dominion == nowShip.secondShield)
                    {
                        secondEquipment = item.dominion.ToString();
                        break;
                    }
                }
            }
            return secondEquipment;
        }
    }
}
