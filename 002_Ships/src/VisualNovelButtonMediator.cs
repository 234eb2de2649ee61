/*
 * A mediator that, on Awake, passes its view field by reference to SetComponent.
 */
using DG.Tweening;
using UnityEngine.SceneManagement;

using UnityEngine;
using KVNVisualNovel;

public class VisualNovelButtonMediator : Mediator
{
    private VisualNovelButtonView view;

    private void Awake()
    {
        SetComponent(ref view);
    }
}
