/*
 * Persists a TMP dropdown's selection in PlayerPrefs under "selectedLanguage": Start restores any
 * stored index, then saves every later change at once.
 */
using UnityEngine;
using TMPro;

public class LanguageDropdown : MonoBehaviour
{
    public TMP_Dropdown languageDropdownTMP;

    private void Start()
    {
        if (PlayerPrefs.HasKey("selectedLanguage"))
        {
            int selectedIndex = PlayerPrefs.GetInt("selectedLanguage");
            languageDropdownTMP.value = selectedIndex;
        }

        // Added after the restore, so setting the value above does not trigger a redundant save.
        languageDropdownTMP.onValueChanged.AddListener(delegate {
            SaveLanguageSelection(languageDropdownTMP.value);
        });
    }

    private void SaveLanguageSelection(int languageIndex)
    {
        PlayerPrefs.SetInt("selectedLanguage", languageIndex);
        PlayerPrefs.Save();
    }
}
