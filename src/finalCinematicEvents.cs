/*
 * Drives the end-of-game screen. It applies the saved volume, shows the run's money and time once
 * and then erases both keys from PlayerPrefs, and picks the normal or nightmare banner from
 * LastCompletedGame. The survived panel appears 5 s after start and the cursor 4 s after that.
 * MainMenu fades out and, 2.3 s later, loads the scene two build slots back.
 */
using UnityEngine.SceneManagement;
using System.Collections;
using TMPro;
using System.Collections.Generic;
using UnityEngine;

public class finalCinematicEvents : MonoBehaviour
{
    public GameObject survivedPanel, blackScreen;
    public TextMeshProUGUI totalMoneyTMP, survivedTimeTMP;
    public Animator survivedAnim;
    public GameObject youSurvived;
    public GameObject youSurvivedNightmare;
    void Start()
    {
        AudioListener.volume = PlayerPrefs.GetFloat("volumeAudio", 1f);
        StartCoroutine(survivedPanelOn());
        totalMoneyTMP.text = PlayerPrefs.GetString("totalMoney");
        survivedTimeTMP.text = PlayerPrefs.GetString("totalTime");
        PlayerPrefs.DeleteKey("totalMoney");
        PlayerPrefs.DeleteKey("totalTime");

        // Any nonzero LastCompletedGame value counts as nightmare, not only 1.
        if (PlayerPrefs.GetInt("LastCompletedGame", 0) == 0)
            {
            // normal
            youSurvived.SetActive(true);
            youSurvivedNightmare.SetActive(false);
        }
        else
        {
            // nightmare
            youSurvived.SetActive(false);
            youSurvivedNightmare.SetActive(true);
        }

    }

    IEnumerator survivedPanelOn()
    {
        yield return new WaitForSeconds(5);
        survivedPanel.SetActive(true);
        StartCoroutine(cursorVisible());
    }

    public void MainMenu()
    {
        survivedAnim.SetTrigger("menuOut");
        blackScreen.SetActive(true);
        StartCoroutine(goMenu());
    }

    IEnumerator goMenu()
    {
        yield return new WaitForSeconds(2.3f);
        // The index is relative: from build index 7 this loads 5, so the menu scene must sit
        // exactly two slots before this one in the build order.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 2);
    }

    IEnumerator cursorVisible()
    {
        yield return new WaitForSeconds(4f);
        Cursor.visible = true;
    }
}
