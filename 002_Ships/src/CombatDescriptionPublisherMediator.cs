/*
 * Fills the CombatDescriptionPublisher on the same object with a header, help-text keys and health
 * and damage lines for a combat object, and toggles its description label on the F key signal.
 * Start finds the publisher and registers it, and under an HPBar parent it also hooks Register to
 * the bar's reuse signal so each reuse registers again. Register adds the toggle listener once,
 * guarded by the publisher's isInstalled flag that Destroy clears, and sizes the panel once the
 * HPBar has an enemy. For enemies a coroutine rewrites the text every frame, and
 * PointerEnterWithHint copies the strings into the label's child texts by name.
 */
using System;
using System.Collections;
using Mgl;
using Ships;
using UnityEngine;
using UnityEngine.UI;
using Weapons;

public class CombatDescriptionPublisherMediator : IDescriptionPublisherMediator
{
    /// <summary>
    /// Set in Start; Register, Destroy and the description methods read it, so they need Start to
    /// have run first.
    /// </summary>
    private CombatDescriptionPublisher combatDescriptionPublisher;

    public void Start()
    {
        combatDescriptionPublisher = GetComponent<CombatDescriptionPublisher>();
        RegisterDescription(combatDescriptionPublisher);
        // Only objects under an HPBar are registered again on reuse and get their panel resized by
        // CheckEnemy.
        if (GetComponentInParent<HPBar>())
            GetComponentInParent<HPBar>().ReuseSignal.AddListener(Register);
    }

    protected override void Register()
    {
        base.Register();
        // The flag lives on the publisher, so repeated Register calls after reuse add the toggle
        // listener only once; after Destroy clears it, the next Register adds it again.
        if (!combatDescriptionPublisher.isInstalled)
        {
            Combat.FKeySignal.AddListener(ToggleDescriptionLable);
            combatDescriptionPublisher.isInstalled = true;
        }

        if (GetComponentInParent<HPBar>())
        {
            // CheckEnemy starts on every Register, so each reuse resizes the panel for the bar's
            // new enemy.
            combatDescriptionPublisher.StartCoroutine(CheckEnemy());
        }
    }

    public void Destroy()
    {
        if (combatDescriptionPublisher.isInstalled)
        {
            Combat.FKeySignal.RemoveListener(ToggleDescriptionLable);
            combatDescriptionPublisher.isInstalled = false;
        }
    }

    private void ToggleDescriptionLable()
    {
        // Flips the label's own active flag, so each signal alternates between shown and hidden.
        combatDescriptionPublisher.descriptionLable.gameObject.SetActive(
            !combatDescriptionPublisher.descriptionLable.gameObject.activeSelf);
    }

    /// <summary>
    /// Polls once per physics step until the parent HPBar has an enemy, then uses a 380 by 240
    /// panel if the enemy has a BossView component and 160 by 140 otherwise.
    /// </summary>
    private IEnumerator CheckEnemy()
    {
        //подождем появления ссылки на врага
        do
        {
            yield return new WaitForFixedUpdate();
        } while (GetComponentInParent<HPBar>().enemy == null);

        //проверим ссылку на Босса
        if (GetComponentInParent<HPBar>().enemy.GetComponent<BossView>())
        {
            combatDescriptionPublisher.GetComponent<RectTransform>().sizeDelta = new Vector2(380, 240);
        }
        else
        {
            combatDescriptionPublisher.GetComponent<RectTransform>().sizeDelta = new Vector2(160, 140);
        }
    }

