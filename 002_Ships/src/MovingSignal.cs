/*
 * Parameterless signal types, each owned once by Combat.
 */
using strange.extensions.signal.impl;

public class RightMovingSignal:Signal{}
public class LeftMovingSignal:Signal{}
