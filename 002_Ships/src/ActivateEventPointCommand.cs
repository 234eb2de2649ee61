/*
 * Activates an event point and opens the event panel with its buttons only while the point is
 * open; the ship moves to it either way.
 */
using strange.extensions.command.impl;
using UnityEngine;

public class ActivateEventPointCommand
{
    public void Execute(RoguelitePointView point)
    {
        Debug.Log(GetType() + ": Execute");
        if (point.isOpen)
        {
            point.Activate();
            Roguelite.Manager.rogueliteEventPanelView.Show();
            Roguelite.Manager.rogueliteEventPanelView.SetButtons();
        }
        Roguelite.MoveToPointSignal.Dispatch(point.id);
    }
}
