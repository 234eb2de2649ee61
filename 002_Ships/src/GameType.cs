/// <summary>
/// Two game types: Shop and Steam.
/// </summary>
public enum GameType
{
	Shop,
	Steam
}
