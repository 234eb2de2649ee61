/*
 * Highlights the Logos fighter cell and the Lent shield cell in the constructor for four seconds,
 * then hides them and ends this tutorial step.
 */
using static Constructor;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Показ логоса и великого поста
/// </summary>
public class Tutorial13ShowLogosAndLentCommand : TutorialCommand
{
    public override void Execute()
    {
        base.Execute();

        StartCoroutine(IExecute());
    }

    private IEnumerator IExecute()
    {
        yield return new WaitForEndOfFrame();

        // Collects every object returned by both AddBacklight calls, so one loop can hide them all
        // after the wait.
        List<GameObject> particles = new List<GameObject>();
        particles.AddRange(TutorialFeatures.AddBacklight(new List<FighterNames> { FighterNames.Logos }, Manager.constructorTutorialController.backlightFighterCellPrefab));
        particles.AddRange(TutorialFeatures.AddBacklight(new List<ShieldNames> { ShieldNames.Lent }, Manager.constructorTutorialController.backlightShieldCellPrefab));

        yield return new WaitForSeconds(4f);

        foreach (var particle in particles)
        {
            particle.gameObject.SetActive(false);
        }
        particles.Clear();

        // The signal is sent first; Destroy then removes only this component, not its GameObject.
        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }
}
