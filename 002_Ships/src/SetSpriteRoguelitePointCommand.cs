/*
 * Sets a point's sprite to the one listed for its type in the controller's pointTypeSprites; a
 * later match replaces an earlier one, and no match leaves it unchanged.
 */
using UnityEngine;

public class SetSpriteRoguelitePointCommand
{
    public void Execute(SpriteRenderer image, RoguelitePointType type)
    {
        Debug.Log(GetType() + ": Execute");
        foreach(RogueliteControllerView.PointTypeSprite sprite in Roguelite.Manager.controller.pointTypeSprites)
        {
            if (sprite.type == type)
            {
                image.sprite = sprite.sprite;
            }
        }
    }
}
