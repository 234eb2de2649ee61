/*
 * Drives one HUD element that shows the soonest remaining timer and how many timers are running.
 * Timers are kept in the order added and counted down on each Update. Expired ones are dropped
 * from the front, and the element hides when none remain and shows again on AddTiming.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class HUDComponentStruct
{
    private readonly List<float> timings;
    private readonly Text HUDCount;
    private readonly Text HUDTiming;
    private readonly GameObject root;

    public HUDComponentStruct (GameObject HUDElement)
    {
        root = HUDElement;
        // Expects this child layout: the first child's second child holds the timing text, and the
        // second child holds the count text.
        HUDTiming = HUDElement.transform.GetChild(0).GetChild(1).GetComponent<Text>();
        HUDCount = HUDElement.transform.GetChild(1).GetComponent<Text>();
        timings = new List<float>();
    }

    public int timingsCount => timings.Count;

    public void Update()
    {
        // Only front entries are removed, so an expired timer behind a longer one stays counted
        // until it reaches the front.
        while (timings.Count > 0 && timings[0] <= 0)
        {
            timings.RemoveAt(0);
        }

        if (timings.Count > 0)
        {
            if(HUDTiming != null)
            {
                // Rounded to one decimal; for example, 3.46 shows as 3.5.
                HUDTiming.text = string.Format("{0}", System.Math.Round(timings[0], 1));
            }
            if(HUDCount != null)
            {
                HUDCount.text = timings.Count.ToString();
            }
        }
        else
            root.SetActive(false);

        for (int i = 0; i < timings.Count; i++)
        {
            timings[i] -= Time.deltaTime;
        }
    }

    public void AddTiming(float time)
    {
        timings.Add(time);
        root.SetActive(true);
    }

    public void RemoveOverwhelmingTiming()
    {
        if(timings.Count > 0)
        {
            timings.RemoveAt(0);
        }
        
    }
}
