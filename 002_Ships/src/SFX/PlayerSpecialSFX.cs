/*
 * Serializable groups of audio clips assigned in the inspector. They cover player effects, with
 * nested groups for dominions and powers, plus UI click and hover sounds. The classes hold
 * references only and play nothing themselves.
 */
using UnityEngine;

namespace SFX
{
    [System.Serializable]
    public class PlayerSpecialSFX
    {
        public AudioClip cancelDoubleDamage;

        /// <summary>
        /// The nested groups serialize inline in the inspector under their fields.
        /// </summary>
        public DominionsSFX dominionsSFX;
        public AudioClip energyRegen;
        public AudioClip hpRegen;

        public AudioClip playerExplosion;
        public AudioClip pleaderHit;
        public PowerSFX powerSFX;

        public AudioClip startDoubleDamage;
        public AudioClip teleport;
        public AudioClip teleportPlace;
    }

    [System.Serializable]
    public class DominionsSFX
    {
        public AudioClip anathemaDamageSFX;
        public AudioClip graceBlock;
        public AudioClip graceReady;
        public AudioClip sacramentHeal;
    }

    [System.Serializable]
    public class PowerSFX
    {
        /// <summary>
        /// The Space attributes only add gaps in the inspector, grouping the clips by power.
        /// </summary>
        [Space]
        public AudioClip exodusDestroyingHit;
        [Space]
        public AudioClip gehennaCharge;
        public AudioClip genesisAOEExplosion;
        [Space]
        public AudioClip genesisDoubling;
        public AudioClip genesisEXHit;
        public AudioClip genesisEXStart;
        public AudioClip genesisHealingHit;
        public AudioClip genesisHealingStart;
        [Space]
        public AudioClip longinusAlterExplosion;
        [Space]
        public AudioClip parableMatchHit;
        [Space]
        public AudioClip penanceCloudSpawn;
        public AudioClip rosaryAlterMatchHit;
        public AudioClip rosaryMainMatchHit;
        [Space]
        public AudioClip schismBeam;
    }

    /// <summary>
    /// Interface sounds, kept apart from the player effect groups.
    /// </summary>
    [System.Serializable]
    public class UISounds 
    {
        public AudioClip click;
        public AudioClip hover;
    }
}
