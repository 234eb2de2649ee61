/*
 * Describes the music for one scene group and, when constructed, asks MusicManager to switch to
 * it. The constructor decides whether a switch is needed, and LoadMusic starts the manager's
 * change coroutine and then fills clips from the data holder before that coroutine resumes at end
 * of frame.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

public class MusicData
{
    public AudioClip[] clips;
    public AsyncOperation currentOperation;
    public SceneGroups groupName;
    public bool isBundleLoad;

    public bool isNeedLoadMusic;

    public SceneGroups lastScene;

    public MusicData(SceneGroups groupName)
    {
        this.groupName = groupName;
        // && binds tighter than ||: a switch happens with no current music, or when the group
        // differs and the move is not from Roguelite to Constructor. Example: current lastScene
        // Roguelite and new group Constructor gives no switch.
        if (Common.manager.musicManager.currentSceneMusic == null ||
            Common.manager.musicManager.currentSceneMusic.groupName != groupName &&
            (Common.manager.musicManager.currentSceneMusic.lastScene != SceneGroups.Roguelite ||
             groupName != SceneGroups.Constructor))
            LoadMusic(Common.manager.musicManager);
        else
            Debug.Log("Create SceneData with " + groupName + " aborted");
    }

    private void LoadMusic(MusicManager mmInstance)
    {
        // The coroutine runs synchronously up to its first yield, so when it accepts this object,
        // currentSceneMusic and isNeedLoadMusic are already set for the next two lines.
        mmInstance.StartCoroutine(mmInstance.ChangeSceneFunction(this));
        mmInstance.currentSceneMusic.lastScene = groupName;
        if (isNeedLoadMusic) clips = mmInstance.dataHolder.GetClips(groupName);
    }

    private IEnumerator
        _LoadMusic() // because of optimization issues MusicData was turn to a simple class without MonoBehaviour inheritance. So This coroutine for lazy loading is moved to MusicManager. Currently not in use.
    {
        var req = AssetBundle.LoadFromFileAsync("Data/bundles/" + groupName);
        currentOperation = req;
        yield return req;
        var bundle = req.assetBundle;

        isBundleLoad = true;

        var list = bundle.GetAllAssetNames();
        string item;
        do
        {
            item = list[Random.Range(0, list.Length)];
        } while (!item.Contains("music"));

        var reqAsset = bundle.LoadAssetAsync<AudioClip>(item);
        currentOperation = reqAsset;
        yield return reqAsset;

        clips = new[] {reqAsset.asset as AudioClip};
        reqAsset = bundle.LoadAllAssetsAsync<AudioClip>();
        yield return reqAsset;
        clips = reqAsset.allAssets.Select(clip => clip as AudioClip).ToArray();

        bundle.Unload(false);
    }
}
