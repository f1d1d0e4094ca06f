/*
 * Cross-fades three ambience sources between day and night levels by watching lightCycle.isNight
 * every frame. switchSound records which fade last started, so each change of isNight launches one
 * coroutine lasting fadeTime seconds.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public lightCycle lightCycle;
    public AudioSource dayAmbience, nightAmbience, nightAmbience2;

    private float fadeTime = 2.0f;

    public bool switchSound;

    void Start()
    {
        // Master volume comes from the saved volumeAudio setting, or 1 when none is stored.
        AudioListener.volume = PlayerPrefs.GetFloat("volumeAudio", 1.0f);
    }

    void Update()
    {
        // The flag flips together with the coroutine start, so following frames see no change and
        // start nothing.
        if (lightCycle.isNight && !switchSound)
        {
            StartCoroutine(startNight());
            switchSound = !switchSound;
        }
        else if(!lightCycle.isNight && switchSound)
        {
            StartCoroutine(startDay());
            switchSound = !switchSound;
        }
    }

    System.Collections.IEnumerator startNight()
    {
        float currentTime = 0;

        while (currentTime < fadeTime)
        {
            currentTime += Time.deltaTime;
            // Lerp clamps t to 1, so the last overshooting frame lands exactly on the targets; at
            // 1 of 2 seconds, day is 0.5, night 0.225 and night2 0.06.
            dayAmbience.volume = Mathf.Lerp(1f, 0f, currentTime / fadeTime);
            nightAmbience.volume = Mathf.Lerp(0f, 0.45f, currentTime / fadeTime);
            nightAmbience2.volume = Mathf.Lerp(0f, 0.12f, currentTime / fadeTime);

            yield return null;
        }
    }

    System.Collections.IEnumerator startDay()
    {
        float currentTime = 0;

        while (currentTime < fadeTime)
        {
            currentTime += Time.deltaTime;
            dayAmbience.volume = Mathf.Lerp(0f, 1f, currentTime / fadeTime);
            nightAmbience.volume = Mathf.Lerp(0.45f, 0f, currentTime / fadeTime);
            nightAmbience2.volume = Mathf.Lerp(0.12f, 0f, currentTime / fadeTime);

            yield return null;
        }
    }
}
