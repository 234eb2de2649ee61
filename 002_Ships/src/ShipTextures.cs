/*
 * Asset that maps ship names and colours to sprite lists, and names to icons. Lookups scan the
 * lists in order, and return null when nothing matches.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
public class ShipTextures : ScriptableObject
{
    public List<ShipTexture> textures = new List<ShipTexture>();
    public List<Icon> icons = new List<Icon>();

    /// <summary>
    /// Names are compared case-sensitively, and the first matching icon wins.
    /// </summary>
    public Sprite GetIcon(string name)
    {
        foreach (Icon icon in icons)
        {
            if (icon.name == name)
            {
                return icon.icon;
            }
        }

        return null;
    }
    /// <summary>
    /// Ship names are compared case-insensitively, and s is a sprite index: "2" selects the third
    /// sprite. A non-numeric s throws before the search starts, and an out-of-range index throws on
    /// the first colour match.
    /// </summary>
    public Sprite GetTexture(string name, EnemyColor color, string s)
    {
        int s_parsed = int.Parse(s);
        foreach (ShipTexture t in textures)
        {
            if (t.name.ToLower() == name.ToLower())
            {
                foreach (var colorTextures in t.colorTextures)
                {
                    if (colorTextures.color == color)
                    {
                        return colorTextures.sprites[s_parsed];
                    }
                }
            }
        }

        return null;
    }
}

[System.Serializable]
public class ShipTexture
{
    public string name;
    public List<ColorTextures> colorTextures = new List<ColorTextures>();

    [System.Serializable]
    public class ColorTextures
    {
        public EnemyColor color;
        public List<Sprite> sprites;
    }
}

[System.Serializable]
public class Icon
{
    public string name;
    public Sprite icon;
}
