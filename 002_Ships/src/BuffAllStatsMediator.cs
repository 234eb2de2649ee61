/*
 * On the view's activate signal, pushes StatChanger(1, false, 1) on top of six primary stats of
 * this GameObject's RoleSystemInstance: Ardor, Poise, Pride, Splendor, Transcendence and Acumen.
 * isSetUp is set once the listener is in place.
 */
using Mgl;
using strange.extensions.mediation.impl;
using TMPro;
using UnityEngine;
using RoleSystem;

public class BuffAllStatsMediator : Mediator
{
    private BuffAllStats view;

    private void Start()
    {
        SetComponent<BuffAllStats>(ref view);

        view.ActivateSignal.AddListener(OnActivate);
        view.isSetUp = true;
    }

    private void OnActivate()
    {
        Debug.Log(GetType() + ": Activate");

        var instance = GetComponent<RoleSystemInstance>();
        // Each stat gets its own new StatChanger instance, and every activation adds another six
        // changers instead of reusing earlier ones.
        instance.ShipStats[RoleSystemInstance.PrimaryStats.Ardor.ToString()].AddChangerOnTop(new StatChanger(1, false, 1));
        instance.ShipStats[RoleSystemInstance.PrimaryStats.Poise.ToString()].AddChangerOnTop(new StatChanger(1, false, 1));
        instance.ShipStats[RoleSystemInstance.PrimaryStats.Pride.ToString()].AddChangerOnTop(new StatChanger(1, false, 1));
        instance.ShipStats[RoleSystemInstance.PrimaryStats.Splendor.ToString()].AddChangerOnTop(new StatChanger(1, false, 1));
        instance.ShipStats[RoleSystemInstance.PrimaryStats.Transcendence.ToString()].AddChangerOnTop(new StatChanger(1, false, 1));
        instance.ShipStats[RoleSystemInstance.PrimaryStats.Acumen.ToString()].AddChangerOnTop(new StatChanger(1, false, 1));
    }
}
