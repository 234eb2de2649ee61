/*
 * Names the VNovel command kinds; Null is 0, so an unset command field holds Null.
 */
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;

public enum VNovelCommand
{
    Null,
    TextCommand,
    ClearPositionsCommand,
    AddPositionCommand,
    ButtonCommand,
    EndButtonCommand,
    BranchCommand,
    BackgroundCommand,
    AddPointsCommand,
    LoadConstructorCommand
}
