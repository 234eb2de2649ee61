/*
 * Exposes a settable list of dominion parameters.
 */
using System.Collections.Generic;

public interface IDominionsConstructor
{
    List<DominionsConstructorParameters> AllDominions { get; set; }
}
