/// <summary>
/// Enemy colors; Null comes last, so an unset value defaults to red.
/// </summary>
public enum EnemyColor
{
    red,
    green,
    blue,
    yellow,
    purple,
    hoar,
    Null
}
