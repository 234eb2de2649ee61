/*
 * Tracks a ship's energy pool. Other code spends it through SpendEnergy or Decrease, and Update
 * refills it once per second by the role system's Regen stat. Both property setters push the
 * rounded value to a HUD counter. SetEnergy must therefore run first: it creates that counter,
 * fills the pool and fetches the role system that Update needs.
 */
using UnityEngine;
//----------------------------------------------------------------------------
namespace Ships{
	public class Energy : MonoBehaviour, ITakenDamage{
		public float maxEnergy {
			get { return _maxEnergy; }
			private set {
				_maxEnergy = value;
				HUD.SetMaxValue(Mathf.RoundToInt(value));}}
		public float energy {
			get { return _energy; }
			private set {
				_energy = value;
				HUD.SetCurrentValue(Mathf.RoundToInt(value));}}
		public Signal<float> EndDecreaseEnergySignal = new Signal<float>();
		public bool IsInit { get; private set; }
		public Energy(){
			IsInit = false;
		}

		float _energy;
		float _maxEnergy;
		HP_Energy_HUD HUD;
		public System.Action<float> regenEnergy;
		float lastEnergy;

		/// <summary>
		/// Returns the shortfall that energy could not cover. With 30 energy and a cost of 50, the
		/// pool drops to 0, EndDecreaseEnergySignal receives 20 and 20 is returned. A disabled
		/// component or an affordable cost returns 0.
		/// </summary>
		public float Decrease(float cost){
			if (!enabled)
				return 0f;
			if (SpendEnergy(cost))
				return 0f;
			var d = cost - energy;
			energy = 0;
			EndDecreaseEnergySignal.Dispatch(d);
			return d;
		}
		public Energy SetEnergy(float maxEnergy){
			if (HUD == null)
				HUD = Combat.Manager._settings.hudManager.AddShipSystemCounter(HUDManager.HUDStats.Energy);
			if(regenEnergy == null)
				regenEnergy += energy => {};
			this.maxEnergy = maxEnergy;
			this.energy = maxEnergy;
			roleSystem = GetComponent<RoleSystem.RoleSystemInstance>();
			return this;
		}
		public bool SpendEnergy(float cost){
			var d = energy - cost;
			if (d < 0)
				return false;
			energy = d;
			return true;
		}
		/// <summary>
		/// Does nothing at full energy. regenEnergy receives the gain before clamping, so at 95 of
		/// 100 a value of 10 reports 10.
		/// </summary>
		public void EnergyRegeneration(float value, bool needSound = true){
			if(energy != maxEnergy){
				if(needSound)
					Common.manager.SFXManager.PlaySound(Common.manager.SFXManager.playerSpecial.energyRegen);
				lastEnergy = energy;
				energy += value;
				regenEnergy?.Invoke(energy - lastEnergy);
				if(energy > maxEnergy)
					energy = maxEnergy;
			}
		}

		private RoleSystem.RoleSystemInstance roleSystem;
		private float timeSinceLastEnergyRegen;
		/// <summary>
		/// A long frame pays out several ticks: 2.5 s accumulated gives two regenerations and keeps
		/// 0.5 s.
		/// </summary>
		private void Update(){
			timeSinceLastEnergyRegen += Time.deltaTime;
			while(timeSinceLastEnergyRegen >= 1f && roleSystem != null) {
				EnergyRegeneration(roleSystem.GetStat(RoleSystem.RoleSystemInstance.CalculatedStats.Regen), false);
				timeSinceLastEnergyRegen--;
			}
		}
	}
}
