/*
 * A tutorial step that first disables the alternate or main button of every gun, shield, fighter,
 * tactic and spell entry. It then shows a full-screen illustration loaded from Resources and waits
 * until that image is hidden or the player presses Escape or clicks. After that it hides the
 * image, pauses half a second, dispatches the main-menu load, saves for the novel screen, reports
 * completion and destroys itself. Update only raises the end flag that the coroutine polls.
 */
namespace Core
{
    using UnityEngine;
    using UnityEngine.UI;
    using strange.extensions.command.impl;
    using static global::Constructor;
    using System.Collections;

    public class Tutorial16AddMillyEcchiArtCommand : TutorialCommand
    {
        bool end = false;
        public override void Execute()
        {
            base.Execute();
            StartCoroutine(IExecute());
        }

        private IEnumerator IExecute()
        {
            // Defers the work to the end of the current frame instead of running it inside
            // Execute.
            yield return new WaitForEndOfFrame();
            foreach (var item in Manager.firstGun.AllPowers)
            {
                item.alterButton.activeBtn = false;
            }
            foreach (var item in Manager.shields.AllDominions)
            {
                item.button.activeBtn = false;
            }
            foreach (var item in Manager.fighters.AllThrones)
            {
                item.button.activeBtn = false;
            }
            foreach (var item in Manager.tactics.AllActs)
            {
                item.button.activeBtn = false;
            }
            foreach (var item in Manager.spells.AllSouls)
            {
                item.button.activeBtn = false;
            }
            
            // Update may already have set end from an earlier click, so it is reset right before
            // the image appears.
            end = false;
            Manager.fullScreenButton.GetComponent<Image>().sprite = Resources.Load<Sprite>("Novel/Illustrations/Tutorial/Echi Milly HD");
            Manager.fullScreenButton.gameObject.SetActive(true);
            // Finishes when the button is deactivated elsewhere or when Update sets end, whichever
            // comes first.
            yield return new WaitWhile(()=> Manager.fullScreenButton.gameObject.activeSelf && !end);
            Manager.fullScreenButton.gameObject.SetActive(false);
            yield return new WaitForSeconds(0.5f);
            Common.LoadMainMenuSceneSignal.Dispatch();
            GlobalSaveAction.save(Screens.Novel);
            EndUseCommandSignal.Dispatch(this);
            Destroy(this);
        }

        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Mouse0))
            {
                end = true;
            }
        }
    }
}
