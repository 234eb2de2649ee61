/*
 * Signal type that delivers an AchievementsDoneVO to its listeners.
 */
using strange.extensions.signal.impl;

public class DoneAchievementSignal : Signal<AchievementsDoneVO>
{
    
}
