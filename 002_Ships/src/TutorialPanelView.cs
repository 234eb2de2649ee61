/*
 * Sets up a tutorial combat. After a frame it locks the ship's controls, applies the current
 * step's sprite flips and gun-block flags, and fills the command queue. Each tutorial command
 * entry adds, in order: an open-dialog command, one text command per localized line, an optional
 * close-dialog command, and the entry's own command. Show and Hide only toggle root.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Ships;
using Core;

public class TutorialPanelView : MonoBehaviour {
    public TutorialTextView tutorialText;

    private Ship ship;

    public GameObject root;

    public bool blockMainFirstGun;
    public bool blockAlterFirstGun;
    public bool blockMainSecondGun;
    public bool blockAlterSecondGun;

    /// <summary>
    /// Does nothing outside TutorialCombat mode.
    /// </summary>
    public void Init()
    {
        if (Common.manager.gameManager.CurrentType == CombatType.TutorialCombat)
        {
            // Runs on Common.mono, so the setup continues even if this object is disabled.
            Common.mono.StartCoroutine(IInit());
        }
    }

    private IEnumerator IInit()
    {
        // The ship lookup happens only after the current frame has finished.
        yield return new WaitForEndOfFrame();
        ship = FindObjectOfType<Ship>();

        if (ship)
        {
            // Both attack and movement controllers stay blocked. Nothing in this class unblocks
            // them.
            ship.blockAttackController = true;
            ship.blockMovementController = true;
        }

        if(Common.TutorialManager.tutorialSettings.GetCurrentData().invertLeft)
            tutorialText.leftPos.transform.localEulerAngles = new Vector3(0, 180, 0);
        if (Common.TutorialManager.tutorialSettings.GetCurrentData().invertRight)
            tutorialText.rightPos.transform.localEulerAngles = new Vector3(0, 180, 0);

        // The block flags below are copied from the current tutorial step into public fields.
        blockMainFirstGun = Common.TutorialManager.tutorialSettings.GetCurrentData().firstGunBlockMain;
        blockAlterFirstGun = Common.TutorialManager.tutorialSettings.GetCurrentData().firstGunBlockAlter;
        blockMainSecondGun = Common.TutorialManager.tutorialSettings.GetCurrentData().secondGunBlockMain;
        blockAlterSecondGun = Common.TutorialManager.tutorialSettings.GetCurrentData().secondGunBlockAlter;

        foreach (var command in Common.TutorialManager.tutorialSettings.GetCurrentData().tutorialCommandsData)
        {
            // Dialog only appears when the current locale is Russian or English and that language
            // has lines. Otherwise this entry adds no dialog commands.
            if (Mgl.I18n.GetLocale() == Mgl.I18n.Locales.Ru && command.textRU.Count > 0)
            {
                Common.manager.QueueControl.EnqueueCommand(
                  TutorialFeatures.AddCommand(TutorialCommandName.TutorialOpenDialogCommand, this)
                );
                foreach (var text in command.textRU)
                {
                    tutorialText.AddTextInQueue(Common.TutorialManager.characterNovelPositions.GetSprite(text.position), text.isLeft, text.text);
                    // The same text view is queued once per line. Each Execute shows the next line
                    // from its own queues, so line order matches queue order. Example: two Russian
                    // lines plus needCloseDialog, in the Russian locale, queue open, text, text,
                    // close, and then the entry's command.
                    Common.manager.QueueControl.EnqueueCommand(tutorialText);
                }
            }
            else if (Mgl.I18n.GetLocale() == Mgl.I18n.Locales.En && command.textEN.Count > 0)
            {
                Common.manager.QueueControl.EnqueueCommand(
                   TutorialFeatures.AddCommand(TutorialCommandName.TutorialOpenDialogCommand, this)
                );
                foreach (var text in command.textEN)
                {
                    tutorialText.AddTextInQueue(Common.TutorialManager.characterNovelPositions.GetSprite(text.position), text.isLeft, text.text);
                    Common.manager.QueueControl.EnqueueCommand(tutorialText);
                }
            }

            if (command.needCloseDialog)
            {
                Common.manager.QueueControl.EnqueueCommand(
                TutorialFeatures.AddCommand(TutorialCommandName.TutorialCloseDialogCommand, this)
                );
            }

            var commandResult = TutorialFeatures.AddCommand(command.command, this);
            if (commandResult != null)
            {
                // The exact type is compared, so a subclass of either help command gets no help
                // text.
                if (commandResult.GetType() == typeof(TutorialOpenHelpTextCommand))
                {
                    TutorialOpenHelpTextCommand com = commandResult as TutorialOpenHelpTextCommand;
                    if (Mgl.I18n.GetLocale() == Mgl.I18n.Locales.Ru)
                    {
						com.SetHelp(command.helpTextRU);
                    }
                    else if (Mgl.I18n.GetLocale() == Mgl.I18n.Locales.En)
                    {
						com.SetHelp(command.helpTextEN);
                    }
                }
                else if (commandResult.GetType() == typeof(TutorialOpenHelpInConstructor))
                {
                    TutorialOpenHelpInConstructor com = commandResult as TutorialOpenHelpInConstructor;
                    if (Mgl.I18n.GetLocale() == Mgl.I18n.Locales.Ru)
                    {
                        com.SetHelp(command.helpTextRU);
                        
                    }
                    else if (Mgl.I18n.GetLocale() == Mgl.I18n.Locales.En)
                    {
                        com.SetHelp(command.helpTextEN);
                    }
                }

                // Commands that AddCommand returns as null are not queued.
                Common.manager.QueueControl.EnqueueCommand(commandResult);
            }
        }
    }

    public void Show()
    {
        root.SetActive(true);
    }

    public void Hide()
    {
        root.SetActive(false);
    }
}
