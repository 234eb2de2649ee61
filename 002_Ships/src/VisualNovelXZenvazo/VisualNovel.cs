/*
 * Entry point of the novel scene. The first instance keeps itself, resets the time scale and the
 * cursor, clears the shared command queue and closes the load screen; any later copy destroys its
 * GameObject. Other code reaches the scene's VisualNovelManager through the static Manager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace VisualNovelXZenvazo
{
    [RequireComponent(typeof(VisualNovelManager))]
    public class VisualNovel : MonoBehaviour
    {
        VisualNovelManager manager;

        static VisualNovel instance;

        void Awake()
        {
            if (instance != null)
            {
                Destroy(gameObject);
                return;
            }
            else
            {
                instance = this;
            }

            manager = GetComponent<VisualNovelManager>();

            Time.timeScale = 1f;
            Cursor.visible = true;

            // Drops any commands queued before this scene started.
            Common.manager.QueueControl.ClearQueue();

            StartCoroutine(IExecute());
        }

        void Start()
        {
        }



        /// <summary>
        /// Reading Manager before the first Awake throws, because instance is still null.
        /// </summary>
        public static VisualNovelManager Manager { get { return instance.manager; } }

        IEnumerator IExecute()
        {
            LoadScreen.OpenGate(false);
            
            yield return new WaitForSeconds(0.5f);
            Menu<LoadScreen>.CloseAll();
        }
    }
}
