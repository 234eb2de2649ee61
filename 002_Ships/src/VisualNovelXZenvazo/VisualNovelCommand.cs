/*
 * Base novel command component: Execute does nothing here, and subclasses finish by dispatching
 * their own EndUseCommandSignal with themselves.
 */
using UnityEngine;

namespace VisualNovelXZenvazo
{
    public class VisualNovelCommand : MonoBehaviour, ICommand
    {
        private Signal<ICommand> _endUseCommandSignal = new Signal<ICommand>();

        public Signal<ICommand> EndUseCommandSignal { get { return _endUseCommandSignal; } }

        public virtual void Execute()
        {
            
        }
    }
}
