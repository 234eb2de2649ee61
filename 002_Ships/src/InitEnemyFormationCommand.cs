/*
 * A queued command that initializes the enemy formation view and then dispatches
 * EndUseCommandSignal with itself to report that it is done.
 */
using UnityEngine;

public class InitEnemyFormationCommand : ICommand
{
    private Signal<ICommand> _endUseCommandSignal = new Signal<ICommand>();

    public Signal<ICommand> EndUseCommandSignal { get { return _endUseCommandSignal; } }

    public void AddInQueue()
    {
        Common.manager.QueueControl.EnqueueCommand(this);
    }

    public void Execute()
    {
        Combat.Manager.enemyFormationView.Init();
        EndUseCommandSignal.Dispatch(this);
    }
}
