using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FadeImage : MonoBehaviour
{
    private Image image;

    [Range(0, 1f)]
    public float minAlpha;

    [Range(0, 1f)]
    public float maxAlpha;

    public float fadeTime;

    // Start is called before the first frame update
    void Start()
    {
        image = GetComponent<Image>();

        // A fully transparent image starts by fading up to maxAlpha; any other alpha starts by
        // fading down to minAlpha.
        bool isFadeIn = image.color.a == 0.0f ? true : false;

        if (isFadeIn)
        {
            // Keep the image hidden through the renderer alpha so the crossfade can raise it.
            Color color = image.color;
            color.a = 1.0f;
            image.color = color;
            image.CrossFadeAlpha(0.0f, 0.0f, true);
        }

        StartCoroutine(FadeProcess(isFadeIn));
    }

    IEnumerator FadeProcess(bool isFadeIn)
    {
        while (true)
        {
            float alpha = isFadeIn ? maxAlpha : minAlpha;

            // Ignores time scale so the fade keeps going while the game is paused, but the
            // WaitForSeconds below still uses scaled time.
            image.CrossFadeAlpha(alpha, fadeTime, ignoreTimeScale: true);

            isFadeIn = !isFadeIn;

            yield return new WaitForSeconds(fadeTime);
        }
    }
}
