/*
 * Act component with sound and effect references, plus a map from each enemy to its effect that
 * starts empty.
 */
using System.Collections.Generic;
using UnityEngine;
using Ships;
using static SFXManager;

namespace Acts
{
    [RequireComponent(typeof(AssassinationMediator))]

    public class Assassination : IAct
    {
        public ActsSFX sfxArray;
        public GameObject effectPrefab;
        public Dictionary<Enemy, Effect> currentEffects = new Dictionary<Enemy, Effect>();
    }
}
