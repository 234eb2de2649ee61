/*
 * Highlights the PowerOfOppression tactic cell for four seconds, then hides it and ends this
 * tutorial step.
 */
using static Constructor;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Показ кары провидения
/// </summary>
public class Tutorial14ShowPowerOfOppressionCommand : TutorialCommand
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
        // Uses the tactic cell prefab, which matches the TacticNames item.
        particles.AddRange(TutorialFeatures.AddBacklight(new List<TacticNames> { TacticNames.PowerOfOppression }, Manager.constructorTutorialController.backlightTacticCellPrefab));

        yield return new WaitForSeconds(4f);

        // Each object is hidden by deactivation; none is destroyed, so they remain in the scene
        // inactive.
        foreach (var particle in particles)
        {
            particle.gameObject.SetActive(false);
        }
        particles.Clear();

        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }
}
