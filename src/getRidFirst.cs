/*
 * On Player contact, shows the linked text and deactivates this object, which stops further
 * triggers.
 */
using UnityEngine;

public class getRidFirst : MonoBehaviour
{
    public GameObject text;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            text.SetActive(true);
            this.gameObject.SetActive(false);
        }
    }

}
