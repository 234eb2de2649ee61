/*
 * Declares payload-free signals for app start, app quit and per-tick updates, plus AppPauseSignal,
 * which carries a bool.
 */
using UnityEngine;

public class AppStartSignal : Signal { }
public class AppQuitSignal : Signal { }
public class AppPauseSignal : Signal<bool> { }
public class TickUpdateSignal : Signal { }
public class TickFixedUpdateSignal : Signal { }
