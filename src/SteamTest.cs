/*
 * Starts the Steam client when the scene starts and logs the user's name, runs its callbacks every
 * physics step, and shuts it down on quit.
 */
using UnityEngine;

public class SteamTest : MonoBehaviour
{
    // Steam app id of the game
    private const uint SteamAppId = 0u;

    public bool notConnected;
    void Start()
    {
        try
        {
            Steamworks.SteamClient.Init(SteamAppId, true);
            PrintYourName();
        }
        catch (System.Exception e)
        {

            // Init or the name lookup threw; the exception is only logged.
            notConnected = true;
            Debug.Log(e);
        }
    }

    void FixedUpdate()
    {
        Steamworks.SteamClient.RunCallbacks();
    }

    void PrintYourName()
    {
        Debug.Log(Steamworks.SteamClient.Name);
    }

    void OnApplicationQuit()
    {
        Steamworks.SteamClient.Shutdown();
    }
}
