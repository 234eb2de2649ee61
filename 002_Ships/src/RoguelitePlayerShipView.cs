/*
 * Component for the player ship that only exposes a root transform for other code to use.
 */
using UnityEngine;

public class RoguelitePlayerShipView : MonoBehaviour
{
	// Variables
	public Transform rootShip;
}
