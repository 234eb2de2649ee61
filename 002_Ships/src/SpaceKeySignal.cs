/*
 * Parameterless signal types; Combat binds LeftControlKeyCommand and TripleSpeedCommand to the
 * latter two.
 */
using strange.extensions.signal.impl;

public class SpaceKeySignal:Signal{}
public class LeftControlKeySignal:Signal{}
public class TripleSpeedSignal : Signal { }
