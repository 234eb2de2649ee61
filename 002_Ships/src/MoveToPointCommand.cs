/*
 * Moves the player ship to a chosen active point. It usually charges fuel, hides the old point's
 * highlights, and animates or teleports the ship. It then records the step, saves at once and
 * highlights the new point's lines. The save does not wait for the animation, which runs as
 * coroutines that lock map movement and scrolling until rotate, move and final rotate finish in
 * turn.
 */
using UnityEngine;
using System.Collections;

public class MoveToPointCommand
{
    public void Execute(int pointID)
    {
        Debug.Log(GetType() + ": Execute");
        RoguelitePointView point = FindPoint(pointID);

        if (point && point.isActive && Roguelite.Manager.controller.playerShip)
        {
            RogueliteData data = Common.manager.SaveManager.LoadRogueliteData();

            RoguelitePointView currentPoint = FindPoint(Roguelite.Manager.controller.currentPoint);
            // Any move to a non-portal point costs 2 fuel. A move onto a portal costs 2 only when
            // starting from a non-portal point without equipment Fifteen, so portal-to-portal
            // jumps are free.
            if (((!data.equipment.Contains(RogueliteEquipmentName.Fifteen) && currentPoint.pointType != RoguelitePointType.Portal && point.pointType == RoguelitePointType.Portal) 
                || point.pointType != RoguelitePointType.Portal))
            {
                data.fuel -= 2;
            }
            
            foreach (RogueliteLineView line in currentPoint.lines)
            {
                line.HideHighLight();
            }

            // Portal-to-portal is an instant jump with no animation.
            if (currentPoint.pointType == RoguelitePointType.Portal && point.pointType == RoguelitePointType.Portal)
            {
                Roguelite.Manager.controller.playerShip.transform.position = point.transform.position;
            }
            else
            {
                //вычислить угол поворота
                float currentAngl = Vector2.Angle(Vector2.right, point.transform.position - Roguelite.Manager.controller.playerShip.transform.position);
                // Vector2.Angle gives 0–180 degrees from the right. The z angle is that minus 90
                // when the target is higher, and its negative minus 90 otherwise, wrapped into
                // 0–360. A target straight above gives 0, one level to the right 270, and one
                // straight below 180.
                float temp = Roguelite.Manager.controller.playerShip.transform.position.y < point.transform.position.y ? currentAngl - 90 : -currentAngl - 90;
                Vector3 needRotation = new Vector3(0, 0, temp < 0 ? temp + 360 : temp);

                //анимация движения
                Roguelite.mono.StartCoroutine(MoveAndRotatePlayer(point, needRotation));
            }
            
            //сохранение данных
            data.multiplyEnemyStat++;
            // NewMapCommand reads this count: with equipment One, reaching the next map in 9 steps
            // or fewer grants 20 exp.
            data.stepToFinishPoint++;
            data.pointID = pointID;
            Roguelite.Manager.controller.fuelCountText.text = data.fuel.ToString();
            Roguelite.Manager.controller.currentPoint = pointID;

            Common.manager.SaveManager.SaveRogueliteData(data);
            // False keeps the saved positions and overwrites the point entries in place.
            Roguelite.SavePointsSignal.Dispatch(false);
            GlobalSaveAction.save(Screens.Constructor);
            if (point.pointType == RoguelitePointType.Standart || point.pointType == RoguelitePointType.StandartAndWeatherConditions)
            {
                Roguelite.Manager.waveInfoPanelView.startBtn.gameObject.SetActive(true);
            }

            Roguelite.CheckFuelSignal.Dispatch();

            foreach (RogueliteLineView line in point.lines)
            {
                line.ShowHighlight();
            }
        }
    }

    /// <summary>
    /// Each nested StartCoroutine is yielded, so rotate, move and final rotate run strictly one
    /// after another. blockMovement and the scroll lock are released only after the turn to -95
    /// degrees.
    /// </summary>
    private IEnumerator MoveAndRotatePlayer(RoguelitePointView point, Vector3 needRotation)
    {
        Roguelite.Manager.controller.blockMovement = true;
        Roguelite.Manager.controller.scrollRect.horizontal = false;
        Roguelite.Manager.controller.scrollRect.vertical = false;

        yield return Roguelite.mono.StartCoroutine(Rotate(Roguelite.Manager.controller.playerShip.transform.rotation, Quaternion.Euler(needRotation), 0.5f));
        
        yield return Roguelite.mono.StartCoroutine(Move(Roguelite.Manager.controller.playerShip.transform.position, point.transform.position, 1));
        
        yield return Roguelite.mono.StartCoroutine(Rotate(Roguelite.Manager.controller.playerShip.transform.rotation, Quaternion.Euler(new Vector3(0, 0, -95)), 0.5f));

        Roguelite.Manager.controller.scrollRect.horizontal = true;
        Roguelite.Manager.controller.scrollRect.vertical = true;
        Roguelite.Manager.controller.blockMovement = false;
    }
    private IEnumerator Rotate(Quaternion mainRotation, Quaternion additionalRotation, float time)
    {
        float i = 0.0f;
        // rate is the inverse of the duration, so i reaches 1 after about time seconds;
        // Quaternion.Lerp clamps i, so a last step past 1 still lands on the target.
        float rate = 1.0f / time * 1;

        while (i < 1.0f)
        {
            i += Time.deltaTime * rate;
            Roguelite.Manager.controller.playerShip.transform.rotation = Quaternion.Lerp(mainRotation, additionalRotation, i);
            yield return null;
        }
    }
    private IEnumerator Move(Vector3 a, Vector3 b, float time)
    {
        float i = 0.0f;
        float rate = 1.0f / time * 1;
        float startDistance = Vector3.Distance(a, b);

        // rootShip is shown only while the ship travels.
        Roguelite.Manager.controller.playerShip.rootShip.gameObject.SetActive(true);
        while (i < 1.0f)
        {
            float currentDistance = Vector3.Distance(Roguelite.Manager.controller.playerShip.transform.position, b);
            // The speed factor comes from the share of distance covered: 1 plus that share while i
            // is below 0.5, and 2 minus it afterwards. The ship starts at 1×, peaks near 1.5×
            // midway and returns to about 1× at the end.
            float magnitude = 1;
            if (i < 0.5f)
            {
                magnitude += Mathf.Abs((currentDistance - startDistance) / startDistance);
            }
            else
            {
                magnitude -= Mathf.Abs((currentDistance - startDistance) / startDistance) - 1;
            }
            i += Time.deltaTime * rate * magnitude;
            Roguelite.Manager.controller.playerShip.transform.position = Vector3.Lerp(a, b, i);

            yield return null;
        }

        Roguelite.Manager.controller.playerShip.rootShip.gameObject.SetActive(false);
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
