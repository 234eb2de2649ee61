using System;
using System.Collections.Generic;
using Ships;
using UnityEngine;

/// <summary>
/// The tutorial chapters. The main menu's chapter buttons set currentTutorialIndex, and the scene
/// the chapter loads (Combat or Constructor) reads the chapter's data through GetCurrentData.
/// </summary>
[CreateAssetMenu]
public class TutorialSettings : ScriptableObject
{
    public List<TutorialData> tutorials = new List<TutorialData>();

    /// <summary>
    /// The chosen chapter; it indexes tutorials and the main menu's chapter buttons alike.
    /// </summary>
    public int currentTutorialIndex;

    public TutorialData GetCurrentData()
    {
        return tutorials[currentTutorialIndex];
    }

    public WaveSettings.GlobalWaveSettings GetCurrentWaveData()
    {
        return GetCurrentData().wave;
    }

    /// <summary>
    /// Shares the count among the chapter wave's drones by spawn rate, rounding down, gives the
    /// places left to random drones of the wave and returns them in random order, as
    /// WaveSettings.GetWave does for the other modes.
    /// </summary>
    public Enemy[] GetWave(int enemiesCount)
    {
        WaveSettings.DronesSettings[] drones = GetCurrentWaveData().enemies;
        float fullSpawnRate = 0;
        foreach (WaveSettings.DronesSettings drone in drones)
        {
            fullSpawnRate += drone.spawnRate;
        }

        List<Enemy> result = new List<Enemy>();
        foreach (WaveSettings.DronesSettings drone in drones)
        {
            int count = Mathf.FloorToInt(drone.spawnRate / fullSpawnRate * enemiesCount);
            for (int i = 0; i < count; i++)
            {
                result.Add(drone.drone);
            }
        }
        while (result.Count < enemiesCount)
        {
            result.Add(drones[UnityEngine.Random.Range(0, drones.Length)].drone);
        }

        for (int i = result.Count - 1; i > 0; i--)
        {
            int j = UnityEngine.Random.Range(0, i + 1);
            Enemy temp = result[i];
            result[i] = result[j];
            result[j] = temp;
        }
        return result.ToArray();
    }

    /// <summary>
    /// One chapter: the scene it plays in, the player's ship, its enemies and its steps.
    /// </summary>
    [Serializable]
    public class TutorialData
    {
        public SceneGroups tutorialScene;
        public int CountEnemy;
        public WaveSettings.GlobalWaveSettings wave;
        [Space]
        public ShipData playerShipData;
        public RoleSystem.RoleSystemSettings playerRoleSystem;
        [Space]
        public bool firstGunBlockMain;
        public bool firstGunBlockAlter;
        public bool secondGunBlockMain;
        public bool secondGunBlockAlter;
        /// <summary>
        /// Mirror the portrait at the left or right place of the dialog.
        /// </summary>
        [Space]
        public bool invertLeft;
        public bool invertRight;
        [Space]
        public List<TutorialCommandData> tutorialCommandsData = new List<TutorialCommandData>();
    }

    /// <summary>
    /// One step: the dialog lines in each language, then the step's command. helpTextRU/EN go to
    /// the help commands (TutorialOpenHelpTextCommand, TutorialOpenHelpInConstructor).
    /// </summary>
    [Serializable]
    public class TutorialCommandData
    {
        public List<TutorialText> textRU = new List<TutorialText>();
        public List<TutorialText> textEN = new List<TutorialText>();
        public bool needCloseDialog;
        public TutorialCommandName command;
        public string helpTextRU;
        public string helpTextEN;
    }

    /// <summary>
    /// A dialog line, said by the character at position, shown on the left or the right.
    /// </summary>
    [Serializable]
    public class TutorialText
    {
        public CharacterPositionName position;
        public bool isLeft;
        public string text;
    }
}
