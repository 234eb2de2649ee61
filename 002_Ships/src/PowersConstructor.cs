/*
 * Serializable container holding the gun entries, exposed through three power interfaces.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PowersConstructor : IFirstPowers, IPowers, ISecondPowers
{
    [SerializeField]
    private List<PowerConstructorParameters> allPowers;

    /// <summary>
    /// The same list backs all three interfaces, so changes through one show in the others.
    /// </summary>
    public List<PowerConstructorParameters> AllPowers { get => allPowers; set => allPowers = value; }
}
