using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start button of the wave info panel: the point, wave and weather of the battle it starts,
/// set when the panel shows a battle point.
/// </summary>
public class RogueliteStartButtonView : View<RogueliteStartButtonMediator>
{
	// Variables
	public Button button;
	public int idPoint;
	public int wave;
	public WeatherConditions weatherCondition;
}
