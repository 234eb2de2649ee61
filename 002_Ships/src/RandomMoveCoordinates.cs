/// <summary>
/// Axis sets for random movement: none, each axis pair, or all three.
/// </summary>
public enum RandomMoveCoordinates
{
	None,
	XY,
	XZ,
	YZ,
	XYZ
}
