/*
 * Shows the constructor's shared hint object while the pointer is over this element and hides it
 * again when the pointer leaves. On enter it writes this element's description into the hint's
 * localized text, and on exit it clears that text.
 */
namespace Core.Constructor
{
    using com.ootii.Messages;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using static global::Constructor;

    public class ConstructorPopupDescriptionView : PopupDescriptionObject
    {
        /// <summary>
        /// Found on the first pointer event and then reused. Both handlers look it up when it is
        /// null, so either handler can run first.
        /// </summary>
        LocaledText _text;

        public override void OnPointerEnter(PointerEventData eventData)
        {
            Manager.hint.SetActive(true);
            if(_text == null)
            {
                _text = Manager.hint.GetComponentInChildren<LocaledText>();
            }
            _text.text = descriptionText;
        }

        public override void OnPointerExit(PointerEventData eventData)
        {
            Manager.hint.SetActive(false);

            if (_text == null)
            {
                _text = Manager.hint.GetComponentInChildren<LocaledText>();
            }
            _text.text = "";

        }
    }
}
