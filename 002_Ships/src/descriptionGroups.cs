/// <summary>
/// Группы описаний для снаряжение
/// </summary>
public enum descriptionGroups
{
    /// <summary>
    /// Fighter is the first member, so a default value means Fighter; Null is last and must be set
    /// explicitly.
    /// </summary>
    Fighter,
    Shield,
    Gun,
    Spell,
    Tactic,
    Virtue,
    Info,
    Attack,
    Defence,
    Speed,
    Enemy,
    Null
}
