/*
 * Highlights three cells at once, the Messiah fighter, the Indulgence shield and the Humility
 * spell, for four seconds, then hides them and ends the tutorial step.
 */
using static Constructor;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Показ мессии, индульгенции и смирения
/// </summary>
public class Tutorial14ShowMessiahIndulgenceAndHumilityCommand : TutorialCommand
{
    public override void Execute()
    {
        base.Execute();

        StartCoroutine(IExecute());
    }

    private IEnumerator IExecute()
    {
        yield return new WaitForEndOfFrame();

        // Each AddBacklight call is given the cell prefab that matches its item kind: fighter,
        // shield or spell.
        List<GameObject> particles = new List<GameObject>();
        particles.AddRange(TutorialFeatures.AddBacklight(new List<FighterNames> { FighterNames.Messiah }, Manager.constructorTutorialController.backlightFighterCellPrefab));
        particles.AddRange(TutorialFeatures.AddBacklight(new List<ShieldNames> { ShieldNames.Indulgence }, Manager.constructorTutorialController.backlightShieldCellPrefab));
        particles.AddRange(TutorialFeatures.AddBacklight(new List<SpellNames> { SpellNames.Humility }, Manager.constructorTutorialController.backlightSpellCellPrefab));

        // This uses scaled time; if Time.timeScale is 0 the wait never finishes and the signal is
        // never sent.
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
