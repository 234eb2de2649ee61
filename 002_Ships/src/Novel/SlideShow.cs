/*
 * Plays an intro slideshow in which each data entry gives a background sprite and a count of
 * localized text frames. Entries play one after another, with a background crossfade between them.
 * Each text frame reveals over a time based on its length and moves on with a mouse click. After
 * the last entry, or on OnExit, a black overlay fades in and control passes to the controller
 * object; pressing F1 jumps straight there. Instance points at the live slideshow and is cleared
 * on destroy.
 */
using Mgl;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Novel
{
    public class SlideShow : MonoBehaviour
    {
        [Header("List of screens")]
        public StartCompanyData[] data;

        [Header("Other system data")]
        public Image[] backgrounds;

        public float fadeTime;

        [HideInInspector]
        public GameObject controller;

        public bool perWord;
        public NovelText text;
        [Space]
        public float typewriterTime;

        public static SlideShow Instance;
        #region Load
        protected void Awake()
        {
            Instance = this;
            // The object deactivates itself on Awake, so Start and the queue run only once
            // something activates it again. timeScale is reset to 1 so the deltaTime-based fades
            // and typewriter timing move forward.
            gameObject.SetActive(false);
            Time.timeScale = 1f;
        }

        protected void OnDestroy()
        {
            Instance = null;
        }

        protected void Start()
        {
            StartCoroutine(Queue());
            GlobalSaveAction.save(Screens.Novel);
        }
        #endregion
        #region Controller
        void Update()
        {
            if (Input.GetKeyUp(KeyCode.F1))
                TurnNovelOn();
        }

        private IEnumerator Queue()
        {
            int index = 0;

            // Starts with the first entry on backgrounds[0] and no previous background; data and
            // backgrounds must both be non-empty.
            var data = this.data[0];
            var bg = backgrounds[0];
            Image lastBG = null;

            while (true)
            {
                yield return StartCoroutine(Fade(data, bg, lastBG));

                yield return StartCoroutine(SetAllTexts(data));
                
                // Stops after the last entry. Otherwise the two background images swap roles each
                // entry: index 1 fades in backgrounds[1] and fades out backgrounds[0], and index 2
                // does the reverse. So two Image slots are enough for any number of entries.
                if (++index == this.data.Length)
                    break;

                data = this.data[index];
                bg = backgrounds[index % 2];
                lastBG = backgrounds[(index + 1) % 2];
              
                // Clears the text before the next crossfade so the old frame does not stay on
                // screen.
                text.text = "";
            }

            StartCoroutine(Exit());
        }

        private IEnumerator SetAllTexts(StartCompanyData data)
        {
            for (int i = 1; i <= data.textFrames; i++)
            {
                // Frame keys are textID with a 1-based counter added, so textID "intro" with 3
                // frames gives intro1, intro2, intro3.
                string generatedStr = data.textID + i;
                text.text = generatedStr;

                // The one-frame yields before each wait stop the click that ended one wait from
                // also ending the next, since GetKeyUp stays true for the whole frame.
                yield return null;
                float counter = 0;
                string tempString = I18n.Instance.__(generatedStr);
                // Reveal time is the word count or character count times typewriterTime; 40
                // characters at 0.05 gives 2 seconds. A click ends the wait early.
                float neededTime = (perWord ? tempString.Split(' ').Length : tempString.Length) * typewriterTime;

                yield return new WaitUntil(() =>
                {
                    counter += Time.deltaTime;
                    return counter >= neededTime || Input.GetKeyUp(KeyCode.Mouse0);
                });

                yield return null;
                counter = 0;

                // Then waits for one more click before the next frame.
                yield return new WaitUntil(() =>
                {
                    return Input.GetKeyUp(KeyCode.Mouse0);
                });
            }
        }

        /// <summary>
        /// Over fadeTime, fades bg from transparent to white and lastBG from white to transparent,
        /// adding each part only for a non-null image. The delegate starts as a no-op so it can run
        /// with neither image. The loop ends before part reaches 1, so the last value applied is
        /// just under full.
        /// </summary>
        private IEnumerator Fade(StartCompanyData data, Image bg = null, Image lastBG = null)
        {
            var newBGColor = Color.white;

            var oldBGColor = newBGColor;
            oldBGColor.a = 0;

            Action<float> action = (float part) => { };

            if (bg != null)
            {
                action += (float part) => bg.color = Color.Lerp(oldBGColor, newBGColor, part);

                bg.sprite = null;
                bg.sprite = data.bg;
            }

            if (lastBG != null)
                action += (float part) => lastBG.color = Color.Lerp(newBGColor, oldBGColor, part);

            float counter = 0f;

            while (counter < fadeTime)
            {
                action(counter / fadeTime);

                counter += Time.deltaTime;
                yield return null;
            }
        }
        #endregion

        public void OnExit()
        {
            StopCoroutine(Queue());
            StartCoroutine(Exit());
        }

        private IEnumerator Exit()
        {
            // The overlay is a copy of the first child's Image, moved last among its siblings so
            // it draws on top. It fades from transparent to black over twice fadeTime before
            // control passes on.
            var screen = Instantiate(transform.GetChild(0).GetComponent<Image>(), transform);
            float counter = 0;

            var color = Color.black;
            var newColor = color;
            color.a = 0;
            float time = 2f * fadeTime;

            screen.transform.SetAsLastSibling();

            while (counter < time)
            {
                screen.color = Color.Lerp(color, newColor, counter / time);

                counter += Time.deltaTime;
                yield return null;
            }

            TurnNovelOn();
        }

        private void TurnNovelOn()
        {
            controller.SetActive(true);
            gameObject.SetActive(false);
        }

        /// <summary>
        /// One slide: the background sprite, the number of text frames and the key prefix they
        /// share.
        /// </summary>
        [Serializable]
        public class StartCompanyData
        {
            public Sprite bg;
            public int textFrames;
            public string textID;
        }
    }
}
