/*
 * Serializable list of sprite names that NovelGallery treats as unlocked.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GlobalNovelData
{
    public List<string> openedImages = new List<string>();
}
