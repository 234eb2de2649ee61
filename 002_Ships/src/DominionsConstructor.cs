/*
 * Serializable container holding the list of shield entries, exposed through
 * IDominionsConstructor.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DominionsConstructor : IDominionsConstructor
{
    [SerializeField]
    private List<DominionsConstructorParameters> allDominions;

    /// <summary>
    /// The setter replaces the whole list; GetButton and tutorial steps read it in order.
    /// </summary>
    public List<DominionsConstructorParameters> AllDominions { get => allDominions; set => allDominions = value; }
}
