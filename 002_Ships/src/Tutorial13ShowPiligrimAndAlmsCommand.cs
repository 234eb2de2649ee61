/*
 * Highlights the Piligrim gun cell and the Alms spell cell in the constructor for four seconds,
 * then hides them and ends this tutorial step.
 */
using static Constructor;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Показ пилигрима и милостыни
/// </summary>
public class Tutorial13ShowPiligrimAndAlmsCommand : TutorialCommand
{
    public override void Execute()
    {
        base.Execute();

        StartCoroutine(IExecute());
    }

    private IEnumerator IExecute()
    {
        yield return new WaitForEndOfFrame();

        List<GameObject> particles = new List<GameObject>();
        particles.AddRange(TutorialFeatures.AddBacklight(new List<GunNames> { GunNames.Piligrim }, Manager.constructorTutorialController.backlightGunCellPrefab));
        particles.AddRange(TutorialFeatures.AddBacklight(new List<SpellNames> { SpellNames.Alms }, Manager.constructorTutorialController.backlightSpellCellPrefab));

        // Uses scaled time, so with Time.timeScale at 0 the highlights stay up and the step never
        // ends.
        yield return new WaitForSeconds(4f);

        foreach (var particle in particles)
        {
            // The objects are deactivated, not destroyed, so they stay in the scene hidden.
            particle.gameObject.SetActive(false);
        }
        particles.Clear();

        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }
}
