/*
 * Activates an empty point and sends the ship to it through the movement signal, with no other
 * effect.
 */
using strange.extensions.command.impl;
using UnityEngine;

public class ActivateEmptyPointCommand
{
    public void Execute(RoguelitePointView point)
    {
        Debug.Log(GetType() + ": Execute");
        point.Activate();
        Roguelite.MoveToPointSignal.Dispatch(point.id);
    }
}
