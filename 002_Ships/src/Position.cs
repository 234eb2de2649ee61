/// <summary>
/// Three placement values: middle, bottom and a second bottom.
/// </summary>
public enum Position
{
	Middle, Bottom, Bottom02
}
