/*
 * Parameterless signal types; Combat owns one instance of each and exposes each through a static
 * property.
 */
using strange.extensions.signal.impl;

public class MainFireLeftPower: Signal { }
public class MainFireRightPower: Signal { }
public class AlterFireLeftPower: Signal { }
public class AlterFireRightPower: Signal { }
public class ChangeFireMode: Signal { }
public class SoulFire:Signal{}
public class SecondSoulFire : Signal { }
