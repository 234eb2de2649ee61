/*
 * Sets up the tutorial 12 loadout and finishes without waiting for input. After one frame it turns
 * off the fighter aura and clears the start-combat button's onClick listeners. It then sends fixed
 * weapon, shield, tactic, fighter and spell lists to the TutorialFeatures setters and calls
 * SortFightersHandler.SortFighters. Finally it dispatches EndUseCommandSignal and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.command.impl;

public class Tutorial12Start: TutorialCommand
{
    public override void Execute()
    {        
        base.Execute();
        StartCoroutine(IExecute());        
    }
    
    private IEnumerator IExecute()
    {            
        yield return new WaitForEndOfFrame();

        Constructor.Manager.constructorManagerView.fighterAura.SetActive(false);
        
        // Removes every runtime onClick listener, so the start button does nothing until one is
        // registered again.
        Constructor.Manager.StartCombatBtn.StartButton.onClick.RemoveAllListeners();

        var weapons = new List<GunNames>();
        weapons.Add(GunNames.Condemnation);
        weapons.Add(GunNames.Longinus);
        weapons.Add(GunNames.Thorns);
        weapons.Add(GunNames.Communion);
        TutorialFeatures.SetWeapons(weapons);
        
        var shields = new List<ShieldNames>();
        shields.Add(ShieldNames.Anathema);
        shields.Add(ShieldNames.Grace);
        shields.Add(ShieldNames.Liturgy);
        shields.Add(ShieldNames.Sermon);
        TutorialFeatures.SetShields(shields);

        var tactics = new List<TacticNames>();
        tactics.Add(TacticNames.Eternal);
        tactics.Add(TacticNames.EnemyNumberOne);
        tactics.Add(TacticNames.BurntSoul);
        tactics.Add(TacticNames.EmptyWalls);
        TutorialFeatures.SetTactics(tactics);

        // Three fighters are set here, while the other categories each get four entries.
        var fighters = new List<FighterNames>();
        fighters.Add(FighterNames.Pontiff);
        fighters.Add(FighterNames.Messiah);
        fighters.Add(FighterNames.Logos);
        TutorialFeatures.SetFighters(fighters);

        var spells = new List<SpellNames>();
        spells.Add(SpellNames.Iconoclast);
        spells.Add(SpellNames.Martyr);
        spells.Add(SpellNames.Alms);
        spells.Add(SpellNames.Fall);
        TutorialFeatures.SetSpells(spells);

        // Sorting runs after every setter, so the fighter list above has already been passed to
        // TutorialFeatures when it is called.
        SortFightersHandler.SortFighters();
        
        EndUseCommandSignal.Dispatch(this);
        Destroy(this);         
    }
}
