/*
 * Highlights the Condemnation gun cell and the Humility spell cell for four seconds, then hides
 * them and ends this tutorial step.
 */
using static Constructor;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Показ осуждения и смирения
/// </summary>
public class Tutorial14ShowCondemnationAndHumilityCommand : TutorialCommand
{
    public override void Execute()
    {
        base.Execute();

        StartCoroutine(IExecute());
    }

    private IEnumerator IExecute()
    {
        yield return new WaitForEndOfFrame();

        // Both AddBacklight results go into one list, so the loop below can hide every object in a
        // single pass.
        List<GameObject> particles = new List<GameObject>();
        particles.AddRange(TutorialFeatures.AddBacklight(new List<GunNames> { GunNames.Condemnation }, Manager.constructorTutorialController.backlightGunCellPrefab));
        particles.AddRange(TutorialFeatures.AddBacklight(new List<SpellNames> { SpellNames.Humility }, Manager.constructorTutorialController.backlightSpellCellPrefab));

        yield return new WaitForSeconds(4f);

        foreach (var particle in particles)
        {
            particle.gameObject.SetActive(false);
        }
        // This clears only the local list; the hidden objects themselves stay in the scene.
        particles.Clear();

        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }
}
