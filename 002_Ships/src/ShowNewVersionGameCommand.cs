/*
 * Shows the vertical modal dialog captioned new_version_game, with one Download button that opens
 * a store page in the system browser through Application.OpenURL.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class ShowNewVersionGameCommand {
    public void Execute() {
        Debug.Log(GetType() + ": Execute");
        var modal = Common.manager.verticalModalPanelView.VertInstance;
        // Only the caption and the button are set; no question text is given.
        var properties = new ModalDialogProperties {
            buttonsHeaderAndAction = new Dictionary<string, UnityAction> {
                {
                    "Download", () => {
                        Application.OpenURL("https://store.game-studio.example/");
                    }
                },
            },
            caption = "new_version_game",
            
        };

        modal.StartModal(properties);
    }
}
