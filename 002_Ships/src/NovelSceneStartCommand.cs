/*
 * Starts the music set for the Roguelite scene group.
 */
using strange.extensions.command.impl;

public class NovelSceneStartCommand
{
    public void Execute()
    {
        MusicInstaller.sceneMusicInstance(SceneGroups.Roguelite);
    }
}
