/*
 * Serializable novel progress: chapter index, per-character point totals, Vinoma switch and
 * variable strings, the scene group to resume, and whether the opening slideshow has been shown.
 * AddPoints adds to a character's total and creates the entry at 0 on first use. Lookup is a
 * linear scan that returns the first entry whose name matches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ProgressSaveData
{
    public List<CharacterPoints> characterPoints = new List<CharacterPoints>();
    /// <summary>
    /// RoomsController uses this as an index into NovelRoomSelector.chapters. A value at or above
    /// the chapter count leads to the end screen.
    /// </summary>
    public int progress;

    public bool startNovelSceneShown;

    public SceneGroups stoppedGroup;
    public string switches;
    public string variables;

    public ProgressSaveData()
    {
        Clear();
    }

    public void Clear()
    {
        characterPoints = new List<CharacterPoints>();
        variables = string.Empty;
        switches = string.Empty;
        progress = 0;
        stoppedGroup = SceneGroups.Roguelite;
        startNovelSceneShown = false;
    }

    public void AddPoints(CharacterName name, int points)
    {
        var found = GetCharacterPoints(name);
        if (found == null)
        {
            found = new CharacterPoints(name, 0);
            characterPoints.Add(found);
        }

        // No range check is made. For example, AddPoints(x, 3) followed by AddPoints(x, -1) leaves
        // 2.
        found.points += points;
    }

    private CharacterPoints GetCharacterPoints(CharacterName name)
    {
        foreach (var c in characterPoints)
        {
            if (c.name == name)
            {
                return c;
            }
        }

        return null;
    }

    [Serializable]
    public class CharacterPoints
    {
        public CharacterName name;
        public int points;

        public CharacterPoints(CharacterName name, int points)
        {
            this.name = name;
            this.points = points;
        }
    }
}
