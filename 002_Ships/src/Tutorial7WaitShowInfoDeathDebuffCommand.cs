using strange.extensions.command.impl;
using System.Collections;
using UnityEngine;
using Ships;

/// <summary>
/// Highlights child 1 of the buff-and-debuff bar with the big backlight and the arrow. It waits
/// until OnShowInfo has added up at least 3 seconds of Time.fixedDeltaTime, then hides both. It
/// next calls RemoveChanger for ShootRate on enemies from index 2 onward, unsubscribes, pauses the
/// hotkey view and ends the step.
/// </summary>
public class Tutorial7WaitShowInfoDeathDebuffCommand : TutorialCommand
{
    private EnemyFormationView enemyFormation;

    private bool isContinue = false;
    private float currentTime = 0;

    public override void Execute()
    {
        base.Execute();
        enemyFormation = GameObject.FindObjectOfType<EnemyFormationView>();

        StartCoroutine(IExecute());
    }
    
    private IEnumerator IExecute()
    {
        yield return new WaitForEndOfFrame();

        // A new 0.0001 multiplier is built here and passed to RemoveChanger further down.
        RoleSystem.IStatChanger changer = new RoleSystem.SimpleStatMultilier(0.0001f);

        // Both fields are reset at the start of each run, so time gathered in an earlier run is
        // not carried over.
        isContinue = false;
        currentTime = 0f;
        Common.ShowInfoShipSignal.AddListener(OnShowInfo);

        Combat.Manager._settings.hudManager.backlightDebuffBig.transform.position = Combat.Manager._settings.hudManager.buffAndDebuffBar.GetChild(1).position;
        Combat.Manager._settings.hudManager.arrow.transform.position = Combat.Manager._settings.hudManager.buffAndDebuffBar.GetChild(1).position;

        Combat.Manager._settings.hudManager.arrow.SetActive(true);
        Combat.Manager._settings.hudManager.backlightDebuffBig.SetActive(true);

        yield return new WaitWhile(() => isContinue == false);

        Combat.Manager._settings.hudManager.backlightDebuffBig.SetActive(false);
        Combat.Manager._settings.hudManager.arrow.SetActive(false);

        for (int i = 2; i < enemyFormation.enemies.Count; i++)
        {
            enemyFormation.enemies[i].roleSystem.ShipStats[RoleSystem.RoleSystemInstance.CalculatedStats.ShootRate.ToString()].RemoveChanger(changer);
        }

        Common.ShowInfoShipSignal.RemoveListener(OnShowInfo);

        CombatPlayerHotKeyView.Pause();

        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }

    void OnShowInfo()
    {
        // Time adds up over every dispatch and is never reset between them. At a step of 0.02 it
        // takes about 150 dispatches to reach 3 seconds.
        currentTime += Time.fixedDeltaTime;

        if(currentTime >= 3f)
        {
            isContinue = true;
        }
    }
}
