/*
 * Plays named sequences of video clips into a RawImage and shows a default image when idle.
 * LoadAnimation caches the clips for a name from Resources. PlayAnimation stops whatever is
 * running and starts OnPlay, which waits for any running loop to end, selects the cached list and
 * then starts PlayVideo. The startAnimation flag and the identity of the videoClips list are
 * shared by these coroutines, and clearing the flag or switching the list makes a running
 * PlayVideo stop at its next check.
 */
using System.Collections.Generic;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class VideoPlayerController : MonoBehaviour, IVideoPlayerController
{
    [SerializeField] TextMeshProUGUI _description;
    public Texture defaultImage;

    public RawImage image;
    private bool isLoop;
    private bool isPlaying;

    public VideoPlayer videoPlayer;

    /// <summary>
    /// Cache of clip lists by animation name, filled only by LoadAnimation.
    /// </summary>
    public Dictionary<string, List<VideoClip>> videos = new Dictionary<string, List<VideoClip>>();

    public List<VideoClip> videoClips = new List<VideoClip>();

    /// <summary>
    /// True means no cancellation is pending; false tells PlayVideo to stop, and PlayVideo sets it
    /// back to true when it ends.
    /// </summary>
    bool startAnimation = true;

    private UIGroups currentGroups;

    private Coroutine playRoutine;

    public void PlayAnimation(string name, bool isLoop = true)
    {
        StopAnimation();
        StartCoroutine(OnPlay(name, isLoop));
    }

    public void LoadAnimation(UIGroups groups, string name, bool isLoop = true)
    {
        // Only the first load of a name reads Resources; e.g. the name "Dash" loads every clip
        // under DemoAnimation/<group>/Dash, and later calls with that name change nothing, not
        // even currentGroups.
        if (!videos.ContainsKey(name))
        {
            videos.Add(name, new List<VideoClip>());
            videos[name].AddRange(Resources.LoadAll<VideoClip>("DemoAnimation/"+groups+"/" + name));
            currentGroups = groups;
        }
    }

    public void StopAnimation()
    {
        if (playRoutine != null)
        {
            // Only the PlayVideo coroutine is tracked, so an OnPlay that is still waiting is not
            // stopped here.
            StopCoroutine(playRoutine);
            playRoutine = null;
        }
        startAnimation = true;
        isPlaying = false;
        videoPlayer.Stop();
        image.texture = defaultImage;
    }

    protected void Start()
    {
        image.texture = defaultImage;
        videoPlayer.playOnAwake = false;
        videoPlayer.source = VideoSource.VideoClip;
        videoPlayer.isLooping = false;
        _description.gameObject.SetActive(false);
    }

    private IEnumerator OnPlay(string name, bool isLoop = true)
    {
        // If a clip is still playing, clearing the flag makes a running PlayVideo exit, and its
        // reset of the flag ends the wait below.
        if (videoPlayer.isPlaying)
        {
            startAnimation = false;
        }
        
        yield return new WaitWhile(() => !startAnimation);
        
        if (!SetVideos(name))
        {
            yield break;
        }

        playRoutine = StartCoroutine(PlayVideo(videoClips, isLoop));
    }

    private bool SetVideos(string name)
    {
        if (videos.ContainsKey(name))
        {
            videoClips = videos[name];
            return true;
        }

        return false;
    }

    private IEnumerator PlayVideo(List<VideoClip> videoClips, bool isLoop = true)
    {
        if (videoClips == null || videoClips.Count == 0)
        {
           yield break;
        }
        
        // If the list was replaced after this coroutine was requested, a newer request owns
        // playback.
        if (!this.videoClips.Equals(videoClips))
        {
            yield break;
        }

        isPlaying = true;
        do
        {
            foreach (var clip in videoClips)
            {
                if (!startAnimation || !this.videoClips.Equals(videoClips))
                {
                    break;
                }

                // Clips named "0" and "1" label the video as primary or alternative; any other
                // name hides the label.
                if (clip.name == "0")
                {
                    _description.gameObject.SetActive(true);
                    _description.text = "Primary";
                }
                else if (clip.name == "1")
                {
                    _description.gameObject.SetActive(true);
                    _description.text = "Alternative";
                }
                else
                {
                    _description.gameObject.SetActive(false);
                }
                videoPlayer.clip = clip;
                videoPlayer.Prepare();

                var waitTime = new WaitForSeconds(0.05f);
                // Preparation is polled every 0.05 seconds, and cancellation is checked again once
                // the clip is ready.
                while (!videoPlayer.isPrepared)
                {
                    yield return waitTime;
                }

                if (!startAnimation || !this.videoClips.Equals(videoClips))
                {
                    break;
                }

                image.texture = videoPlayer.texture;
                videoPlayer.Play();

                while (videoPlayer.isPlaying)
                {
                    if (!startAnimation || !this.videoClips.Equals(videoClips))
                    {
                        break;
                    }

                    yield return null;
                }
            }
        } while (startAnimation && this.videoClips.Equals(videoClips) && isLoop != false);

        // Reached on a normal end or on cancellation; resetting the flag releases any OnPlay
        // waiting on it.
        startAnimation = true;
        isPlaying = false;
    }
}
