/*
 * Unity's Start calls OnRegister, which subclasses use to fetch their view and call RegisterEnemy,
 * and OnDestroy calls OnRemove. RegisterEnemy stores the view, builds the damage delegate in
 * StartRegister, then subscribes to the view's reuse and two damage signals. Both damage handlers
 * fire that delegate, store its result in the message's fire field and may play a short hit
 * animation.
 */
using System.Collections;
using UnityEngine;

public class BaseEnemyMediator : MonoBehaviour
{
    /// <summary>
    /// Built in StartRegister before any signal is subscribed, so the handlers never see it unset.
    /// </summary>
    protected EnemyTakenDamage takeDamage;
    protected Ships.Enemy view;

    protected virtual void RegisterEnemy(Ships.Enemy view)
    {
        this.view = view;

        StartRegister();

        view.ReuseSignal.AddListener(OnReuse);
        view.TakeDamageSignal.AddListener(OnTakeDamage);
        view.TakeDamageWithoutArmorSignal.AddListener(OnTakeDamageWithoutArmor);
    }

    private void Start()
    {
        OnRegister();
    }

    private void OnDestroy()
    {
        OnRemove();
    }

    public virtual void OnRegister()
    {

    }

    public virtual void OnRemove()
    {
        view.TakeDamageSignal.RemoveListener(OnTakeDamage);
        view.TakeDamageWithoutArmorSignal.RemoveListener(OnTakeDamageWithoutArmor);
    }

    protected virtual void OnReuse() { }

    protected virtual void StartRegister()
    {
        takeDamage = new EnemyTakenDamage();
        // The cast needs the ITakenDamage implementer to be a MonoBehaviour. A positive value from
        // Decrease queues the enemy in enemiesToDestroy and returns true; zero or less, or a
        // missing, disabled or uninitialised component, returns false.
        takeDamage += (enemy, damage) =>
        {
            Ships.ITakenDamage iTaken = enemy.GetComponent<Ships.ITakenDamage>();
            if (iTaken != null && ((MonoBehaviour)iTaken).enabled && iTaken.IsInit)
            {
                float taken = iTaken.Decrease(damage);
                if (taken > 0)
                {
                    Combat.Manager.enemyFormationView.enemiesToDestroy.Add(enemy.GetComponent<Ships.Enemy>());
                    return true;
                }
            }
            return false;
        };
    }

    protected virtual void OnTakeDamage(TakeDamageVO vo)
    {
        // Hits are dropped until isCreateRoleSystem is set; the armor-free handler below skips
        // this check.
        if (view.isCreateRoleSystem)
        {
            vo.fire = takeDamage.Fire(vo.taker, vo.damage);

            // Unity will not start a coroutine on an inactive object, hence the activeSelf check;
            // zero damage plays no animation.
            if (view.gameObject.activeSelf && view.weapon && view.weapon.Anim && view.healthPoint && view.healthPoint.enabled && vo.damage > 0)
            {
                view.StartCoroutine(TakeDamageAnimation(.25f));
            }
        }
    }

    protected virtual void OnTakeDamageWithoutArmor(TakeDamageVO vo)
    {
        vo.fire = takeDamage.Fire(vo.taker, vo.damage);

        if (view.gameObject.activeSelf && view.weapon && view.weapon.Anim && view.healthPoint && view.healthPoint.enabled && vo.damage > 0)
        {
            view.StartCoroutine(TakeDamageAnimation(.25f));
        }
    }

    protected virtual IEnumerator TakeDamageAnimation(float time = .5f)
    {
        view.weapon.Anim.SetBool("TakeDamage", true);
        yield return new WaitForSeconds(time);
        view.weapon.Anim.SetBool("TakeDamage", false);
    }
}
