/*
 * Opens or closes the escape menu on each Escape key press.
 */
using UnityEngine;

public class EscMenuHotKey : MonoBehaviour
{
    bool isOpen;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Checking activeSelf as well as the flag means a menu that was closed some other way
            // is opened on the next press, instead of being closed a second time.
            if (!isOpen || !Menu<EscMenuScreen>.Instance.gameObject.activeSelf)
            {
                Menu<EscMenuScreen>.Open();
                isOpen = true;
            }
            else if (isOpen && Menu<EscMenuScreen>.Instance.gameObject.activeSelf)
            {
                Menu<EscMenuScreen>.Close();
                isOpen = false;
            }
        }
    }
}
