/*
 * Asset that maps scene groups to clip arrays; GetClips returns the first matching group's clips,
 * or null when none match, which makes MusicManager stop switching tracks.
 */
using System;
using UnityEngine;

[CreateAssetMenu()]
public class MusicDataHolder : ScriptableObject
{
    [Serializable]
    public class ClipsHolder
    {
        public AudioClip[] clips;
        public SceneGroups groupName;
    }

    public ClipsHolder[] clips;

    public AudioClip[] GetClips(SceneGroups name)
    {
        foreach (var holder in clips)
            if (holder.groupName == name)
                return holder.clips;

        return null;
    }
}
