using System.Collections.Generic;

/// <summary>
/// The guns offered for the first gun slot; shares PowerConstructorParameters with ISecondPowers.
/// </summary>
public interface IFirstPowers
{
    List<PowerConstructorParameters> AllPowers { get; set; }
}
