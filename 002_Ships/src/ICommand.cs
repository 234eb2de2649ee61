/// <summary>
/// A command run through Execute that exposes a signal typed by ICommand for when its use ends.
/// </summary>
public interface ICommand
{
    void Execute();
    Signal<ICommand> EndUseCommandSignal { get; }
}
