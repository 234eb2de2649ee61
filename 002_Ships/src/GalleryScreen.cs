/*
 * Gallery menu that saves gallery data before running the default back handling.
 */
using UnityEngine;

public class GalleryScreen : Menu<GalleryScreen> {

    public override void OnBackPressed()
    {
        GlobalSaveAction.save.Invoke(Screens.Gallery);
        base.OnBackPressed();
    }
}
