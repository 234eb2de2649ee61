/*
 * Pause carries no data, while PauseSignal carries a bool; Combat binds PauseCommand to
 * PauseSignal.
 */
using strange.extensions.signal.impl;

public class Pause:Signal{}
public class PauseSignal:Signal<bool>{}
