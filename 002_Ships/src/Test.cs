/*
 * Logs the Steam persona name at Start, but only when SteamManager reports that it is initialized.
 */
using UnityEngine;

public class Test : MonoBehaviour
{
    private void Start()
    {
        if (SteamManager.Initialized)
        {
            Debug.Log(Steamworks.SteamFriends.GetPersonaName());
        }
    }
}
