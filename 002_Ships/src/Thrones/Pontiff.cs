/*
 * Pontiff throne that reads speed and offset from PontiffSettings and holds an enemy formation
 * view.
 */
using UnityEngine;
using Settings;
using RoleSystem;
using Weapons;

namespace Thrones
{
    [RequireComponent(typeof(PontiffMediator))]
    public class Pontiff : Throne
    {
        public PontiffSettings _settings;
        public EnemyFormationView formation;

        public override float baseSpeed { get { return _settings.speed; } }
        public override float offset { get { return _settings.offset; } }
    }
}
