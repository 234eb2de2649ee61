/*
 * Highlights the Grace shield cell for four seconds, then hides it and ends this tutorial step.
 */
using static Constructor;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Показ благодати
/// </summary>
public class Tutorial15ShowGraceCommand : TutorialCommand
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
        // The shield cell prefab matches the ShieldNames item that is passed in.
        particles.AddRange(TutorialFeatures.AddBacklight(new List<ShieldNames> { ShieldNames.Grace }, Manager.constructorTutorialController.backlightShieldCellPrefab));

        // This uses scaled time, so a Time.timeScale of 0 keeps the highlight up indefinitely.
        yield return new WaitForSeconds(4f);

        foreach (var particle in particles)
        {
            particle.gameObject.SetActive(false);
        }
        particles.Clear();

        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }
}
