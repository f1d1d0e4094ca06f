/*
 * Plays the saw sound and its particle effect together when sawerSound is called.
 */
using UnityEngine;

public class sawSound : MonoBehaviour
{
    public AudioSource source;
    public ParticleSystem parts;

    public void sawerSound()
    {
        source.Play();
        parts.Play();
    }
}
