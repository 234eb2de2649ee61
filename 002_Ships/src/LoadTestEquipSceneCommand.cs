using UnityEngine;

/// <summary>
/// The hangar's equipment test: a combat with the fitted ship against the test drones. The mode
/// left is kept in LastType, so the end of the test returns to it (WinLoseManager).
/// </summary>
public class LoadTestEquipSceneCommand
{
    public void Execute()
    {
        Debug.Log(GetType() + ": Execute");
        var gameManager = Common.manager.gameManager;
        gameManager.LastType = gameManager.CurrentType;
        gameManager.CurrentType = CombatType.EquipTest;
        Common.LoadCombatSceneSignal.Dispatch();
    }
}
