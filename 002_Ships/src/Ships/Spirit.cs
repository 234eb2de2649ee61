using UnityEngine;
//----------------------------------------------------------------------------
namespace Ships{
	/// <summary>
	/// The ship's spirit, which souls are cast with; the twin of Energy. Kills and some equipment
	/// give it back.
	/// </summary>
	public class Spirit : MonoBehaviour, ITakenDamage{
		public float maxSpirit {
			get { return _maxSpirit; }
			private set {
				_maxSpirit = value;
				HUD.SetMaxValue(Mathf.RoundToInt(value));}}
		public float spirit {
			get { return _spirit; }
			private set {
				_spirit = value;
				HUD.SetCurrentValue(Mathf.RoundToInt(value));}}
		public bool IsInit { get; private set; }

		float _spirit;
		float _maxSpirit;
		HP_Energy_HUD HUD;

		/// <summary>
		/// Returns the shortfall when spirit cannot cover the cost: with 3 spirit and cost 10,
		/// spirit drops to 0 and 7 is returned. Returns 0 when disabled or fully paid.
		/// </summary>
		public float Decrease(float cost){
			if (!enabled)
				return 0f;
			var d = spirit - cost;
			if (d >= 0) {
				spirit = d;
				return 0f;
			}
			spirit = 0;
			return -d;
		}
		/// <summary>
		/// Sets both max and current spirit to the given value; the HUD counter is created once and
		/// must exist before the property setters run.
		/// </summary>
		public Spirit SetSpirit(float maxSpirit){
			if (HUD == null)
				HUD = Combat.Manager._settings.hudManager.AddShipSystemCounter(HUDManager.HUDStats.Spirit);
			this.maxSpirit = maxSpirit;
			this.spirit = maxSpirit;
			IsInit = true;
			return this;
		}
		/// <summary>
		/// Adds spirit up to the maximum.
		/// </summary>
		public void AddSpirit(float value){
			spirit = Mathf.Min(spirit + value, maxSpirit);
		}
		/// <summary>
		/// Spirit given back for a kill; skipped when already full.
		/// </summary>
		public void RestoreSpirit(float value){
			if (spirit != maxSpirit)
				AddSpirit(value);
		}
	}
}
