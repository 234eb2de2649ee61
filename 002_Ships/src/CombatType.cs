/// <summary>
/// Kinds of combat, with None first so it is the default value.
/// </summary>
public enum CombatType
{
	None,
    EternalBattle,
    Campaign,
    EquipTest,
    EnemyTest,
    TutorialCombat,
    WarpNine,
    Roguelite,
}
