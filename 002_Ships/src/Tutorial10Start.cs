/*
 * First step of this tutorial: it clears the start combat button's click listeners, limits the
 * fighters to Inquisitor, Pontiff and Logos, and sorts them. It then reports completion and
 * destroys itself.
 */
using System.Collections;
using UnityEngine;

public class Tutorial10Start : TutorialCommand
{
    public override void Execute()
    {
        base.Execute();
        StartCoroutine(IExecute());
    }

    private IEnumerator IExecute()
    {
        yield return new WaitForEndOfFrame();
        // RemoveAllListeners drops every runtime listener, so a click does nothing until a later
        // step adds one.
        Constructor.Manager.StartCombatBtn.StartButton.onClick.RemoveAllListeners();
        var names = new System.Collections.Generic.List<FighterNames>();
        names.Add(FighterNames.Inquisitor);
        names.Add(FighterNames.Pontiff);
        names.Add(FighterNames.Logos);
        // The fighter set is applied before sorting, so the sort works on the three tutorial
        // fighters.
        TutorialFeatures.SetFighters(names);
        SortFightersHandler.SortFighters();
        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }
}
