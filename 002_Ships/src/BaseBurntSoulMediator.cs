/*
 * When the act starts, applies the burnt-soul settings: the soul countdown is shortened by
 * decreaseSoulTime, and the primary spell, plus the second spell when there is one, take the
 * configured structure-use flag and multi count.
 */
using UnityEngine;
using RoleSystem;
using Souls;
using Ships;

public class BaseBurntSoulMediator: BaseActMediator
{
	protected Acts.BurntSoul burntSoul;

	protected virtual void RegisterAct( Acts.BurntSoul view )
	{
		burntSoul = view;
		base.RegisterAct( view );
	}

	protected override void OnStart()
	{
		int decresedTime = Common.manager.constantSetupScriptable.actsSettings.burntSoul.decreaseSoulTime;
		// The setting is negated, so a positive decreaseSoulTime of 3 takes 3 off countdownTime.
		GetComponent<Souls.Soul>().countdownTime.AddChanger( new StatChanger( -decresedTime, false ) );
		GetComponent<Ship>().spell.isSpellUseStructure = Common.manager.constantSetupScriptable.actsSettings.burntSoul.spellUseStructure;
		GetComponent<Ship>().spell.spellMultyCount = Common.manager.constantSetupScriptable.actsSettings.burntSoul.multyCount;
		// secondSpell is optional, and only the primary spell is changed when it is null.
		if ( GetComponent<Ship>().secondSpell != null ) {
			GetComponent<Ship>().secondSpell.isSpellUseStructure = Common.manager.constantSetupScriptable.actsSettings.burntSoul.spellUseStructure;
			GetComponent<Ship>().secondSpell.spellMultyCount = Common.manager.constantSetupScriptable.actsSettings.burntSoul.multyCount;
		}
	}
}
