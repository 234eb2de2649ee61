/*
 * Serializable groups of FewAdditionalPointsTo entries, one field per named source, in three
 * categories: souls, thrones and powers. They hold inspector-editable data only and have no logic.
 */
using UnityEngine;

namespace RoleSystem
{
    /// <summary>
    /// Twelve soul sources.
    /// </summary>
    [System.Serializable]
    public class SoulsAdditionalPoints
    {
        public FewAdditionalPointsTo fromAbsolution;
        public FewAdditionalPointsTo fromAlms;
        public FewAdditionalPointsTo fromDisciple;
        public FewAdditionalPointsTo fromFall;
        public FewAdditionalPointsTo fromHumility;
        public FewAdditionalPointsTo fromIconoclast;
        public FewAdditionalPointsTo fromMaranatha;
        public FewAdditionalPointsTo fromMartyr;
        public FewAdditionalPointsTo fromPenance;

        public FewAdditionalPointsTo fromDogma;
        public FewAdditionalPointsTo fromEpistle;
        public FewAdditionalPointsTo fromDamnation;
    }

    /// <summary>
    /// Five throne sources.
    /// </summary>
    [System.Serializable]
    public class ThronesAdditionalPoints
    {
        public FewAdditionalPointsTo fromCrusader;
        public FewAdditionalPointsTo fromInquisitor;
        public FewAdditionalPointsTo fromLogos;
        public FewAdditionalPointsTo fromMessiah;
        public FewAdditionalPointsTo fromPontiff;
    }

    /// <summary>
    /// Twelve power sources.
    /// </summary>
    [System.Serializable]
    public class PowersAdditionalPoints
    {
        public FewAdditionalPointsTo fromApparition;
        public FewAdditionalPointsTo fromCommunion;
        public FewAdditionalPointsTo fromCondemnation;
        public FewAdditionalPointsTo fromExodus;
        public FewAdditionalPointsTo fromGehenna;

        public FewAdditionalPointsTo fromLonginus;
        public FewAdditionalPointsTo fromParable;
        public FewAdditionalPointsTo fromPiligrim;
        public FewAdditionalPointsTo fromPurgatory;
        public FewAdditionalPointsTo fromSchism;

        public FewAdditionalPointsTo fromThorns;
        public FewAdditionalPointsTo fromTithe;
    }
}
