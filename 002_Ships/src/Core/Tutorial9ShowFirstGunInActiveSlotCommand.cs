/*
 * A tutorial step that turns on ActivateImage and waits one second. It then places one pooled
 * backlight on the equipment constructor's gun button for four seconds, destroys it and reports
 * completion.
 */
namespace Core
{
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using strange.extensions.command.impl;
    using static global::Constructor;

    public class Tutorial9ShowFirstGunInActiveSlotCommand : TutorialCommand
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
            // Parented to the gun button and placed at its position, so the backlight stays on
            // that button.
            PoolObjectVO pov = new PoolObjectVO(Manager.constructorTutorialController.backlightGunCellPrefab, Manager.equipmentConstructor.gunBtn.transform.position, Quaternion.identity, Manager.equipmentConstructor.gunBtn.transform, 5);
            Common.CreateObjectInPoolSignal.Dispatch(pov);
            Common.ReuseObjectInPoolSignal.Dispatch(pov);
            particles.Add(pov.newGameObject);
            yield return new WaitForSeconds(4f);
            foreach (var particle in particles)
            {
                // Destroyed directly instead of being returned to the pool.
                Destroy(particle);
            }
            EndUseCommandSignal.Dispatch(this);
            Destroy(this);
        }
    }
}
