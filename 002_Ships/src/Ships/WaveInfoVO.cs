using System.Collections.Generic;

namespace Ships
{
    /// <summary>
    /// What the wave panels show of a wave: its localised name, its attack, defence and speed
    /// levels, its drones and its boss (null for a wave without one). WaveSettings fills it.
    /// </summary>
    public class WaveInfoVO
    {
        public string waveName;
        public int attack;
        public int defence;
        public int speed;
        public BossView boss;
        public List<Enemy> enemies = new List<Enemy>();
    }
}
