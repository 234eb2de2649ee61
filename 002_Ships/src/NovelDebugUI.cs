/*
 * Builds a debug jump menu. On Start it clones the template button once for every open room of
 * every chapter. Each clone is labelled chapter_room and, when clicked, runs the Vinoma scene with
 * the matching name and hides the menu's parent. The template itself is destroyed afterwards.
 */
using System;
using Mgl;
using UnityEngine;
using UnityEngine.UI;
using VinomaEngine;

public class NovelDebugUI : MonoBehaviour
{
    public Button button;
    public NovelRoomSelector controller;

    private void Start()
    {
        for (var i = 0; i < controller.chapters.Count; i++)
        {
            var chapter = controller.chapters[i];

            for (var j = 0; j < chapter.openRooms.Count; j++)
            {
                // Declared inside the loop, so each click lambda captures its own room.
                var room = chapter.openRooms[j];
                var newButton = Instantiate(button, transform);
                newButton.GetComponentInChildren<Text>().text = chapter.name + "_" + room.room;
                newButton.onClick.AddListener(() =>
                {
                    VinomaSceneController.Instance.RunScene(
                        Array.FindIndex(VinomaGameGlobal.Instance.asset.scenes, s => s.name == room.vinomaSceneName), -1);
                    transform.parent.gameObject.SetActive(false);
                });
            }
        }

        Destroy(button.gameObject);
    }
}
