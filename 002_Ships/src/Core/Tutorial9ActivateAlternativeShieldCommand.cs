/*
 * A tutorial step that highlights every shield cell that is neither the ship's shield nor its
 * second shield. It then waits until the universal slot reports that an item of the shield group
 * was activated. The listener on the slot's ActivateSignal sets the flag the coroutine polls.
 * Afterwards the highlights are destroyed, the listener is removed, completion is dispatched and
 * the component destroys itself.
 */
namespace Core
{
    using UnityEngine;
    using strange.extensions.command.impl;
    using static global::Constructor;
    using System.Collections.Generic;
    using System.Collections;

    public class Tutorial9ActivateAlternativeShieldCommand : TutorialCommand
    {
        /// <summary>
        /// Backlight objects created for the highlighted cells, kept so they can all be destroyed
        /// together.
        /// </summary>
        List<GameObject> particles = new List<GameObject>();
        bool isActivate = false;
        public override void Execute()
        {
            base.Execute();
            StartCoroutine(IExecute());
        }

        private IEnumerator IExecute()
        {
            isActivate = false;
            yield return new WaitForEndOfFrame();
            var nowShip = Common.manager.SaveManager.LoadCurrentShipsData();
            Manager.equipmentConstructor.universalBtn.GetComponent<UniversalSlot>().ActivateSignal.AddListener(OnActivate);
            foreach (var item in Manager.shields.AllDominions)
            {
                if (item.dominion != nowShip.shield && item.dominion != nowShip.secondShield)
                {
                    // Each call backlights one shield, and its returned objects are collected
                    // here.
                    particles.AddRange(TutorialFeatures.AddBacklight(new List<ShieldNames>() { item.dominion }, Manager.constructorTutorialController.backlightShieldCellPrefab));
                }
            }
            yield return new WaitWhile(()=> isActivate == false);
            foreach (var item in particles)
            {
                Destroy(item);
            }
            Manager.equipmentConstructor.universalBtn.GetComponent<UniversalSlot>().ActivateSignal.RemoveListener(OnActivate);
            EndUseCommandSignal.Dispatch(this);
            Destroy(this);
        }
        void OnActivate(DragAndDropItem item)
        {
            // Activations in other groups are ignored, so only a shield ends the step.
            if (item.GetComponent<AlternativeButton>().group == UIGroups.Shield)
            {
                isActivate = true;
            }
        }
    }
}
