/*
 * Base of every throne mediator. Unity's Start calls OnRegister, where a derived class sets its
 * view and calls RegisterThrone, and OnDestroy calls OnRemove to undo the subscriptions.
 * Registration runs StartRegister, which applies the throne's role system constants and schedules
 * the movement edges. It then runs SetUp, which lets the derived class read its settings, builds
 * the speed stat and hooks the hotkey signals, and finally subscribes the speed, move and
 * fixed-tick listeners. Movement shifts the ship's rigidbody horizontally within the edges.
 */
using RoleSystem;
using Settings;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Thrones;
using UnityEngine;
using InControl;
using Ships;

public abstract class BaseThroneMediator : MonoBehaviour
{
    /// <summary>
    /// Set by RegisterThrone; every other method here reads it, so none of them may run before
    /// registration.
    /// </summary>
    private Throne view;

    protected abstract void GetAdditionalSettings(ThroneSettings settings);
    protected abstract void AdditionalMovingOne();
    protected abstract void AdditionalMovingTwo();

    private void Start()
    {
        OnRegister();
    }

    private void OnDestroy()
    {
        OnRemove();
    }

    /// <summary>
    /// The order matters: StartRegister sets view.roleSystem, which GetAdditionalSettings in SetUp
    /// then uses for its stat changers.
    /// </summary>
    protected virtual void RegisterThrone(Throne view)
    {
        this.view = view;
        StartRegister();
        SetUp();
        view.AddSpeedModifierSignal.AddListener(AddSpeedModifier);
        view.RemoveSpeedModifierSignal.AddListener(RemoveSpeedModifier);
        view.LeftMoveSignal.AddListener(LeftMove);
        view.RightMoveSignal.AddListener(RightMove);
        Common.TickFixedUpdateSignal.AddListener(this.OnMoveAnimations);
    }

    /// <summary>
    /// We can write custom code for registrations in our derived classes.
    /// </summary>
    public virtual void OnRegister()
    {
    }

    /// <summary>
    /// We can write custom code for unregistrations in our derived classes.
    /// </summary>
    public virtual void OnRemove()
    {
        // The speed, move, tick and hotkey listeners added in registration are removed here.
        view.AddSpeedModifierSignal.RemoveListener(AddSpeedModifier);
        view.RemoveSpeedModifierSignal.RemoveListener(RemoveSpeedModifier);
        view.LeftMoveSignal.RemoveListener(LeftMove);
        view.RightMoveSignal.RemoveListener(RightMove);
        Common.TickFixedUpdateSignal.RemoveListener(this.OnMoveAnimations);
        RemoveMovement();
    }

    private void RemoveMovement()
    {
        // Uses the same mapping as SetMovement, so every listener added there is removed here.
        ConnectMovement((signal, listener) => signal.RemoveListener(listener));
    }

    private void ClearMovementStarts()
    {
        view.isMovementStarts = false;
    }

    protected virtual void StartRegister()
    {
        StartCoroutine(SetEdges());

        // Looks up the extra constants under the throne's concrete type name, then applies each
        // public field of the result to the role system.
        var addConstants = Ships.ShipUtilities.GetAdditionalPointsInfo<FewAdditionalPointsTo>(
            Common.manager.constantSetupScriptable.roleSystemSettings.thronesAdditionalConstants, view.GetType().Name);

        var allConstants = addConstants.GetType().GetFields();
        view.roleSystem = GetComponent<RoleSystemInstance>();

        ShipUtilities.SetRoleSystemModifiers(allConstants, addConstants, view.roleSystem);

        view.isInitMediator = true;
    }

    public void SetUp()
    {
        view.ship = GetComponent<Ship>();
        GetAdditionalSettings(Common.manager.constantSetupScriptable.throneSettings);
        // A fresh Stat built from baseSpeed replaces any earlier speed stat, along with the
        // changers it held.
        view.speed = new Stat("Speed", view.baseSpeed, float.MaxValue);
        SetMovement();
        view.isSetup = true;
    }

    public void AddSpeedModifier(IStatChanger modifier)
    {
        view.speed.AddChanger(modifier);
    }

    public void RemoveSpeedModifier(IStatChanger modifier)
    {
        view.speed.RemoveChanger(modifier);
    }

    private void SetMovement()
    {
        ConnectMovement((signal, listener) => signal.AddListener(listener));
    }

    /// <summary>
    /// Adds (SetMovement) or removes (RemoveMovement) the movement listeners of the hotkey signals.
    /// </summary>
    private void ConnectMovement(System.Action<Signal, System.Action> connect)
    {
        // Each hotkey signal gets the handler whose key it matches, and every entry, matched or
        // not, also gets ClearMovementStarts.
        foreach (KeyValuePair<string, Signal> item in CombatPlayerHotKeyView.Signals)
        {
            switch (item.Key)
            {
                case "RightMovingSignal":
                    connect(item.Value, RightMove);
                    break;
                case "LeftMovingSignal":
                    connect(item.Value, LeftMove);
                    break;
                case "SpecialMovingSignalOne":
                    connect(item.Value, AdditionalMovingOne);
                    break;
                case "SpecialMovingSignalTwo":
                    connect(item.Value, AdditionalMovingTwo);
                    break;
                default:
                    break;
            }
            connect(item.Value, ClearMovementStarts);
        }
    }

    protected void RightMove()
    {
        if(view.ship == null)
        {
            return;
        }
        // The step per call is currentSpeed × 0.01 × timeScale, so speed 50 at timeScale 1 moves
        // 0.5 units; the move is dropped when it would reach rightEdge.
        var pos = view.ship.transform.position +
            Vector3.right * view.currentSpeed * 0.01f * (float)Time.timeScale;

        if (pos.x < view.rightEdge)
        {
            view.ship.rigidbody2D.MovePosition(pos);
        }
    }

    protected void LeftMove()
    {
        if (view.ship == null)
        {
            return;
        }
        var pos =
            view.ship.transform.position +
            Vector3.left * view.currentSpeed * 0.01f * (float)Time.timeScale;

        // Mirrors RightMove: the move is dropped when it would reach leftEdge.
        if (pos.x > view.leftEdge)
        {
            view.ship.rigidbody2D.MovePosition(pos);
        }
    }

    protected void OnMoveAnimations()
    {
        // Each fixed tick copies the pressed state of the two move actions into the MoveLeft and
        // MoveRight animator bools.
        if (view.ship.animFighter)
        {
            if (Common.manager.controls.controlActions.movingLeft.IsPressed)
            {
                view.ship.animFighter.SetBool("MoveLeft", true);
            }
            else
            {
                view.ship.animFighter.SetBool("MoveLeft", false);
            }
            if (Common.manager.controls.controlActions.movingRight.IsPressed)
            {
                view.ship.animFighter.SetBool("MoveRight", true);
            }
            else
            {
                view.ship.animFighter.SetBool("MoveRight", false);
            }
        }
    }

    private IEnumerator SetEdges()
    {
        // Waits half a second of unscaled time; until then, leftEdge and rightEdge keep their
        // earlier values.
        yield return new WaitForSecondsRealtime(0.5f);

        // The edges are the screen corners shrunk by offset: a bottom-left x of -8, a bottom-right
        // x of 8 and an offset of 1 give -7 and 7.
        view.leftEdge = Common.manager.gameManager.bottomLeft.x + view.offset;
        view.rightEdge = Common.manager.gameManager.bottomRight.x - view.offset;
    }
}
