using System;
using SFX;
using UnityEngine;

/// <summary>
/// The sound hub: clip banks for the player, the enemies, the acts, the souls and the projectiles,
/// played as one-shots on the effects source (the UI sounds go through uiSource). The music manager
/// hands over both sources when the main menu starts.
/// </summary>
public class SFXManager : MonoBehaviour
{
    public AudioSource source;
    public AudioSource uiSource;

    public PlayerSpecialSFX playerSpecial;
    public EnemiesSpecialSFX enemiesSpecial;
    public UISounds uiSounds;
    public ActsSFX[] actsSFX = new ActsSFX[0];
    public SoulsSFX[] soulsSFX = new SoulsSFX[0];
    public PlayerProjectilesSFX[] playerProjSFX = new PlayerProjectilesSFX[0];
    public EnemyProjectilesSFX[] enemiesProjSFX = new EnemyProjectilesSFX[0];

    /// <summary>
    /// A missing clip or source plays nothing.
    /// </summary>
    public void PlaySound(AudioClip clip)
    {
        if (clip != null && source != null)
            source.PlayOneShot(clip);
    }

    /// <summary>
    /// Clips of which one, picked at random, plays each time.
    /// </summary>
    [Serializable]
    public class SoundArray
    {
        public AudioClip[] sfx = new AudioClip[0];

        public AudioClip GetEffect()
        {
            return RandomClip(sfx);
        }
    }

    [Serializable]
    public class ActsSFX : SoundArray
    {
        public TacticNames actName;
    }

    [Serializable]
    public class SoulsSFX : SoundArray
    {
        public SpellNames soulName;
    }

    /// <summary>
    /// The sounds of one firing mode: launching a missile and its hit.
    /// </summary>
    [Serializable]
    public class ProjectilesSFX
    {
        public AudioClip[] missleSounds = new AudioClip[0];
        public AudioClip[] hitSounds = new AudioClip[0];

        public AudioClip GetMissleSound()
        {
            return RandomClip(missleSounds);
        }

        public AudioClip GetHitSound()
        {
            return RandomClip(hitSounds);
        }
    }

    /// <summary>
    /// A player power's sounds, found by the power's class name.
    /// </summary>
    [Serializable]
    public class PlayerProjectilesSFX
    {
        public string name;
        public ProjectilesSFX mainMode;
        public ProjectilesSFX alterMode;
    }

    /// <summary>
    /// An enemy's projectile sounds, found by the enemy prefab's name.
    /// </summary>
    [Serializable]
    public class EnemyProjectilesSFX
    {
        public string name;
        public ProjectilesSFX sfx;
    }

    private static AudioClip RandomClip(AudioClip[] clips)
    {
        if (clips == null || clips.Length == 0)
            return null;
        return clips[UnityEngine.Random.Range(0, clips.Length)];
    }
}
