/*
 * A tutorial step that backlights every gun's alternate button except those of the saved first and
 * second guns. It then waits until any drag-and-drop item in the gun group finishes a drag. It
 * subscribes to the static drag-end event and polls the flag that the handler sets. Afterwards it
 * destroys the backlights, unsubscribes and reports completion.
 */
namespace Core
{
    using UnityEngine;
    using strange.extensions.command.impl;
    using static global::Constructor;
    using System.Collections.Generic;
    using System.Collections;

    public class Tutorial9WaitActivateGunDnDCommand : TutorialCommand
    {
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
            // This is a static event, so the handler is removed below before the component
            // destroys itself.
            DragAndDropItem.OnItemDragEndEvent += OnActivate;
            foreach (var item in Manager.firstGun.AllPowers)
            {
                if (item.power != nowShip.firstGun && item.power != nowShip.secondGun)
                {
                    PoolObjectVO pov = new PoolObjectVO(Manager.constructorTutorialController.backlightGunCellPrefab, item.alterButton.transform.position, Quaternion.identity, item.alterButton.transform, 5);
                    Common.CreateObjectInPoolSignal.Dispatch(pov);
                    Common.ReuseObjectInPoolSignal.Dispatch(pov);
                    particles.Add(pov.newGameObject);
                }
            }
            yield return new WaitWhile(() => isActivate == false);
            foreach (var item in particles)
            {
                Destroy(item);
            }
            DragAndDropItem.OnItemDragEndEvent -= OnActivate;
            EndUseCommandSignal.Dispatch(this);
            Destroy(this);
        }
        void OnActivate(DragAndDropItem item)
        {
            // Drags in other groups are ignored. Any finished gun drag counts, because the drop
            // target is not checked here.
            if (item.GetComponent<AlternativeButton>().group == UIGroups.Gun)
            {
                isActivate = true;
            }
        }
    }
}
