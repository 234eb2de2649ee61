/*
 * Holds health for ships and enemies. Every write goes through the setHP and setMaxHP delegates
 * built in SetHeathPointsUp, so that method must run before any other member that calls them.
 * setHP clamps HP between -10 and the max. For objects whose name contains Ship, the delegates
 * also refresh a HUD counter, and Heal plays a sound.
 */
using UnityEngine;

namespace Ships{
	public class HealthPoint : MonoBehaviour, ITakenDamage{
		public float _healthPoints { get; private set; }
		public float maxHeathPoints {
			get { return _maxHeathPoints; }
			// Shifts current HP by the change in max before the new max is stored: lowering max
			// from 100 to 80 at full HP calls setHP(80).
			set {
				setHP(_healthPoints + value - _maxHeathPoints);
				_maxHeathPoints = value;
			}
		}
		float _maxHeathPoints;
		public bool IsInit { get; private set; }
		public HealthPoint() {
			IsInit = false;
		}
		AudioClip healing;
		HP_Energy_HUD HUD;
		public System.Action<float> setHP;
		public System.Action<float> setMaxHP;

		/// <summary>
		/// Returns 1 once HP has fallen below 1. Returns 0 otherwise, and also for a disabled
		/// component or non-positive damage.
		/// </summary>
		public float Decrease(float damage) {
			if (!enabled || damage <= 0)
				return 0;
			
			setHP(_healthPoints-damage);
			
			if (_healthPoints >= 1) 
				return 0;
			return 1;			}
		public HealthPoint SetHeathPointsUp(float maxHP) {
			setHP = val => _healthPoints = Mathf.Clamp(val, -10, _maxHeathPoints);
			setMaxHP = val => maxHeathPoints = val;
			if (name.Contains("Ship")) {
				healing = Common.manager.SFXManager.playerSpecial.hpRegen;
				if (HUD == null)
					HUD = Combat.Manager._settings.hudManager.AddShipSystemCounter(HUDManager.HUDStats.Healt);
				setHP += val => HUD.SetCurrentValue(Mathf.RoundToInt(_healthPoints));
				setMaxHP += val => HUD.SetMaxValue(Mathf.RoundToInt(_maxHeathPoints));
			}

			setMaxHP(maxHP);
			setHP(maxHP);
			IsInit = true;
			return this;
		}
		public HealthPoint SetHealthPointUp(float maxHP, float currentHP){
			setMaxHP(maxHP);
			setHP(currentHP);
			IsInit = true;
			return this;
		}

		public void SetMaxHP(float maxHP){
			setMaxHP(maxHP);
			// The argument simplifies to maxHP, so current HP is set to the new max.
			setHP(_healthPoints - (_healthPoints - maxHP));
		}

		public bool Heal(float healedHP){
			if (_healthPoints == maxHeathPoints)
				return false;
			if (healing)
                Common.manager.SFXManager.PlaySound(healing);
			setHP(_healthPoints + healedHP);
			if (_healthPoints > _maxHeathPoints)
				setHP(_maxHeathPoints);
			return true;
		}
	}
}
