/// <summary>
/// Starts the music of a scene group (see MusicData).
/// </summary>
public static class MusicInstaller
{
    public static MusicData sceneMusicInstance(SceneGroups name)
    {
        return new MusicData(name);
    }
}
