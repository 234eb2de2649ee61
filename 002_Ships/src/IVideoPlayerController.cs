/// <summary>
/// Plays, loads into a UI group, or stops a named animation; looping is on by default.
/// </summary>
public interface IVideoPlayerController
{
    void PlayAnimation(string name, bool isLoop = true);
    void LoadAnimation(UIGroups groups, string name, bool isLoop = true);
    void StopAnimation();
}
