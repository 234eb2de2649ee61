/*
 * When a damaged unit falls to or below a share of its maximum health, spawns a copy of a
 * configured enemy prefab at its position and gives that copy the same current health.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Ships;
using RoleSystem;

namespace Weapons
{
	public class AceWeaponView : MagicianWeaponView
	{
		[SerializeField] private HealthPoint _hp;
		/// <summary>
		/// Cached from this GameObject's HealthPoint component on first read.
		/// </summary>
		public HealthPoint hp
		{
			get
			{
				if (_hp == null)
				{
					_hp = GetComponent<HealthPoint>();
				}
				return _hp;
			}
		}

		public Settings.DroneSettings.HydraSettings _hydraSettings;

		public bool isInstatiate = false;

		public GameObject duplicateEffect;

		public EnemyFormationView formation;		

		public override bool isAdditionalAction => true;

		public IEnumerator CheckForClone(float dam)
		{
			yield return new WaitForEndOfFrame();

			// Example: with structureLimit 0.5 and maximum 200, cloning happens at 100 health or
			// less. Zero damage or an inactive object never clones.
			if(dam > 0 && hp != null && hp.IsInit && hp._healthPoints <= _hydraSettings.structureLimit * hp.maxHeathPoints && gameObject.activeSelf)
			{
				yield return new WaitForSeconds(0.05f);

                PoolEnemyVO vo = new PoolEnemyVO(_hydraSettings.instantiatePrefab, transform.position, Quaternion.identity, 0,
                                                (Ships.Enemy en) =>
                { 
                    
                    // Started on GameManager, so the health transfer keeps running even if this
                    // object is disabled meanwhile; the health is read when the clone is created.
                    GameManager.instance.StartCoroutine(SetHeathPoint(en, this.hp._healthPoints)); }, null, null, null, null);


                Combat.CreateEnemySignal.Dispatch(vo);

                new Effect(duplicateEffect).StartEffect(transform.position, 2);


            }
		}

		IEnumerator SetHeathPoint(Ships.Enemy en, float healtPoints)
		{
			var neededHP = healtPoints;

			var collider = en.GetComponent<Collider2D>();

			// The clone's collider stays off until its health has been set, and then
			// formation.TakeDamage is called for it with zero damage.
			collider.enabled = false;

			yield return new WaitWhile(() => !en.healthPoint);
			yield return new WaitWhile(() => en.healthPoint._healthPoints <= 0);

			en.healthPoint.SetHealthPointUp(en.healthPoint.maxHeathPoints, neededHP);
			en.hpBarEnemy.SetHP(neededHP);

			collider.enabled = true;
			formation.TakeDamage(null, en.gameObject, 0);
			Debug.Log("End set HP");
		}
	}
}
