/*
 * Base fields shared by every throne kind: offset, resistanceToDamage and speed.
 */
namespace Settings
{
    [System.Serializable]
    public class ThronesSettings
    {
        public float offset;

        public float resistanceToDamage;

        public float speed;
    }
} 
