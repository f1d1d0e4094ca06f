/*
 * Plays the voice clip as a one-shot each time speakSound is called, with the pitch randomized
 * between 0.9 and 1.1.
 */
using UnityEngine;

public class crowSpeakVoice : MonoBehaviour
{
    private AudioSource source;
    public AudioClip voice;

    private void Start()
    {
        source = GetComponent<AudioSource>();
    }

    public void speakSound()
    {
        source.pitch = Random.Range(0.9f, 1.1f);
        source.volume = Random.Range(0.8f, 0.62f);
        source.PlayOneShot(voice);
    }
}
