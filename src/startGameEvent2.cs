/*
 * On the player's first entry, it disables its own BoxCollider so it fires once, starts the
 * player's timer and begins the light cycle with goNight.
 */
using UnityEngine;

public class startGameEvent2 : MonoBehaviour
{
    public playerController playerController;
    public lightCycle_2 lightCycle_2;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            gameObject.GetComponent<BoxCollider>().enabled = false;
            playerController.timeIsRunning = true;

            lightCycle_2.goNight();
        }
    }
}
