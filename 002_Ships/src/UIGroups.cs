/*
 * UI group names; Fighter, the first member, is 0 and the default.
 */
using UnityEngine;

public enum UIGroups
{
	Fighter,
	Shield,
	Gun,
	SecondGun,
	Spell,
	Tactic,
	Virtue,
	Enemy,
	Universal
}
