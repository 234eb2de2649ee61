/*
 * Exposes a settable list of soul parameters for a second soul constructor.
 */
using System.Collections.Generic;

public interface ISecondSoulsConstructor
{
    List<SoulsConstructorParameters> AllSouls { get; set; }
}
