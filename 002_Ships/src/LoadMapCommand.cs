/*
 * Rebuilds a saved map. It restores the current point, fuel and consumption texts and background,
 * then instantiates every saved point with its stored values, sprite and name. Every saved line
 * gets its geometry and particles and is linked to its endpoints by id. Points that were active
 * but not yet opened, and active portals or Null points, have their lines activated once all lines
 * exist, and the current point's lines are highlighted. Portal pairs and line ends are resolved
 * with FindPoint, which searches only points already in pointNodes.
 */
using System.Collections.Generic;
using UnityEngine;

public class LoadMapCommand
{
    public void Execute()
    {
        Debug.Log(GetType() + ": Execute");
        //points
        Roguelite.Manager.controller.currentPoint = Common.manager.SaveManager.LoadRogueliteData().pointID;
        Roguelite.Manager.controller.fuelCountText.text = Common.manager.SaveManager.LoadRogueliteData().fuel.ToString();
        Roguelite.Manager.controller.consumprionButton.count.text = Common.manager.SaveManager.LoadRogueliteData().consumptionFuel.ToString();
        Roguelite.Manager.controller.background.sprite = Roguelite.Manager.controller.backgroundSprites[Common.manager.SaveManager.LoadRogueliteData().backgroundValue];

        Roguelite.CheckFuelSignal.Dispatch();

        Dictionary<RoguelitePointView, bool> activePoints = new Dictionary<RoguelitePointView, bool>();
        //props points
        foreach (RoguelitePointSettings pointSettings in Common.manager.SaveManager.LoadRogueliteData().objectSettings)
        {
            RoguelitePointView point = Object.Instantiate(Roguelite.Manager.controller.pointPrefab, pointSettings.position, Quaternion.identity).GetComponent<RoguelitePointView>();
            point.transform.SetParent(Roguelite.Manager.controller.content);

            point.isActive = pointSettings.isActive;
            point.pointType = pointSettings.pointType;
            point.exp = pointSettings.exp;
            point.isOpen = pointSettings.isOpen;
            point.weatherCondition = pointSettings.weatherCondition;
            point.fuel = pointSettings.fuel;
            point.SetPoint(pointSettings.id, pointSettings.Line);
            point.isLastButton = pointSettings.isLastButton;

            // FindPoint only sees points created earlier in this loop, so the first point of a
            // portal pair finds nothing. When its partner loads, the partner finds the first, and
            // the back-link below completes the pair both ways.
            point.portalPoint = FindPoint(pointSettings.portalPointID);
            point.isElite = pointSettings.isElite;
            point.starCount = pointSettings.starCount;

            //check
            point.waveOrEventNumber = pointSettings.waveOrEventNumber;

            point.score = pointSettings.score;
            point.reroll = pointSettings.reroll;

            //image
            if (point.pointType == RoguelitePointType.Standart && point.isElite && !point.isLastButton)
            {
                Roguelite.SetSpriteRoguelitePointSignal.Dispatch(point.image, RoguelitePointType.Elite);
                point.descriptionObject.nameText = RoguelitePointType.Elite.ToString();
            }
            else if (point.pointType == RoguelitePointType.StandartAndWeatherConditions && point.isElite && !point.isLastButton)
            {
                Roguelite.SetSpriteRoguelitePointSignal.Dispatch(point.image, RoguelitePointType.EliteAndWeatherConditions);
                point.descriptionObject.nameText = RoguelitePointType.EliteAndWeatherConditions.ToString();
            }
            else if (point.isLastButton)
            {
                Roguelite.SetSpriteRoguelitePointSignal.Dispatch(point.image, RoguelitePointType.Boss);
                point.descriptionObject.nameText = RoguelitePointType.Boss.ToString();
            }
            else
            {
                Roguelite.SetSpriteRoguelitePointSignal.Dispatch(point.image, point.pointType);
                point.descriptionObject.nameText = point.pointType.ToString();
            }

            if (point.portalPoint)
            {
                point.portalPoint.portalPoint = point;
            }

            if (!point.isOpen)
            {
                // Points not yet opened are drawn in grey.
                point.image.color = new Color32(150, 150, 150, 255);
            }

            // Flags points whose lines are activated later. Lines attach to points only in the
            // next loop, so activation cannot happen here.
            activePoints.Add(point, (pointSettings.isActive && !pointSettings.isOpen) || (pointSettings.isActive && (pointSettings.pointType == RoguelitePointType.Portal || pointSettings.pointType == RoguelitePointType.Null)));

            Roguelite.Manager.controller.pointNodes.Add(point, new List<RoguelitePointView>());
        }

        //props lines
        foreach (RogueliteLineSettings lineSettings in Common.manager.SaveManager.LoadRogueliteData().lineSettings)
        {
            RogueliteLineView line = Object.Instantiate(Roguelite.Manager.controller.linePrefab, lineSettings.position, Quaternion.Euler(lineSettings.eulerAngles)).GetComponent<RogueliteLineView>();

            line.id = lineSettings.id;

            // The sprite is stretched to the saved distance on x and moved back by half of it;
            // SavePointsCommand reads the distance back from this scale.
            line.spriteRenderer.transform.localPosition = new Vector3(-lineSettings.distance / 2, 0, 0);

            line.spriteRenderer.transform.localScale = new Vector3(lineSettings.distance, 1, 1);

            ParticleSystem.EmissionModule em = line.ps.emission;
            em.enabled = true;

            // Particle rate is five per unit of distance with a floor of 20: distance 6 gives 30,
            // and distance 3 gives 15, which is raised to 20.
            int rate = (int)((lineSettings.distance / 2) * 10);
            em.rateOverTime = rate < 20 ? 20 : rate;

            // The line is added to the lines list of each endpoint found, so it appears on both
            // points; an id with no matching point leaves that end unset.
            RoguelitePointView start = FindPoint(lineSettings.idStartPoint);
            if (start)
            {
                line.startPoint = start;
                line.startPoint.lines.Add(line);
            }

            RoguelitePointView end = FindPoint(lineSettings.idEndPoint);
            if (end)
            {
                line.endPoint = end;
                line.endPoint.lines.Add(line);
            }

            line.transform.SetParent(Roguelite.Manager.controller.content);
        }

        foreach (var node in activePoints)
        {
            if (node.Value)
            {
                foreach (RogueliteLineView line in node.Key.lines)
                {
                    line.Activate();
                }
            }
        }

        Roguelite.CreateEquipmentButtonSignal.Dispatch();

        // currentPoint was restored from the saved pointID at the top, so this highlights the
        // lines the player can take next.
        RoguelitePointView currentPoint = FindPoint(Roguelite.Manager.controller.currentPoint);
        if (currentPoint != null)
        {
            foreach (RogueliteLineView line in currentPoint.lines)
            {
                line.ShowHighlight();
            }
        }

        Common.UpdateExpSignal.Dispatch(Common.manager.SaveManager.LoadRogueliteData().level, Common.manager.SaveManager.LoadRogueliteData().playerExp);
    }

    /// <summary>
    /// Linear search by id over the pointNodes keys; returns null when none matches.
    /// </summary>
    public RoguelitePointView FindPoint(int id)
    {
        foreach (RoguelitePointView point in Roguelite.Manager.controller.pointNodes.Keys)
        {
            if (point.id == id)
            {
                return point;
            }
        }
        return null;
    }
}
