/*
 * Supplies wave data: a generated index with a reset flag, wave descriptions and info, an enemy
 * array for a requested count, the largest collider size, and wave names.
 */
using Ships;
using UnityEngine;

public interface IWaveSettings
{
    int currentGeneredIndex { get; }
    bool isResetWave { get; }
    

    WaveSettings.GlobalWaveSettings GetCurrentWaveData();
    void GenerateNewIndex();
    void GenerateNewIndex(bool onResetWave);
    string GetCurrentWaveDescription();
    void GetCurrentWaveInfo(WaveInfoVO waveInfoVO);
    Enemy[] GetWave(int enemiesNeededForWaves);
    Vector2 GetMaxCollider();
    void SetWave(int index);

    string[] GetWavesNames();
}
