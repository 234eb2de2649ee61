/*
 * Shows a pooled floating label with a signed count in a given color, plays its "Activate"
 * animation for 1.5 seconds, then calls the inherited Destroy.
 */
using System.Collections;
// ReSharper disable Unity.IncorrectMonoBehaviourInstantiation
using UnityEngine;
using UnityEngine.UI;

public class CombatDamagePopupLabelView : PoolObject
{
#pragma warning disable 0649
    public NewLocaledText countText;
#pragma warning restore 0649
    
    public Animator anim;

    public void SetText(int count, Color color)
    {
        // A positive count gets an explicit plus sign, so 5 shows "+5"; zero and negative counts
        // use plain ToString, so 0 shows "0" and -3 shows "-3".
        countText.text = count > 0 ? "+" + count : count.ToString();
        if (countText.textMesh != null) countText.textMesh.color = color;
        if (countText.textUI != null) countText.textUI.color = color;
        StartCoroutine(PlayPopup());
    }

    private IEnumerator PlayPopup()
    {
        anim.SetBool("Activate", true);
        yield return new WaitForSeconds(1.5f);
        Destroy();
        anim.SetBool("Activate", false);
    }
}
