/*
 * While the player is inside this trigger, doorBlocker is hidden, crow and bat follow faster and
 * the frog keeps 1.8 rather than 3.2 away; leaving restores the blocker and the outside values.
 */
using UnityEngine;

public class petDoorBlocker : MonoBehaviour
{
    public GameObject doorBlocker;

    public GameObject crowPet, frogPet, batPet;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            doorBlocker.SetActive(false);

            crowPet.GetComponent<BirdPet>().followSpeed = 3.3f;
            frogPet.GetComponent<FrogFollow>().followDistance = 1.8f;
            batPet.GetComponent<BatFollower>().followSpeed = 2.8f;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            doorBlocker.SetActive(true);

            crowPet.GetComponent<BirdPet>().followSpeed = 2.5f;
            frogPet.GetComponent<FrogFollow>().followDistance = 3.2f;
            batPet.GetComponent<BatFollower>().followSpeed = 2f;
        }
    }
}
