/*
 * Each frame, moves the object toward its position plus rot by at most speed. This only happens
 * while its screen point is within the screen width and between the bottom and 40 percent of the
 * height. Outside that area it logs which edge was crossed and does not move.
 */
using UnityEngine;

public class MovementSprite : MonoBehaviour
{
    public Vector3 rot;
    public float speed;

    private void Update()
    {
        Vector2 point = Camera.main.WorldToScreenPoint(transform.position);

        if (point.x < 0)
        {
            Debug.LogError("Левее");
            return;
        }
        else if (point.x > Screen.width)
        {
            Debug.LogError("Правее");
            return;
        }
        else if (point.y < 0)
        {
            Debug.LogError("Ниже");
            return;
        }
        else if (point.y > Screen.height * 0.4f)
        {
            Debug.LogError("Выше");
            return;
        }

        transform.position = Vector3.MoveTowards(transform.position, transform.position + rot, speed);
    }
}
