/*
 * When its BuffAcumen view fires the activate signal, adds StatChanger(1, false, 1) on top of the
 * Acumen stat of this GameObject's RoleSystemInstance. isSetUp is raised only after the listener
 * is attached.
 */
using Mgl;
using strange.extensions.mediation.impl;
using TMPro;
using UnityEngine;
using RoleSystem;

public class BuffAcumenMediator : Mediator
{
    private BuffAcumen view;

    private void Start()
    {
        SetComponent<BuffAcumen>(ref view);

        view.ActivateSignal.AddListener(OnActivate);
        view.isSetUp = true;
    }

    private void OnActivate()
    {
        Debug.Log(GetType() + ": Activate");

        var instance = GetComponent<RoleSystemInstance>();
        instance.ShipStats[RoleSystemInstance.PrimaryStats.Acumen.ToString()].AddChangerOnTop(new StatChanger(1, false, 1));
    }
}
