/*
 * Keeps the menu music on or off across sessions by enabling or disabling the AudioSource and
 * storing the choice as 1 or 0 under MusicEnabled; the button sprite follows the source's enabled
 * state.
 */
using UnityEngine;
using UnityEngine.UI;

public class muteMusicMenu : MonoBehaviour
{
    public AudioSource audioSource;
    public Button musicToggleButton;
    public Sprite musicOnSprite;
    public Sprite musicOffSprite;

    // Claves para PlayerPrefs.
    private const string MusicPrefKey = "MusicEnabled";

    void Start()
    {
        // Validar.
        if (audioSource == null || musicToggleButton == null || musicOnSprite == null || musicOffSprite == null)
        {
            Debug.LogError("Faltan referencias en el Inspector.");
            // Returning early leaves the source as set in the Inspector and the sprite unchanged.
            return;
        }

        // Obtener del estado anterior.
        if (PlayerPrefs.HasKey(MusicPrefKey))
        {
            // Any stored value other than 1 turns the music off; without a key, the music is on.
            bool isMusicOn = PlayerPrefs.GetInt(MusicPrefKey) == 1;
            audioSource.enabled = isMusicOn;
        }
        else
        {
            audioSource.enabled = true; // Valor por defecto
        }

        // Actualiza sprite
        UpdateButtonSprite();
    }

    // Metodo del boton.
    public void ToggleMusic()
    {
        if (audioSource != null)
        {
            // Cambia el estado (Encender o Apagar).
            audioSource.enabled = !audioSource.enabled;

            // Guarda en PlayerPrefs.
            PlayerPrefs.SetInt(MusicPrefKey, audioSource.enabled ? 1 : 0);
            // Saving at once means the next Start restores the flipped state.
            PlayerPrefs.Save();

            UpdateButtonSprite();
        }
    }

    // Actualiza sprite de boton
    private void UpdateButtonSprite()
    {
        if (audioSource.enabled)
        {
            musicToggleButton.image.sprite = musicOnSprite;
        }
        else
        {
            musicToggleButton.image.sprite = musicOffSprite;
        }
    }

}
