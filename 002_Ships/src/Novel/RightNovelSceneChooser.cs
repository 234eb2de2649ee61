/*
 * Links the visual novel scenes to the rest of the game. It records the illustration on screen as
 * unlocked in the global save and opens the room selector. When a novel part ends, it stores the
 * novel variables and progress, then signals a move to the constructor scene. It also tears down
 * the novel objects once the scene named MainScene unloads, unsubscribing itself first.
 */
using UnityEngine;
using VinomaEngine;

namespace Novel
{
    public class RightNovelSceneChooser : MonoBehaviour
    {
        public GameObject customGObject;
        public GameObject gameGlobal;
        public VinomaGUI gui;
        public GameObject roomSelector;
        VinomaSceneController sceneController;

        public VisuialNovelStates states;
        public SpriteRenderer vinomaBG;

        protected void Awake()
        {
            // Subscribes to a static event; the only unsubscribe is in DestroyNovel, which runs
            // when MainScene unloads.
            UnityEngine.SceneManagement.SceneManager.sceneUnloaded += SceneManager_sceneUnloaded;
        }

        private void SceneManager_sceneUnloaded(UnityEngine.SceneManagement.Scene arg0)
        {
            if (arg0.name == "MainScene")
                DestroyNovel();
        }

        void DestroyNovel()
        {
            UnityEngine.SceneManagement.SceneManager.sceneUnloaded -= SceneManager_sceneUnloaded;
            Destroy(VinomaSceneController.Instance.gameObject);
            if (gui != null)
                Destroy(gui.gameObject);
            if (gameGlobal != null)
                Destroy(gameGlobal);
            // This object is destroyed after a one-second delay, while the others go at the end of
            // the frame.
            if (gameObject != null)
                Destroy(gameObject, 1f);
            if (customGObject != null)
                Destroy(customGObject);
        }

        public void OpenIllustration()
        {
            sceneController = VinomaSceneController.Instance;
            string illustration = string.Empty;

            // Takes the first sprite under the scene controller whose name contains Illustration;
            // if there is none, nothing is saved.
            foreach (var i in sceneController.GetComponentsInChildren<SpriteRenderer>())
                if (i.sprite && i.sprite.name.Contains("Illustration"))
                {
                    illustration = i.sprite.name;
                    break;
                }

            if (string.IsNullOrEmpty(illustration))
                return;

            int page = 0;
            foreach (var i in NovelGallery.names)
            {
                if (illustration.Contains(i.Key))
                    break;
                else
                    page += i.Value;
            }

            // The gallery shows the illustrations named in the save's global entry.
            var global = Common.manager.SaveManager.Load<GlobalNovelData>(SaveManager.CloudFileName, SaveManager.GLOBAL_TAG);
            // The Contains check keeps the list free of duplicates when the same illustration is
            // shown again.
            if (!global.openedImages.Contains(illustration))
                global.openedImages.Add(illustration);
            Common.manager.SaveManager.Save(global, SaveManager.CloudFileName, SaveManager.GLOBAL_TAG);

            GlobalSaveAction.save(Screens.Novel);
        }

        public void OpenSceneSelector()
        {
            roomSelector.gameObject.SetActive(true);
        }

        public void EndVNPart()
        {
            // Does nothing while timeSinceLevelLoad is still zero, as right at level load.
            if (Time.timeSinceLevelLoad > 0)
            {
                enabled = true;
                sceneController = VinomaSceneController.Instance;
                var data = Common.manager.SaveManager.LoadNovelData();

                data.variables = sceneController.GetSaveForVariables();
                data.switches = sceneController.GetSaveForSwitches();

                // Moves progress on by one and marks combat as the next group; the shared states
                // asset counts the completed level.
                data.progress++;
                data.stoppedGroup = SceneGroups.Combat;

                ++states.lastLevelComplete;

                StartCoroutine(LoadConstructor());
            }
        }

        /// <summary>
        /// Waits half a real-time second, which timeScale does not affect, then dispatches the
        /// constructor-scene signal. While the signal does not exist yet, the coroutine starts
        /// itself again, polling every 0.5 s.
        /// </summary>
        System.Collections.IEnumerator LoadConstructor()
        {
            yield return new WaitForSecondsRealtime(0.5f);

            if (Common.LoadConstructorSceneSignal != null)
                Common.LoadConstructorSceneSignal.Dispatch();
            else
                StartCoroutine(LoadConstructor());
        }
    }
}
