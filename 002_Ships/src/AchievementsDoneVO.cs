/*
 * Carries the icon, header text and description shown for one completed achievement.
 */
using UnityEngine;

public class AchievementsDoneVO
{
    public Sprite icon;
    public string headerText;
    public string descriptionText;
    
    public AchievementsDoneVO(Sprite _icon, string _header, string _description)
    {
        icon = _icon;
        headerText = _header;
        descriptionText = _description;
    }
}
