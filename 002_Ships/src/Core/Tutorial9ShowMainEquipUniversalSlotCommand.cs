/*
 * A tutorial step that turns on ActivateImage and waits one second. It then finds the button for
 * the ship's saved second equipment among the guns, shields, tactics and spells. It places a
 * pooled backlight of the matching kind on that button for four seconds, then destroys it and
 * reports completion.
 */
namespace Core
{
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using strange.extensions.command.impl;
    using static global::Constructor;

    public class Tutorial9ShowMainEquipUniversalSlotCommand : TutorialCommand
    {
        List<GameObject> particles = new List<GameObject>();
        public override void Execute()
        {
            base.Execute();
            StartCoroutine(IExecute());
        }

        private IEnumerator IExecute()
        {
            yield return new WaitForEndOfFrame();
            Manager.constructorTutorialController.equipmentAnimator.SetBool("ActivateImage", true);
            yield return new WaitForSeconds(1f);
            // The four searches run one after another, and each match overwrites button and
            // prefab. If several match, the later search wins: for example, when both a second
            // shield and a second tactic match, the tactic's button and prefab are used.
            Transform button = null;
            GameObject prefab = null;
            foreach (var item in Manager.firstGun.AllPowers)
            {
                if (item.power == Common.manager.SaveManager.LoadCurrentShipsData().secondGun)
                {
                    // Guns use their alternate button, while shields, tactics and spells use their
                    // main button.
                    button = item.alterButton.transform;
                    prefab = Manager.constructorTutorialController.backlightGunCellPrefab;
                    break;
                }
            }
            foreach (var item in Manager.shields.AllDominions)
            {
                if (item.dominion == Common.manager.SaveManager.LoadCurrentShipsData().secondShield)
                {
                    button = item.button.transform;
                    prefab = Manager.constructorTutorialController.backlightShieldCellPrefab;
                    break;
                }
            }
            foreach (var item in Manager.tactics.AllActs)
            {
                if (item.act == Common.manager.SaveManager.LoadCurrentShipsData().secondTactic)
                {
                    button = item.button.transform;
                    prefab = Manager.constructorTutorialController.backlightTacticCellPrefab;
                    break;
                }
            }
            foreach (var item in Manager.spells.AllSouls)
            {
                if (item.soul == Common.manager.SaveManager.LoadCurrentShipsData().secondSpell)
                {
                    button = item.button.transform;
                    prefab = Manager.constructorTutorialController.backlightSpellCellPrefab;
                    break;
                }
            }
            // Needs a match from one of the searches above, because button and prefab are used
            // here.
            PoolObjectVO pov = new PoolObjectVO(prefab, button.transform.position, Quaternion.identity, button, 5);
            Common.CreateObjectInPoolSignal.Dispatch(pov);
            Common.ReuseObjectInPoolSignal.Dispatch(pov);
            particles.Add(pov.newGameObject);
            yield return new WaitForSeconds(4f);
            foreach (var particle in particles)
            {
                Destroy(particle);
            }
            EndUseCommandSignal.Dispatch(this);
            Destroy(this);
        }
    }
}
