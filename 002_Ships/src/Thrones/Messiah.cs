/*
 * Messiah throne that reads speed and offset from MessiahSettings and holds references to an
 * immune effect and a buff effect.
 */
using UnityEngine;
using Settings;

namespace Thrones
{
    [RequireComponent(typeof(MessiahMediator))]
    public class Messiah :Throne
    {
        public MessiahSettings _settings;
        public GameObject ImmuneEffect;
        public GameObject buffEffect;
        public override float baseSpeed { get { return _settings.speed; } }
        public override float offset { get { return _settings.offset; } }
    }
}
