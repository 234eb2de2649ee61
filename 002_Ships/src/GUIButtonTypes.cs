/// <summary>
/// GUI button actions, with NotSet first so it is the default value.
/// </summary>
public enum GUIButtonTypes
{
	NotSet,
	UpgradeTurret,
	ChangeCamera,
	ChangeTurret,
	ToggleAutofiring,
	LaserBeamsDemo,
	TowerDefenseDemo,
	MainMenu
}
