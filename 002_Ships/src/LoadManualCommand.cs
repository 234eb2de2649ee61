/*
 * Shows the game manual. With Steam initialized it opens one of two web pages in the Steam
 * overlay, chosen by the current locale. Otherwise it shows the horizontal modal dialog with a
 * single OK button instead.
 */
using Mgl;
using Steamworks;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class LoadManualCommand
{
    public void Execute()
    {
        Debug.Log(GetType() + ": Execute");
        LoadManual();
    }

    private void LoadManual()
    {
        if (SteamManager.Initialized)
        {
            // Only the ru locale gets the first page; every other locale falls through to the
            // second.
            if (I18n.GetLocale() == I18n.Locales.ru)
            {
                SteamFriends.ActivateGameOverlayToWebPage("http://steamcommunity.com/sharedfiles/filedetails/?id=1224833451", EActivateGameOverlayToWebPageMode.k_EActivateGameOverlayToWebPageMode_Default);
            }
            else
            {
                SteamFriends.ActivateGameOverlayToWebPage("http://steamcommunity.com/sharedfiles/filedetails/?id=1224465739", EActivateGameOverlayToWebPageMode.k_EActivateGameOverlayToWebPageMode_Default);
            }
        }
        else
        {
            // The OK action looks HorInstance up again through Common.manager and deactivates its
            // GameObject, which dismisses the dialog.
            var modal = Common.manager.horizontalModalPanelView.HorInstance;
            var properties = new ModalDialogProperties
            {
                buttonsHeaderAndAction = new Dictionary<string, UnityAction>
                {
                    {"OK", () => Common.manager.horizontalModalPanelView.HorInstance.gameObject.SetActive(false)},
                },
                caption = "Attention!",
                question = "steam_not_init",
            };

            modal.StartModal(properties);
        }
    }
}
