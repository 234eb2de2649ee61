/*
 * Switches the widget to the group at the given index.
 */
using UnityEngine;

public interface IConstructorWidget
{
    void SwitchGroup (int groupIndex);
}
