/// <summary>
/// Execute has an empty body, so dispatching ShowMacOSInfoSignal runs no action.
/// </summary>
public class ShowMacOSInfoCommand {
    public void Execute() {
    }
}
