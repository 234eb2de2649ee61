/*
 * Keeps one instance alive across scene loads: the first to wake persists, and each later copy
 * destroys its own GameObject.
 */
using UnityEngine;

public class BugReportDontDestroy : MonoBehaviour
{
    static BugReportDontDestroy s_instance = null;

    void Awake()
    {
        if (s_instance != null)
        {
            Destroy(this.gameObject);
        }
        else
        {
            DontDestroyOnLoad(this.gameObject);
            s_instance = this;
        }
    }
}
