/*
 * Declares a Soul subclass holding a delay, an effect, a layer mask and an index.
 */
using UnityEngine;

namespace Souls
{
    public class Pleader : Soul
    {
        private float damageDelay;
        private GameObject effect;
        private LayerMask mask;

        private int index = -1;
    }
}
