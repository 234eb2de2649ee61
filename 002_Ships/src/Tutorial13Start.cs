/*
 * Prepares the constructor for a tutorial stage. It hides the fighter aura, clears the
 * start-combat button's runtime listeners, fills the weapon, shield, tactic, fighter and spell
 * slots with fixed sets, sorts the fighters and signals completion. All of this runs in a single
 * coroutine step once the end of the frame in which Execute ran has been reached.
 */
using static Constructor;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Старт обучения для передачи в конструктор
/// </summary>
public class Tutorial13Start : TutorialCommand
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
        // RemoveAllListeners drops only listeners added at runtime; listeners set in the Inspector
        // stay attached.
        Manager.StartCombatBtn.StartButton.onClick.RemoveAllListeners();

        #region Подготовка

        TutorialFeatures.SetWeapons(new List<GunNames> { 
            GunNames.Condemnation, 
            GunNames.Purgatory, 
            GunNames.Piligrim, 
            GunNames.Communion 
        });

        TutorialFeatures.SetShields(new List<ShieldNames> { 
            ShieldNames.Lent, 
            ShieldNames.Grace, 
            ShieldNames.Liturgy, 
            ShieldNames.Rosary 
        });

        TutorialFeatures.SetTactics(new List<TacticNames> {
            TacticNames.Eternal,
            TacticNames.EnemyNumberOne,
            TacticNames.BurntSoul,
            TacticNames.EmptyWalls
        });

        TutorialFeatures.SetFighters(new List<FighterNames> { 
            FighterNames.Pontiff, 
            FighterNames.Inquisitor, 
            FighterNames.Logos 
        });

        TutorialFeatures.SetSpells(new List<SpellNames> { 
            SpellNames.Alms, 
            SpellNames.Martyr, 
            SpellNames.Dogma, 
            SpellNames.Fall 
        });

        SortFightersHandler.SortFighters();

        #endregion

        // No wait follows the setup, so the signal goes out in the same frame in which the sets
        // are applied.
        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }
}
