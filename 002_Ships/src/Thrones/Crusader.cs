/*
 * Crusader throne whose speed and offset come from its CrusaderSettings. Its current color is read
 * from the color HUD each time it is asked for. It also carries a buff count with a HUD text and
 * an attack HUD object.
 */
using UnityEngine;
using Ships;
using Weapons;

namespace Thrones
{
    [RequireComponent(typeof(CrusaderMediator))]
    public class Crusader : Throne
    {
        public Settings.CrusaderSettings _settings;
        public ColorHUD colorHUD;
        public int countBuff;
        public UnityEngine.UI.Text hudCount;
        public GameObject attackHUD;
        public EnemyColor currentColor
        {
            get
            {
                return colorHUD.GetCurrentColor();
            }
        }


        public override float baseSpeed
        {
            get
            {
                return _settings.speed;
            }
        }
        public override float offset
        {
            get
            {
                return _settings.offset;
            }
        }
    }
}
