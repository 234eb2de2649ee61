/*
 * Base for dominion mediators: it ties a dominion view to this object's Ship and routes the view's
 * shield signal to OnShieldAction. RegisterShield stores the view and then calls StartRegister,
 * which sets view.roleSystem and view.settings. Subclasses read these values after calling
 * base.StartRegister. OnDestroy calls OnRemove, so the view must have been registered first.
 */
using RoleSystem;
using Ships;
using System.Numerics;
using UnityEngine;
using ModestTree;
using SimpleSRP;

public class BaseDominionMediator : MonoBehaviour
{

    protected Ship ship;
    private Dominions.Dominion view;

    protected virtual void RegisterShield(Dominions.Dominion view)
    {
        this.view = view;
        view.ShieldActionSignal.AddListener(OnShieldAction);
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

    public virtual void OnRegister()
    {
    }

    public virtual void OnRemove()
    {
        view.ShieldActionSignal.RemoveListener(OnShieldAction);
    }

    protected virtual void StartRegister()
    {
        ship = GetComponent<Ship>();
        ship.ReuseSignal.AddListener(OnReuse);
        // The extra constants are found by the view's runtime type name.
        var values = Ships.ShipUtilities.GetAdditionalPointsInfo<FewAdditionalPointsTo>(Common.manager.constantSetupScriptable.roleSystemSettings.dominionsAdditionalConstants, view.GetType().Name);
        var valuesFieldsInfo = values.GetType().GetFields();

        view.roleSystem = GetComponent<RoleSystem.RoleSystemInstance>();
        Ships.ShipUtilities.SetRoleSystemModifiers(valuesFieldsInfo, values, view.roleSystem);
        view.settings = Common.manager.constantSetupScriptable.dominionSettings;
    }
    protected virtual void OnReuse()
    {
    }

    protected virtual void OnShieldAction(object proj)
    {
    }


    protected float GetDamage(float baseDamage)
    {
        // Example: base 10, Damage 1.5 and AdditionalDamage 2 give 10 × 1.5 + 2 = 17.
        return (baseDamage * view.roleSystem.GetStat(RoleSystemInstance.CalculatedStats.Damage)) + view.roleSystem.GetStat(RoleSystemInstance.CalculatedStats.AdditionalDamage);
    }

}
