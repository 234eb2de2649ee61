using UnityEngine;
using System.Collections;
using TMPro;

namespace VisualNovelXZenvazo
{
    /// <summary>
    /// One dialogue line: sets speaker name, portrait and the sprite at slot posNum, types the text
    /// out, then waits for a click before signalling the end.
    /// </summary>
    public class TextCommand : VisualNovelCommand
    {
        public string name;
        public string text;

        public Sprite portraitSprite;
        public Sprite characterSprite;

        public override void Execute()
        {
            StartCoroutine(SetText());
        }

        bool needEnd = false;
        public int posNum = 0;

        /// <summary>
        /// Runs as a coroutine so the typing can yield between characters; EndUseCommandSignal
        /// fires only after the final click.
        /// </summary>
        IEnumerator SetText()
        {
            VisualNovel.Manager.nameCharacter.text = name;
            VisualNovel.Manager.portraitCharacter.sprite = portraitSprite;

            NewLocaledText dialogVisualNovel = VisualNovel.Manager.dialogCharacter;
            dialogVisualNovel.text = text;

            var written = dialogVisualNovel.text;
            var visualTemp = dialogVisualNovel.text;

            // posNum indexes the manager's characters list, so it must be below its count or this
            // throws.
            VisualNovel.Manager.characters[posNum].sprite = characterSprite;


            // The mesh must be rebuilt after changing the text, or characterCount still reflects
            // the previous line.
            dialogVisualNovel.textMesh.ForceMeshUpdate();
            var totalVisibleCharacters = dialogVisualNovel.textMesh.textInfo.characterCount;
            int counter = 0;
            int visibleCount = 0;

            needEnd = false;

            while (true)
            {
                // Reveals one more character every 0.03 seconds; with 40 characters the loop ends
                // on the 41st step, when visibleCount reaches 40.
                visibleCount = counter % (totalVisibleCharacters + 1);
                dialogVisualNovel.textMesh.maxVisibleCharacters = visibleCount;

                // A click during typing sets needEnd, which jumps straight to the full text.
                if (visibleCount >= totalVisibleCharacters || needEnd)
                {
                    //Вставить полный текст
                    dialogVisualNovel.text = written;
                    dialogVisualNovel.textMesh.maxVisibleCharacters = totalVisibleCharacters;

                    // The short pause keeps the click that skipped the typing from also counting
                    // as the click that ends the line.
                    yield return new WaitForSeconds(0.3f);
                    dialogVisualNovel.text = visualTemp;

                    break;
                }

                counter++;

                yield return new WaitForSeconds(0.03f);
            }

            // Waits for a fresh mouse press; only then does the queue move on.
            yield return new WaitWhile(()=> !Input.GetKeyDown(KeyCode.Mouse0));

            EndUseCommandSignal.Dispatch(this);
        }

        /// <summary>
        /// Click polling lives here so it can interrupt the typing coroutine between its waits.
        /// </summary>
        private void FixedUpdate()
        {
            if (Input.GetKeyDown(KeyCode.Mouse0))
            {
                needEnd = true;
            }
        }
    }

    /// <summary>
    /// Adds a character place: a copy of the character prefab under the places, showing the
    /// character's sprite. Places are numbered in the order they are added, as TextCommand.posNum
    /// counts them.
    /// </summary>
    public class AddPositionCommand : VisualNovelCommand
    {
        public Sprite characterSprite;

        public override void Execute()
        {
            SpriteRenderer character = Instantiate(VisualNovel.Manager.characterPrefab, VisualNovel.Manager.characterPositionsContent).GetComponent<SpriteRenderer>();
            character.sprite = characterSprite;
            VisualNovel.Manager.characters.Add(character);
            EndUseCommandSignal.Dispatch(this);
        }
    }

    /// <summary>
    /// Adds one choice to the choices panel and ends at once, so the choices after it are added
    /// too. Choosing one removes all the choices and queues the branch it leads to.
    /// </summary>
    public class ButtonCommand : VisualNovelCommand
    {
        public string text;
        public int branch;

        public override void Execute()
        {
            VisualNovel.Manager.buttonsPanel.SetActive(true);
            GameObject button = Instantiate(VisualNovel.Manager.buttonPrefab, VisualNovel.Manager.buttonsContent);
            button.GetComponentInChildren<NewLocaledText>().text = text;
            button.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(Choose);
            EndUseCommandSignal.Dispatch(this);
        }

        void Choose()
        {
            foreach (Transform choice in VisualNovel.Manager.buttonsContent)
            {
                Destroy(choice.gameObject);
            }
            VisualNovel.Manager.buttonsPanel.SetActive(false);
            VisualNovel.Manager.controller.AddBranchInQueue(branch);
        }
    }

    /// <summary>
    /// Shows an illustration as the background.
    /// </summary>
    public class BackgroundCommand : VisualNovelCommand
    {
        public Sprite background;

        public override void Execute()
        {
            VisualNovel.Manager.background.sprite = background;
            EndUseCommandSignal.Dispatch(this);
        }
    }

    /// <summary>
    /// Adds points to a character in the story progress; they reach the disk with the next save.
    /// </summary>
    public class AddPointsCommand : VisualNovelCommand
    {
        public CharacterName name;
        public int points;

        public override void Execute()
        {
            Common.manager.SaveManager.LoadNovelData().AddPoints(name, points);
            EndUseCommandSignal.Dispatch(this);
        }
    }
    /// <summary>
    /// Removes the character places, so the next AddPositionCommands number them from 0 again.
    /// </summary>
    public class ClearPositionsCommand : VisualNovelCommand
    {
        public override void Execute()
        {
            foreach (SpriteRenderer character in VisualNovel.Manager.characters)
            {
                Destroy(character.gameObject);
            }
            VisualNovel.Manager.characters.Clear();
            EndUseCommandSignal.Dispatch(this);
        }
    }

    /// <summary>
    /// Ends a set of choices: removes the choices shown and hides their panel.
    /// </summary>
    public class EndButtonCommand : VisualNovelCommand
    {
        public override void Execute()
        {
            foreach (Transform choice in VisualNovel.Manager.buttonsContent)
            {
                Destroy(choice.gameObject);
            }
            VisualNovel.Manager.buttonsPanel.SetActive(false);
            EndUseCommandSignal.Dispatch(this);
        }
    }

    /// <summary>
    /// Marks where a branch begins; the branch's commands are queued by the controller, so it ends
    /// at once.
    /// </summary>
    public class BranchCommand : VisualNovelCommand
    {
        public override void Execute()
        {
            EndUseCommandSignal.Dispatch(this);
        }
    }

    /// <summary>
    /// Ends the novel and loads the hangar.
    /// </summary>
    public class LoadConstructorCommand : VisualNovelCommand
    {
        public override void Execute()
        {
            Common.LoadConstructorSceneSignal.Dispatch();
            EndUseCommandSignal.Dispatch(this);
        }
    }
}
