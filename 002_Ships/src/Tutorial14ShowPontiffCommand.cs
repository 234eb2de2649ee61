/*
 * Highlights the Pontiff fighter cell for four seconds, then hides it and ends this tutorial step.
 */
using static Constructor;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Показ понтифика
/// </summary>
public class Tutorial14ShowPontiffCommand : TutorialCommand
{
    public override void Execute()
    {
        base.Execute();

        StartCoroutine(IExecute());
    }

    private IEnumerator IExecute()
    {
        yield return new WaitForEndOfFrame();

        // A list is used even for one item, since AddBacklight can return any number of objects
        // and all of them are hidden.
        List<GameObject> particles = new List<GameObject>();
        particles.AddRange(TutorialFeatures.AddBacklight(new List<FighterNames> { FighterNames.Pontiff }, Manager.constructorTutorialController.backlightFighterCellPrefab));

        yield return new WaitForSeconds(4f);

        foreach (var particle in particles)
        {
            particle.gameObject.SetActive(false);
        }
        particles.Clear();

        // Destroy removes only this component.
        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }
}
