/*
 * While the player stays in this trigger, middle is set on both the cabinDoorInterior and
 * cabinDoor components of the linked objects, and leaving clears both.
 */
using UnityEngine;

public class CabinDoorMiddle : MonoBehaviour
{
    public GameObject interior, exterior;
    void Start()
    {
        
    }

    
    void Update()
    {
        
    }

    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            interior.GetComponent<cabinDoorInterior>().middle = true;
            exterior.GetComponent<cabinDoor>().middle = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            interior.GetComponent<cabinDoorInterior>().middle = false;
            exterior.GetComponent<cabinDoor>().middle = false;
        }
    }
}
