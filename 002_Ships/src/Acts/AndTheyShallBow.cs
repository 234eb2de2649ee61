/*
 * Act component whose RequireComponent attribute makes Unity add AndTheyShallBowMediator alongside
 * it.
 */
using UnityEngine;

namespace Acts
{
    [RequireComponent(typeof(AndTheyShallBowMediator))]
    public class AndTheyShallBow : IAct
    {
        public ActsSettings.AndTheyShallBowSettings ActTime;
        public Ships.EnemyMovement.ISpeedModifier changer;
        public GameObject effectPrefab;
    }
}
