/*
 * Handles a portal point by moving the ship onto it and then playing a timed teleport to the
 * portal paired with it. The sequence runs as a coroutine on the shared mono so the waits are
 * spread over frames. Movement stays blocked from the first effect until the ship reappears at the
 * far end, which is about 1.25 seconds of waits.
 */
using System.Collections;
using DG.Tweening;
using strange.extensions.command.impl;
using UnityEngine;

public class ActivatePortalPointCommand
{
    public void Execute(RoguelitePointView point)
    {
        Debug.Log(GetType() + ": Execute");
        var data = Common.manager.SaveManager.LoadRogueliteData();
        // Owning equipment Eight grants a temporary effect on portal use, but only when none is
        // active yet, so repeated portals do not stack it; 3 goes in the slot that AddBuff fills
        // with a tick count.
        if (data.equipment.Contains(RogueliteEquipmentName.Eight) && !data.ContainsTempEffect(RogueliteEquipmentName.Eight))
        {
            data.tempEffects.Add(new RogueliteData.TempEffect(RogueliteEquipmentName.Eight, 3, 1));
        }
        point.Activate();
        point.portalPoint.Activate();
        Common.mono.StartCoroutine(ITeleport());

        IEnumerator ITeleport()
        {
            // No move is sent when the ship already stands on this portal.
            if (point.id != Roguelite.Manager.controller.currentPoint)
                Roguelite.MoveToPointSignal.Dispatch(point.id);
            // Waits for the move above to finish before taking the movement block for the
            // teleport.
            yield return new WaitWhile(() => Roguelite.Manager.controller.blockMovement);
            Roguelite.Manager.controller.blockMovement = true;
            var vo = new PoolObjectVO(Roguelite.Manager.controller.prefabTeleportEffect, point.transform.position, Quaternion.identity, Roguelite.Manager.controller.content, 2);
            Common.CreateObjectInPoolSignal.Dispatch(vo);
            Common.ReuseObjectInPoolSignal.Dispatch(vo);
            yield return new WaitForSeconds(0.5f);
            Roguelite.Manager.controller.playerShip.gameObject.SetActive(false);
            yield return new WaitForSeconds(0.25f);
            Roguelite.MoveToPointSignal.Dispatch(point.portalPoint.id);
            if (Roguelite.Manager.zoomController.block == false)
            {
                Camera.main.transform.DOMove(new Vector3(point.portalPoint.transform.position.x, point.portalPoint.transform.position.y, -10), 0.25f).SetEase(Ease.Linear);
            }
            yield return new WaitForSeconds(0.25f);
            var vo1 = new PoolObjectVO(Roguelite.Manager.controller.prefabTeleportEffectInverse, point.portalPoint.transform.position, Quaternion.identity, Roguelite.Manager.controller.content, 2);
            Common.CreateObjectInPoolSignal.Dispatch(vo1);
            Common.ReuseObjectInPoolSignal.Dispatch(vo1);
            yield return new WaitForSeconds(0.25f);
            Roguelite.Manager.controller.playerShip.gameObject.SetActive(true);
            Roguelite.Manager.controller.blockMovement = false;
        }
    }
}
