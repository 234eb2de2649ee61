/*
 * Pads the assigned dropdown with blank single-space options at start until it holds at least
 * three entries.
 */
using UnityEngine;
using UnityEngine.UI;

public class DropdownCrunch : MonoBehaviour
{
    public Dropdown dropdown;

    void Start()
    {
        for (int i = dropdown.options.Count; i < 3; i++)
        {
            Dropdown.OptionData newOption = new Dropdown.OptionData(" ");
            dropdown.options.Add(newOption);
        }
    }
}
