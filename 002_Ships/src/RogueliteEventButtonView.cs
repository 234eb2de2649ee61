using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One choice of a map event: its text and the rewards the mediator grants on click.
/// </summary>
public class RogueliteEventButtonView : View<RogueliteEventButtonMediator>
{
	// Variables
	public Button button;
	public NewLocaledText _text;
	public List<RogueliteEventSettings.RogueliteEventData.RogueliteButton.Equipment> equipments = new List<RogueliteEventSettings.RogueliteEventData.RogueliteButton.Equipment>();
	public int exp;
	public int fuel;
	public int reroll;

	// Public Methods
	public void SetEquipment(List<RogueliteEventSettings.RogueliteEventData.RogueliteButton.Equipment> equipments, string text, int exp, int fuel, int reroll)
	{
		this.equipments = equipments;
		_text.text = text;
		this.exp = exp;
		this.fuel = fuel;
		this.reroll = reroll;
	}

	/// <summary>
	/// Removes the choice from the panel. The object is destroyed, not parked, so the pool makes a
	/// fresh button with no rewards and listeners of the last event.
	/// </summary>
	public void Destroy()
	{
		Destroy(gameObject);
	}
}
