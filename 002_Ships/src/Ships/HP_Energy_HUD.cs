/*
 * Shows a current and a maximum value as text, with the current clamped between 0 and the last
 * maximum, so the maximum must be set first.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Ships{
	public class HP_Energy_HUD : MonoBehaviour{
		[SerializeField] Text _currentValue;
		[SerializeField] Text _maxValue;

		float _max;

		public void SetCurrentValue(int value){
			_currentValue.text = Mathf.Clamp(value, 0, _max).ToString();
		}
		public void SetMaxValue(int value){
			_max = value;
			_maxValue.text = Mathf.Clamp(value, 0, value).ToString();
		}
	}
}
