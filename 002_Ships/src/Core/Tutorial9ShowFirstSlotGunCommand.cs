/*
 * A tutorial step that highlights the alternate button of the ship's saved first gun. It then
 * waits until the pointer has hovered over that button for needTime seconds in total.
 * Pointer-enter and pointer-exit triggers set isMouseEnter, Update adds each frame's time while
 * the flag is set, and the coroutine polls the total. Afterwards the triggers, particles and
 * animator state are cleared.
 */
namespace Core
{
    using System.Collections;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using strange.extensions.command.impl;
    using static global::Constructor;

    public class Tutorial9ShowFirstSlotGunCommand : TutorialCommand
    {
        /// <summary>
        /// The hover time required, in seconds. Exits pause the count but do not reset it, so
        /// hovers of 0.6 s and then 0.4 s finish the step.
        /// </summary>
        float needTime = 1f;
        bool isMouseEnter = false;
        float currentTime = 0f;
        public override void Execute()
        {
            base.Execute();
            StartCoroutine(IExecute());
        }

        private IEnumerator IExecute()
        {
            isMouseEnter = false;
            currentTime = 0f;
            yield return new WaitForEndOfFrame();
            Manager.constructorTutorialController.equipmentAnimator.SetBool("ActivateImage", true);
            Transform button = null;
            EventTrigger trigger = null;
            foreach (var item in Manager.firstGun.AllPowers)
            {
                // The saved ship data is reloaded on each loop iteration.
                if (item.power == Common.manager.SaveManager.LoadCurrentShipsData().firstGun)
                {
                    button = item.alterButton.transform;
                    break;
                }
            }
            // When no entry matches the first gun, no trigger or particles are set up.
            if (button != null)
            {
                trigger = TriggerFeatures.AddTrigger(button.gameObject);
                trigger.triggers.Add(TriggerFeatures.CreateEntry(EventTriggerType.PointerEnter, MouseEnter));
                trigger.triggers.Add(TriggerFeatures.CreateEntry(EventTriggerType.PointerExit, MouseExit));
                Manager.constructorTutorialController.SecondButtonParticles.transform.position = button.position;
                Manager.constructorTutorialController.SecondButtonParticles.SetActive(true);
            }
            yield return new WaitWhile(()=> currentTime < needTime);
            Manager.constructorTutorialController.equipmentAnimator.SetBool("ActivateImage", false);
            Manager.constructorTutorialController.SecondButtonParticles.SetActive(false);
            if (trigger != null)
            {
                // Destroy takes effect only at the end of the frame, so the entries are cleared
                // first to stop callbacks in the meantime.
                trigger.triggers.Clear();
                Destroy(trigger);
            }
            EndUseCommandSignal.Dispatch(this);
            Destroy(this);
        }

        private void MouseExit()
        {
            isMouseEnter = false;
        }

        private void MouseEnter()
        {
            isMouseEnter = true;
        }

        /// <summary>
        /// Time is counted only on frames where the pointer is over the button.
        /// </summary>
        void Update()
        {
            if (isMouseEnter)
                currentTime += Time.deltaTime;
        }
    }
}
