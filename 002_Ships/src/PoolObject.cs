/*
 * A pooled object that is parked instead of destroyed. Destroy disables it, dispatches
 * DestroySignal, reparents it under DestroyParent and resets its rotation. OnObjectReuse marks it
 * active again and dispatches ReuseSignal. The GameObject overloads forward to the target's own
 * PoolObject when it has one, and otherwise apply the same disable-and-reparent steps directly,
 * with an optional delay run as a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PoolObject : CachedComponents
{
	public Signal ReuseSignal = new Signal();
	public Signal DestroySignal = new Signal();
	/// <summary>
	/// The parked objects collect under this transform between uses.
	/// </summary>
	public Transform DestroyParent;
	/// <summary>
	/// This field is true between OnObjectReuse and Destroy; it is only a flag and does not track
	/// whether the GameObject is active.
	/// </summary>
	public bool activeObject;

	protected void FindParent()
	{
	}

	public virtual void OnObjectReuse()
	{
		activeObject = true;
		ReuseSignal.Dispatch();
	}

	public virtual void Destroy()
	{
		activeObject = false;
		// DestroySignal is dispatched while the object is still active, so listeners can react
		// before it is hidden.
		DestroySignal.Dispatch();
		gameObject.SetActive(false);
		if (DestroyParent == null)
		{
			FindParent();
		}
		transform.SetParent(DestroyParent);
		transform.rotation = Quaternion.identity;
		// This also cancels any delayed Destroy(obj, time) still pending on this component.
		StopAllCoroutines();
	}
	public virtual void Destroy(GameObject obj)
	{
		var poolObject = obj.GetComponent<PoolObject>();
		if (poolObject)
		{
			poolObject.Destroy();
			return;
		}

		obj.SetActive(false);
		if (DestroyParent == null)
		{
			FindParent();
		}
		obj.transform.SetParent(DestroyParent);
		obj.transform.rotation = Quaternion.identity;
	}
	public virtual void Destroy(GameObject obj, float time)
	{
		// The timer runs on this component, so if this object is parked or disabled before the
		// time passes, the target is never handled.
		StartCoroutine(DestroyAfterTime(obj, time));
	}
	protected virtual IEnumerator DestroyAfterTime(GameObject obj, float time)
	{
		yield return new WaitForSeconds(time);
		// The PoolObject check happens after the wait, so the target's components at that moment
		// decide which path runs.
		var poolObject = obj.GetComponent<PoolObject>();
		if (poolObject)
		{
			poolObject.Destroy();
		}
		else
		{
			obj.SetActive(false);
			if (DestroyParent == null)
			{
				FindParent();
			}
			obj.transform.SetParent(DestroyParent);
			obj.transform.rotation = Quaternion.identity;
		}
	}
}
