/*
 * Reveals dialogue text on a NovelText character by character. When enabled, it waits until a
 * VinomaDialogueController exists and then polls each frame for the key (the realText getter) to
 * differ from the last one seen. It translates the new key through I18n, blanks the display and
 * runs Typewriting. Typewriting splits the translation into rich-text segments and shows a growing
 * prefix, one character per delay seconds. Meanwhile it sets the controller's canUpdate to
 * isAllowToUpdateWithoutFullText. Releasing the mouse shows the whole text at once. Each cycle
 * ends by starting WaitForChange again, and disabling stops all coroutines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Mgl;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;
using UnityEngine.UI;
using VinomaEngine;

[RequireComponent(typeof(NovelText))]
public class TypeWriter : MonoBehaviour
{
    private string currentString;

    /// <summary>
    /// Seconds per revealed character; it is the divisor in Typewriting.
    /// </summary>
    public float delay;
    private VinomaDialogueController dialogueController;
    public bool isAllowToUpdateWithoutFullText;
    public bool perWord;
    private string tempString;
    public NovelText text;

    private void Awake()
    {
        text = GetComponent<NovelText>();
        // Records the current key, so a key already set before Awake is treated as seen and is not
        // typed.
        currentString = text.realText;
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }

    private void OnEnable()
    {
        StartCoroutine(ActionsOnEnable());
    }

    private IEnumerator ActionsOnEnable()
    {
        while (true)
        {
            dialogueController = FindObjectOfType<VinomaDialogueController>();
            if (dialogueController)
                break;
            yield return null;
        }

        StartCoroutine(WaitForChange());
    }


    private IEnumerator WaitForChange()
    {
        // realText reads the stored key, which changes only when something assigns the text
        // property.
        while (currentString == text.realText)
        {
            yield return null;
        }

        currentString = text.realText;
        tempString = I18n.Instance.__(text.realText);
        // This setter writes only the display; the stored key still equals currentString.
        text.realText = "";
        StartCoroutine(Typewriting());
    }

    private IEnumerator Typewriting()
    {
        // Blocks the dialogue from advancing until the reveal ends, unless the flag allows it. It
        // is set back to true only on the finish and click paths.
        dialogueController.canUpdate = isAllowToUpdateWithoutFullText;
        var unusedTime = 0f;
        var charCount = 0;
        var charUsed = 0;
        var temp = "";

        var richList = GetRichList();
        foreach (var r in richList)
        {
            // Total characters to reveal, including any unmatched closing tag kept as literal
            // text.
            charCount += r.length;
        }

        while (charCount > 0)
        {
            yield return null;
            // A new key during the reveal abandons this run and starts waiting again.
            if (text.realText != currentString)
            {
                StartCoroutine(WaitForChange());
                yield break;
            }

            if (Input.GetMouseButtonUp(0))
            {
                // Shows the full translated string, tags included, and sets MouseHandled.
                text.realText = tempString;
                VinomaInputManager.MouseHandled = true;
                break;
            }

            unusedTime += Time.deltaTime;
            // Whole characters earned this frame. For example, with delay 0.05 and 0.12 s of
            // unused time, count is 2 and 0.02 s is carried to the next frame.
            var count = Mathf.FloorToInt(unusedTime / delay);
            charUsed += count;
            // Can drop below zero when several characters fall due at once, which ends the loop.
            charCount -= count;
            unusedTime -= count * delay;
            temp = "";
            foreach (var r in richList)
            {
                // Each segment adds its own prefix up to charUsed, wrapped in its tags, so nested
                // tags stay balanced at every step.
                temp += r.GetChar(charUsed);
            }

            text.realText = temp;
        }

        StartCoroutine(WaitForChange());
        dialogueController.canUpdate = true;
    }

    /// <summary>
    /// Splits on '&lt;' and '&gt;' and treats only i, b, /i and /b as tags; any other piece is kept
    /// as text, without brackets. For example, "a&lt;b&gt;bc&lt;/b&gt;d" gives None "a" at 0, Bold
    /// "bc" at 1 and None "d" at 3.
    /// </summary>
    private List<RichString> GetRichList()
    {
        var list = new List<RichString>();
        // The first segment starts at 0 with no flags. Text before any tag goes here.
        list.Add(new RichString { flag = RichString.RichTextType.None, startedPos = 0 });

        var ssplit = tempString.Split(new[] { '<', '>' });
        var length = 0;
        foreach (var s in ssplit)
        {
            var r = list[list.Count - 1];
            switch (s)
            {
                case "i":
                    if (r.length > 0)
                    {
                        var t = new RichString { startedPos = length, flag = RichString.RichTextType.Italic };
                        list.Add(t);
                        // After Add the count is always above 1, so the new segment keeps the
                        // previous flags and nested tags stack.
                        if (list.Count > 1)
                            t.flag |= r.flag;
                    }
                    else
                    {
                        // When the current segment has no text yet, the flag is merged into it
                        // instead of opening a new segment.
                        r.flag |= RichString.RichTextType.Italic;
                    }

                    break;
                case "b":
                    if (r.length > 0)
                    {
                        var t = new RichString { startedPos = length, flag = RichString.RichTextType.Bold };
                        list.Add(t);
                        if (list.Count > 1)
                            t.flag |= r.flag;
                    }
                    else
                    {
                        r.flag |= RichString.RichTextType.Bold;
                    }

                    break;
                case "/i":
                    if ((r.flag & RichString.RichTextType.Italic) == RichString.RichTextType.Italic)
                    {
                        if (r.length > 0)
                        {
                            var t = new RichString { startedPos = length, flag = ~RichString.RichTextType.Italic };
                            list.Add(t);
                            // ~Italic AND the previous flags clears italic and keeps bold.
                            t.flag &= r.flag;
                        }
                        else
                        {
                            r.flag ^= RichString.RichTextType.Italic;
                        }
                    }
                    else
                    {
                        // A closing tag with no matching open flag stays as literal text and
                        // counts toward length.
                        r.text += "</i>";
                        length += 4;
                    }

                    break;
                case "/b":
                    if ((r.flag & RichString.RichTextType.Bold) == RichString.RichTextType.Bold)
                    {
                        if (r.length > 0)
                        {
                            var t = new RichString { startedPos = length, flag = ~RichString.RichTextType.Bold };
                            list.Add(t);
                            t.flag &= r.flag;
                        }
                        else
                        {
                            r.flag ^= RichString.RichTextType.Bold;
                        }
                    }
                    else
                    {
                        r.text += "</b>";
                        length += 4;
                    }

                    break;
                default:
                    length += s.Length;
                    r.text += s;
                    break;
            }
        }

        // Drops a trailing segment with no text, as left when the string ends with a tag that
        // opened a new segment.
        if (list[list.Count - 1].length == 0)
            list.RemoveAt(list.Count - 1);
        return list;
    }

    /// <summary>
    /// A run of text sharing one bold/italic flag set. startedPos is the offset of its first
    /// character in the overall reveal count.
    /// </summary>
    private class RichString
    {
        private string _text;

        [Flags]
        public enum RichTextType
        {
            None = 0,
            Bold = 1,
            Italic = 2
        }

        public RichTextType flag;
        public int startedPos;

        public string text
        {
            get { return _text; }
            set
            {
                _text = value;
                length = _text.Length;
            }
        }

        /// <summary>
        /// Set only by the text setter, so a segment whose text was never assigned has length 0.
        /// </summary>
        public int length { get; private set; }

        public string GetChar(int pos)
        {
            // Converts the global count to a prefix length within this segment. For example,
            // startedPos 1, length 2 and pos 2 give "b"; segments not reached yet give an empty
            // prefix.
            pos = Mathf.Clamp(pos - startedPos, 0, length);
            var temp = text.Substring(0, pos);

            if ((1 & (int)flag) == 1)
                temp = "<b>" + temp + "</b>";
            // Italic wraps outside bold, so a segment with both flags yields <i><b>…</b></i>.
            if ((2 & (int)flag) == 2)
                temp = "<i>" + temp + "</i>";
            return temp;
        }
    }
}
