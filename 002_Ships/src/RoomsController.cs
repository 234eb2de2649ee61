/*
 * Drives the room hub each time it is enabled. It loads the novel save data. If progress is past
 * the last chapter, it shows the end canvas, whose button calls EndVNPart, hides the parent and
 * stops. On the first visit it instead shows the opening slideshow, marks it shown and disables
 * itself. Otherwise it titles the screen with the current chapter. Each configured room is marked
 * available, with an action that runs its Vinoma scene, or unavailable. Except in the end case, it
 * then hands the saved switches and variables to the scene controller. Holding LeftShift, W and N
 * together opens the debug menu.
 */
using System;
using Mgl;
using Novel;
using UnityEngine;
using UnityEngine.UI;
using VinomaEngine;

public class RoomsController : MonoBehaviour
{
    public Canvas betaEndCanvas;
    public GameObject debugMenu;
    public Text header;
    private bool isStart;
    public Room[] rooms;
    public NovelRoomSelector selector;
    public SlideShow slideShow;
    public VinomaSceneController vinomaController;
    public VinomaGameGlobal vinomaGlobal;
    public VinomaGUI vinomaGUI;

    private void Start()
    {
        if (!isStart)
        {
            isStart = true;
        }
    }

    private void OnEnable()
    {
        if (!isStart)
        {
            isStart = true;
        }

        // Looked up again on every enable, so these replace any references set in the inspector.
        vinomaGUI = FindObjectOfType<VinomaGUI>();
        vinomaController = VinomaSceneController.Instance;
        vinomaGlobal = FindObjectOfType<VinomaGameGlobal>();

        var data = Common.manager.SaveManager.LoadNovelData();

        // For example, with 3 chapters and progress 3 there is no chapter left to show.
        if (selector.chapters.Count <= data.progress)
        {
            betaEndCanvas.gameObject.SetActive(true);

            betaEndCanvas.GetComponentInChildren<Button>().onClick.AddListener(() =>
            {
                FindObjectOfType<RightNovelSceneChooser>().EndVNPart();
            });


            transform.parent.gameObject.SetActive(false);
            return;
        }

        if (!data.startNovelSceneShown)
        {
            slideShow.gameObject.SetActive(true);
            // Set on the object that LoadNovelData returned; this method does not save it.
            data.startNovelSceneShown = true;
            // Disabling does not stop this call, so SetSave below still runs.
            gameObject.SetActive(false);
        }
        else
        {
            var currentChapterGroup = selector.chapters[data.progress];

            header.text = currentChapterGroup.name;

            foreach (var room in rooms)
            {
                // Find returns the first RoomData for this room enum, or null if the chapter does
                // not open it.
                var isFound =
                    currentChapterGroup.openRooms.Find(r =>
                        r.room == room.roomName);

                if (isFound != null)
                {
                    // isFound belongs to this iteration, so each action loads its own room's
                    // scene.
                    room.roomObject.SetAvalaible(true, isFound.additionalString,
                        () => { LoadScene(isFound.vinomaSceneName); });
                }
                else
                {
                    room.roomObject.SetAvalaible(false);
                }
            }
        }

        vinomaController.SetSave(data.switches, data.variables);
    }

    private void LoadScene(string sceneName)
    {
        vinomaController.RunScene(
            Array.FindIndex(vinomaGlobal.asset.scenes, scene => scene.name == sceneName));

        gameObject.SetActive(false);
    }

    private void OpenSceneSelector()
    {
        gameObject.SetActive(true);
    }

    private void Update()
    {
        // Checked every frame with GetKey, so all three keys must be held at the same moment.
        if (Input.GetKey(KeyCode.LeftShift))
        {
            if (Input.GetKey(KeyCode.W))
            {
                if (Input.GetKey(KeyCode.N))
                {
                    debugMenu.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Inspector pairing of a room enum value with the chooser button shown for it.
    /// </summary>
    [Serializable]
    public class Room
    {
        public NovelRoomSelector.Rooms roomName;
        public NovelSceneChooser roomObject;
    }
}
