/*
 * When the act starts, prepares an inactive ImmuneEffect child holding one particle effect per
 * fighter sprite. It then starts RecoverShipCommand with that object, the recovery health count
 * and the death, lose and immunity signals, and adds two changers to the Acumen stat. The second
 * changer is scaled by the rounded Pride value.
 */
using UnityEngine;
using RoleSystem;
using Ships;

public class BaseEternalMediator: BaseActMediator
{
	protected Acts.Eternal eternal;

	protected virtual void RegisterAct( Acts.Eternal view )
	{
		eternal = view;
		base.RegisterAct( view );
	}

	protected override void OnStart()
	{
		if ( eternal.ImmuneEffect == null )
		{
			// An existing child named ImmuneEffect is reused instead of being built again, so
			// restarting the act does not make duplicates.
			if ( eternal.transform.Find( "ImmuneEffect" ) == null )
			{
				eternal.ImmuneEffect = new GameObject( "ImmuneEffect" );
				eternal.ImmuneEffect.transform.SetParent( eternal.transform );
				eternal.buffEffect = Combat.Manager._settings.effectManager.manager.GetEffectByName("ImmuneEffectSR", Ships.EffectManager.EffectHolder.Player);
				foreach ( SpriteRenderer sprRenderer in eternal.GetComponent<Ship>().fighter.GetComponentsInChildren<SpriteRenderer>() )
				{
					var eff = GameObject.Instantiate(eternal.buffEffect, eternal.ImmuneEffect.transform);
					var se = eff.GetComponent<ParticleSystem>().shape;
					// The sprite is used as the emission shape only when the prefab's shape module
					// is enabled.
					if(se.enabled)
						se.spriteRenderer = sprRenderer;
				}
				// Starts hidden; RecoverShipCommand receives this object.
				eternal.ImmuneEffect.SetActive( false );
			}
			else
				eternal.ImmuneEffect = eternal.transform.Find( "ImmuneEffect" ).gameObject;
		}

		RecoverShipCommand.instance.Start( eternal.GetComponent<Ship>(), Common.manager.constantSetupScriptable.actsSettings.eternal.recoverHealthCount, Combat.PlayerDeathSignal, Combat.LoseSignal,
			Combat.ImmuneDamageShipBuff, eternal.ImmuneEffect, 0 );
		var stat = new StatChanger( Common.manager.constantSetupScriptable.actsSettings.eternal.additionalMultyStatCount, true );
		eternal.roleSystem.ShipStats[RoleSystemInstance.PrimaryStats.Acumen.ToString()].AddChanger( stat );

		eternal.roleSystem.ShipStats[RoleSystemInstance.PrimaryStats.Acumen.ToString()].RecalculateStat();
		// Pride is rounded to a whole multiplier, for example 3.6 becomes 4.
		var multiplier = Mathf.RoundToInt( eternal.roleSystem.ShipStats[RoleSystemInstance.PrimaryStats.Pride.ToString()]._value );
		// Same stat as before, but this changer carries the Pride multiplier.
		stat = new StatChanger( Common.manager.constantSetupScriptable.actsSettings.eternal.additionalMultyStatDamageCount, true, multiplier );
		eternal.roleSystem.ShipStats[RoleSystemInstance.PrimaryStats.Acumen.ToString()].AddChanger( stat );

		// Recalculates again so Acumen includes both changers.
		eternal.roleSystem.ShipStats[RoleSystemInstance.PrimaryStats.Acumen.ToString()].RecalculateStat();
	}
}
