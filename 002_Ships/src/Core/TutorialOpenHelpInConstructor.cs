/*
 * A tutorial step that shows queued help text in the constructor. SetHelp adds strings before
 * Execute runs, and each run takes one string into the help text, shows it, reports completion and
 * destroys itself.
 */
namespace Core
{
    using UnityEngine;
    using strange.extensions.command.impl;
    using static global::Constructor;
    using System.Collections.Generic;
    using System.Collections;

    public class TutorialOpenHelpInConstructor : TutorialCommand
    {
        Queue<string> queueText = new Queue<string>();

        /// <summary>
        /// Must be called before Execute takes effect, because Dequeue throws
        /// InvalidOperationException on an empty queue.
        /// </summary>
        public void SetHelp(string s)
        {
            queueText.Enqueue(s);
        }
        public override void Execute()
        {
            base.Execute();
            StartCoroutine(ShowText());
        }

        private IEnumerator ShowText()
        {
            yield return new WaitForEndOfFrame();
            // Takes only the oldest queued string.
            Manager.constructorTutorialController.helpText.text = queueText.Dequeue();
            Manager.constructorTutorialController.helpText.gameObject.SetActive(true);
            EndUseCommandSignal.Dispatch(this);
            Destroy(this);
        }
    }
}
