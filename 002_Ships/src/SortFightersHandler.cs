/*
 * Rearranges fighter cells so active ones take the first layout positions and inactive ones the
 * rest, through a static entry point bound to the last instance that awoke.
 */
using System.Collections.Generic;
using UnityEngine;

public class SortFightersHandler : MonoBehaviour
{
    private static SortFightersHandler instance;

    public List<GameObject> cells = new List<GameObject>();
    public List<Vector3> positions = new List<Vector3>();

    private void Awake()
    {
        instance = this;
    }

    public static void SortFighters()
    {
        instance.Sort();
    }

    private void Sort()
    {
        List<Transform> activeSlots = new List<Transform>();
        List<Transform> unActiveSlots = new List<Transform>();

        foreach (var cell in cells)
        {
            if (cell.gameObject.active)
            {
                activeSlots.Add(cell.transform);
            }
            else
            {
                unActiveSlots.Add(cell.transform);
            }
        }
        
        var i = 0;
        foreach (var t in activeSlots)
        {
            // positions needs at least as many entries as cells; e.g. cells A active, B inactive
            // and C active give A positions[0], C positions[1] and B positions[2].
            t.GetComponent<RectTransform>().localPosition = positions[i++];
        }
        
        foreach (var t in unActiveSlots)
        {
            var rt = t.GetComponent<RectTransform>();
            rt.localPosition = positions[i++];
        }
    }
}
