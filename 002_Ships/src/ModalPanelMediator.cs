/*
 * Drives one modal panel. Start registers the view as the current horizontal or vertical panel and
 * hides it, and each StartModalSignal rebuilds the panel from a ModalDialogProperties. The panel
 * that held that slot before is kept in LastPanel and put back by Destroy. Buttons from the
 * previous dialog are released before new ones are taken from the pool, so only the latest
 * dialog's buttons remain.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class ModalPanelMediator : BasePopupMediator
{
    private ModalPanelView view;

    public void Start()
    {
        view = GetComponent<ModalPanelView>();

        view.ShowSignal.AddListener(OnShowSound);
        view.StartModalSignal.AddListener(OnStartModalPanel);

        StartView();
    }

    public void Destroy()
    {
        view.ShowSignal.RemoveListener(OnShowSound);
        view.StartModalSignal.RemoveListener(OnStartModalPanel);
        OnOnDestroy();
    }

    private void StartView()
    {
        // isHor picks which slot this view takes, and the old occupant is saved so that
        // OnOnDestroy can restore it.
        if (view.isHor)
        {
            view.LastPanel = view.HorInstance;
            view.HorInstance = view;
        }
        else
        {
            view.LastPanel = view.VertInstance;
            view.VertInstance = view;
        }
        view.transform.SetAsLastSibling();
        view.Hide();
    }

    private void OnShowSound()
    {
        Common.manager.SFXManager.uiSource.PlayOneShot(view.openSound);
    }

    public void OnStartModalPanel(ModalDialogProperties props)
    {
        view.Show();

        // A null question clears the text, so the text of an earlier dialog does not stay on
        // screen.
        if (props.question != null)
        {
            view.QuestionText.text = props.question;
        }
        else
        {
            view.QuestionText.text = "";
        }

        // Stays true while neither an icon nor a caption is set, and in that case the header row
        // holding the icon is hidden. For example, a dialog with only a caption sets it to false
        // and keeps the row visible.
        bool lenthBtns = true;

        if (props.icon)
        {
            view.icon.sprite = props.icon;
            view.icon.gameObject.SetActive(true);
            lenthBtns = false;
        }
        else
        {
            view.icon.gameObject.SetActive(false);
        }

        if (props.caption != null)
        {
            view.CaptionText.text = props.caption;
            view.CaptionText.gameObject.SetActive(true);
            lenthBtns = false;
        }
        else
        {
            view.CaptionText.gameObject.SetActive(false);
        }

        view.icon.transform.parent.gameObject.SetActive(!lenthBtns);

        if (props.image)
        {
            view.image.sprite = props.image;
            view.image.gameObject.SetActive(true);
        }
        else
        {
            view.image.gameObject.SetActive(false);
        }

        // Buttons that have a PoolObject go back to the pool; all others are destroyed outright.
        foreach (Button elem in view.currentButtons)
        {
            if (elem.GetComponent<PoolObject>())
            {
                elem.GetComponent<PoolObject>().Destroy();
            }
            else
            {
                GameObject.Destroy(elem.gameObject);
            }
        }

        view.currentButtons.Clear();

        foreach (KeyValuePair<string, UnityAction> elem in props.buttonsHeaderAndAction)
        {
            // Entries with a null action get no button at all.
            if (elem.Value != null)
            {
                PoolObjectVO poolObject = new PoolObjectVO(view.buttonPrefab.gameObject,
                    Vector3.zero, Quaternion.identity,
                    view.buttonsParent);

                // The pool is asked to create and then reuse the prefab. The new button is read
                // from poolObject.newGameObject after both dispatches.
                Common.CreateObjectInPoolSignal.Dispatch(poolObject);
                Common.ReuseObjectInPoolSignal.Dispatch(poolObject);

                Button b = poolObject.newGameObject.GetComponent<Button>();

                view.currentButtons.Add(b);


                AddButton(b, elem.Value, elem.Key);
                // Hover descriptions are attached only in the scene named MainMenu, and only for
                // keys present in buttonsDescriptions.
                if ((SceneManager.GetActiveScene().name == "MainMenu") && props.buttonsDescriptions != null && props.buttonsDescriptions.ContainsKey(elem.Key))
                {
                    b.gameObject.AddComponent<MainMenuDescriptionObjectView>().text = props.buttonsDescriptions[elem.Key];
                }
            }
        }
    }

    private void AddButton(Button button, UnityAction action, string header)
    {
        if (action != null)
        {
            // Reused pool buttons may still carry listeners, so all of them are cleared.
            // CloseDialog is added before the action, so the panel hides before the action runs.
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(CloseDialog);
            button.onClick.AddListener(action);
            AddPointerEnterEventSound(button.gameObject);
            button.GetComponentInChildren<Text>().text = header;
            button.gameObject.SetActive(true);
        }
        else
        {
            button.gameObject.SetActive(false);
        }
    }

    private void CloseDialog()
    {
        view.Hide();
    }

    private void OnOnDestroy()
    {
        // Gives the slot back to the panel this view replaced, but only if this view still holds
        // that slot.
        if (view.HorInstance == view)
        {
            view.HorInstance = view.LastPanel;
        }
        else
        {
            if (view.VertInstance == view)
            {
                view.VertInstance = view.LastPanel;
            }
        }
    }
}