    public override void GetSettingsForDescription()
    {
        var enemy = GetComponentInParent<Enemy>();
        if (enemy != null)
        {
            StartCoroutine(PostGetSettingsForDescription(enemy));
        }
        else
        {
            // The header is the GameObject name up to the first '(', so "Rock(Clone)" gives "Rock"
            // and the description key "rock_help_text".
            combatDescriptionPublisher.descriptionHeader = gameObject.name.Split('(')[0];
        }

        combatDescriptionPublisher.descriptionText = combatDescriptionPublisher.descriptionHeader.ToLower() +
                                                     "_help_text";

        if (enemy != null && enemy.healthPoint != null)
        {
            combatDescriptionPublisher.descriptionAlterText =
                "enemy_color_" + enemy.shipColor.ToString().ToLower() + "_help_text";
            // Labels are localised through I18n, health is cast to int before formatting, and
            // damage is the weapon's base damage from its settings.
            combatDescriptionPublisher.descriptionHpAndDmgText = I18n.Instance.__("Health", Array.Empty<object>()) + ": " +
                                                                (int) enemy.healthPoint._healthPoints;
            combatDescriptionPublisher.descriptionHpAndDmgText += "\n" +
                                                                 I18n.Instance.__("Damage", Array.Empty<object>()) + ": " +
                                                                 enemy.GetComponent<Weapon>()._settings.baseDamage;
        }
        else
        {
            // Objects without an enemy, or whose enemy has no healthPoint yet, get an empty alter
            // text.
            combatDescriptionPublisher.descriptionAlterText = "";
        }

        combatDescriptionPublisher._descriptionLable = combatDescriptionPublisher.descriptionLable;
    }

    /// <summary>
    /// Has no exit: at the end of every frame, once healthPoint exists, it rewrites the header, the
    /// keys and the health and damage text, so the hint follows current health. It stops only when
    /// its host object is destroyed or deactivated.
    /// </summary>
    private IEnumerator PostGetSettingsForDescription(Enemy enemy)
    {
        while (true)
        {
            if (enemy.healthPoint != null)
            {
                combatDescriptionPublisher.descriptionHeader = enemy.name.Split('(')[0];

                combatDescriptionPublisher.descriptionText = combatDescriptionPublisher.descriptionHeader.ToLower() +
                                                             "_help_text";
                combatDescriptionPublisher.descriptionAlterText =
                    "enemy_color_" + enemy.shipColor.ToString().ToLower() + "_help_text";
                combatDescriptionPublisher.descriptionHpAndDmgText = I18n.Instance.__("Health", Array.Empty<object>()) + ": " +
                                                                    (int) enemy.healthPoint._healthPoints;
                combatDescriptionPublisher.descriptionHpAndDmgText += "\n" +
                                                                     I18n.Instance.__("Damage", Array.Empty<object>()) + ": " +
                                                                     enemy.GetComponent<Weapon>()._settings.baseDamage;
                combatDescriptionPublisher._descriptionLable = combatDescriptionPublisher.descriptionLable;
            }

            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Fills the hint only when the label exists and its parent is active. Child LocaledText
    /// objects are matched by name; the description uses an "alter_" prefix when isShowAlter is
    /// set, for example "alter_rock_help_text", and any child with another name gets the header.
    /// </summary>
    public override void PointerEnterWithHint()
    {
        if (combatDescriptionPublisher.__descriptionLable &&
            combatDescriptionPublisher.__descriptionLable.parent.gameObject.activeSelf)
        {
            base.PointerEnterWithHint();
            foreach (var locaText in combatDescriptionPublisher.descriptionLable.GetComponentsInChildren<LocaledText>())
            {
                if (locaText.name == "_Hint_Description")
                {
                    locaText.text = (combatDescriptionPublisher.isShowAlter ? "alter_" : "") +
                                    combatDescriptionPublisher.descriptionText;
                }
                else if (locaText.name == "_Hint_Description_Alter")
                {
                    locaText.text = combatDescriptionPublisher.descriptionAlterText;
                }
                else if (locaText.name == "_Hint_Description_HP_Damage")
                {
                    locaText.text = combatDescriptionPublisher.descriptionHpAndDmgText;
                }
                else
                {
                    locaText.text = combatDescriptionPublisher.descriptionHeader;
                }
            }
        }
    }
}
