/*
 * Empty view paired with a popup mediator that only looks up that view when it starts.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;


[RequireComponent(typeof(CombatManagerMediator))]
public class CombatManagerView : MonoBehaviour
{
}
public class CombatManagerMediator : BasePopupMediator
{
    private CombatManagerView view;

    public void Start()
    {
        view = GetComponent<CombatManagerView>();
    }
}
