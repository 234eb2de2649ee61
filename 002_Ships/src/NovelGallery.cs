/*
 * Builds the illustration gallery on Start. For each key in names it loads every sprite under
 * Novel/Illustrations/<KEY>/ and creates one image button per sprite. A sprite is shown only if
 * its name is in the saved GlobalNovelData list; otherwise the button gets the placeholder sprite
 * and is disabled. Clicking an unlocked image opens the full-screen viewer and replaces
 * Common.TickUpdateSignal with a private signal whose only listener is EscKey. Escape closes the
 * viewer and restores the signal captured at Start. Start also sets the scrollbar and records the
 * Novel screen through GlobalSaveAction.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NovelGallery : MonoBehaviour
{
    private const string PATH = "Novel/Illustrations/";
    private readonly List<Sprite> sprites = new List<Sprite>();


    /// <summary>
    /// Only the keys are read here, upper-cased into folder names. The numbers are not used in this
    /// file.
    /// </summary>
    [NonSerialized] private static readonly Dictionary<string, int> _names = new Dictionary<string, int>()
    {
        { "Story", 6 },
        { "Alice", 10 },
        { "Milly", 8 },
        { "Sasha", 8 },
        { "Baira", 10 },
        { "Jessy", 11 },
        { "Synty", 8 },
        { "Random", 2 },
        { "Tutorial", 6 }
    };

    public Image fullScreenRenderer;
    private List<string> isOpen;
    private TickUpdateSignal newTickUpdateSignal;


    public Sprite notAvalaibleSprite;
    private TickUpdateSignal oldTickUpdateSignal;

    public Image rendererPrefab;

    public static Dictionary<string, int> names => _names;

    protected void Start()
    {
        newTickUpdateSignal = new TickUpdateSignal();
        newTickUpdateSignal.AddListener(EscKey);

        // Captured before any click swaps the signal, so EscKey can put it back.
        oldTickUpdateSignal = Common.TickUpdateSignal;
        isOpen = Common.manager.SaveManager.Load<GlobalNovelData>(SaveManager.CloudFileName, SaveManager.GLOBAL_TAG).openedImages;
        foreach (var c in names)
        {
            // For example, the key Alice loads Novel/Illustrations/ALICE/.
            var sps = Resources.LoadAll<Sprite>(PATH + c.Key.ToUpper() + "/");
            sprites.AddRange(sps);
        }

        for (var i = 0; i < sprites.Count; i++)
        {
            var newPref = Instantiate(rendererPrefab, transform);
            var newButton = newPref.GetComponent<Button>();

            // Unlock status is matched by sprite asset name against the saved list.
            if (!isOpen.Contains(sprites[i].name))
            {
                newPref.sprite = notAvalaibleSprite;
                newButton.interactable = false;
            }
            else
            {
                newPref.sprite = sprites[i];
                newButton.onClick.AddListener(() =>
                {
                    fullScreenRenderer.transform.parent.gameObject.SetActive(true);
                    // newPref belongs to this iteration, so each button opens its own sprite.
                    fullScreenRenderer.sprite = newPref.sprite;
                    Common.TickUpdateSignal = newTickUpdateSignal;
                });
                newButton.interactable = true;
            }
        }

        // Sets the scrollbar of the first ScrollRect found to the value 1.
        FindObjectOfType<ScrollRect>().GetComponentInChildren<Scrollbar>().value = 1.0f;
        GlobalSaveAction.save(Screens.Novel);
    }

    private void EscKey()
    {
        // Only polled while the viewer's signal is active, because it is the only listener on
        // newTickUpdateSignal.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            fullScreenRenderer.transform.parent.gameObject.SetActive(false);
            Common.TickUpdateSignal = oldTickUpdateSignal;
        }
    }
}
