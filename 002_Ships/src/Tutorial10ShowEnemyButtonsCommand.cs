/*
 * Tutorial step that puts a highlight object from the pool over each enemy button. After four
 * seconds it destroys those objects, reports completion and removes itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Tutorial10ShowEnemyButtonsCommand : TutorialCommand
{
    public override void Execute()
    {
        base.Execute();
        StartCoroutine(IExecute());
    }

    /// <summary>
    /// Holds the highlights created in this run so they can be destroyed together. It is cleared
    /// afterwards.
    /// </summary>
    private List<GameObject> ramLights = new List<GameObject>();

    private IEnumerator IExecute()
    {
        yield return new WaitForEndOfFrame();
        foreach (var button in Constructor.Manager.UIShipConstructor.systemsGenerator.enemyButton)
        {
            // Each highlight is parented to its enemy button, so it moves and scales with it.
            PoolObjectVO vo = new PoolObjectVO(Constructor.Manager.constructorTutorialController.enemyButtonRamLightPrefab, Vector3.zero, Quaternion.identity, button.transform);
            // newGameObject is read right after the dispatch, so the pool handler must fill it
            // before the dispatch returns.
            Common.ReuseObjectInPoolSignal.Dispatch(vo);
            RectTransform rectTransform = vo.newGameObject.GetComponent<RectTransform>();
            // Anchors span the whole button and the position is centred on it, so the highlight
            // covers the button whatever its size.
            rectTransform.anchorMin = Vector2.zero;
            rectTransform.anchorMax = Vector2.one;
            rectTransform.anchoredPosition = Vector2.zero;
            ramLights.Add(vo.newGameObject);
        }
        // With no enemy buttons, nothing is created and the step only waits.
        yield return new WaitForSeconds(4f);
        foreach (var ramLight in ramLights)
        {
            Destroy(ramLight);
        }
        ramLights.Clear();
        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }
}
