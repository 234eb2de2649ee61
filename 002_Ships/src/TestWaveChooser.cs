/*
 * A test menu that builds one button per wave name. A click switches to EnemyTest combat with that
 * wave, loads the combat scene and hides the menu.
 */
using Ships;
using UnityEngine;
using UnityEngine.UI;

public class TestWaveChooser : PoolObject
{
    public Button buttonPrefab;
    public WaveSettings waves;

    protected void Start()
    {
        string[] names = waves.GetWavesNames();
        for (int i = 0; i < names.Length; i++)
        {
            Button button = Instantiate(buttonPrefab, transform);
            // A per-iteration copy, so each button's listener keeps its own index instead of the
            // loop variable's final value.
            int currentIndex = i;
            button.onClick.AddListener(() =>
            {
                var gameManager = GameManager.instance;
                gameManager.LastType = gameManager.CurrentType;
                gameManager.CurrentType = CombatType.EnemyTest;
                waves.SetWave(currentIndex);
                Common.LoadCombatSceneSignal.Dispatch();
                this.gameObject.SetActive(false);
            });
            button.GetComponentInChildren<Text>().text = names[i];
        }
    }
}
