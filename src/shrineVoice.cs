/*
 * Each speakSound call plays one random clip from voices, with pitch and volume drawn from their
 * min-max ranges; these values stay set on the AudioSource afterwards.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class shrineVoice : MonoBehaviour
{
    private AudioSource source;
    public AudioClip[] voices;
    public float pitchMin;
    public float pitchMax;

    public float volumeMin;
    public float volumeMax;
    void Start()
    {
        source = GetComponent<AudioSource>();
    }

    public void speakSound()
    {
        source.pitch = Random.Range(pitchMin, pitchMax);
        source.volume = Random.Range(volumeMin, volumeMax);
        source.PlayOneShot(voices[Random.Range(0, voices.Length)]);
    }
}
