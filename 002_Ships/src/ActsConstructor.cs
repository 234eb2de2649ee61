/*
 * Serializable holder for a list of act entries; AllActs reads and replaces that one backing list
 * for both constructor interfaces.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ActsConstructor : IActsConstructor, ISecondActsConstructor
{
    public List<ActsConstructorParameters> AllActs
    {
        get
        {
            return allActs;
        }
        set
        {
            allActs = value;
        }
    }
    [SerializeField]
    private List<ActsConstructorParameters> allActs;
}
