/*
 * Names scene groups; None is value 0, the default of an unassigned field.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public enum SceneGroups
{
    None,
    Menu,
    Combat,
    Splash,
    Roguelite,
    Constructor,
    Tutorial,
    Toolkit
}
