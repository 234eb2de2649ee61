/*
 * Drives one ship's combat HUD. It hands out the health, energy and spirit bar components, builds
 * buff, debuff and weather icons under a shared bar, and spawns pooled floating damage numbers.
 * Icons are found by comparing GameObject names with enum member names, so prefab names must equal
 * the enum value's ToString. Start only subscribes to the hotkey init signal; once that fires,
 * OnStart binds the F key to toggle isShowingHPBar and keeps the speed icon in step with the
 * triple-speed signal.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Ships
{
    public class HUDManager : PoolObject
    {
        public Animator anim;

        public Transform buffAndDebuffBar;
        public GameObject[] buffsAndDebuffs;
        public GameObject statPanel;

        public ColorHUD colors;

        public Transform energyBar;

        public Transform hpBar;
        private RectTransform _parent;

        public Transform damageLabelParent;
        public CombatDamagePopupLabelView damageLabel;

        public Transform spiritBar;

        public GameObject backlightStat;
        public GameObject backlightChangeWeapon;
        public GameObject backlightWheel;
        public GameObject backlightDebuffBig;
        public GameObject backlightDebuffMiddle;
        public GameObject backlightDebuffSmall;

        public GameObject arrow;

        public TMPro.TextMeshProUGUI helpText;

        public Button fullScreenButton;

        public Image speedImage;

        public SpeedArrow normalSpeed;
        public SpeedArrow tripleSpeed;
        public bool isShowingHPBar = true;

        public List<GameObject> weatherConditions = new List<GameObject>();

        [Serializable]
        public class SpeedArrow
        {
            public Sprite sprite;
            public Color color;
        }

        /// <summary>
        /// Enables the colour HUD already placed in the hierarchy instead of creating one, then
        /// refits the child layout so the newly visible element is included in the sizing.
        /// </summary>
        public ColorHUD AddColorHUDComponent()
        {
            colors.gameObject.SetActive(true);
            GetComponentInChildren<HUDContentFitter>().Fit();
            return colors;
        }

        /// <summary>
        /// Looks up a prefab named after the enum value. If a copy already sits under the bar, it
        /// is reused instead of duplicated; otherwise a new copy is instantiated there. The name is
        /// reset at the end because Instantiate appends "(Clone)", and that suffix would make the
        /// Find miss on the next call.
        /// </summary>
        public GameObject AddBuffOrDebuffComponent(BuffsAndDebuffsComponents component)
        {
            var thisBoD = Array.Find(buffsAndDebuffs, BoD => BoD.name == component.ToString());
            GameObject newObject;
            var myTransform = buffAndDebuffBar;
            if (thisBoD)
            {
                if (myTransform.Find(thisBoD.name) != null)
                    newObject = myTransform.Find(thisBoD.name).gameObject;
                else
                    newObject = Instantiate(thisBoD, myTransform);
            }
            else
            {
                newObject = new GameObject(component.ToString(), typeof(Image));
            }

            myTransform.GetComponent<HUDContentFitter>().HardFit();

            newObject.name = component.ToString();
            return newObject;
        }

        /// <summary>
        /// Returns a fresh instance of the first weather prefab whose name matches, or null if none
        /// matches. Unlike AddBuffOrDebuffComponent, it never reuses an existing copy, so each call
        /// adds another one.
        /// </summary>
        public GameObject AddWeatherConditionCounter(WeatherConditions name)
        {
            foreach (var t in weatherConditions)
            {
                if (t.name == name.ToString())
                    return Instantiate(t, buffAndDebuffBar);
            }

            return null;
        }

        public void AddDamageLabel(Vector3 pos, int damage, float randomRadius, Color color)
        {
            // The label comes from the object pool at pos shifted by a random offset within
            // randomRadius. newGameObject is read straight after Dispatch, so this depends on the
            // pool handler filling it before Dispatch returns.
            var poolObjectVO = new PoolObjectVO(damageLabel.gameObject, (pos + CircleRandom(randomRadius)), Quaternion.identity, damageLabelParent, 150);
            Common.ReuseObjectInPoolSignal.Dispatch(poolObjectVO);
            var damageObj = poolObjectVO.newGameObject;

            // Scale and local z are reset after parenting, so the label sits flat on the canvas at
            // unit size whatever state the pooled object was in.
            damageObj.transform.localScale = Vector3.one;
            damageObj.transform.localPosition = new Vector3(damageObj.transform.localPosition.x, damageObj.transform.localPosition.y, 0);
            // With damage UI turned off, the label is still taken from the pool but left inactive.
            damageObj.SetActive(Common.manager.gameManager.ShowDamageUI);
            damageObj.GetComponent<CombatDamagePopupLabelView>().SetText(damage, color);
        }

        private Vector3 CircleRandom(float radius)
        {
            // Shifts the unit-circle sample by 0.05 on both axes before scaling. For radius 2, x
            // and y fall in about -2.1 to 1.9; z is 0 from the Vector2 conversion.
            return (UnityEngine.Random.insideUnitCircle - Vector2.one * 0.05f) * radius;
        }

        /// <summary>
        /// Returns the HP_Energy_HUD on the matching bar Transform, or null for a value outside the
        /// three stats.
        /// </summary>
        public HP_Energy_HUD AddShipSystemCounter(HUDStats stat)
        {
            Transform barElement;
            switch (stat)
            {
                case HUDStats.Energy:
                    barElement = energyBar;
                    break;
                case HUDStats.Healt:
                    barElement = hpBar;
                    break;
                case HUDStats.Spirit:
                    barElement = spiritBar;
                    break;
                default:
                    return null;
            }
            return barElement.GetComponent<HP_Energy_HUD>();
        }

        public enum HUDStats
        {
            Energy,
            Healt,
            Spirit
        }

        public enum BuffsAndDebuffsComponents
        {
            BeholderCount,
            FoolCounter,
            ArchonCounter,
            TotalTerrorHeal,
            StarCounter,
            WorldCounter,
            ImmuneDamage,
            CrusaderCount,
            MagicianCounter,
            RemorseCounter,
            SolarWindCounter
        }

        private void Start()
        {
            CombatPlayerHotKeyView.InitSignal.AddListener(OnStart);
        }

        protected void OnStart()
        {
            CombatPlayerHotKeyView.Signals["F"].AddListener(WatchAndUnwatchHPBar);
            // Called once right away so the icon matches the speed already in effect before any
            // signal arrives.
            OnTripleSpeed();
            Combat.TripleSpeed.AddListener(OnTripleSpeed);
        }

        /// <summary>
        /// Reads the current time scale. At 0 (paused) the icon is left as it is. At exactly 1.5
        /// the normalSpeed look is shown, and any other value, 1 included, shows the tripleSpeed
        /// look.
        /// </summary>
        private void OnTripleSpeed()
        {
            var timeScale = Time.timeScale;
            if (timeScale == 0f)
                return;

            if (timeScale == 1.5f)
            {
                speedImage.sprite = normalSpeed.sprite;
                speedImage.color = normalSpeed.color;
            }
            else
            {
                speedImage.sprite = tripleSpeed.sprite;
                speedImage.color = tripleSpeed.color;
            }
        }

        private void WatchAndUnwatchHPBar()
        {
            // Only flips the flag; the code that reads isShowingHPBar decides how the bar is
            // shown.
            isShowingHPBar = !isShowingHPBar;
        }
    }
}
