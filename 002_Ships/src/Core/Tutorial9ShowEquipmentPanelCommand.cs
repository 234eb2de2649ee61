/*
 * A tutorial step that animates the equipment panel and its second button in and finds the button
 * of the ship's saved fighter. After one second it moves the second-button particles onto that
 * button and shows the equipment backlight. Four seconds later it turns all of these off and waits
 * another second before reporting completion.
 */
namespace Core
{
    using System.Collections;
    using UnityEngine;
    using strange.extensions.command.impl;
    using static global::Constructor;

    public class Tutorial9ShowEquipmentPanelCommand : TutorialCommand
    {
        public override void Execute()
        {
            base.Execute();
            StartCoroutine(IExecute());
        }

        private IEnumerator IExecute()
        {
            yield return new WaitForEndOfFrame();
            Manager.constructorTutorialController.equipmentAnimator.SetBool("Panel", true);
            Manager.constructorTutorialController.equipmentAnimator.SetBool("SecondButton", true);
            var nowShip = Common.manager.SaveManager.LoadCurrentShipsData();
            // Stays null when no fighter is saved or no entry matches. In that case the particles
            // are neither moved nor shown, but the backlight still appears.
            Transform secondButton = null;
            if (nowShip.fighter != FighterNames.Null)
            {
                foreach (var item in Manager.fighters.AllThrones)
                {
                    if (item.throne == nowShip.fighter)
                    {
                        secondButton = item.button.transform;
                        break;
                    }
                }
            }
            yield return new WaitForSeconds(1f);
            if (secondButton != null)
            {
                Manager.constructorTutorialController.SecondButtonParticles.transform.position = secondButton.position;
                Manager.constructorTutorialController.SecondButtonParticles.SetActive(true);
            }
            Manager.constructorTutorialController.equipmentBacklight.SetActive(true);
            yield return new WaitForSeconds(4f);
            // Turned off without a check; SetActive(false) has no effect if the particles were
            // never shown.
            Manager.constructorTutorialController.SecondButtonParticles.SetActive(false);
            Manager.constructorTutorialController.equipmentAnimator.SetBool("SecondButton", false);
            Manager.constructorTutorialController.equipmentBacklight.SetActive(false);
            Manager.constructorTutorialController.equipmentAnimator.SetBool("Panel", false);
            // Leaves one second after the animator flags are reset before completion is
            // dispatched.
            yield return new WaitForSeconds(1f);
            EndUseCommandSignal.Dispatch(this);
            Destroy(this);
        }
    }
}
