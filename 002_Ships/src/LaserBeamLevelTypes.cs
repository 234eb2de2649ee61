/// <summary>
/// Ten laser beam levels; each value is one less than its level number.
/// </summary>
public enum LaserBeamLevelTypes
{
	Level1 = 0,
	Level2 = 1,
	Level3 = 2,
	Level4 = 3,
	Level5 = 4,
	Level6 = 5,
    Level7 = 6,
	Level8 = 7,
	Level9 = 8,
	Level10 = 9,
}
