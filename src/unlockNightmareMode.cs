/*
 * Tracks key presses against a fixed word; finishing it sets NormalModeCompleted in PlayerPrefs,
 * saves, and reloads the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UnlockNightmareMode : MonoBehaviour
{
    private string unlockCode = "unlocknightmare";
    private int currentIndex = 0;

    void Update()
    {
        if (currentIndex < unlockCode.Length && Input.anyKeyDown)
        {
            if (Input.GetKeyDown(unlockCode[currentIndex].ToString()))
            {
                currentIndex++;
            }
            else
            {
                // A wrong key is not rechecked as the first letter: after "u", a second "u" resets
                // the index to 0 and is not counted.
                currentIndex = 0;
            }
        }

        if (currentIndex == unlockCode.Length)
        {
            UnlockNightmare();
            // Resetting the index means the code can be typed again.
            currentIndex = 0;
        }
    }

    private void UnlockNightmare()
    {
        PlayerPrefs.SetInt("NormalModeCompleted", 1);
        PlayerPrefs.Save();
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
