/// <summary>
/// Saves and loads settings, novel progress, combat data, achievements and ship slots kept per
/// combat type. The generic Save and Load take a file name and an sid, and Load requires a
/// parameterless constructor so it can create a T. CreateSave takes a game mode and a combat type,
/// and a generate-new flag is read and set per combat type.
/// </summary>
public interface ISaveManager
{
    CommonSettings LoadSettings();
    void Save<T>(T data, string filePath, string sid);
    void SaveNovelData(ProgressSaveData newData);
    ProgressSaveData LoadNovelData();
    GlobalNovelData LoadGlobalNovelData();
    T Load<T>(string fileName, string sid) where T : new();
    bool IsSaveExist(string tag);
    void CreateSave(GameMode gameMode, CombatType сombatType);
    ShipData LoadCurrentShipsData();
    ShipSlot LoadCurrentSaveData();
    bool IsShipSlotExist(CombatType combatType);
    bool SaveShipSlot(ShipData data, CombatType combatType);
    bool ShouldGenerateNew(CombatType combatType);
    AdditionalData LoadCurrentCombatData();
    void SetGenerateNew(CombatType combatType, bool value);
    AchievementsData LoadAchievementsData();
    bool SaveAchievements(System.Collections.Generic.List<Achievements.AchievementSettings> data);
}
