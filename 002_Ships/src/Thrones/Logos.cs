/*
 * Logos throne whose base speed and offset are read from its LogosSettings.
 */
using UnityEngine;
using Settings;

namespace Thrones
{
    [RequireComponent(typeof(LogosMediator))]
    public class Logos :Throne
    {
        public LogosSettings _settings;

        public override float baseSpeed { get { return _settings.speed; } }
        public override float offset { get { return _settings.offset; } }
    }
}
