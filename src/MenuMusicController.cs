/*
 * Drives the music volume from a slider and stores the raw slider value under "volume". The source
 * plays at half that value, so with nothing saved the slider shows 0.5 and the volume is 0.25.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuMusicController : MonoBehaviour
{
    public Slider volumeSlider;
    public AudioSource audioSource;

    private const string MusicVolumePrefKey = "volume";
    private const float maxVolume = 0.5f;

    void Start()
    {
        float savedVolume = PlayerPrefs.GetFloat(MusicVolumePrefKey, maxVolume);
        volumeSlider.value = savedVolume;
        audioSource.volume = savedVolume * maxVolume;
        volumeSlider.onValueChanged.AddListener(SetVolume);
    }

    public void SetVolume(float volume)
    {
        audioSource.volume = volume * maxVolume;
        PlayerPrefs.SetFloat(MusicVolumePrefKey, volume);
    }
}
