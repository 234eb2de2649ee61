/*
 * Controls one map line between two points. Activation marks both end points active, and the
 * highlight signals turn the particle system's color-over-lifetime module on or off.
 */
using Mgl;
using strange.extensions.mediation.impl;
using TMPro;
using UnityEngine;

public class RogueliteLineMediator : Mediator
{
    protected RogueliteLineView view;

    private void Awake()
    {
        SetComponent<RogueliteLineView>(ref view);

        view.ActivateSignal.AddListener(OnActivate);
        view.ShowHighlightSignal.AddListener(OnShowHighlight);
        view.HideHighlightSignal.AddListener(OnHideHighlight);
    }

    private void OnShowHighlight()
    {
        // If the current point is the end, the ends are swapped and the collider is turned 180°
        // about Y. The swap persists, so startPoint stays the current point afterwards.
        if (view.endPoint.id == Roguelite.Manager.controller.currentPoint)
        {
            view.boxCollider.transform.localEulerAngles += new Vector3(0, 180, 0);

            RoguelitePointView tempPoint = view.startPoint;
            view.startPoint = view.endPoint;
            view.endPoint = tempPoint;
        }

        // Highlights only when both ends are active, each end is current or open, and neither end
        // is an open, non-Portal current point. Example: an open Standart current start with an
        // active open end gives no highlight; the same start when closed does.
        if ((view.startPoint.id == Roguelite.Manager.controller.currentPoint || view.startPoint.isOpen) && (view.endPoint.id == Roguelite.Manager.controller.currentPoint || view.endPoint.isOpen) && view.startPoint.isActive && view.endPoint.isActive
            && (!(view.startPoint.isActive && view.startPoint.id == Roguelite.Manager.controller.currentPoint && view.startPoint.isOpen && view.startPoint.pointType != RoguelitePointType.Portal) && !(view.endPoint.isActive && view.endPoint.id == Roguelite.Manager.controller.currentPoint && view.endPoint.isOpen && view.endPoint.pointType != RoguelitePointType.Portal)))
        {
            var col = view.ps.colorOverLifetime;
            col.enabled = true;
        }
    }

    private void OnHideHighlight()
    {
        var col = view.ps.colorOverLifetime;
        col.enabled = false;
    }

    private void OnActivate()
    {
        view.startPoint.isActive = true;
        view.endPoint.isActive = true;
    }
}
