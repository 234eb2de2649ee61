/*
 * Drives the constructor's shared equipment description view from two sources: UI pointer events
 * and mouse events on colliders. Entering fills in the view's text and shows it, and leaving hides
 * it.
 */
namespace Core
{
    using UnityEngine.EventSystems;
    using com.ootii.Messages;

    public class ConstructorEquipmentPopupDescriptionObject : EquipmentPopupDescriptionObject
    {
        public override void OnPointerEnter(PointerEventData eventData)
        {
            // The text is set before Show so the view opens with this item's text instead of the
            // previous one's.
            SetTextInPopup();
            global::Constructor.Manager.descriptionView.Show();
        }

        public override void OnPointerExit(PointerEventData eventData)
        {
            global::Constructor.Manager.descriptionView.Hide();
        }

        protected override void OnMouseEnter()
        {
            SetTextInPopup();
            global::Constructor.Manager.descriptionView.Show();
        }

        protected override void OnMouseExit()
        {
            global::Constructor.Manager.descriptionView.Hide();
        }

        protected override void SetTextInPopup()
        {
            // Description holds a key built from the object name, so an object named X gives
            // "text_X". The alternate text is fetched from I18n with the key "text_alter_" plus
            // the name.
            description = "text_" + name;
            alterDescription = Mgl.I18n.Instance.__Null("text_alter_" + name, new object[0]);
            global::Constructor.Manager.descriptionView.SetText(name, description, "", alterDescription);
        }
    }
}
