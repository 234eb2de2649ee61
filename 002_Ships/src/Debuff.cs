using System;
using Ships;

/// <summary>
/// A debuff on the player ship: what it does when applied and when cancelled, and the HUD counter
/// that shows its timings.
/// </summary>
public class Debuff
{
    public readonly HUDManager.BuffsAndDebuffsComponents component;
    private readonly Action<Ship> apply;
    private readonly Action<Ship> cancel;

    public Debuff(Action<Ship> apply, Action<Ship> cancel, HUDManager.BuffsAndDebuffsComponents component)
    {
        this.apply = apply;
        this.cancel = cancel;
        this.component = component;
    }

    public void Apply(Ship ship)
    {
        apply(ship);
    }

    public void Cancel(Ship ship)
    {
        cancel(ship);
    }
}
