/*
 * On activation, adds a StatChanger on top of the calculated Armor stat, not a primary stat, with
 * first argument 10 rather than the 1 the primary-stat buffs use.
 */
using Mgl;
using strange.extensions.mediation.impl;
using TMPro;
using UnityEngine;
using RoleSystem;

public class BuffArmorMediator : Mediator
{
    private BuffArmor view;

    private void Start()
    {
        SetComponent<BuffArmor>(ref view);

        view.ActivateSignal.AddListener(OnActivate);
        view.isSetUp = true;
    }

    private void OnActivate()
    {
        Debug.Log(GetType() + ": Activate");

        var instance = GetComponent<RoleSystemInstance>();
        instance.ShipStats[RoleSystemInstance.CalculatedStats.Armor.ToString()].AddChangerOnTop(new StatChanger(10, false, 1));
    }
}
