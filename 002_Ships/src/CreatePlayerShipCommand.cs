/*
 * A queued command that spawns the player ship from the pool at the origin, hands it to the hotkey
 * view, and then reports completion by dispatching its signal with itself.
 */
using UnityEngine;
using Ships;
public class CreatePlayerShipCommand : ICommand
{
    Signal<ICommand> _endUseCommandSignal = new Signal<ICommand>();
    public Signal<ICommand> EndUseCommandSignal
    {
        get { return _endUseCommandSignal; }
    }

    public void AddInQueue()
    {
        Common.manager.QueueControl.EnqueueCommand(this);

    }
    public void Execute()
    {
        var voShip = new PoolObjectVO(
      Combat.Manager._settings.shipPrefab.gameObject,
      Vector3.zero,
      Quaternion.identity,
      null, 1
      );
        // Create is dispatched before reuse for the same VO, and the instance is read from
        // voShip.newGameObject afterwards.
        Common.CreateObjectInPoolSignal.Dispatch(voShip);
        Common.ReuseObjectInPoolSignal.Dispatch(voShip);
        CombatPlayerHotKeyView.SetShip(voShip.newGameObject.GetComponent<Ship>());
        this.EndUseCommandSignal.Dispatch(this);
    }
}
