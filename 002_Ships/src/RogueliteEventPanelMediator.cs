/*
 * Fills the event panel when the view's AddButtons signal fires. It clears the old buttons, picks
 * one event at random, shows its intro in Russian or English by locale, and makes one pooled
 * button per option. Clicking an option shows that option's result text and replaces all option
 * buttons with a single OK button that hides the panel. Every text change sets the text scrollbar
 * to 1 after the frame ends.
 */
using Mgl;
using strange.extensions.mediation.impl;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RogueliteEventPanelMediator : Mediator
{
    private RogueliteEventPanelView view;

    private void Awake()
    {
        SetComponent<RogueliteEventPanelView>(ref view);

        view.AddButtonsSignal.AddListener(OnAddButtons);
    }

    private void OnAddButtons()
    {
        Debug.Log(GetType() + ": AddButtons");

        ClearButtons();

        // The integer Random.Range excludes its upper bound, so index runs from 0 to Count-1. An
        // empty settings list makes the next line's indexing throw.
        int index = Random.Range(0, Roguelite.Manager.rogueliteEventSettings.settings.Count);
        RogueliteEventSettings.RogueliteEventData settings = Roguelite.Manager.rogueliteEventSettings.settings[index];

        string text = "";

        if (I18n.GetLocale() == I18n.Locales.ru_ru)
        {
            text = settings.introRU;
        }
        else
        {
            text = settings.introEN;
        }

        PoolObjectVO poolObjectVO = new PoolObjectVO(view.buttonPrefab.gameObject, Vector3.zero, Quaternion.identity, view.content, 3);

        // The pool is created once here. Reuse is dispatched once per option, and newGameObject is
        // read right after each reuse.
        Common.CreateObjectInPoolSignal.Dispatch(poolObjectVO);

        foreach (RogueliteEventSettings.RogueliteEventData.RogueliteButton buttonSettings in settings.buttons)
        {
            Common.ReuseObjectInPoolSignal.Dispatch(poolObjectVO);

            RogueliteEventButtonView buttonView = poolObjectVO.newGameObject.GetComponent<RogueliteEventButtonView>();

            if (I18n.GetLocale() == I18n.Locales.ru_ru)
            {
                buttonView.SetEquipment(buttonSettings.equipments, buttonSettings.textRU, buttonSettings.exp, buttonSettings.fuel, buttonSettings.reroll);
                // The lambda captures the foreach variable, which is a fresh variable on each
                // pass, so each button shows its own result. It adds to the listener the button's
                // own mediator attaches, so a click both applies rewards and shows this text.
                buttonView.button.onClick.AddListener(() => { view.StartCoroutine(SetText(buttonSettings.textResultRU, true, true)); });
            }
            else
            {
                buttonView.SetEquipment(buttonSettings.equipments, buttonSettings.textEN, buttonSettings.exp, buttonSettings.fuel, buttonSettings.reroll);
                buttonView.button.onClick.AddListener(() => { view.StartCoroutine(SetText(buttonSettings.textResultEN, true, true)); });
            }

            view.buttons.Add(buttonView);
        }

        // The intro is shown with the close button disabled, so an option must be picked first.
        view.StartCoroutine(SetText(text, false));
    }

    private void ClearButtons()
    {
        Debug.Log(GetType() + ": Clear buttons");

        foreach (RogueliteEventButtonView button in view.buttons)
        {
            button.Destroy();
        }

        view.buttons.Clear();
    }

    private System.Collections.IEnumerator SetText(string text, bool isCloseBtn, bool clearButtons = false)
    {
        view.text.text = text;
        // The close button is enabled only for result texts; the intro passes false.
        view.button.interactable = isCloseBtn;

        // The clicked option's button is cleared as well and replaced by one pooled "OK" button
        // whose click calls view.Hide.
        if (clearButtons)
        {
            ClearButtons();

            PoolObjectVO poolObjectVO = new PoolObjectVO(view.buttonPrefab.gameObject, Vector3.zero, Quaternion.identity, view.content, 3);
            Common.CreateObjectInPoolSignal.Dispatch(poolObjectVO);
            Common.ReuseObjectInPoolSignal.Dispatch(poolObjectVO);

            RogueliteEventButtonView buttonView = poolObjectVO.newGameObject.GetComponent<RogueliteEventButtonView>();
            buttonView.button.onClick.AddListener(view.Hide);
            buttonView._text.text = "OK";

            view.buttons.Add(buttonView);
        }

        // The scrollbar is set only after the frame ends, once the new text has been laid out.
        yield return new WaitForEndOfFrame();

        view.scrollbarText.value = 1;
    }
}
