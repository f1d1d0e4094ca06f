/*
 * Plays the hover clip at 0.7 volume through the AudioSource found on the same object in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class buttonsOver : MonoBehaviour
{
    private AudioSource myAudioSource;
    public AudioClip mouseOverSFX;
    public AudioClip clickSFX;

    public void Start()
    {
        myAudioSource = GetComponent<AudioSource>();
    }

    public void SoundHover()
    {
        myAudioSource.PlayOneShot(mouseOverSFX, 0.7f);
    }
}
