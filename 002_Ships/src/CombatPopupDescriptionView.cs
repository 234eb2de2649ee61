/*
 * Popup that takes header, description, color and info strings, hides the color or info row when
 * its text is empty, and shrinks its height by each hidden row's height; the width stays 450.
 */
using TMPro;
using UnityEngine;

public class CombatPopupDescriptionView : PopupDescriptionView
{
    public NewLocaledText color;
    public NewLocaledText info;
    
    public void SetText(string name, string descText, string colorText, string infoText)
    {
        this.name.text = name;
        description.text = descText;
        color.text = colorText;
        info.text = infoText;
    }

    public override void Show()
    {
        if (transform == null)
        {
            return;
        }

        base.Show();
        
        // Height starts from ySize on every Show, so a ySize of 300 with an empty 60-high info row
        // gives 240.
        currentYSize = ySize;
        if (info.text == "")
        {
            currentYSize -= ((RectTransform) info.transform.parent).sizeDelta.y;
            info.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            info.transform.parent.gameObject.SetActive(true);
        }

        if (color.text == "")
        {
            currentYSize -= ((RectTransform) color.transform.parent).sizeDelta.y;
            color.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            color.transform.parent.gameObject.SetActive(true);
        }

        transform.sizeDelta = new Vector2(450f, currentYSize);
    }

    protected override void Update()
    {
        base.Update();
        // While the popup is active, ShowInfoShipSignal is dispatched once every frame.
        if (gameObject.activeSelf)
        {
            Common.ShowInfoShipSignal.Dispatch();
        }
    }
}
