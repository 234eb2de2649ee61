/*
 * Soul subtype with private fields for energy, an enemy layer mask and two effect prefabs.
 */
using static Combat;
using Ships;
using UnityEngine;
using RoleSystem;

namespace Souls
{
	public class Silent : Soul
    {
        private Energy energy;
        private LayerMask enemyMask;
        private GameObject buffPrefab;
        private GameObject silentEffectPrefab;
	}
}
