/*
 * Writes rounded HP and energy values into two text fields. Init subscribes the update methods to
 * the given signals, skipping any that is null, and values then arrive through those signals.
 */
using UnityEngine;
using UnityEngine.UI;
//----------------------------------------------------------------------------
namespace Ships{
	public class ShipStats : MonoBehaviour{
		public Text hpValue, energyValue;
		public class UpdateHP_HUD : Signal<float> { }
		public class UpdateEnergy_HUD : Signal<float> { }

		public void Init(UpdateHP_HUD updateHP, UpdateEnergy_HUD updateEnergy) {
			if (updateHP != null)
				updateHP.AddListener(UpdateHPBar);
			if(updateEnergy != null)
				updateEnergy.AddListener(UpdateEnergyBar);
		}
		public void UpdateHPBar(float value){
			hpValue.text = Mathf.RoundToInt(value).ToString();
		}
		public void UpdateEnergyBar(float value) {
			energyValue.text = Mathf.RoundToInt(value).ToString();
		}
	}
}
