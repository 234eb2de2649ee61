/*
 * Sets up the Lent dominion: it moves the Lent child's sprites to the TopEffects layer and changes
 * ship stats through the role system. On reuse, the default particle system of the first
 * PSSpriteRenderer found is stopped.
 */
using RoleSystem;
using Ships;
using UnityEngine;

public class BaseLentMediator : BaseDominionMediator
{
    protected Lent lent;

    protected override void StartRegister()
    {
        base.StartRegister();

        // A child named Lent(Clone) must exist, or the GetComponent call throws before any stat
        // changer is added.
        PSSpriteRenderer pSpRend = lent.transform.Find("Lent(Clone)").GetComponent<PSSpriteRenderer>();

        if (pSpRend)
        {
            pSpRend.UpdateSpriteEffect(gameObject);
            foreach (var sr in lent.GetComponentsInChildren<SpriteRenderer>())
            {
                if (sr)
                {
                    sr.sortingLayerName = "TopEffects";
                }
            }
        }

        lent.roleSystem.ShipStats[RoleSystem.RoleSystemInstance.CalculatedStats.Armor.ToString()].AddChangerOnTop(new RoleSystem.StatChanger(lent.settings.lent.resistanceToDamage, count: 1));
        lent.roleSystem.ShipStats[RoleSystem.RoleSystemInstance.CalculatedStats.Energy.ToString()].AddChangerOnTop(new RoleSystem.StatChanger(lent.settings.lent.additionalEnergy, count: 1));
        // Armor and Energy go on top, while both Structure changers use AddChanger: one built with
        // -1 and the true flag, then one with 1.
        lent.roleSystem.ShipStats[RoleSystem.RoleSystemInstance.CalculatedStats.Structure.ToString()].AddChanger(new RoleSystem.StatChanger(-1, true, 1));
        lent.roleSystem.ShipStats[RoleSystem.RoleSystemInstance.CalculatedStats.Structure.ToString()].AddChanger(new RoleSystem.StatChanger(1, count: 1));
    }
    protected override void OnReuse()
    {
        base.OnReuse();
        PSSpriteRenderer pSRend = GetComponentInChildren<PSSpriteRenderer>();

        if (pSRend)
        {
            pSRend.StopDefaultPS();
        }
    }
}
