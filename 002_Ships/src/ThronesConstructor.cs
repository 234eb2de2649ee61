/*
 * Serializable container holding the fighter entries, exposed through IThronesConstructor.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ThronesConstructor : IThronesConstructor
{
    [SerializeField]
    private List<ThronesConstructorParameters> allThrones;

    /// <summary>
    /// Read in order by GetButton and by tutorial click tracking.
    /// </summary>
    public List<ThronesConstructorParameters> AllThrones { get => allThrones; set => allThrones = value; }
}
