/*
 * Keeps a list of equipment names; AddEquipment appends with no duplicate check, so a name can
 * appear twice.
 */
using System.Collections.Generic;
using UnityEngine;

public class RogueliteEquipmentManager : MonoBehaviour
{
    public List<RogueliteEquipmentName> activeEquipment = new List<RogueliteEquipmentName>();

    public void AddEquipment(RogueliteEquipmentName name)
    {
        activeEquipment.Add(name);
    }
}
