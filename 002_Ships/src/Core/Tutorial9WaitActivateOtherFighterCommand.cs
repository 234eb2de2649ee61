/*
 * A tutorial step that listens to the activation signal of each fighter button that is active when
 * it starts. It finishes when any of those buttons fires, then removes the listeners and reports
 * completion.
 */
namespace Core
{
    using UnityEngine;
    using strange.extensions.command.impl;
    using static global::Constructor;
    using System.Collections;

    public class Tutorial9WaitActivateOtherFighterCommand : TutorialCommand
    {
        bool isActivate = false;
        public override void Execute()
        {
            base.Execute();
            StartCoroutine(IExecute());
        }

        private IEnumerator IExecute()
        {
            isActivate = false;
            yield return new WaitForEndOfFrame();
            foreach (var item in Manager.fighters.AllThrones)
            {
                if (item.button.gameObject.activeSelf)
                {
                    item.button.ActivateSignal.AddListener(OnActivate);
                }
            }
            yield return new WaitWhile(() => isActivate == false);
            // Removal uses the same activeSelf test as subscribing. It therefore reaches the same
            // buttons only if none of them changed visibility while waiting.
            foreach (var item in Manager.fighters.AllThrones)
            {
                if (item.button.gameObject.activeSelf)
                {
                    item.button.ActivateSignal.RemoveListener(OnActivate);
                }
            }
            EndUseCommandSignal.Dispatch(this);
            Destroy(this);
        }
        void OnActivate()
        {
            isActivate = true;
        }
    }
}
