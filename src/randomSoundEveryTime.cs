/*
 * While the player is inside this object's trigger, counts a timer down, faster by day. At zero it
 * plays a random clip from the day or night set with that phase's pitch and volume, then resets
 * the timer to soundCD.
 */
using UnityEngine;

public class randomSoundEveryTime : MonoBehaviour
{
    public lightCycle lightCycle;

    public AudioClip[] dayAudioClips;
    public AudioClip[] nightAudioClips;
    public float soundCD;

    public float dayPitch;
    public float nightPitch;

    public float dayVolume;
    public float nightVolume;

    private AudioSource audioSource;
    private bool isInsideCollider = false;

    /// <summary>
    /// The zero check in Update runs even while the player is outside, so a timer that starts at or
    /// below zero plays a clip on the first frame.
    /// </summary>
    public float timer;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    private void Update()
    {
        if (isInsideCollider == true)
        {
            timer -= Time.deltaTime;
            if (lightCycle.isNight == false)
            {
                // By day the timer falls 1.7 per second, so soundCD 10 gives a clip about every
                // 5.9 s, against 10 s at night.
                timer -= Time.deltaTime * 0.7f;
            }
        }

        //Cuando el time es <= 0, volvemos a poner el tiempo al tiempo por defecto y reproducimos un sonido aleatorio
        if (timer <= 0f)
        {
            PlayRandomClip();
            timer = soundCD;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            isInsideCollider = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            isInsideCollider = false;
        }
    }

    void PlayRandomClip()
    {

        // An empty clip array for the current phase plays nothing, but the timer is still reset.
        if (lightCycle.isNight == false && dayAudioClips.Length != 0)
        {
            audioSource.pitch = dayPitch;
            audioSource.volume = dayVolume;
            int randomIndex = Random.Range(0, dayAudioClips.Length);
            audioSource.clip = dayAudioClips[randomIndex];
            audioSource.Play();
        }

        if (lightCycle.isNight == true && nightAudioClips.Length != 0)
        {
            audioSource.pitch = nightPitch;
            audioSource.volume = nightVolume;
            int randomIndex = Random.Range(0, nightAudioClips.Length);
            audioSource.clip = nightAudioClips[randomIndex];
            audioSource.Play();
        }
    }
}
