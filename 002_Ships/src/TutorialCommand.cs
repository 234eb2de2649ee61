/*
 * Base for tutorial steps: Execute does nothing here, and each step shown dispatches
 * EndUseCommandSignal with itself when done.
 */
using UnityEngine;

public class TutorialCommand : MonoBehaviour, ICommand
{
    private Signal<ICommand> _endUseCommandSignal = new Signal<ICommand>();

    public Signal<ICommand> EndUseCommandSignal
    {
        get { return _endUseCommandSignal; }
    }

    public virtual void Execute()
    {
    }
}
