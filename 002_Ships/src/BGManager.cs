/*
 * A ScriptableObject asset maps SceneGroups values to sprite sets and puts a random sprite from
 * the matching set onto a UI Image or a SpriteRenderer.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class BGImages
{
    public SceneGroups groupName;
    public Sprite[] images;

    public Sprite GetBGImages()
    {
        // Random.Range with int arguments excludes the upper bound, so any index from 0 to
        // Length-1 can be picked; an empty array makes this index 0 and throws.
        return images[UnityEngine.Random.Range(0, images.Length)];
    }
}

[CreateAssetMenu]
public class BGManager : ScriptableObject
{
    public BGImages[] images;

    public static BGManager instance { get; private set; }

    public void SetNewBGImage(SceneGroups groupName, Image canvas)
    {
        // Takes the first entry for the group; with no entry, the canvas keeps its current sprite.
        var val = Array.Find(images, (BGImages im) => im.groupName == groupName);
        if (val != null)
        {
            canvas.sprite = val.GetBGImages();
        }
    }

    public void SetNewBGImage(SceneGroups groupName, SpriteRenderer canvas)
    {
        var val = Array.Find(images, (BGImages im) => im.groupName == groupName);
        if (val != null)
        {
            canvas.sprite = val.GetBGImages();
        }
    }
}
