/*
 * A pooled floating label that shows a signed amount and a resource name, plays the Activate
 * animation, and calls Destroy after three seconds.
 */
using Mgl;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class RogueliteResourcesText : PoolObject
{
    public NewLocaledText countText;
    public NewLocaledText resurcesText;
    public Animator anim;

    public void SetText(int count, string name)
    {
        // Positive counts get a plus sign, and zero and negatives print as they are: 5 shows "+5",
        // -2 shows "-2", 0 shows "0".
        countText.text = count > 0 ? "+" + count : count.ToString();
        resurcesText.text = name;
        StartCoroutine(Animate());
    }

    IEnumerator Animate()
    {
        anim.SetBool("Activate", true);

        yield return new WaitForSeconds(3);

        Destroy();

        anim.SetBool("Activate", false);
    }
}
