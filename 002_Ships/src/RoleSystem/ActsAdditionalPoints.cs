/*
 * Serializable tables of bonus points for six stats: Acumen, Ardor, Poise, Pride, Splendor and
 * Transcendence. They are keyed per act and per dominion, with flag and integer forms of the same
 * six-stat layout.
 */
using UnityEngine;

namespace RoleSystem
{
    /// <summary>
    /// Holds one integer entry per act, twelve in all, matching the twelve act fields of
    /// ActsSettings.
    /// </summary>
    [System.Serializable]
    public class ActsAdditionalPoints
    {
        public FewAdditionalPointsTo fromAndTheyShallBow;
        public FewAdditionalPointsTo fromBurntSoul;
        public FewAdditionalPointsTo fromDarkDreams;
        public FewAdditionalPointsTo fromEmptyWalls;
        public FewAdditionalPointsTo fromEternal;
        public FewAdditionalPointsTo fromAssassination;
        public FewAdditionalPointsTo fromPowerOfOppression;
        public FewAdditionalPointsTo fromEnemyNumberOne;
        public FewAdditionalPointsTo fromRightHandOfHeaven;
        public FewAdditionalPointsTo fromSolitudeOfConfinement;
        public FewAdditionalPointsTo fromTerminalPower;
        public FewAdditionalPointsTo fromTotalTerror;

    }

    /// <summary>
    /// Holds one integer entry for each of the ten dominions.
    /// </summary>
    [System.Serializable]
    public class DominionsAdditionalPoints
    {
        public FewAdditionalPointsTo fromAnathema;
        public FewAdditionalPointsTo fromConversion;
        public FewAdditionalPointsTo fromGrace;
        public FewAdditionalPointsTo fromLiturgy;
        public FewAdditionalPointsTo fromSacrament;
        public FewAdditionalPointsTo fromRosary;
        public FewAdditionalPointsTo fromRemorse;
        public FewAdditionalPointsTo fromIndulgence;
        public FewAdditionalPointsTo fromLent;
        public FewAdditionalPointsTo fromSermon;
    }

    /// <summary>
    /// Yes/no flags for each stat, not amounts; FewAdditionalPointsTo below holds the counts.
    /// </summary>
    [System.Serializable]
    public class AdditionalPointsTo
    {
        public bool pointsToAcumen;
        public bool pointsToArdor;
        public bool pointsToPoise;
        public bool pointsToPride;
        public bool pointsToSplendor;
        public bool pointsToTranscendence;
    }

    /// <summary>
    /// Integer point amounts per stat. Nothing here bounds them, so a negative value is possible.
    /// </summary>
    [System.Serializable]
    public class FewAdditionalPointsTo
    {
        public int pointsToAcumen;
        public int pointsToArdor;
        public int pointsToPoise;
        public int pointsToPride;
        public int pointsToSplendor;
        public int pointsToTranscendence;
    }
}
