/*
 * When the player enters the trigger, activates obj and destroys this object 0.1 seconds later.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class activeOneObj : MonoBehaviour
{
    public GameObject obj;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            obj.SetActive(true);
            Destroy(gameObject, 0.1f);
        }
    }
}
