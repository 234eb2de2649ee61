/*
 * Abstract base for dominion components. Each subclass names the effect played on collision and
 * decides what ShieldAction does with a projectile. The base provides a ShieldActionSignal for
 * that purpose, role-system and settings fields, and Energy and HealthPoint components found
 * lazily on the same GameObject.
 */
using static Combat;
using Ships;
using UnityEngine;

namespace Dominions
{
    public abstract class Dominion: MonoBehaviour
    {
        public abstract string collisionEffectKey { get; }

        #region
        private Energy _energy;
        public Energy energy
        {
            get
            {
                if (_energy == null)
                {
                    _energy = GetComponent<Energy>();
                }
                return _energy;
            }
        }

        private HealthPoint _healthPoint;
        public HealthPoint healthPoint
        {
            get
            {
                if (!_healthPoint)
                {
                    _healthPoint = GetComponent<HealthPoint>();
                }
                return _healthPoint;
            }
        }

        #endregion
        public RoleSystem.RoleSystemInstance roleSystem;
        public DominionsAdditionalSetup settings;

        public abstract void ShieldAction(object projectile);

        public Signal<object> ShieldActionSignal = new Signal<object>();
    }
}
