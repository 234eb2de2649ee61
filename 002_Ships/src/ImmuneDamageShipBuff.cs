/*
 * Gives a ship temporary damage immunity. The first call, when buffTime is zero or below,
 * subscribes OnAttack to the damage signals so incoming damage is set to zero, disables
 * healthPoint, finds or builds the particle effect, registers a HUD timing and tints the sprites
 * gray. Any later call only adds time. RemoveEffect pushes the total to the HUD timing and copies
 * the remaining count back into buffTime every frame. When the count runs out, it hides the
 * effect, removes the listeners, re-enables healthPoint and sets the sprites back to white.
 */
using static Combat;
using System.Collections;
using UnityEngine;

public class ImmuneDamageShipBuff
{
    private int count = 0;

    private HUDComponentStruct hudComponent;

    private GameObject ImmuneEffect;

    public Signal<float> startImmuneSignal = new Signal<float>();

    public Ships.Ship ship;
    public float buffTime = 0f;

    public void AddImmune(Ships.Ship s, GameObject effect, float buffTime)
    {
        // RemoveEffect keeps buffTime equal to the HUD timing that remains, so buffTime falls back
        // to zero or below when the buff expires, and the next call runs the full setup again.
        if (this.buffTime <= 0f)
        {
            ship = s;
            Manager.damageManager.playerTakenDamageSignal.AddListenerTop(OnAttack);
            Manager.damageManager.playerTakeDamageByPowersSignal.AddListenerTop(OnAttack);
            Manager.damageManager.playerTakenSpecialDamageSignal.AddListenerTop(OnAttack);
            Manager.damageManager.playerTakeDamageByPowersSignal.AddListenerTop(OnAttack);
            // Damage from powers also feeds an achievement counter while the buff is active.
            Manager.damageManager.playerTakeDamageByPowersSignal.AddListener(PlayerTakeDamageByPowerShowNum);
            ship.healthPoint.enabled = false;

            if (effect == null)
            {
               // A child named "ImmuneEffect" left by an earlier application is reused instead of
               // building a second one.
               if (s.transform.Find("ImmuneEffect") == null)
                {   
                    GameObject emmptyObject = new GameObject("ImmuneEffect");
                    emmptyObject.transform.SetParent(s.transform);
                    GameObject particleImmune = Manager._settings.effectManager.manager.GetEffectByName("ImmuneEffectSR", Ships.EffectManager.EffectHolder.Player);

                    // One particle instance is created per sprite renderer of the fighter. When
                    // its shape module is enabled, the shape is pointed at that sprite so the
                    // particles follow its outline.
                    foreach (SpriteRenderer item in s.fighter.GetComponentsInChildren<SpriteRenderer>())
                    {
                        var shapeModule = MonoBehaviour.Instantiate(particleImmune, emmptyObject.transform).GetComponent<ParticleSystem>().shape;
                        if (shapeModule.enabled)
                        {
                            shapeModule.spriteRenderer = item;
                        }
                    
                    }

                    // The effect is built inactive and is switched on just below, together with
                    // any supplied or reused effect.
                    emmptyObject.SetActive(false);
                    ImmuneEffect = emmptyObject;
                }
                else
                {
                    ImmuneEffect = s.transform.Find("ImmuneEffect").gameObject;
                }
            }
            else
            {
                ImmuneEffect = effect;
            }

            if (ImmuneEffect != null)
            {
                ImmuneEffect.SetActive(true);
            }

            // The HUD entry is created only when the ship has none for this buff, and its stored
            // struct is what RemoveEffect reads.
            if (!ship.timings.ContainsKey(Ships.HUDManager.BuffsAndDebuffsComponents.ImmuneDamage))
            {
                hudComponent = new HUDComponentStruct(Manager._settings.hudManager.AddBuffOrDebuffComponent(Ships.HUDManager.BuffsAndDebuffsComponents.ImmuneDamage));
                hudComponent.AddTiming(buffTime);
                ship.timings.Add(Ships.HUDManager.BuffsAndDebuffsComponents.ImmuneDamage, hudComponent);
            }

            foreach (var item in ship.GetComponentsInChildren<SpriteRenderer>())
            {
                item.color = Color.gray;
            }

        }
        // Time accumulates. For example, with 2 left, adding 3 gives 5, and RemoveEffect then
        // replaces the HUD timing with that total.
        this.buffTime += buffTime;
        ship.StopCoroutine(RemoveEffect());
        ship.StartCoroutine(RemoveEffect());


    }
    private IEnumerator RemoveEffect()
    {
        // Listeners receive the accumulated duration each time the removal coroutine starts.
        startImmuneSignal.Dispatch(buffTime);
        // The previous timing is replaced rather than stacked, so the HUD shows one combined
        // duration.
        ship.timings[Ships.HUDManager.BuffsAndDebuffsComponents.ImmuneDamage].RemoveOverwhelmingTiming();
        ship.timings[Ships.HUDManager.BuffsAndDebuffsComponents.ImmuneDamage].AddTiming(buffTime);
        while (ship.timings[Ships.HUDManager.BuffsAndDebuffsComponents.ImmuneDamage].timingsCount > 0)
        {

            yield return new WaitForEndOfFrame();
            buffTime = ship.timings[Ships.HUDManager.BuffsAndDebuffsComponents.ImmuneDamage].timingsCount;
        }

        ImmuneEffect.SetActive(false);
        Manager.damageManager.playerTakenDamageSignal.RemoveListener(OnAttack);
        Manager.damageManager.playerTakeDamageByPowersSignal.RemoveListener(OnAttack);
        Manager.damageManager.playerTakenSpecialDamageSignal.RemoveListener(OnAttack);
        Manager.damageManager.playerTakeDamageByPowersSignal.RemoveListener(OnAttack);
        Manager.damageManager.playerTakeDamageByPowersSignal.RemoveListener(PlayerTakeDamageByPowerShowNum);
        ship.healthPoint.enabled = true;

        foreach (var item in ship.GetComponentsInChildren<SpriteRenderer>())
        {
            item.color = Color.white;
        }

    }


    private void OnAttack(TakeDamageVO obj)
    {
        // The damage on the shared value object is set to zero, and a zero damage label appears at
        // the ship's position.
        obj.damage = 0;
        Combat.Manager._settings.hudManager.AddDamageLabel(ship.transform.position, 0, 1f, Color.white);
    }

    private void PlayerTakeDamageByPowerShowNum(TakeDamageVO takeDamageVO)
    {
        // Each power hit adds one stack to "CHEATER_ACH".
        Achievements.AchievementManager.Instance.AddStacksToAchievement("CHEATER_ACH", 1, false);
    }
}
