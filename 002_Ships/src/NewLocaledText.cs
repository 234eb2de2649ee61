using Mgl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A localised label for a TextMeshPro text (textMesh) or a UI Text (textUI), whichever is set or
/// found on its object. Setting text stores the key and shows its translation; a change of locale
/// translates the key again. The older LocaledText is a Text of its own.
/// </summary>
public class NewLocaledText : MonoBehaviour
{
    public TMP_Text textMesh;
    public Text textUI;

    private string keyText;

    public string text
    {
        get
        {
            if (textMesh != null)
                return textMesh.text;
            return textUI != null ? textUI.text : keyText;
        }
        set
        {
            keyText = value;
            UpdateText();
        }
    }

    private void Awake()
    {
        if (textMesh == null)
            textMesh = GetComponent<TMP_Text>();
        if (textUI == null)
            textUI = GetComponent<Text>();
        // The text from the inspector is the key unless text was set before Awake.
        if (keyText == null)
            keyText = textMesh != null ? textMesh.text : textUI != null ? textUI.text : null;
        UpdateText();
        I18n.updatedLocale += UpdateText;
    }

    private void OnDestroy()
    {
        I18n.updatedLocale -= UpdateText;
    }

    private void UpdateText()
    {
        if (keyText == null)
            return;
        string translated = I18n.Instance.__(keyText);
        if (textMesh != null)
            textMesh.text = translated;
        if (textUI != null)
            textUI.text = translated;
    }
}
