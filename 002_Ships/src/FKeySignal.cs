/*
 * Parameterless signal type; Combat owns one instance and exposes it as FKeySignal.
 */
using strange.extensions.signal.impl;

public class FKeySignal:Signal
{
}
