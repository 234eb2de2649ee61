/*
 * Each time it is enabled, shows the room map for the chapter that matches the saved novel
 * progress, or the end canvas once progress has passed the last chapter. A room is clickable when
 * the chapter lists it as open. Clicking it switches the controller to that room's novel scene,
 * queues its branch 0 and hides this view. Holding Left Shift, W and N together shows the debug
 * menu.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace VisualNovelXZenvazo
{
    [RequireComponent(typeof(VisualNovelRoomControllerMediator))]
    public class VisualNovelRoomControllerView : MonoBehaviour
    {
        public Canvas betaEndCanvas;

        public GameObject debugMenu;

        public Text header;

        private bool isStart = false;

        public Room[] rooms;

        public NovelRoomSelector selector;

        public Novel.SlideShow slideShow;

        void Start()
        {
            if (!isStart)
            {
                isStart = true;
            }
        }

        void OnEnable()
        {
            if (!isStart)
            {
                isStart = true;
            }

            var progress = Common.manager.SaveManager.LoadNovelData();

           
            // Progress is a chapter index: with 3 chapters, progress 0 to 2 picks a chapter and
            // progress 3 or more shows the end canvas.
            if(selector.chapters.Count <= progress.progress)
            {
                betaEndCanvas.gameObject.SetActive(true);
                // The end canvas button hands control to the scene's RightNovelSceneChooser, and
                // the parent of this view is hidden.
                betaEndCanvas.GetComponentInChildren<Button>().onClick.AddListener(() =>
                {
                    var chooser = FindObjectOfType<Novel.RightNovelSceneChooser>();
                    chooser.EndVNPart();
                });
                this.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                var chapter = selector.chapters[progress.progress];

                header.text = chapter.name;

                foreach (var room in rooms)
                {
                    // Each room is matched by name against the chapter's open rooms; isFound is
                    // declared inside the loop, so each callback keeps its own room entry.
                    NovelRoomSelector.RoomData isFound = chapter.openRooms.Find(r => r.room == room.roomName);


                    if (isFound != null)
                    {
                        room.roomObject.SetAvalaible(true, isFound.additionalString, () => LoadScene(isFound.vinomaSceneName));
                    }
                    else
                    {
                        room.roomObject.SetAvalaible(false, "");
                    }

                }
            }
        }

        private void LoadScene(string sceneName)
        {
            // The scene name is turned into a novel index, then that novel's first branch, 0, is
            // queued.
            VisualNovel.Manager.controller.SetNovel(VisualNovel.Manager.novelSettings.GetScene(sceneName));
            VisualNovel.Manager.controller.AddBranchInQueue(0);
            gameObject.SetActive(false);
        }


        private void OpenSceneSelector()
        {
            gameObject.SetActive(true);
        }

        void Update()
        {
            if (Input.GetKey(KeyCode.LeftShift) && Input.GetKey(KeyCode.W) && Input.GetKey(KeyCode.N))
            {
                debugMenu.SetActive(true);
            }
        }

        [Serializable]
        public class Room
        {
            public NovelRoomSelector.Rooms roomName;

            public NovelSceneChooser roomObject;
        }
    }
}
