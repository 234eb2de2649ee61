/// <summary>
/// Four directions in clockwise order, starting from up.
/// </summary>
public enum Directions
{
	Up,
	Right,
	Down,
	Left
}
