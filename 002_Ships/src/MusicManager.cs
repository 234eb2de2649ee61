/*
 * Persistent singleton that plays background music by crossfading between two AudioSources, each
 * brought in through its own mixer snapshot, and that exposes mixer volumes plus separate effect
 * and UI sources. A MusicData hands it a scene group through ChangeSceneFunction; ChangeTrack then
 * moves to another random clip of that group as the playing one nears its end. The win and lose
 * clips use the same crossfade, and saved volumes are applied one frame after Awake.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Audio;

public class MusicManager : MonoBehaviour
{
    public AudioMixer mixer;
    public AudioMixerSnapshot snapshot1;
    public AudioMixerSnapshot snapshot2;

    public MusicDataHolder dataHolder;

    public float fadeTime;

    private AudioSource currentSource;
    private bool isPlay = true;

    private AudioSource[] audioSource;

    private static MusicManager instance;
    public MusicData currentSceneMusic;

    private GameSceneManager sceneManager;
    public AudioSource effectSource;
    public AudioSource uiSource;

    /// <summary>
    /// False sends the next clip to audioSource[0] with snapshot1; each switch flips it.
    /// </summary>
    private bool isFirstSource = false;
    private AudioMixerSnapshot current;
    public AudioClip winSound;
    public AudioClip loseSound;

    private SceneGroups currentName;

    public IEnumerator ChangeSceneFunction(MusicData sceneMusic)
    {
        if (sceneMusic != null && (currentSceneMusic == null || sceneMusic.groupName != currentName))
        {
            currentSceneMusic = sceneMusic;
            currentName = sceneMusic.groupName;
            sceneMusic.isNeedLoadMusic = true;
            // Waiting until end of frame lets the MusicData constructor fill clips before a clip
            // is picked.
            yield return new WaitForEndOfFrame();
            ChangeCurrentMusicWithFade();
        }
    }

    private void ChangeCurrentMusicWithFade(AudioClip newClip = null)
    {
        if (newClip == null)
        {
            if (currentSceneMusic.clips == null)
            {
                // With no clips, isPlay false stops ChangeTrack from switching tracks.
                isPlay = false;
                return;
            }

            // Random.Range on ints excludes the upper bound, so 3 clips give an index from 0 to 2.
            newClip = currentSceneMusic.clips[Random.Range(0, currentSceneMusic.clips.Length)];
        }

        var playableSourceIndex = isFirstSource ? audioSource[1] : audioSource[0];
        var willFadeToMixer = isFirstSource ? snapshot2 : snapshot1;

        playableSourceIndex.clip = newClip;
        playableSourceIndex.Play();
        willFadeToMixer.TransitionTo(fadeTime);

        isFirstSource = !isFirstSource;
        currentSource = playableSourceIndex;
        isPlay = true;
    }

    public void PlayWinSound()
    {
        ChangeCurrentMusicWithFade(winSound);
    }

    public void PlayLoseSound()
    {
        ChangeCurrentMusicWithFade(loseSound);
    }

    #region Volume

    public float bgVolume
    {
        get
        {
            mixer.GetFloat("BGVolume", out var l);
            return l;
        }
        set => mixer.SetFloat("BGVolume", value);
    }

    public float effectVolume
    {
        get
        {
            mixer.GetFloat("EffectVolume", out var l);
            return l;
        }
        set => mixer.SetFloat("EffectVolume", value);
    }

    public float uiVolume
    {
        get
        {
            mixer.GetFloat("uiVolume", out var l);
            return l;
        }
        set => mixer.SetFloat("uiVolume", value);
    }

    public float masterVolume
    {
        get
        {
            mixer.GetFloat("MasterVolume", out var r);
            return r;
        }
        set => mixer.SetFloat("MasterVolume", value);
    }

    #endregion

    protected void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(gameObject);

        // Collected before the AddComponent calls below, so audioSource holds only the sources
        // already on the object, and at least two are needed.
        audioSource = GetComponents<AudioSource>();

        StartCoroutine(ChangeTrack());
        StartCoroutine(StartSetVolume());

        effectSource = gameObject.AddComponent<AudioSource>();
        effectSource.outputAudioMixerGroup = mixer.FindMatchingGroups("Master/Effects")[0];
        uiSource = gameObject.AddComponent<AudioSource>();
        uiSource.outputAudioMixerGroup = mixer.FindMatchingGroups("Master/UI")[0];
    }


    private IEnumerator ChangeTrack()
    {
        while (currentSource == null)
            yield return null;

        while (true)
            if (currentSource.time > currentSource.clip.length - fadeTime && isPlay)
                ChangeCurrentMusicWithFade();
            else
                yield return null;
    }

    private IEnumerator StartSetVolume()
    {
        // Deferred by one frame, so the saved volumes are read after this frame's Start calls.
        yield return null;

        var save = Common.manager.SaveManager.LoadSettings();

        masterVolume = save.masterVolume;
        bgVolume = save.bgMusicVolume;
        effectVolume = save.effectVolume;
        uiVolume = save.uiVolume;
    }
}
