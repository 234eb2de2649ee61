/*
 * Builds a fresh roguelite map on the shared MonoBehaviour. It places a start point, seven columns
 * of two to four points and a final boss point, each instantiated under the controller's content
 * and registered in pointNodes with an empty neighbour list. After waiting for the mediator and
 * one frame, it activates the start point and draws a shuffled pool of point types sized to the
 * non-start points. It copies each template's values onto the placed views, building the boss
 * point separately. It then sets every point's sprite and name, may add a portal, and dispatches a
 * full save with positions.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GenerateNewPointsCommand
{
    public void Execute()
    {
        Debug.Log(GetType() + ": Execute");
        //start
        Roguelite.mono.StartCoroutine(GenerateNewPoints());
    }

    /// <summary>
    /// Returns a shuffled list of unplaced point templates for count slots: 60% battle (rounded up,
    /// plus one), then 20% resources, 10% events and 10% empty (each rounded down). For count 22
    /// that is 15 + 4 + 2 + 2 = 23 entries. The caller takes one entry per non-last point (21 here)
    /// and leaves the surplus unused.
    /// </summary>
    private List<RoguelitePointView> GenerationType(int count)
    {
        List<RoguelitePointView> points = new List<RoguelitePointView>();
        //вычислить процент от общего числа точек
        int countBattlePoint = Mathf.CeilToInt(count / 100f * 60f) + 1;
        int countResourcesPoint = Mathf.FloorToInt(count / 100f * 20f);
        int countEventPoint = Mathf.FloorToInt(count / 100f * 10f);
        int countEmptyPoint = Mathf.FloorToInt(count / 100f * 10f);

        //>0 добавляем обычные точки
        for (int i = 0; i < countBattlePoint; i++)
        {
            RoguelitePointView point = GetBattlePoint(false);

            points.Add(point);
        }
        //>0 добавляем ресурсные точки
        for (int i = 0; i < countResourcesPoint; i++)
        {
            points.Add(GetResourcesPoint());
        }
        //>0 добавляем точки события
        for (int i = 0; i < countEventPoint; i++)
        {
            // Event ids come from the saved eventNums order, read at currentEventNum. The counter
            // advances on each event point and wraps to 0 once it passes the end, so event numbers
            // cycle through that order.
            points.Add(GetEventPoint(Common.manager.SaveManager.LoadRogueliteData().eventNums[Common.manager.SaveManager.LoadRogueliteData().currentEventNum++]));
            //>0 переходим на начало если дошли до конца
            if (Common.manager.SaveManager.LoadRogueliteData().currentEventNum >= Common.manager.SaveManager.LoadRogueliteData().eventNums.Count)
            {
                Common.manager.SaveManager.LoadRogueliteData().currentEventNum = 0;
            }
        }
        //>0 добавляем пустые точки
        for (int i = 0; i < countEmptyPoint; i++)
        {
            points.Add(GetEmptyPoint());
        }

        //перемешать
        System.Random rng = new System.Random();
        for (int i = points.Count - 1; i >= 1; i--)
        {
            int j = rng.Next(i + 1);

            var tmp = points[j];
            points[j] = points[i];
            points[i] = tmp;
        }

        return points;
    }

    /// <summary>
    /// Builds one battle point template whose tiers grow with the saved map number: map 1 uses
    /// tiers 1–2, map 2 tiers 2–3 and any later map tiers 3–4. Fuel starts at 3. A non-last point
    /// is 80% normal, split evenly between the two tiers, and 20% elite from the lower tier; the
    /// last point is always an elite boss from the next tier up. For example, a map-1 normal tier-1
    /// point gets fuel 4, 1 star and 3–5 exp, since the integer Random.Range excludes its upper
    /// bound.
    /// </summary>
    private RoguelitePointView GetBattlePoint(bool isLastButton)
    {
        RoguelitePointView newPoint = new RoguelitePointView();

        newPoint.isLastButton = isLastButton;
        newPoint.fuel = 3;
        if (Common.manager.SaveManager.LoadRogueliteData().currentNumberMap == 1)
        {
            if (newPoint.isLastButton)//если является последним рубежом
            {
                // Passing false makes GetWave pick only waves whose boss has a drone; elite and
                // boss points rely on this, while normal points ask for waves without one.
                newPoint.waveOrEventNumber = GetWave(Roguelite.Manager.controller.tier2, false);
                newPoint.starCount = 3;
                newPoint.exp = Random.Range(5, 8) + 10;
                newPoint.isElite = true;

                newPoint.fuel += 5;
            }
            else if (Random.Range(0, 100) < 80)//>80% обычный
            {
                if (Random.Range(0, 100) < 50)//обычный 1 рубеж
                {
                    newPoint.waveOrEventNumber = GetWave(Roguelite.Manager.controller.tier1);
                    newPoint.exp = Random.Range(3, 6);
                    newPoint.starCount = 1;
                    newPoint.fuel++;
                }
                else//обычный 2 рубеж
                {
                    newPoint.waveOrEventNumber = GetWave(Roguelite.Manager.controller.tier2);
                    newPoint.exp = Random.Range(5, 8);
                    newPoint.starCount = 2;
                    newPoint.fuel += 2;
                }
            }
            else//<20% элитный
            {
                newPoint.waveOrEventNumber = GetWave(Roguelite.Manager.controller.tier1, false);
                newPoint.exp = Random.Range(3, 6) + 5;
                newPoint.isElite = true;
                newPoint.starCount = 2;
                newPoint.fuel += 4;
            }
        }
        else if (Common.manager.SaveManager.LoadRogueliteData().currentNumberMap == 2)
        {
            if (newPoint.isLastButton)//если является последним рубежом
            {
                newPoint.waveOrEventNumber = GetWave(Roguelite.Manager.controller.tier3, false);
                newPoint.exp = Random.Range(5, 8) + 10;
                newPoint.isElite = true;

                newPoint.fuel += 6;
                newPoint.starCount = 4;
            }
            else if (Random.Range(0, 100) < 80)//>80% обычный
            {
                if (Random.Range(0, 100) < 50)//обычный 2 рубеж
                {
                    newPoint.waveOrEventNumber = GetWave(Roguelite.Manager.controller.tier2);
                    newPoint.exp = Random.Range(5, 8);
                    newPoint.starCount = 2;
                    newPoint.fuel += 2;
                }
                else//обычный 3 рубеж
                {
                    newPoint.waveOrEventNumber = GetWave(Roguelite.Manager.controller.tier3);
                    newPoint.exp = Random.Range(7, 10);
                    newPoint.starCount = 3;
                    newPoint.fuel += 3;
                }
            }
            else//<20% элитный
            {
                newPoint.waveOrEventNumber = GetWave(Roguelite.Manager.controller.tier2, false);
                newPoint.exp = Random.Range(5, 8) + 5;
                newPoint.isElite = true;
                newPoint.fuel += 5;
                newPoint.starCount = 3;
            }
        }
        else
        {
            if (newPoint.isLastButton)//если является последним рубежом
            {
                newPoint.waveOrEventNumber = GetWave(Roguelite.Manager.controller.tier4, false);
                newPoint.exp = Random.Range(9, 12) + 10;
                newPoint.isElite = true;

                newPoint.fuel += 7;
                newPoint.starCount = 5;
            }
            else if (Random.Range(0, 100) < 80)//>80% обычный
            {
                if (Random.Range(0, 100) < 50)//обычный 3 рубеж
                {
                    newPoint.waveOrEventNumber = GetWave(Roguelite.Manager.controller.tier3);
                    newPoint.exp = Random.Range(7, 10);
                    newPoint.starCount = 3;
                    newPoint.fuel += 3;
                }
                else//обычный 4 рубеж
                {
                    newPoint.waveOrEventNumber = GetWave(Roguelite.Manager.controller.tier4);
                    newPoint.exp = Random.Range(9, 12);
                    newPoint.starCount = 4;
                    newPoint.fuel += 4;
                }
            }
            else//<20% элитный
            {
                newPoint.waveOrEventNumber = GetWave(Roguelite.Manager.controller.tier3, false);
                newPoint.exp = Random.Range(7, 10) + 5;
                newPoint.isElite = true;
                newPoint.fuel += 6;
                newPoint.starCount = 4;
            }
        }

        // The boss point never gets weather; any other point gets it one time in four.
        if (Random.Range(0, 100) < 75 || newPoint.isLastButton)
        {
            newPoint.pointType = RoguelitePointType.Standart;
        }
        else
        {
            newPoint.pointType = RoguelitePointType.StandartAndWeatherConditions;

            // Random.Range(0, 11) yields 0 to 10, and draws repeat until the value is neither Null
            // nor WarpedReality. A weather point then gains 2 exp and 2 fuel.
            while (newPoint.weatherCondition == WeatherConditions.Null || newPoint.weatherCondition == WeatherConditions.WarpedReality)
            {
                newPoint.weatherCondition = (WeatherConditions)Random.Range(0, 11);
            }

            newPoint.exp += 2;
            newPoint.fuel += 2;
        }

        //difficult score count
        int score = 0;
        // Difficulty score is the star count for a normal point, double for an elite and five
        // times for the boss, plus one with weather. A map-2 elite with weather scores 3 × 2 + 1 =
        // 7, and the map-1 boss scores 3 × 5 = 15. The boss is also elite, so the elite branch
        // excludes isLastButton to let the boss reach its own case.
        if (!newPoint.isElite && !newPoint.isLastButton)
        {
            score = newPoint.starCount;
        }
        else if (newPoint.isElite && !newPoint.isLastButton)
        {
            score = newPoint.starCount * 2;
        }
        else if (newPoint.isLastButton)
        {
            score = newPoint.starCount * 5;
        }

        if ((newPoint.pointType == RoguelitePointType.StandartAndWeatherConditions || newPoint.pointType == RoguelitePointType.EliteAndWeatherConditions))
        {
            score++;
        }
        newPoint.score = score;

        // Elite points, the boss included, carry one extra reroll.
        if (newPoint.isElite)
        {
            newPoint.reroll++;
        }

        return newPoint;
    }

    private RoguelitePointView GetEventPoint(int num)
    {
        RoguelitePointView newPoint = new RoguelitePointView();

        newPoint.pointType = RoguelitePointType.Event;
        newPoint.waveOrEventNumber = num;

        return newPoint;
    }
    private RoguelitePointView GetResourcesPoint()
    {
        RoguelitePointView newPoint = new RoguelitePointView();

        newPoint.pointType = RoguelitePointType.Resources;
        newPoint.fuel = 5;

        return newPoint;
    }
    private RoguelitePointView GetEmptyPoint()
    {
        RoguelitePointView newPoint = new RoguelitePointView();

        newPoint.pointType = RoguelitePointType.EmptyPoint;

        return newPoint;
    }

    /// <summary>
    /// Draws random indices into arrTier until the wave with that id matches the request: with
    /// isStandart true its boss has no drone, with false it has one. Returns the wave id stored in
    /// the list, not the index.
    /// </summary>
    private int GetWave(List<int> arrTier, bool isStandart = true)
    {
        int num = 0;

        do
        {
            num = Random.Range(0, arrTier.Count);
        } while ((Common.manager.waveSettings.waves[arrTier[num]].boss.drone == null) != isStandart);

        return arrTier[num];
    }
    private IEnumerator GenerateNewPoints()
    {
        List<RoguelitePointView> points = new List<RoguelitePointView>();

        // Point ids run in creation order: 0 for the start, then column by column, with the last
        // point taking the final id.
        int id = 0;

        //0
        RoguelitePointView startPoint = Object.Instantiate
            (Roguelite.Manager.controller.pointPrefab, new Vector3(-10f, 0, 0), Quaternion.identity).GetComponent<RoguelitePointView>();
        startPoint.transform.SetParent(Roguelite.Manager.controller.content);
        // Reassigning localPosition from a Vector2 keeps x and y but sets local z to 0 after
        // SetParent, which keeps the world position.
        startPoint.transform.localPosition = new Vector2(startPoint.transform.localPosition.x, startPoint.transform.localPosition.y);
        startPoint.SetPoint(id++, 0);

        startPoint.isActive = true;
        startPoint.isOpen = false;
        startPoint.pointType = RoguelitePointType.Start;

        // The start point is registered in pointNodes but kept out of points, so it receives no
        // generated type and stays Start.
        Roguelite.Manager.controller.pointNodes.Add(startPoint, new List<RoguelitePointView>());

        //1-8
        for (int i = 1; i < 8; i++)
        {
            //рандомное число
            int rndPoints = Random.Range(2, 5);
            // Each of columns 1 to 7 gets 2 to 4 points, since the int Random.Range(2, 5) excludes
            // 5, giving 14 to 28 middle points.
            for (int ind = 0; ind < rndPoints; ind++)
            {
                // Columns are 4 units apart in x, shifted left by 10. Points in a column are 4
                // units apart in y starting at -rndPoints, and both axes are jittered by up to one
                // unit. With 3 points, y is about -3, 1 and 5.
                Vector3 pos = new Vector3(i * 4 + Random.Range(-1f, 1f), ind * 4 - rndPoints + Random.Range(-1f, 1f), 0) + new Vector3(-10f, 0, 0);
                RoguelitePointView newPoint = Object.Instantiate(Roguelite.Manager.controller.pointPrefab, pos, Quaternion.identity).GetComponent<RoguelitePointView>();
                newPoint.transform.SetParent(Roguelite.Manager.controller.content);
                newPoint.transform.localPosition = new Vector2(newPoint.transform.localPosition.x, newPoint.transform.localPosition.y);
                newPoint.SetPoint(id++, i);

                points.Add(newPoint);
                Roguelite.Manager.controller.pointNodes.Add(newPoint, new List<RoguelitePointView>());
            }
        }

        //last 
        RoguelitePointView lastPoint = Object.Instantiate
            (Roguelite.Manager.controller.pointPrefab,
            new Vector3(32f, 0, 0) + new Vector3(-10f, 0, 0),
            Quaternion.identity)
            .GetComponent<RoguelitePointView>();
        lastPoint.transform.SetParent(Roguelite.Manager.controller.content);
        lastPoint.transform.localPosition = new Vector2(lastPoint.transform.localPosition.x, lastPoint.transform.localPosition.y);
        lastPoint.SetPoint(id++, 8);
        // The last point sits at column 8 (x 22), past column 7's x of about 18. It is in points,
        // so it is visited in the fill loop, but it gets its values from GetBattlePoint(true)
        // instead of the pool.
        lastPoint.isLastButton = true;

        points.Add(lastPoint);
        Roguelite.Manager.controller.pointNodes.Add(lastPoint, new List<RoguelitePointView>());

        // Activation and line highlighting need the mediator, which is attached after
        // instantiation, and the lines, which GenerateNewLinesCommand makes right after this
        // command: a WaitWhile already false goes on at once, so a frame is waited as well.
        yield return new WaitWhile(() => startPoint.GetComponent<RoguelitePointMediator>() == null);
        yield return null;

        //активируем первую точку
        startPoint.Activate();
        //подсвечиваем линии в которых содержится первая точка
        foreach (RogueliteLineView line in startPoint.lines)
        {
            line.ShowHighlight();
        }

        //заполняем остальные точки типами
        List<RoguelitePointView> arrType = GenerationType(points.Count);
        int countNum = 0;
        // Values are copied field by field from unplaced templates onto the instantiated views.
        // countNum advances only for non-last points, so the pool's order maps onto those alone.
        foreach (RoguelitePointView point in points)
        {
            if (point.isLastButton)
            {
                RoguelitePointView temp = GetBattlePoint(true);
                point.fuel = temp.fuel;
                point.pointType = temp.pointType;
                point.exp = temp.exp;
                point.waveOrEventNumber = temp.waveOrEventNumber;
                point.weatherCondition = temp.weatherCondition;
                point.isElite = temp.isElite;
                point.starCount = temp.starCount;
                point.score = temp.score;
                point.reroll = temp.reroll;
            }
            else
            {
                point.fuel = arrType[countNum].fuel;
                point.pointType = arrType[countNum].pointType;
                point.exp = arrType[countNum].exp;
                point.waveOrEventNumber = arrType[countNum].waveOrEventNumber;
                point.weatherCondition = arrType[countNum].weatherCondition;
                point.isElite = arrType[countNum].isElite;
                point.starCount = arrType[countNum].starCount;
                point.score = arrType[countNum].score;
                point.reroll = arrType[countNum].reroll;
                countNum++;
            }
        }

        //меняем картинки
        foreach (var node in Roguelite.Manager.controller.pointNodes)
        {
            // A standard or weather elite uses its elite variant, the last point always uses Boss,
            // and every other point, start included, uses its own type.
            if (node.Key.pointType == RoguelitePointType.Standart && node.Key.isElite && !node.Key.isLastButton)
            {
                Roguelite.SetSpriteRoguelitePointSignal.Dispatch(node.Key.image, RoguelitePointType.Elite);
                node.Key.descriptionObject.nameText = RoguelitePointType.Elite.ToString();
            }
            else if (node.Key.pointType == RoguelitePointType.StandartAndWeatherConditions && node.Key.isElite && !node.Key.isLastButton)
            {
                Roguelite.SetSpriteRoguelitePointSignal.Dispatch(node.Key.image, RoguelitePointType.EliteAndWeatherConditions);
                node.Key.descriptionObject.nameText = RoguelitePointType.EliteAndWeatherConditions.ToString();
            }
            else if (node.Key.isLastButton)
            {
                Roguelite.SetSpriteRoguelitePointSignal.Dispatch(node.Key.image, RoguelitePointType.Boss);
                node.Key.descriptionObject.nameText = RoguelitePointType.Boss.ToString();
            }
            else
            {
                Roguelite.SetSpriteRoguelitePointSignal.Dispatch(node.Key.image, node.Key.pointType);
                node.Key.descriptionObject.nameText = node.Key.pointType.ToString();
            }
        }

        //добавляем портал
        if (Random.Range(0, 100) < 33)
        {
            // Values 0–32 out of 0–99, so roughly one map in three gets a portal.
            Roguelite.AddPortalSignal.Dispatch();
        }
        
        Roguelite.CreateEquipmentButtonSignal.Dispatch();

        // True clears the saved point and line lists and records current positions, so this save
        // runs only once every point has its final values.
        Roguelite.SavePointsSignal.Dispatch(true);
    }
}
