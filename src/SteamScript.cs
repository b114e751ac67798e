/*
 * At start, logs the Steam user's persona name, but only if SteamManager reports that Steamworks
 * is initialized.
 */
using UnityEngine;
using Steamworks;

public class SteamScript : MonoBehaviour
{
    private void Start()
    {
        if (SteamManager.Initialized)
        {
            Debug.Log(SteamFriends.GetPersonaName());
        }
    }



}
