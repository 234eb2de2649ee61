using System.Collections.Generic;
using strange.extensions.command.impl;
using UnityEngine;

public class AddPortalCommand
{
    public void Execute()
    {
        Debug.Log(GetType() + ": Execute");
        var farPoints = new List<RoguelitePointView>();
        var LongPoints = new List<RoguelitePointView>();

        foreach(var point in Roguelite.Manager.controller.pointNodes.Keys)
        {
            if (point.line > 0 && point.line < 4)
                farPoints.Add(point);
            else if (point.line > 4 && point.line < 8)
                LongPoints.Add(point);
        }
        // Both bands must hold at least one point for these picks.
        var start = farPoints[UnityEngine.Random.Range(0, farPoints.Count)];
        var end = LongPoints[UnityEngine.Random.Range(0, LongPoints.Count)];

        start.descriptionObject.nameText = RoguelitePointType.Portal.ToString();
        end.descriptionObject.nameText = RoguelitePointType.Portal.ToString();

        start.pointType = RoguelitePointType.Portal;
        end.pointType = RoguelitePointType.Portal;

        start.portalPoint = end;
        end.portalPoint = start;

        Roguelite.SetSpriteRoguelitePointSignal.Dispatch(start.image, RoguelitePointType.Portal);
        Roguelite.SetSpriteRoguelitePointSignal.Dispatch(end.image, RoguelitePointType.Portal);
    }
}
