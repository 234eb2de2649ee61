/// <summary>
/// Fighter names with explicit values one to five, out of declaration order; Null is zero.
/// </summary>
public enum FighterNames
{
	Null = 0,
	Messiah = 3,
	Crusader = 5,
    Inquisitor = 2,
	Pontiff = 1,
	Logos = 4
}
