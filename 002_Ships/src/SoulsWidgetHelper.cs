/*
 * Moves this object under the marker's parent while the marker is inactive and back to its
 * original parent while the marker is active. It checks on each enable and each frame, and
 * isNowAsParent records which parent it has.
 */
using UnityEngine;

public class SoulsWidgetHelper : MonoBehaviour
{
    public GameObject marker;
    bool isNowAsParent = false;
    Transform startParent;
    
    void OnEnable()
    {
        if(isNowAsParent && marker.activeSelf) SetUnparent();
        else if(!isNowAsParent) SetParented();
    }

    void Awake()
    {
        // Awake runs before the first OnEnable, so the original parent is saved before any
        // reparenting.
        startParent = transform.parent;
    }

    void Update()
    {
        if (isNowAsParent)
        {
            // Back to the original parent once the marker is active again.
            if (gameObject.activeSelf && marker.activeSelf) SetUnparent();
        }
        else
        {
            if (!gameObject.activeSelf || !marker.activeSelf) SetParented();
        }
    }


    void SetParented()
    {
        transform.SetParent(marker.transform.parent);
        isNowAsParent = true;
    }

    void SetUnparent()
    {
        transform.SetParent(startParent);
        isNowAsParent = false;
    }
}
