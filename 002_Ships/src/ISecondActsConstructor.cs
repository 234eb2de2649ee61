/*
 * Exposes a settable list of act parameters for a second act constructor.
 */
using System.Collections.Generic;

public interface ISecondActsConstructor
{
    List<ActsConstructorParameters> AllActs { get; set; }
}
