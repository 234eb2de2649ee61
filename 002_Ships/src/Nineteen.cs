/*
 * Equipment view that carries a public stat changer and role-system reference.
 */
using RoleSystem;
using UnityEngine;

[RequireComponent(typeof(Roguelite19EquipmentMediator))]
public class Nineteen : RogueliteEquipmentView
{
    public IStatChanger changer;
    public RoleSystem.RoleSystemInstance roleSystemInstance;
}
