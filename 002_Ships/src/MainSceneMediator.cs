/*
 * On start, fetches the view, opens the load screen gate and closes every load screen half a
 * second later, then hooks each sound button to OnAudioButtonClick.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainSceneMediator : BasePopupMediator
{
    private MainSceneView view;

    public void Start()
    {
        view = GetComponent<MainSceneView>();

        Common.mono.StartCoroutine(IExecute());
        foreach (Button button in view.soundButton)
        {
            button.onClick.AddListener(OnAudioButtonClick);
        }
    }

    private IEnumerator IExecute()
    {
        LoadScreen.OpenGate(false);
        yield return new WaitForSeconds(0.5f);
        Menu<LoadScreen>.CloseAll();
    }
}
