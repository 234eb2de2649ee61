/*
 * Serializable container holding the spell entries, exposed through both soul interfaces.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SoulsConstructor : ISoulsConstructor, ISecondSoulsConstructor
{
    [SerializeField]
    private List<SoulsConstructorParameters> allSouls;

    /// <summary>
    /// Both interfaces share this one list; assigning a new list replaces it for both.
    /// </summary>
    public List<SoulsConstructorParameters> AllSouls { get => allSouls; set => allSouls = value; }
}
