/*
 * Shows an achievement in a popup. SetAchievements writes the icon sprite, header text and
 * description text straight into three serialized UI references, which must be assigned in the
 * inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementsDescriptionView : BasePopup
{
	[SerializeField] protected Image icon;
	[SerializeField] protected Text header;
	[SerializeField] protected Text desription;

	public void SetAchievements(Sprite iconSprite, string headerText, string descriptionText)
	{
		icon.sprite = iconSprite;
		header.text = headerText;
		desription.text = descriptionText;
	}
}
