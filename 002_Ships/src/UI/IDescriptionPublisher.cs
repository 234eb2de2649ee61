/*
 * Abstract popup base holding the timing, camera, header texts and offset for a description hint;
 * subclasses supply the label transform and the hint position.
 */
using TMPro;
using UnityEngine;

namespace UI
{
    public abstract class IDescriptionPublisher : BasePopup
    {
        public float delay = 0.3f, TimeForStillHint = 5;
        [SerializeField]
        public Transform _descriptionLable;

        public Camera camera;

        public string descriptionHeader;
        public string descriptionHeaderAlter;
        public Vector2 hintOffset;

        public abstract Transform descriptionLable { get; }
        public abstract Vector3 hintPos { get; }

    }
}
