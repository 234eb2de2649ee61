/// <summary>
/// Enemy buff effects; HangedMan is the only member.
/// </summary>
public enum EnemyBuffEffect
{
    HangedMan
}
