/*
 * When its BuffArdor view fires the activate signal, adds StatChanger(1, false, 1) on top of the
 * Ardor stat of this GameObject's RoleSystemInstance. isSetUp is raised only after the listener is
 * attached.
 */
using Mgl;
using strange.extensions.mediation.impl;
using TMPro;
using UnityEngine;
using RoleSystem;

public class BuffArdorMediator : Mediator
{
    private BuffArdor view;

    private void Start()
    {
        SetComponent<BuffArdor>(ref view);

        view.ActivateSignal.AddListener(OnActivate);
        view.isSetUp = true;
    }

    private void OnActivate()
    {
        Debug.Log(GetType() + ": Activate");

        var instance = GetComponent<RoleSystemInstance>();
        instance.ShipStats[RoleSystemInstance.PrimaryStats.Ardor.ToString()].AddChangerOnTop(new StatChanger(1, false, 1));
    }
}
