/*
 * Holds the version label; requiring the mediator adds the button wiring to the same object.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(MainMenuManagerMediator))]
public class MainMenuManagerView : MonoBehaviour
{
    public Text versionText;
}
