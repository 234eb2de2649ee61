/*
 * Handles one map point. SetPoint assigns the point's id and line and makes it white. A click
 * dispatches the Roguelite signal for its type. Activation marks the point active, closes
 * Resources, Event and EmptyPoint points, activates its visible lines and greys it.
 */
using Mgl;
using strange.extensions.mediation.impl;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class RoguelitePointMediator : Mediator
{
    private RoguelitePointView view;

    protected void Awake()
    {
        SetComponent<RoguelitePointView>(ref view);

        view.ClickSignal.AddListener(OnClick);
        view.ActivateSignal.AddListener(OnActivate);
        view.SetPointSignal.AddListener(OnSetPoint);
    }

    private void OnSetPoint(int id, int line)
    {
        Debug.Log(GetType() + ": SetPoint");

        view.id = id;
        view.line = line;
        view.image.color = new Color32(255, 255, 255, 255);
    }

    private void OnClick()
    {
        // While the controller blocks movement, every click is ignored, whatever the point type.
        if (Roguelite.Manager.controller.blockMovement) return;

        Debug.Log(GetType() + ": OnClick");

        // Standart points dispatch the battle signal on every click, without the active,
        // current-point or adjacency checks.
        if (view.pointType == RoguelitePointType.Standart || view.pointType == RoguelitePointType.StandartAndWeatherConditions)
        {
            Roguelite.ActivateBattlePointSignal.Dispatch(view);
        }
        else if (view.isActive && Roguelite.Manager.controller.currentPoint != view.id && CheckPoint(Roguelite.Manager.controller.currentPoint) && view.pointType != RoguelitePointType.Portal)
        {
            if (view.pointType == RoguelitePointType.Resources)
            {
                Roguelite.ActivateResourcesPointSignal.Dispatch(view);
            }
            else if (view.pointType == RoguelitePointType.Event)
            {
                Roguelite.ActivateEventPointSignal.Dispatch(view);
            }
            else if (view.pointType == RoguelitePointType.Start)
            {
                // Start points move straight to the point instead of dispatching an activation
                // signal.
                Roguelite.MoveToPointSignal.Dispatch(view.id);
            }
            else if (view.pointType == RoguelitePointType.EmptyPoint)
            {
                Roguelite.ActivateEmptyPointSignal.Dispatch(view);
            }

            return;
        }
        else if (view.isActive && view.pointType == RoguelitePointType.Portal)
        {
            Roguelite.ActivatePortalPointSignal.Dispatch(view);
        }
    }

    private void OnActivate()
    {
        Debug.Log(GetType() + ": Activate");

        view.isActive = true;

        // isOpen is cleared only for these three types; other types keep the isOpen they had.
        if (view.pointType == RoguelitePointType.Resources || view.pointType == RoguelitePointType.Event || view.pointType == RoguelitePointType.EmptyPoint)
        {
            view.isOpen = false;
        }

        // Lines whose own GameObject is inactive are skipped, so hidden routes stay inactive.
        foreach (RogueliteLineView line in view.lines)
        {
            if (line.gameObject.activeSelf)
            {
                line.Activate();
            }
        }

        // The grey tint marks the point as activated, while SetPoint restores white.
        view.image.color = new Color32(150, 150, 150, 255);
    }

    private bool CheckPoint(int id)
    {
        foreach (RogueliteLineView lineView in view.lines)
        {
            if (lineView.startPoint.id == id || lineView.endPoint.id == id)
            {
                return true;
            }
        }

        return false;
    }
}
