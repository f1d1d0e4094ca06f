/*
 * Ends a run when the player enters the trigger. It closes the boat door, shows the black screen,
 * calls playerSurvived and starts changeScene. After 1.25 s, changeScene fades the screen to
 * opaque over 2.5 s, starts the audio fade, records the completed mode in PlayerPrefs and runs the
 * achievement checks. The next scene loads 2.6 s after that.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class endGame : MonoBehaviour
{
    public Animator door;
    public GameObject blackScreenObj;
    public Image blackScreen;
    public GameObject doorCollider;
    public bool soundFadeOut = false;

    public playerController playerController;

    public int sceneToMove;

    public bool isNightmare = false;

    public AchievementTest achievementTest;

    private void Start()
    {
        // Starts fully transparent so the active black screen is invisible until CrossFadeAlpha
        // raises it.
        blackScreen.canvasRenderer.SetAlpha(0);
    }

    private void Update()
    {
        if (soundFadeOut)
        {
            StartCoroutine(lowearVolume());
            // The flag is cleared straight after starting one step, so only one lowering step is
            // pending at a time. lowearVolume sets it again while volume remains.
            soundFadeOut = false;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            door.Play("boatCloseDoor");
            blackScreenObj.SetActive(true);
            doorCollider.SetActive(true);
            playerController.playerSurvived();
            StartCoroutine(changeScene());
        }
    }

    /// <summary>
    /// Each pass lowers the master volume by 0.2 after 0.2 s. Starting from 1.0, five passes reach
    /// zero in about one second.
    /// </summary>
    IEnumerator lowearVolume()
    {
        yield return new WaitForSeconds(0.2f);
        AudioListener.volume -= 0.2f;

        if (AudioListener.volume > 0)
        {
            soundFadeOut = true;
        }
    }

    IEnumerator changeScene()
    {
        yield return new WaitForSeconds(1.25f);
        soundFadeOut = true;
        blackScreen.CrossFadeAlpha(1, 2.5f, false);
        StartCoroutine(swapToCinematic());

        if(!isNightmare)
        {
            // LastCompletedGame records which mode was finished last: 0 for normal and 1 for
            // nightmare.
            PlayerPrefs.SetInt("NormalModeCompleted", 1);
            PlayerPrefs.Save();
            achievementTest.achievement9check();
            achievementTest.achievement11check();
            PlayerPrefs.SetInt("LastCompletedGame", 0);
            PlayerPrefs.Save();
        }
        else if(isNightmare)
        {
            PlayerPrefs.SetInt("NightmareModeCompleted", 1);
            PlayerPrefs.Save();
            achievementTest.achievement10check();
            achievementTest.achievement12check();
            PlayerPrefs.SetInt("LastCompletedGame", 1);
            PlayerPrefs.Save();
        }
    }

    IEnumerator swapToCinematic()
    {
        yield return new WaitForSeconds(2.6f);
        // The target is relative to the current scene: build index 3 with sceneToMove 1 loads
        // scene 4.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + sceneToMove);
    }
}
