using Ships;
using UnityEngine;

/// <summary>
/// Brings the player ship back after its death, as many times as the equipment granted (Messiah,
/// Eternal, roguelite equipment 33), each time with the immunity the grant asked for. When the
/// recoveries run out the death ends the battle as a loss. One instance serves a battle;
/// CombatStartCommand clears it when the battle starts.
/// </summary>
public class RecoverShipCommand
{
    public static RecoverShipCommand instance = new RecoverShipCommand();

    /// <summary>
    /// Recoveries granted in this battle.
    /// </summary>
    public int recoveringMax;

    private int recoveringCount;
    private Ship ship;
    private Signal loseSignal;
    private ImmuneDamageShipBuff immuneBuff;
    private GameObject immuneEffect;
    private float immuneTime;

    public static void Clear()
    {
        instance = new RecoverShipCommand();
    }

    /// <summary>
    /// Grants count more recoveries to the ship. The ship's death (deathSignal runs ship.Destroy)
    /// then runs Recover instead of losing. An immuneTime above zero makes the ship immune for that
    /// long after each recovery, showing effect (or the default immunity effect when null).
    /// </summary>
    public void Start(Ship ship, int count, Signal deathSignal, Signal loseSignal,
        ImmuneDamageShipBuff immuneBuff, GameObject effect = null, float immuneTime = 0f)
    {
        this.ship = ship;
        this.loseSignal = loseSignal;
        this.immuneBuff = immuneBuff;
        if (immuneTime > 0f)
        {
            immuneEffect = effect;
            this.immuneTime = immuneTime;
        }
        recoveringMax += count;
        ship.ressurectAction = Recover;
    }

    /// <summary>
    /// Runs after the ship's death: RessurectShipSignal (with the number of recoveries used before
    /// this one) refills the ship and takes it back from the pool, then the ship is made immune and
    /// its next death comes here again. With no recovery left the battle is lost.
    /// </summary>
    private void Recover()
    {
        if (recoveringCount >= recoveringMax)
        {
            loseSignal.Dispatch();
            return;
        }

        int count = recoveringCount++;
        ship.RessurectShipSignal.Dispatch(count);
        ship.ressurectAction = Recover;
        if (immuneTime > 0f)
        {
            immuneBuff.AddImmune(ship, immuneEffect, immuneTime);
        }
    }
}
