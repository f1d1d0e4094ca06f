/*
 * Fills a dropdown with the project's quality level names. At start it applies the saved level
 * (default 2) and the post-processing profile at the same index, and on each dropdown change it
 * applies and saves the new level. postProcessProfiles is indexed by quality level, so its order
 * must follow QualitySettings.names.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using TMPro;

public class GraphicSettings : MonoBehaviour
{
    public TMP_Dropdown graphicsDropdown;
    public PostProcessVolume postProcessVolume;
    public List<PostProcessProfile> postProcessProfiles;
    void Start()
    {
        graphicsDropdown.ClearOptions();
        List<string> options = new List<string>();
        foreach (string qualityName in QualitySettings.names)
        {
            options.Add(qualityName);
        }
        graphicsDropdown.AddOptions(options);
        int savedGraphicsQuality = PlayerPrefs.GetInt("graphicsQuality", 2);
        QualitySettings.SetQualityLevel(savedGraphicsQuality);
        // The value is set before the listener is added, so restoring the saved level does not
        // fire ChangeGraphicsQuality and save it again.
        graphicsDropdown.value = savedGraphicsQuality;
        ChangePostProcessingProfile(savedGraphicsQuality);
        graphicsDropdown.onValueChanged.AddListener(delegate { ChangeGraphicsQuality(graphicsDropdown.value); });
    }
    void ChangeGraphicsQuality(int index)
    {
        QualitySettings.SetQualityLevel(index);
        ChangePostProcessingProfile(index);
        PlayerPrefs.SetInt("graphicsQuality", index);
        PlayerPrefs.Save();
    }

    void ChangePostProcessingProfile(int index)
    {
        // An index with no matching profile leaves the volume's current profile in place and only
        // logs a warning.
        if (index >= 0 && index < postProcessProfiles.Count)
        {
            postProcessVolume.profile = postProcessProfiles[index];
        }
        else
        {
            Debug.LogWarning("Índice de perfil de postprocesado fuera de rango");
        }
    }
}
