/*
 * Prepares the constructor for a tutorial stage once the end of the frame is reached. It turns off
 * the fighter aura, clears the runtime listeners on the start-combat button and assigns fixed sets
 * of weapons, shields, tactics, fighters and spells through TutorialFeatures. It then dispatches
 * the end signal and destroys itself.
 */
using static Constructor;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Старт обучения для передачи в конструктор
/// </summary>
public class Tutorial15Start : TutorialCommand
{
    public override void Execute()
    {
        base.Execute();
        StartCoroutine(IExecute());
    }

    private IEnumerator IExecute()
    {
        yield return new WaitForEndOfFrame();

        Manager.constructorManagerView.fighterAura.SetActive(false);
        // Only runtime listeners are removed; any wired in the Inspector still run when the button
        // is clicked.
        Manager.StartCombatBtn.StartButton.onClick.RemoveAllListeners();

        #region Подготовка

        TutorialFeatures.SetWeapons(new List<GunNames> {
            GunNames.Apparition,
            GunNames.Tithe,
            GunNames.Schism,
            GunNames.Parable
        });

        TutorialFeatures.SetShields(new List<ShieldNames> {
            ShieldNames.Grace,
            ShieldNames.Conversion,
            ShieldNames.Liturgy,
            ShieldNames.Rosary,
        });

        TutorialFeatures.SetTactics(new List<TacticNames> {
            TacticNames.RightHandOfHeaven,
            TacticNames.PowerOfOppression,
            TacticNames.BurntSoul,
            TacticNames.EmptyWalls
        });

        TutorialFeatures.SetFighters(new List<FighterNames> { 
            FighterNames.Pontiff, 
            FighterNames.Inquisitor, 
            FighterNames.Messiah 
        });

        // Four spells are set, matching the four entries in the weapon, shield and tactic lists.
        TutorialFeatures.SetSpells(new List<SpellNames> {
            SpellNames.Absolution,
            SpellNames.Maranatha,
            SpellNames.Dogma,
            SpellNames.Alms
        });

        #endregion

        // The signal is sent in the same frame as the setup, with no wait in between.
        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }

}
