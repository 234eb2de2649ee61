/*
 * When the act starts, plays its sound, shows a splash effect at the world origin and a
 * player-side effect at the top edge, then turns a share of the current enemies purple through
 * their setNewCrystal event.
 */
using System;
using RoleSystem;
using Ships;
using static Ships.EffectManager;
using UnityEngine;
using Weapons;

public class BaseDarkDreamsMediator: BaseActMediator
{
	protected Acts.DarkDreams darkDreams;

	protected virtual void RegisterAct( Acts.DarkDreams view )
	{
		darkDreams = view;
		base.RegisterAct( view );
	}

	protected override void OnStart()
	{
		var enemyFormation = UnityEngine.Object.FindObjectOfType<EnemyFormationView>();
		var effectManager = Combat.Manager._settings.effectManager.manager;
		var settings = Common.manager.constantSetupScriptable.actsSettings.darkDreams;

		var audioFile = Array.Find( Common.manager.SFXManager.actsSFX, obj => obj.actName == TacticNames.DarkDreams );
		Common.manager.SFXManager.PlaySound( audioFile.GetEffect() );

		Effect darkDreamsSplash = new Effect(effectManager.GetEffectByName("DarkDreams_Splash", EffectHolder.Enemy));
		darkDreamsSplash.StartEffect(Vector3.zero);

		// Keeps the top edge's height but moves x to 0, so the effect sits horizontally at world x
		// 0.
		var effectPlayerPos = GameManager.instance.topLeft;
		effectPlayerPos.x = 0;
		Effect darkDreamsPlayer = new Effect(effectManager.GetEffectByName("DarkDreams2", EffectHolder.Player));
		darkDreamsPlayer.StartEffect(effectPlayerPos);

		var effect = effectManager.GetEffectByName("DarkDreams", EffectHolder.Enemy);

		// The extra share grows with the role-system stat: base fraction ×
		// additionalChangeColorChance × stat value.
		float additionalChangeColorChance = settings.enemiesToChangeColor * settings.additionalChangeColorChance *
											darkDreams.roleSystem.GetStat( settings.additionalChangeColorStat );

		// The fraction is applied to the live enemy count and rounded up. With 20 enemies, a base
		// of 0.2 and an extra of 0.1, ceil(20 × 0.3) = 6 enemies change color, and any positive
		// fraction changes at least one.
		enemyFormation.ApplyActionToRandomEnemy( Mathf.CeilToInt( enemyFormation.enemyCount *
																  ( settings.enemiesToChangeColor + additionalChangeColorChance ) ), en => {
			ChangeColor( en );
		} );
	}

	private void ChangeColor(Ships.Enemy enemy)
	{
		enemy.setNewCrystal.Invoke(EnemyColor.purple);
	}
}
