/*
 * On activation, finds the saved settings entry whose id matches the current pointID. If that
 * point has four or more stars, it subscribes AddExp to WinSignal, so a win adds 5 experience to
 * the roguelite data.
 */
using UnityEngine;

public class Roguelite9EquipmentMediator : Mediator
{
    private Nine view;

    private void Start()
    {
        SetComponent(
            ref view
        );
        view.ActivateSignal.AddListener(OnActivate);
        view.isSetUp = true;
    }

    private void OnActivate()
    {
        var roguelitePointsSettings = Common.manager.SaveManager.LoadRogueliteData().objectSettings;
        foreach (var pointSetting in roguelitePointsSettings)
        {
            if (pointSetting.id == Common.manager.SaveManager.LoadRogueliteData().pointID)
            {
                if (pointSetting.starCount >= 4)
                {
                    Combat.WinSignal.AddListener(AddExp);
                    // Stops at the first matching entry, so AddExp is subscribed at most once per
                    // activation.
                    break;
                }
            }
        }
    }

    private void AddExp()
    {
        Common.manager.SaveManager.LoadRogueliteData().AddExp(5);
    }
}
