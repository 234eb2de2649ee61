/*
 * Exposes a settable list of soul parameters.
 */
using System.Collections.Generic;

public interface ISoulsConstructor
{
    List<SoulsConstructorParameters> AllSouls { get; set; }
}
