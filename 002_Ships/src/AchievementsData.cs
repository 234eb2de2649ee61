/*
 * Serializable holder for the achievement list. Its constructor fills the list with one
 * AchievementSettings per string key, 31 keys in a fixed order, so any new instance starts with
 * the full set before anything else changes it.
 */
using System.Collections.Generic;
using Mgl;

[System.Serializable]
public class AchievementsData
{
    /// <summary>
    /// Public and serializable, so data loaded into this object can replace the list that the
    /// constructor built. Code that looks up entries should not assume this order survives a load.
    /// </summary>
    public List<Achievements.AchievementSettings> achievements;

    public AchievementsData()
    {
        // The list is filled in a local first and assigned to the field once, after all 31 entries
        // have been added.
        var temp = new List<Achievements.AchievementSettings>();
        temp.Add(new Achievements.AchievementSettings("I_HAVE_POWER_ACH"));
        temp.Add(new Achievements.AchievementSettings("SOULFUL_ACH"));
        temp.Add(new Achievements.AchievementSettings("DIET_ACH"));
        temp.Add(new Achievements.AchievementSettings("EMBRANCE_ACH"));
        temp.Add(new Achievements.AchievementSettings("MARANATHA_ACH"));
        temp.Add(new Achievements.AchievementSettings("FAITH_ARMOR_ACH"));
        temp.Add(new Achievements.AchievementSettings("ETIQUETTE_ACH"));
        temp.Add(new Achievements.AchievementSettings("DREAMS_ACH"));
        temp.Add(new Achievements.AchievementSettings("2D_SPACE_ACH"));
        temp.Add(new Achievements.AchievementSettings("RISE_SHINE_ACH"));
        temp.Add(new Achievements.AchievementSettings("DISCOUNT_ACH"));
        temp.Add(new Achievements.AchievementSettings("STAND_ALONE_ACH"));
        temp.Add(new Achievements.AchievementSettings("PASSIVE_AGRESSIVE_ACH"));
        temp.Add(new Achievements.AchievementSettings("WP_ACH"));
        temp.Add(new Achievements.AchievementSettings("NERVE_WAR_ACH"));
        temp.Add(new Achievements.AchievementSettings("ORDEAL_ACH"));
        temp.Add(new Achievements.AchievementSettings("TYRIAN_ACH"));
        temp.Add(new Achievements.AchievementSettings("MAGNETIC_PERSONALITY_ACH"));
        temp.Add(new Achievements.AchievementSettings("GOTTA_LIGHT_ACH"));
        temp.Add(new Achievements.AchievementSettings("RED_LINES_ACH"));
        temp.Add(new Achievements.AchievementSettings("GOOD_COFFEE_ACH"));
        temp.Add(new Achievements.AchievementSettings("PUZZLES_ACH"));
        temp.Add(new Achievements.AchievementSettings("FIELD_TRIP_ACH"));
        temp.Add(new Achievements.AchievementSettings("LONG_CRUSADE_ACH"));
        temp.Add(new Achievements.AchievementSettings("SPEAR_OF_DESTINY_ACH"));
        temp.Add(new Achievements.AchievementSettings("CLEANUP_PRINCESS_ACH"));
        temp.Add(new Achievements.AchievementSettings("BIG_BANG_ACH"));
        temp.Add(new Achievements.AchievementSettings("TJUKURRPA_ACH"));
        temp.Add(new Achievements.AchievementSettings("NO_POSEURS_ACH"));
        temp.Add(new Achievements.AchievementSettings("CHEATER_ACH"));
        temp.Add(new Achievements.AchievementSettings("RESET_BTN_ACH"));
        // After this line the field refers to the complete list. There is no partially filled
        // state that outside code can observe.
        achievements = temp;
    }
}
