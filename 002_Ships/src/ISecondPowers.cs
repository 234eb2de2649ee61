using System.Collections.Generic;

/// <summary>
/// The guns offered for the second slot; shares PowerConstructorParameters with IFirstPowers.
/// </summary>
public interface ISecondPowers
{
    List<PowerConstructorParameters> AllPowers { get; set; }
}
