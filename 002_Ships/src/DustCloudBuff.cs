/*
 * While an enemy is inside this trigger, a handler on that enemy's damage signal scales each hit
 * to 70%, so 10 damage becomes 7. The handler is added on enter and removed on exit.
 */
using UnityEngine;

public class DustCloudBuff : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.GetComponent<Ships.Enemy>())
        {
            other.gameObject.GetComponent<Ships.Enemy>().TakeDamageSignal.AddListenerTop(TakeDamage);
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.GetComponent<Ships.Enemy>())
        {
            other.gameObject.GetComponent<Ships.Enemy>().TakeDamageSignal.RemoveListener(TakeDamage);
        }
    }

    private void TakeDamage(TakeDamageVO takeDamageVO)
    {
        // The damage object is changed in place, so listeners that read it after this one see the
        // reduced value.
        takeDamageVO.damage *= 0.7f;
    }
}
