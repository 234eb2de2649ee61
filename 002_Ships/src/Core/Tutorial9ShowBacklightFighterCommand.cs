/*
 * A tutorial step that turns on the equipment animator's ActivateImage state and waits one second.
 * It then places a pooled backlight on each fighter button that is itself active, keeps the
 * backlights for four seconds, destroys them and reports completion.
 */
namespace Core
{
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using strange.extensions.command.impl;
    using static global::Constructor;

    public class Tutorial9ShowBacklightFighterCommand : TutorialCommand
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
            foreach (var item in Manager.fighters.AllThrones)
            {
                if (item.button.gameObject.activeSelf)
                {
                    // The backlight is placed at the button's position and parented to the button.
                    // The trailing 5 is passed through to the pool.
                    PoolObjectVO pov = new PoolObjectVO(Manager.constructorTutorialController.backlightFighterCellPrefab, item.button.transform.position, Quaternion.identity, item.button.transform, 5);
                    // Create is dispatched before Reuse, and the instance is then read from the
                    // value object's newGameObject.
                    Common.CreateObjectInPoolSignal.Dispatch(pov);
                    Common.ReuseObjectInPoolSignal.Dispatch(pov);
                    particles.Add(pov.newGameObject);
                }
            }
            yield return new WaitForSeconds(4f);
            foreach (var particle in particles)
            {
                // Destroyed outright rather than handed back to the pool.
                Destroy(particle);
            }
            EndUseCommandSignal.Dispatch(this);
            Destroy(this);
        }
    }
}
