/*
 * Plays this object's sound the first time the player enters the trigger, then disables the
 * SphereCollider so it never plays again.
 */
using UnityEngine;

public class clownSoundOnProximity : MonoBehaviour
{
    private AudioSource source;

    private void Start()
    {
        source = GetComponent<AudioSource>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            source.Play();
            gameObject.GetComponent<SphereCollider>().enabled = false;
        }
    }
}
