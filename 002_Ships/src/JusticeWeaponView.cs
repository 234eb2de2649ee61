/*
 * Adds an int deathFriendEnemy and justice drone settings to the magician weapon view.
 */
using Settings;
using Weapons;

public class JusticeWeaponView : MagicianWeaponView
{
    public int deathFriendEnemy;
    public DroneSettings.JusticeSettings settings;
}
