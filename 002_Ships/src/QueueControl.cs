using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs queued commands one at a time: each starts when the one before it dispatches its
/// EndUseCommandSignal. A command enqueued while nothing runs starts at once.
/// </summary>
public class QueueControl : MonoBehaviour
{
    private readonly Queue<ICommand> queue = new Queue<ICommand>();
    private ICommand current;

    public void EnqueueCommand(ICommand command)
    {
        queue.Enqueue(command);
        if (current == null)
            RunNext();
    }

    /// <summary>
    /// Drops the waiting commands; the one running is no longer waited for.
    /// </summary>
    public void ClearQueue()
    {
        queue.Clear();
        if (current != null)
            current.EndUseCommandSignal.RemoveListener(OnCommandEnd);
        current = null;
    }

    private void OnCommandEnd(ICommand command)
    {
        if (command != current)
            return;
        command.EndUseCommandSignal.RemoveListener(OnCommandEnd);
        current = null;
        RunNext();
    }

    private void RunNext()
    {
        if (queue.Count == 0)
            return;
        current = queue.Dequeue();
        current.EndUseCommandSignal.AddListener(OnCommandEnd);
        current.Execute();
    }
}
