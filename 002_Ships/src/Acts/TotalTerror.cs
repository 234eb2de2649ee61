/*
 * Act component holding only data: an enemy-health-to-effect map, energy, HUD objects and two
 * tuning floats. The map has no initializer, so it stays null until assigned.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Acts
{
    [RequireComponent(typeof(TotalTerrorMediator))]
    public class TotalTerror : IAct
    {
        public Dictionary<Ships.HealthPoint, Ships.Effect> enemiesForRestoreHealth;
        public Ships.Energy energy;
        public GameObject healHUD;
        public Text hudCount;
        public float lastHealthForBuff;
        public float restoreEnergyPerEnemy;
    }
}
