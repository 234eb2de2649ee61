using System;
using UnityEngine;
using UnityEngine.UI;

namespace Ships
{
    //This class process special HUD-icon panel which shows current bullets color
    public class ColorHUD : MonoBehaviour
    {
        /// <summary>
        /// Receives the colour that will come next, not the one just returned.
        /// </summary>
        public Action<EnemyColor> changeColorAction;
        public Signal<EnemyColor> NextColorSignal = new Signal<EnemyColor>();
        
        //Image icon list (horizontal order)
        public Sprite[] colors;
        
        //Prefabs links
        public Image HUD;
        [SerializeField] private Animator animator;

        private EnemyColor nextColor;

        //Link ColorHUD with Update-stage
        protected void Start()
        {
            // Rotation is eased on the fixed tick, so its speed depends on that tick rate.
            Common.TickFixedUpdateSignal.AddListener(OnChangeColor);
        }

        // Remove link with Update-stage
        private void OnDestroy()
        {
            Common.TickFixedUpdateSignal.RemoveListener(OnChangeColor);
        }

        /// <summary>
        /// Smooth change of icon images
        /// </summary>
        private void OnChangeColor()
        {
            // Rotate the panel smoothly against color change
            HUD.transform.localRotation = Quaternion.Lerp(HUD.transform.localRotation, Quaternion.Euler(0, 0, (int)nextColor * 90), 0.1f);
        }

        /// <summary>
        /// Gets next color in order. Updates current color to next one and call all subscribers with new color
        /// </summary>
        public EnemyColor GetNextColor()
        {
            // The returned colour is the old next one; the icon then moves on.
            EnemyColor res = nextColor;
            nextColor = (EnemyColor)((int)nextColor + 1);
            // Wraps before purple, so the cycle covers the colours declared ahead of it, starting
            // again at red.
            if (nextColor == EnemyColor.purple)
            {
                nextColor = EnemyColor.red;
            }

            changeColorAction?.Invoke(nextColor);
            SetAnimation();
            NextColorSignal.Dispatch(res);
            return res;
        }
        
        /// <summary>
        /// Return current color without changing desired next HUD color
        /// </summary>
        public EnemyColor GetCurrentColor()
        {
            return nextColor;
        }
        
        /// <summary>
        /// Instantly set new color
        /// </summary>
        public void SetNewColor(EnemyColor color)
        {            
            // Shows the colour after the given one, so the next GetNextColor returns it; same wrap
            // as above.
            nextColor = (EnemyColor)((int)color + 1);
            if (nextColor == EnemyColor.purple)
            {
                nextColor = EnemyColor.red;
            }

            changeColorAction?.Invoke(nextColor);
            SetAnimation();
        }

        /// <summary>
        /// Exactly one animator flag is true; any other colour leaves the flags unchanged.
        /// </summary>
        private void SetAnimation()
        {
            switch (GetCurrentColor())
            {
                case EnemyColor.red:
                    animator.SetBool("Red", true);
                    animator.SetBool("Green", false);
                    animator.SetBool("Blue", false);
                    animator.SetBool("Yellow", false);
                    break;
                case EnemyColor.green:
                    animator.SetBool("Red", false);
                    animator.SetBool("Green", true);
                    animator.SetBool("Blue", false);
                    animator.SetBool("Yellow", false);
                    break;
                case EnemyColor.blue:
                    animator.SetBool("Red", false);
                    animator.SetBool("Green", false);
                    animator.SetBool("Blue", true);
                    animator.SetBool("Yellow", false);
                    break;
                case EnemyColor.yellow:
                    animator.SetBool("Red", false);
                    animator.SetBool("Green", false);
                    animator.SetBool("Blue", false);
                    animator.SetBool("Yellow", true);
                    break;
                default:
                    break;
            }
        }
    }
}
