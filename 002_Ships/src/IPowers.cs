/*
 * Exposes the list of power parameters through a getter only.
 */
using System.Collections.Generic;

public interface IPowers
{
    List<PowerConstructorParameters> AllPowers { get; }
}
