/*
 * An asset that maps each character position name to a full sprite and a portrait, found by a
 * linear scan of the serialized list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
public class CharactersNovelPositions : ScriptableObject
{
    [Serializable]
    public class CharactersNovelPosition
    {
        public string elementName;
        public CharacterPositionName name;
        public Sprite sprite;
        public Sprite portrait;
    }
    public List<CharactersNovelPosition> characters = new List<CharactersNovelPosition>();

    /// <summary>
    /// Returns the sprite of the first entry whose name matches, so any duplicate after it is never
    /// reached; returns null when nothing matches.
    /// </summary>
    public Sprite GetSprite(CharacterPositionName name)
    {
        foreach (var data in characters)
        {
            if (data.name == name) return data.sprite;
        }
        return null;
    }

    public Sprite GetPortrait(CharacterPositionName name)
    {
        foreach (var data in characters)
        {
            if (data.name == name) return data.portrait;
        }
        return null;
    }


    private void OnEnable()
    {
        foreach (var data in characters)
        {
            // Rewrites each label string from the enum every time the asset is enabled, so the
            // label follows edits to name.
            data.elementName = data.name.ToString();
        }
    }
}
