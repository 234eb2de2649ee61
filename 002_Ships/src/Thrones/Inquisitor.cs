/*
 * Inquisitor throne that takes speed and offset from its settings and holds a kill series count.
 */
using UnityEngine;

namespace Thrones
{
    [RequireComponent(typeof(InquisitorMediator))]
    public class Inquisitor : Throne
    {
        public int _killSeries;
        public Settings.InquisitorSettings _settings;

        public override float baseSpeed { get { return _settings.speed; } }
        public override float offset { get { return _settings.offset; } }
    }

}
