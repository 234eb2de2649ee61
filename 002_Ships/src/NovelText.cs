/*
 * Text subclass whose accessors are crossed. Assigning text only stores a key string, which the
 * realText getter returns. Assigning realText writes the displayed text.
 */
using UnityEngine;
using UnityEngine.UI;

public class NovelText : Text
{
    public bool canUpdate;
    private string KeyText = "";

    public string realText
    {
        get { return KeyText; }
        set { base.text = value; }
    }

    public override string text
    {
        get { return base.text; }
        set { KeyText = value; }
    }
}
