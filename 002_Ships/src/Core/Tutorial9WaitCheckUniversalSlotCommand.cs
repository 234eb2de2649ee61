/*
 * A tutorial step that places a pooled backlight on the universal slot button and adds a
 * pointer-enter trigger to that backlight. It waits until the pointer enters the backlight. Then
 * it destroys the backlight, clears and removes the trigger, and reports completion.
 */
namespace Core
{
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using strange.extensions.command.impl;
    using static global::Constructor;

    public class Tutorial9WaitCheckUniversalSlotCommand : TutorialCommand
    {
        List<GameObject> particles = new List<GameObject>();
        bool isMouseEnter = false;
        public override void Execute()
        {
            base.Execute();
            StartCoroutine(IExecute());
        }

        private IEnumerator IExecute()
        {
            isMouseEnter = false;
            yield return new WaitForEndOfFrame();
            Manager.constructorTutorialController.equipmentAnimator.SetBool("ActivateImage", true);
            yield return new WaitForSeconds(1f);
            PoolObjectVO pov = new PoolObjectVO(Manager.constructorTutorialController.backlightUniversalCellPrefab, Manager.equipmentConstructor.universalBtn.transform.position, Quaternion.identity, Manager.equipmentConstructor.universalBtn.transform, 5);
            Common.CreateObjectInPoolSignal.Dispatch(pov);
            Common.ReuseObjectInPoolSignal.Dispatch(pov);
            particles.Add(pov.newGameObject);
            // The hover is detected on the backlight object itself, not on the button underneath
            // it.
            EventTrigger trigger = pov.newGameObject.AddComponent<EventTrigger>();
            trigger.triggers.Add(CreateEntry(EventTriggerType.PointerEnter, MouseEnter));
            yield return new WaitWhile(()=> !isMouseEnter);
            foreach (var item in particles)
            {
                Destroy(item);
            }
            // The trigger belongs to the backlight, which is being destroyed. Destroy only takes
            // effect at the end of the frame, so the trigger can still be cleared here.
            trigger.triggers.Clear();
            Destroy(trigger);
            EndUseCommandSignal.Dispatch(this);
            Destroy(this);
        }

        void MouseEnter()
        {
            isMouseEnter = true;
        }

        /// <summary>
        /// Wraps a parameterless action as an EventTrigger entry for the given event type,
        /// discarding the event data.
        /// </summary>
        protected EventTrigger.Entry CreateEntry(EventTriggerType type, System.Action action)
        {
            EventTrigger.Entry entry = new EventTrigger.Entry();
            entry.eventID = type;
            entry.callback.AddListener((data) => { action(); });
            return entry;
        }
    }
}
