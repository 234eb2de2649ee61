/*
 * Declares the signal types for scene loading and unloading, menu and scene switches, the loading
 * overlay and a few app prompts. Each class only fixes the payload type of the generic Signal
 * base. What happens on dispatch depends on whatever code subscribes to the signal.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The payload is a scene name plus a LoadSceneMode, so the listener can load either as a single
/// scene or additively.
/// </summary>
public class LoadSceneAsyncSignal : Signal<string, LoadSceneMode> { }
public class UnloadSceneAsyncSignal : Signal<string> { }
/// <summary>
/// This signal pairs a scene name with a SceneGroups value, while the unload signal below carries a
/// Scene struct rather than a name.
/// </summary>
public class LoadSceneByNameSignal : Signal<string, SceneGroups> { }
public class UnloadSceneSignal : Signal<Scene> { }

public class LoadConstructorSceneSignal : Signal { }
public class LoadNovelSceneSignal : Signal { }
public class LoadSettingsSceneSignal : Signal { }
public class LoadControlsSceneSignal : Signal { }
public class LoadGallerySceneSignal : Signal { }
public class LoadEscMenuSceneSignal : Signal { }
public class LoadVNOptionsSceneSignal : Signal { }
public class LoadHelpSceneSignal : Signal { }
public class LoadHangarSceneSignal : Signal { }
public class LoadManualSignal : Signal { }
public class LoadMainMenuSceneSignal : Signal { }
public class CloseByNameAdditiveSceneSignal : Signal<string> { }
/// <summary>
/// The int payload has no meaning here; the listener decides what it means.
/// </summary>
public class LoadUISignal : Signal<int> { }
public class ShowLoadSignal : Signal { }
public class HideLoadSignal : Signal { }
public class EscapeKeySignal : Signal {}
public class LoadTutorialCombatSceneSignal : Signal {}
public class LoadTutorialConstructorSceneSignal : Signal {}
public class ShowNewVersionGameSignal : Signal {}
public class ShowMacOSInfoSignal : Signal {}
public class LoadWarpBattleSignal : Signal<GameMode> {}
public class LoadRogueliteSceneSignal : Signal { }
