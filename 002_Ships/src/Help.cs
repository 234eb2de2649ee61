/*
 * Keeps a single Help instance by destroying the game objects of later duplicates, and exposes the
 * stored HelpManager through a static property.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(HelpManager))]
public class Help : MonoBehaviour
{
    private HelpManager manager;
    
    private static Help instance;

    private void Awake()
    {
        if (instance != null)
        {
            Destroy(this.gameObject);
            return;
        }

        instance = this;
        Cursor.visible = true;
    }

    /// <summary>
    /// Throws NullReferenceException if no Help has awoken yet.
    /// </summary>
    public static HelpManager Manager => instance.manager;
}
