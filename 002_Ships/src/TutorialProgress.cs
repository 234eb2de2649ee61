/*
 * Serializable list of integers stored under tutorialFinish.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class TutorialProgress
{
    public List<int> tutorialFinish = new List<int>();
}
