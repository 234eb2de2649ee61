/// <summary>
/// Demo scenes numbered zero to two, with the main menu at zero.
/// </summary>
public enum DemoSceneTypes
{
	MainMenu = 0,
	TowerDefenseDemo = 1,
	LaserBeamsDemo = 2
}
