/*
 * Exposes a settable list of throne parameters.
 */
using System.Collections.Generic;

public interface IThronesConstructor
{
    List<ThronesConstructorParameters> AllThrones { get; set; }
}
