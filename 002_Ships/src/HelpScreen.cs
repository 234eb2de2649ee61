/*
 * Help menu that makes the cursor visible whenever it is shown.
 */
using UnityEngine;

public class HelpScreen : Menu<HelpScreen>
{
    public override void Show()
    {
        base.Show();
        Cursor.visible = true;
    }
}
