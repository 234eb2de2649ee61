/*
 * Shield names with fixed numeric values that don't follow declaration order.
 */
using UnityEngine;

public enum ShieldNames
{
	Null = 0,
	Liturgy = 5,
	Anathema = 1,
	Sacrament = 8,
	Conversion = 2,
	Grace = 3,
	Indulgence = 4,
	Remorse = 7,
	Rosary = 6,
	Lent = 9,
	Sermon = 10
}
