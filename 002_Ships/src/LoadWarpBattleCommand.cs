/*
 * Starts a warp battle by closing the main menu, choosing a newly generated wave index and
 * dispatching the combat scene load.
 */
using SgLib;
using UnityEngine;

public class LoadWarpBattleCommand
{
    public void Execute(GameMode gameMode)
    {
        Debug.Log(GetType() + ": Execute");
        Menu<MainMenuScreen>.Close();
        Common.manager.waveSettings.GenerateNewIndex();
        Common.manager.waveSettings.SetWave(Common.manager.waveSettings.currentGeneredIndex);
        Common.LoadCombatSceneSignal.Dispatch();
    }
}
