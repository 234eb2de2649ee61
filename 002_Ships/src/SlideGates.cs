/*
 * A loading screen that loads a scene additively behind two gate halves, then slides the halves
 * apart. The coroutine runs in phases. First it loads with activation held back while the bar
 * fills to 0.7. Next it activates the scene and closes the additive scenes above LoadScreen while
 * the bar fills from 0.75 to 1. It then hides the backdrop, camera and bar, moves the halves
 * outward, and finally closes LoadScreen. An exception in any step falls back to a plain
 * single-mode load of the target scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

using System.Collections;

public class SlideGates : PoolObject
{
    public RectTransform leftSide;
    public RectTransform rightSide;
    public Slider progressBar;
    public float slideTime;
    public Camera camera;

    private Transform bg;

    /// <summary>
    /// Stays set for the whole run, so a second StartLoadScene call made during a load does
    /// nothing.
    /// </summary>
    bool isSlide;

    public void StartLoadScene(string sceneName, SceneGroups group)
    {
        StartCoroutine(StartLoading(sceneName, group));
    }

    IEnumerator StartLoading(string sceneName, SceneGroups group)
    {
        if (!isSlide)
        {
            Debug.Log("LoadScreenWasStarted");
            isSlide = true;
            // Waits one frame before loading begins.
            yield return null;
            try
            {
                new MusicData(group);
                Debug.Log("LoadingMusicDataComplete");
                loadingOperation = Common.manager.gameSceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);
                // Held back so the scene does not activate before the first phase ends. While
                // held, Unity reports such an operation's progress only up to 0.9.
                loadingOperation.allowSceneActivation = false;
                Debug.Log("StartToLoadScene");
                lastValue = 0;
                progressBar.value = 0;
            }
            catch
            {
                isSlide = false;
                SceneManager.LoadScene(sceneName, LoadSceneMode.Single);
            }
            while (progressBar.value < 0.7f)
            {
                try
                {
                    progressBar.value += (loadingOperation.progress - lastValue) * 0.75f;
                    lastValue = loadingOperation.progress - lastValue;
                }
                catch
                {
                    isSlide = false;
                    SceneManager.LoadScene(sceneName, LoadSceneMode.Single);
                }
                yield return null;
            }
            try
            {
                // The current Background is found before lower scenes are disabled, so its sprite
                // can be copied onto this screen's backdrop.
                lastBg = FindObjectOfType<Background>();
                Common.manager.gameSceneManager.DisableScenesHigher("LoadScreen");
                camera.gameObject.SetActive(true);

                loadingOperation.allowSceneActivation = true;
                Debug.Log("SceneLoaded");
                // The backdrop is the first child of this object's parent.
                bg = this.transform.parent.GetChild(0);
                if (lastBg)
                {
                    bg.GetComponent<Image>().sprite = lastBg.GetComponent<Image>().sprite;

                }
                bg.gameObject.SetActive(true);
                progress = Common.manager.gameSceneManager.CloseAdditiveScenesHigher("LoadScreen");
                lastValue = 0;
                // The second phase starts the bar at 0.75 and maps the closing progress onto the
                // last quarter, scaling by 0.25.
                progressBar.value = 3 / 4f;
            }
            catch
            {
                isSlide = false;
                SceneManager.LoadScene(sceneName, LoadSceneMode.Single);
            }
            while (progressBar.value < 1)
            {
                try
                {
                    progressBar.value += ((progress.progress - lastValue) * 0.25f);
                    lastValue = progress.progress;
                }
                catch
                {
                    isSlide = false;
                    SceneManager.LoadScene(sceneName, LoadSceneMode.Single);
                }
                yield return null;
            }
            try
            {
                bg.gameObject.SetActive(false);
                camera.gameObject.SetActive(false);
                progressBar.gameObject.SetActive(false);
            }
            catch
            {
                isSlide = false;
                SceneManager.LoadScene(sceneName, LoadSceneMode.Single);
            }
            // Each half travels half the screen width in slideTime. At 1920 pixels wide and 0.5 s,
            // the speed is 1920 pixels per second, so each side moves about 960 pixels.
            float speed = Screen.width / 2f / slideTime;
            float currentSlideTime = 0;
            Debug.Log("StartSliding");

            while (currentSlideTime <= slideTime)
            {
                try
                {
                    // Unscaled time keeps the gates moving even when Time.timeScale is 0.
                    Vector3 translation = Vector3.right * (speed * Time.unscaledDeltaTime);
                    rightSide.position += translation;
                    leftSide.position -= translation;
                    currentSlideTime += Time.unscaledDeltaTime;
                }
                catch
                {
                    isSlide = false;
                    SceneManager.LoadScene(sceneName, LoadSceneMode.Single);
                }
                yield return null;
            }
            Debug.Log("EndSliding");

            // The flag is cleared before LoadScreen closes, so a new load can start afterwards.
            isSlide = false;
            Common.manager.gameSceneManager.CloseAdditiveScene("LoadScreen");
        }
    }

    private float lastValue;
    private AsyncOperation loadingOperation;
    private GameSceneManager.Progress progress;
    private Background lastBg;
}
