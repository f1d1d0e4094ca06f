/*
 * Restores the global listener volume from volumeAudio, defaulting to 1, and saves each slider
 * change while applying the slider's current value.
 */
using UnityEngine;
using UnityEngine.UI;

public class volumeManager : MonoBehaviour
{
    public Slider slider;

    public float sliderValue;

    void Start()
    {
        slider.value = PlayerPrefs.GetFloat("volumeAudio", 1);
        AudioListener.volume = slider.value;
    }


    public void ChangeSlider(float valor)
    {
        sliderValue = valor;
        PlayerPrefs.SetFloat("volumeAudio", sliderValue);
        AudioListener.volume = slider.value;
    }
}
