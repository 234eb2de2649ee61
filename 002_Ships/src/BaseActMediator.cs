/*
 * Drives an act's lifecycle on its object. Start calls OnRegister, where subclasses call
 * RegisterAct, which binds the ship and a reuse listener. StartRegister then applies role-system
 * modifiers looked up by the act's class name and starts a coroutine that calls OnStart once the
 * game is unpaused. OnDestroy calls OnRemove.
 */
using System.Collections;
using System.Collections.Generic;
using Acts;
using UnityEngine;
using Ships;

public abstract class BaseActMediator : MonoBehaviour
{
    private IAct view;
    
    protected virtual void RegisterAct(IAct view)
    {
        this.view = view;
        // Needs a Ship component on the same object, since the next line subscribes through it.
        this.view.ship = GetComponent<Ship>();
        this.view.ship.ReuseSignal.AddListener(OnReuse);

        StartRegister();
    }

    private void Start()
    {
        OnRegister();
    }

    private void OnDestroy()
    {
        OnRemove();
    }

    protected abstract void OnStart();

    public virtual void OnRegister() { }

    public virtual void OnRemove() { }

    protected virtual void StartRegister()
    {
        view.roleSystem = GetComponent<RoleSystem.RoleSystemInstance>();
        var type = this.view.GetType();
        var fewAdditionalPoints = Ships.ShipUtilities.GetAdditionalPointsInfo<RoleSystem.FewAdditionalPointsTo>(Common.manager.constantSetupScriptable.roleSystemSettings.actsAdditionalConstants, type.Name);
        Ships.ShipUtilities.SetRoleSystemModifiers(fewAdditionalPoints.GetType().GetFields(), fewAdditionalPoints, view.roleSystem);
        StartCoroutine(StartAct());
    }

    protected virtual void OnReuse() { }
    
    protected IEnumerator StartAct()
    {
        // Waits one frame, then holds OnStart back for as long as timeScale is zero.
        yield return null;
        yield return new WaitWhile(() => Time.timeScale == 0);
        OnStart();
    }
}
