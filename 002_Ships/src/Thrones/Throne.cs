/*
 * Abstract base for the thrones. Subclasses supply baseSpeed and offset, while the base holds the
 * border edges, the role system, the ship, the speed stat and the setup flags. Speed modifier
 * requests, setup and move events are only dispatched on signals, so the listeners change the stat
 * rather than this class.
 */
using UnityEngine;
using RoleSystem;
using Ships;

namespace Thrones
{
    public abstract class Throne : MonoBehaviour
    {
        public abstract float baseSpeed { get; }
        public abstract float offset { get; }

        public bool isMovementStarts;
        public bool isSetup;

        #region Border

        public float leftEdge;
        public float rightEdge;

        #endregion

        #region RoleSystem

        public RoleSystemInstance roleSystem;
        public Ship ship;
        public Stat speed;

        public float currentSpeed
        {
            get
            {
                // Reads the speed stat's value directly, separate from baseSpeed.
                return speed._value;
            }
        }

        public Signal<IStatChanger> AddSpeedModifierSignal = new Signal<IStatChanger>();

        public void AddSpeedModifier(IStatChanger modifier)
        {
            AddSpeedModifierSignal.Dispatch(modifier);
        }

        public Signal<IStatChanger> RemoveSpeedModifierSignal = new Signal<IStatChanger>();

        public void RemoveSpeedModifier(IStatChanger modifier)
        {
            RemoveSpeedModifierSignal.Dispatch(modifier);
        }

        public Signal SetupSignal = new Signal();
        public Signal LeftMoveSignal = new Signal();
        public Signal RightMoveSignal = new Signal();

        #endregion
        #region SetupPhases

        public bool isInitMediator;
        #endregion
    }
}
