/*
 * Fills the wave info panel for a tapped battle point and decides whether its start button is
 * shown. The wave name is taken from the wave settings entry whose locale matches the current one.
 * The start button is revealed in two cases. One is when the tapped point is the point the ship
 * stands on. The other is when the tapped point is active, a line joins it to the current point,
 * and the current point is either not open or a portal.
 */
using System.Collections.Generic;
using static Ships.WaveSettings;
using strange.extensions.command.impl;
using UnityEngine;

public class ActivateBattlePointCommand
{
    public void Execute(RoguelitePointView point)
    {
        Debug.Log(GetType() + ": Execute");
        Roguelite.Manager.waveInfoPanelView.Show();

        // Stays empty when no localized name matches the current locale.
        var waveName = "";
        for (var i = 0; i < Common.manager.waveSettings.waves[point.waveOrEventNumber].localedNames.Length; i++)
        {
            if (Common.manager.waveSettings.waves[point.waveOrEventNumber].localedNames[i].locale == Mgl.I18n.GetLocale())
            {
                waveName = Common.manager.waveSettings.waves[point.waveOrEventNumber].localedNames[i].name;
                break;
            }
        }
        var currentPoint = FindPoint(Roguelite.Manager.controller.currentPoint);
        
        Roguelite.Manager.waveInfoPanelView.SetWave(waveName, point.waveOrEventNumber, point.exp, point.starCount, point.weatherCondition);
        Roguelite.Manager.waveInfoPanelView.SetPoint(point.id);
        Roguelite.Manager.waveInfoPanelView.startBtn.idPoint = point.id;
        // Hidden first, so each branch below only needs to turn it back on.
        Roguelite.Manager.waveInfoPanelView.startBtn.gameObject.SetActive(false);

        if (currentPoint.id == point.id)
        {
            Roguelite.Manager.waveInfoPanelView.startBtn.gameObject.SetActive(true);
            return;
        }

        // CheckPoint is true when any line of the tapped point has the current point at either
        // end, so the two points are neighbours.
        if (CheckPoint(currentPoint.id, point.lines))
        {
            if (point.isActive)
            {
                if (currentPoint.isOpen == false || currentPoint.pointType == RoguelitePointType.Portal)
                {
                    Roguelite.Manager.waveInfoPanelView.startBtn.gameObject.SetActive(true);
                }
            }
        }
    }

    private bool CheckPoint(int id, List<RogueliteLineView> lines)
    {
        foreach (var line in lines)
        {
            if (line.startPoint.id == id || line.endPoint.id == id)
            {
                return true;
            }
        }
        return false;
    }

    public RoguelitePointView FindPoint(int id)
    {
        foreach(var point in Roguelite.Manager.controller.pointNodes.Keys)
        {
            if (point.id == id)
            {
                return point;
            }
        }
        return null;
    }
}
