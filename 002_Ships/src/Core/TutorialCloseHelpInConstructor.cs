/*
 * A tutorial step that, at the end of the frame after it executes, empties and hides the
 * constructor tutorial's help text. It then reports completion and destroys itself.
 */
namespace Core
{
    using UnityEngine;
    using strange.extensions.command.impl;
    using static global::Constructor;
    using System.Collections;

    public class TutorialCloseHelpInConstructor : TutorialCommand
    {
        public override void Execute()
        {
            base.Execute();

            StartCoroutine(CloseText());
        }

        private IEnumerator CloseText()
        {
            yield return new WaitForEndOfFrame();
            // Cleared as well as hidden. TutorialOpenHelpInConstructor sets new text before
            // showing the help again.
            Manager.constructorTutorialController.helpText.text = "";
            Manager.constructorTutorialController.helpText.gameObject.SetActive(false);
            EndUseCommandSignal.Dispatch(this);
            Destroy(this);
        }
    }
}
