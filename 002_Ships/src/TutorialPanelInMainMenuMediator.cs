/*
 * Refreshes the tutorial chapter list each time the panel is enabled. Finished chapters show a
 * checkmark, the first unfinished chapter stays playable, and every later chapter is disabled. The
 * scrollbar is then set from the index at which the scan stopped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialPanelInMainMenuMediator : MonoBehaviour
{
    private TutorialPanelInMainMenuView view;

    public void Start()
    {
        view = GetComponent<TutorialPanelInMainMenuView>();
    }

    void OnEnable()
    {
        StartCoroutine(UpdateScrollView());
    }

    IEnumerator UpdateScrollView()
    {
        // Waits one frame. OnEnable runs before Start on the first enable, so view may still be
        // unset and is fetched here if needed.
        yield return null;
        if (view == null)
        {
            view = GetComponent<TutorialPanelInMainMenuView>();
        }
        int index = 0;
        bool isFalsed = false;
        foreach (TutorialBtnView elem in view.buttons)
        {
                
                elem.button.interactable = true;
                elem.index = index;
                elem.text.text = Mgl.I18n.Instance.__("chapter") + " " + (index + 1);
                elem.button.onClick.AddListener(() => { Menu<TutorialScreen>.CloseAll(); });
                if (Common.manager.SaveManager.LoadTutorialProgress().tutorialFinish.Contains(index))
                {
                    elem.Checkmark.gameObject.SetActive(true);
                }
                else
                {
                    elem.Checkmark.gameObject.SetActive(false);
                    isFalsed = true;
                        // The first unfinished chapter stays interactable and ends the scan, which
                        // leaves index pointing at it.
                        break;
                }
            
            index++;
        }
        // Example: with chapters 0 and 1 finished the scan stops at index 2, giving 1 - 3*0.1111 +
        // 0.22 = 0.8867.
        view.scrollbar.value = 1 - ((index+1)* 0.1111f) + 0.22f;
        if (isFalsed)
        {
            index++;
            for (; index < view.buttons.Count; index++)
            {
                view.buttons[index].text.text = Mgl.I18n.Instance.__("chapter") + " " + (index + 1);
                view.buttons[index].button.interactable = false;
                view.buttons[index].Checkmark.gameObject.SetActive(false);
            }
        }


    }
}
