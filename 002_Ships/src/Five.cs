/*
 * Equipment view holding a stat changer and role-system reference; Unity adds its required
 * mediator.
 */
using RoleSystem;
using UnityEngine;

[RequireComponent(typeof(Roguelite5EquipmentMediator))]
public class Five : RogueliteEquipmentView
{
    public IStatChanger changer;
    public RoleSystemInstance roleSystemInstance;
}
