using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The fuel consumption button of the map; count shows the fuel one move costs.
/// </summary>
public class RogueliteFuelButtonView : View<RogueliteFuelButtonMediator>
{
	// Variables
	public Button button;
	public NewLocaledText count;
}
