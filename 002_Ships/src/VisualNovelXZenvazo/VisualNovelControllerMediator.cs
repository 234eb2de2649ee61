/*
 * Connects the novel controller view to its data. On Awake it listens for the novel and branch
 * signals, and on Start it loads the current novel. Queuing a branch turns each command record
 * into a component through the factory, fills the component from its record and enqueues it in the
 * shared command queue in branch order.
 */
using UnityEngine;
using Mgl;

namespace VisualNovelXZenvazo
{
    public class VisualNovelControllerMediator : Mediator
    {
        private VisualNovelControllerView view;
        void Awake()
        {
            this.SetComponent(ref view);

            view.AddBranchInQueueSignal.AddListener(OnAddBranch);
            view.SetNovelSignal.AddListener(OnSetNovel);
        }

        private void Start()
        {
            // Start runs after the Awake calls of the loaded scene, so VisualNovel.Manager is
            // already set here.
            view.settings = VisualNovel.Manager.novelSettings.GetCurrentNovel();
        }

        private void SetCommand(NovelCommandsData commandData, ref VisualNovelCommand command)
        {
            // Each case casts with as, so the factory must have created the matching class;
            // commands without a case need no data from the record.
            switch (commandData.command)
            {
                case VNovelCommand.TextCommand:
                    #region Текст
                    TextCommand textCommand = command as TextCommand;
                    // Picks one of the two localized texts by the current locale.
                    if (I18n.GetLocale() == I18n.Locales.EN)
                    {
                        textCommand.text = commandData.textRU;
                    }
                    else
                    {
                        textCommand.text = commandData.textEN;
                    }

                    // posNum indexes VisualNovelManager.characters, so the AddPositionCommand for
                    // that place must have run by the time this text executes.
                    textCommand.name = VisualNovel.Manager.novelSettings.GetName(commandData.characterPositionName.ToString());
                    textCommand.portraitSprite = VisualNovel.Manager.characterNovelPositions.GetPortrait(commandData.characterPositionName);
                    textCommand.characterSprite = VisualNovel.Manager.characterNovelPositions.GetSprite(commandData.characterPositionName);
                    textCommand.posNum = commandData.position;
                    #endregion

                    break;

                case VNovelCommand.AddPositionCommand:
                    #region Добавление позиции
                    AddPositionCommand addPositionCommand = command as AddPositionCommand;
                    addPositionCommand.characterSprite = VisualNovel.Manager.characterNovelPositions.GetSprite(commandData.characterPositionName);

                    #endregion
                    break;

                case VNovelCommand.ButtonCommand:
                    #region Добавление выборов
                    ButtonCommand btn = command as ButtonCommand;
                    string btnText = "";
                    if (I18n.GetLocale() == I18n.Locales.EN)
                    {
                        btnText = commandData.textRU;
                    }
                    else
                    {
                        btnText = commandData.textEN;
                    }

                    // The text has the form "branch:label"; for example "2:Go left" gives branch 2
                    // and label "Go left". Only the part before a second colon becomes the label,
                    // a text without a colon throws IndexOutOfRangeException, and a non-numeric
                    // branch throws FormatException.
                    string[] btnData = btnText.Split(':');
                    btn.text = btnData[1];
                    btn.branch = int.Parse(btnData[0]);
                    #endregion

                    break;

                case VNovelCommand.BackgroundCommand:
                    #region Добавление фона
                    BackgroundCommand background = command as BackgroundCommand;
                    // The first word of the English text names the folder and the whole text names
                    // the sprite; for example "Forest night" loads
                    // Novel/Illustrations/Forest/Forest night. Resources.Load returns null when no
                    // such sprite exists.
                    string[] fonts = commandData.textEN.Split(' ');
                    background.background = Resources.Load<Sprite>("Novel/Illustrations/" + fonts[0] + "/" + commandData.textEN);
                    #endregion
                    break;

                case VNovelCommand.AddPointsCommand:
                    #region Добавить очков
                    AddPointsCommand addPoints = command as AddPointsCommand;
                    // The English text holds a character name and a number separated by a space;
                    // the number goes through int.Parse, so a missing or non-numeric value throws.
                    string[] parameters = commandData.textEN.Split(' ');

                    addPoints.name = EnumFeatures.GetEnum<CharacterName>(parameters[0]);
                    addPoints.points = int.Parse(parameters[1]);
                    #endregion

                    break;
            }
        }

        void OnSetNovel(int num)
        {
            // Replaces the current novel with entry num of the novel list; branch numbers queued
            // later refer to this novel.
            view.settings = VisualNovel.Manager.novelSettings.novel[num];
        }

        void OnAddBranch(int num)
        {
            // The factory returns null for command types it does not know; those are skipped, and
            // the rest of the branch is still queued.
            foreach (var commandData in view.settings.branches[num].commands)
            {
                var command = VisualNovelCommandsFactory.AddCommand(commandData.command, view);

                if (command != null)
                {
                    SetCommand(commandData, ref command);
                    Common.manager.QueueControl.EnqueueCommand(command);
                }
            }
        }
    }
}
