/*
 * Writes the map's point views and lines into the loaded roguelite data. A first save clears both
 * lists and records current positions. A later save keeps each entry's stored position and
 * overwrites entries by index, which relies on pointNodes listing points in the order they were
 * first saved.
 */
using UnityEngine;

public class SavePointsCommand
{
    public void Execute(bool isFirstGenerate)
    {
        Debug.Log(GetType() + ": Execute");
        RogueliteData data = Common.manager.SaveManager.LoadRogueliteData();

        if (isFirstGenerate)
        {
            data.objectSettings.Clear();
            data.lineSettings.Clear();
        }

        //сохранение точек положения
        int countPoints = 0;
        foreach (RoguelitePointView point in Roguelite.Manager.controller.pointNodes.Keys)
        {
            // Destroyed views compare equal to null in Unity; they are skipped without taking an
            // index.
            if (point == null)
            {
                continue;
            }

            RoguelitePointSettings newPoint = new RoguelitePointSettings();
            if (isFirstGenerate)
            {
                newPoint.position = (Vector2)point.transform.position;
            }
            else
            {
                newPoint.position = data.objectSettings[countPoints].position;
            }

            newPoint.isActive = point.isActive;
            newPoint.isOpen = point.isOpen;
            newPoint.Line = point.line;
            newPoint.id = point.id;
            newPoint.exp = point.exp;
            newPoint.pointType = point.pointType;
            newPoint.weatherCondition = point.weatherCondition;
            newPoint.fuel = point.fuel;
            newPoint.isLastButton = point.isLastButton;
            newPoint.isElite = point.isElite;
            newPoint.starCount = point.starCount;
            newPoint.waveOrEventNumber = point.waveOrEventNumber;
            newPoint.score = point.score;
            newPoint.reroll = point.reroll;

            if (point.portalPoint)
            {
                newPoint.portalPointID = point.portalPoint.id;
            }

            if (isFirstGenerate)
            {
                data.objectSettings.Add(newPoint);
            }
            else
            {
                data.objectSettings[countPoints] = newPoint;
                countPoints++;
            }
        }

        countPoints = 0;
        //сохранение configs для линий
        foreach (RoguelitePointView point in Roguelite.Manager.controller.pointNodes.Keys)
        {
            // Each line sits in both endpoints' lists; lines that data.CheckLine accepts by id are
            // skipped.
            foreach (RogueliteLineView line in point.lines)
            {
                if (line == null)
                {
                    continue;
                }

                if (data.CheckLine(line.id))
                {
                    continue;
                }

                RogueliteLineSettings newLine = new RogueliteLineSettings();

                newLine.id = line.id;
                // Line position is recorded only on a first save.
                if (isFirstGenerate)
                {
                    newLine.position = line.transform.position;
                }
                newLine.eulerAngles = line.transform.eulerAngles;

                newLine.idStartPoint = line.startPoint.id;
                newLine.idEndPoint = line.endPoint.id;

                // Distance is read back from the sprite's x scale, which LoadMapCommand sets from
                // it.
                newLine.distance = line.spriteRenderer.transform.localScale.x;

                if (isFirstGenerate)
                {
                    data.lineSettings.Add(newLine);
                }
                else
                {
                    data.lineSettings[countPoints] = newLine;
                    countPoints++;
                }
                
            }
        }
    }
}
