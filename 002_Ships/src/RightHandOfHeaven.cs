/*
 * Holds the state and settings of the RightHandOfHeaven act, and adding it requires its mediator
 * component. GetVelocityVector returns whatever listeners of GetVelocityVectorSignal write into
 * the value object's result.
 */
using System;
using Acts;
using Ships;
using UnityEngine;

[RequireComponent(typeof(RightHandOfHeavenMediator))]
public class RightHandOfHeaven : IAct
{
	/// <summary>
	/// It starts as an empty delegate, so it can be invoked without a null check.
	/// </summary>
	public Action<GameObject, SpellProjectile> EXAlterCollisionAction = (go, proj) => { };
	public GameObject _alterHealEffect;
	public int counters;
	public float currentSpeed;
	public EnemyFormationView enemyFormation;
	public bool isAlterRunning;

	public LayerMask playerMask;
	public SpellProjectile projectile;

	public ActsSettings.RightHandOfHeavenSettings settings;

	public Spirit spirit;

	public Vector3 GetVelocityVector(float angle, float speed)
	{
		GetVelocityVectorVO vo = new GetVelocityVectorVO(angle, speed);
		GetVelocityVectorSignal.Dispatch(vo);
		return vo.result;
	}

	public Signal<GetVelocityVectorVO> GetVelocityVectorSignal = new Signal<GetVelocityVectorVO>();
}
