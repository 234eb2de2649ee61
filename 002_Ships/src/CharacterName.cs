/// <summary>
/// Character names, with Null first so it is the default value.
/// </summary>
public enum CharacterName
{
    Null,
    Synty,
    Sasha,
    Caelum,
    Alice,
    Milly,
    Jessy,
    Baira,
}
