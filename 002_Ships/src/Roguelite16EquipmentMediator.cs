/*
 * Once activated, listens for combat wins, and each win adds 4 exp to the saved roguelite data.
 */
using UnityEngine;

public class Roguelite16EquipmentMediator : Mediator
{
    private Sixteen view;

    private void Start()
    {
        SetComponent(ref view);
        view.ActivateSignal.AddListener(OnActivate);
        view.isSetUp = true;
    }

    private void OnActivate()
    {
        Combat.WinSignal.AddListener(AddExp);
    }

    private void AddExp()
    {
        Common.manager.SaveManager.LoadRogueliteData().AddExp(4);
    }
}
