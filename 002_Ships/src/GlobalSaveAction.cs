/*
 * Static delegate that callers invoke to request a save for a screen.
 */
using System;
using UnityEngine;

public class GlobalSaveAction
{
    public static Action<Screens> save;
}
