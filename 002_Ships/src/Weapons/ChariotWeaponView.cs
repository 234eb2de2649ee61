/*
 * Weapon holding drone settings, a formation and a ship, and reporting an additional action.
 */
using UnityEngine;
using Ships;

namespace Weapons
{
	public class ChariotWeaponView : Weapon
	{
		public Settings.DroneSettings.ChariotSttings _settings;

		public EnemyFormationView formation;

		public Ship ship;

		public override bool isAdditionalAction => true;
	}
}
