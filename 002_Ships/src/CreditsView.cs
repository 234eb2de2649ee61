/*
 * Credits popup view that exposes its return button and requires a CreditsMediator on the same
 * object.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(CreditsMediator))]
public class CreditsView : BasePopup 
{
        public Button returnBtn;
}
