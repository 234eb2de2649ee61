/*
 * A homing enemy projectile. SetTarget stores the target and speed, then starts a per-frame
 * coroutine that aims the velocity at the target and turns the sprite toward it. The projectile
 * destroys itself once the target is gone or inactive.
 */
using System.Collections;
using UnityEngine;
using Weapons;

public class HermitProjectile: EnemyProjectile
{
    private float     speed;
    private Transform target;

    public void SetTarget(Transform t, float s)
    {
        target = t;
        speed  = s;
        // rigidbody2D comes from the base projectile and is the body steered each frame.
        StartCoroutine(VelocityChanger(rigidbody2D));
    }

    private IEnumerator VelocityChanger(Rigidbody2D bullet)
    {
        while (this != null)
        {
            if (target == null || !target.gameObject.activeSelf)
            {
                Destroy();
                yield break;
            }

            var velocity = GetVelocityVectorToShip(bullet.position);
            // A unit direction times speed keeps the speed constant while the heading changes.
            bullet.velocity = velocity * speed;
            var ang = Quaternion.AngleAxis(
                GetRotationAngle(bullet.transform, target.position), bullet.transform.forward);
            // DeltaAngle gives the signed shortest turn from the object's up axis to the target,
            // in the range -180 to 180. For example, up at 90° and the target at 0° gives -90.
            bullet.transform.rotation *= ang;
            yield return null;
        }
    }

    private float GetRotationAngle(Transform obj, Vector3 pointToLookAt)
    {
        Vector3 objUp = obj.transform.transform.up;
        Vector3 pointDir = pointToLookAt - obj.transform.position;
        float objAngle = Mathf.Atan2(pointDir.y, pointDir.x) * Mathf.Rad2Deg;
        return Mathf.DeltaAngle(Mathf.Atan2(objUp.y, objUp.x) * Mathf.Rad2Deg, objAngle);
    }

    private Vector3 GetVelocityVectorToShip(Vector3 currentPos)
    {
        var temp = target.position - currentPos;
        temp /= temp.magnitude;
        return temp;
    }

    public override void Destroy()
    {
        StopCoroutine(VelocityChanger(rigidbody2D));
        base.Destroy();
    }
}
