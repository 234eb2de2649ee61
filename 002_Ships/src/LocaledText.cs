/*
 * A UI Text whose assigned value is a translation key: the setter shows I18n's translation and
 * keeps the key, and the component translates the key again whenever I18n raises updatedLocale,
 * unsubscribing when destroyed.
 */
using Mgl;
using UnityEngine.UI;

public class LocaledText : Text
{
    public string keyText { get; private set; }

    public override string text
    {
        get => base.text;
        set
        {
            base.text = I18n.Instance.__(value);
            keyText = value;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        if (keyText == null)
            keyText = base.text;

        UpdateText();
        I18n.updatedLocale += UpdateText;
    }

    private void UpdateText()
    {
        text = keyText;
    }

    protected override void OnDestroy()
    {
        I18n.updatedLocale -= UpdateText;
        base.OnDestroy();
    }
}
