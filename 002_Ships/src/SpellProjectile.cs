/*
 * Spell projectile that reports hits through collisionEnterSignal and drops all subscribers
 * whenever it is destroyed or deactivated after a delay, so a pooled reuse starts without old
 * listeners.
 */
using System.Collections;
using UnityEngine;

public class SpellProjectile : Weapons.Projectile
{
    public Signal<Collider2D, SpellProjectile> collisionEnterSignal = new Signal<Collider2D, SpellProjectile>();

    public override void OnTriggerEnter2D(Collider2D collision)
    {
        // Matching is by substring of the layer name, so any layer whose name contains DustCloud
        // passes through without a dispatch.
        string layerName = LayerMask.LayerToName(collision.gameObject.layer);
        if (layerName.Contains("DustCloud"))
            return; // skip colliding with dust cloud

        collisionEnterSignal.Dispatch(collision, this);
    }

    public override void Destroy()
    {
        base.Destroy();
        collisionEnterSignal.RemoveAllListeners();
    }

    public override void Destroy(GameObject obj)
    {
        base.Destroy(obj);
        collisionEnterSignal.RemoveAllListeners();
    }

    protected override IEnumerator DestroyAfterTime(GameObject obj, float time)
    {
        // WaitForSeconds runs on scaled time, so a slowed or paused game extends the delay;
        // afterwards the object is hidden, moved under DestroyParent and its rotation is reset.
        yield return new WaitForSeconds(time);

        activeObject = false;
        obj.SetActive(false);

        if (DestroyParent == null)
        {
            FindParent();
        }

        obj.transform.SetParent(DestroyParent);
        obj.transform.rotation = Quaternion.identity;
        collisionEnterSignal.RemoveAllListeners();
    }
}
