
/// <summary>
/// A queued command that initializes the win/lose manager with the combat's win and lose signals
/// and then dispatches EndUseCommandSignal with itself.
/// </summary>
public class InitWinLoseCommand : ICommand
{
    private Signal<ICommand> _endUseCommandSignal = new Signal<ICommand>();

    public Signal<ICommand> EndUseCommandSignal { get { return _endUseCommandSignal; } }

    public void AddInQueue()
    {
        Common.manager.QueueControl.EnqueueCommand(this);
    }

    public void Execute()
    {
        Combat.Manager.winLoseManager.Init(Combat.WinSignal, Combat.LoseSignal);

        EndUseCommandSignal.Dispatch(this);
    }
}
