/*
 * Audio clips, assigned in the inspector, for enemy special actions such as self-destruct, heal,
 * teleport and damage.
 */
using System;
using UnityEngine;

namespace SFX
{
    [Serializable]
    public class EnemiesSpecialSFX 
    {
        public AudioClip efreetSelfDestruct;
        public AudioClip explosion;
        public AudioClip gargouleHeal;
        public AudioClip gargouleUnhittable;
        public AudioClip teleport;
        public AudioClip gremlinReturnSFX;
        public AudioClip match3Damage;
    }
}
