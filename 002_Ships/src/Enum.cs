/// <summary>
/// Название характеристик
/// </summary>
public enum Stats
{
    /// <summary>
    /// Null is zero, so a default Stats value selects no stat.
    /// </summary>
    Null,
    Energy,
    Structure,
    Spirit,
    Armor
}
/// <summary>
/// Погодные условия на уровнях
/// </summary>
public enum WeatherConditions
{
    /// <summary>
    /// Null is zero, so a default value means no weather condition.
    /// </summary>
    Null,
    SolarWind,
    NaniteSwarms,
    ConcentratedDarkMatter,
    AcceleratedTimeZone,
    DerelictFactory,
    WarpedReality,
    GravitationalPull,
    SoulVortex,
    ThickInterference,
    DustCloud
}
/// <summary>
/// Название вражеских кораблей
/// </summary>
public enum TacticNames
{
    Null,
    AndTheyShallBow,
    BurntSoul,
    DarkDreams,
    EmptyWalls,
    EnemyNumberOne,
    Eternal,
    Assassination,
    PowerOfOppression,
    RightHandOfHeaven,
    SolitudeOfConfinement,
    TotalTerror,
    TerminalPower
}
/// <summary>
/// Название кораблей
/// </summary>
public enum SpellNames
{
    /// <summary>
    /// Values are pinned explicitly and Martyr sits out of order at 8, so keep the numbers when
    /// editing.
    /// </summary>
    Null = 0,
    Absolution = 1,
    Alms = 2,
    Martyr = 8,
    Dogma = 3,
    Disciple = 4,
    Fall = 5,
    Humility = 6,
    Iconoclast = 7,
    Maranatha = 9,
    Penance = 10,
    Epistle = 11,
    Damnation = 12
}
/// <summary>
/// Цикл комет
/// </summary>
public enum TierWave
{
    /// <summary>
    /// There is no zero member, so a default TierWave is 0 and matches no named tier.
    /// </summary>
    Tier1 = 1,
    Tier2 = 2,
    Tier3 = 3,
    Tier4 = 4
}
/// <summary>
/// Страницы
/// </summary>
public enum Screens
{
    /// <summary>
    /// Settings is zero, so an unset screen defaults to Settings.
    /// </summary>
    Settings,
    Combat,
    Constructor,
    Controls,
    Novel,
    Gallery,
    FastTactic
}
/// <summary>
/// Названия сигналов от хронометражного файла
/// </summary>
public enum SignalNames
{
    /// <summary>
    /// Pause is zero, so a default signal reads as Pause.
    /// </summary>
    Pause,
    RightMovingSignal,
    LeftMovingSignal,
    SpecialMovingSignalOne,
    SpecialMovingSignalTwo,
    MouseMovement,
    MainFireLeftPower,
    MainFireRightPower,
    AlterFireLeftPower,
    AlterFireRightPower,
    Space,
    Escape,
    F,
    TripleSpeedSignal,
    SoulFire,
    SecondSoulFire
}
