/*
 * Exposes the constructor screen's start-combat activator and its equip-test and menu buttons.
 */
using UnityEngine.UI;

public interface IConstructorManager
{
    StartCombatButtonActivator StartCombatBtn { get;}
    Button EquipTestBtn { get; }
    Button MenuBtn { get; }
}
