/*
 * Sets up the tutorial 11 loadout and finishes without waiting for input. After one frame it
 * clears the start-combat button's onClick listeners. It then passes fixed lists of weapons,
 * shields, tactics, fighters and spells to the matching TutorialFeatures setters, dispatches
 * EndUseCommandSignal and destroys itself. The next step can therefore begin as soon as this
 * coroutine's one-frame delay has passed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.command.impl;

public class Tutorial11Start: TutorialCommand
{
    public override void Execute()
    {        
        base.Execute();
        StartCoroutine(IExecute());        
    }
    
    private IEnumerator IExecute()
    {            
        yield return new WaitForEndOfFrame();
        
        // RemoveAllListeners drops every runtime listener on onClick, including ones added by
        // other code. Until something registers a new one, pressing the start button triggers
        // nothing.
        Constructor.Manager.StartCombatBtn.StartButton.onClick.RemoveAllListeners();

        // Each category gets a fixed list: four weapons, four shields, four tactics, three
        // fighters and four spells.
        var weapons = new List<GunNames>();
        weapons.Add(GunNames.Tithe);
        weapons.Add(GunNames.Purgatory);
        weapons.Add(GunNames.Longinus);
        weapons.Add(GunNames.Gehenna);
        TutorialFeatures.SetWeapons(weapons);
        
        var shields = new List<ShieldNames>();
        shields.Add(ShieldNames.Sacrament);
        shields.Add(ShieldNames.Grace);
        shields.Add(ShieldNames.Liturgy);
        shields.Add(ShieldNames.Remorse);
        TutorialFeatures.SetShields(shields);

        var tactics = new List<TacticNames>();
        tactics.Add(TacticNames.Eternal);
        tactics.Add(TacticNames.TotalTerror);
        tactics.Add(TacticNames.EnemyNumberOne);
        tactics.Add(TacticNames.BurntSoul);
        TutorialFeatures.SetTactics(tactics);

        var fighters = new List<FighterNames>();
        fighters.Add(FighterNames.Crusader);
        fighters.Add(FighterNames.Messiah);
        fighters.Add(FighterNames.Inquisitor);
        TutorialFeatures.SetFighters(fighters);

        var spells = new List<SpellNames>();
        spells.Add(SpellNames.Damnation);
        spells.Add(SpellNames.Epistle);
        spells.Add(SpellNames.Absolution);
        spells.Add(SpellNames.Penance);
        TutorialFeatures.SetSpells(spells);

        EndUseCommandSignal.Dispatch(this);
        Destroy(this);         
    }
}
