/*
 * Exposes a settable list of act parameters.
 */
using System.Collections.Generic;

public interface IActsConstructor
{
    List<ActsConstructorParameters> AllActs { get; set; }
}
