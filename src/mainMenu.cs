/*
 * Drives the menu and pause screens: panel animators open and close through their openMenu bools,
 * a click sound plays, and the first button of the shown panel is selected for gamepad navigation.
 * Starting a game records the mode, fades a black screen in over 2 seconds and raises
 * soundFadeOut; Update turns that flag into a stepwise volume fade and a delayed scene load. Scene
 * moves use relative build indexes, so the build order must keep the normal level one after the
 * menu and the nightmare level three after it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class mainMenu : MonoBehaviour
{
    public Animator mainMenuPanel;
    public Animator optionsPanel;
    public Animator levelPanel;

    public pauseGame pauseGame;

    public AudioSource gameManager;

    public Image blackScreen;
    public GameObject blackScreenObj;

    public bool soundFadeOut;

    public bool menuEnters;

    public GameObject optionsFirstButton, menuFirstButton, playFirstButton; 

    // Audios
    public AudioSource retryButtonAudio;
    public AudioSource playGame;
    public AudioSource optionsButton;
    public AudioSource backButton;
    public AudioClip clickSFX, playSFX;

    public bool goNightmare;

    public Image nightmareImage;
    public Button nightmareButton;
    public Sprite lockedMode, unlockedMode;

    public bool adWindow;
    public Animator adWindowAnim;

    void Start()
    {
        Cursor.visible = true;

        if (menuEnters)
        {
            mainMenuPanel.SetBool("enters", true);
        }

        if (blackScreen != null)
        {
            // Starting transparent lets CrossFadeAlpha in the play methods fade from 0 to 1 over 2
            // seconds, the same span nextScene waits before loading.
            blackScreen.canvasRenderer.SetAlpha(0f);
        }
    }

    void Update()
    {
        // The flag is consumed here and cleared; lowearVolume sets it again while the volume is
        // above zero, so each pass starts both coroutines anew and the volume drops by 0.2 about
        // every 0.2 seconds.
        if (soundFadeOut)
        {
            StartCoroutine(lowearVolume());
            StartCoroutine(nextScene());
            soundFadeOut = false;
        }
    }

    // Play
    public void PlayMenu()
    {
        levelPanel.SetBool("openMenu", true);
        optionsPanel.SetBool("openMenu", false);

        optionsButton.PlayOneShot(clickSFX, 0.7f);

        // Nightmare mode stays locked until NormalModeCompleted is stored as 1; a missing key
        // counts as 0.
        if (PlayerPrefs.GetInt("NormalModeCompleted", 0) == 1)
        {
            nightmareImage.sprite = unlockedMode;
            nightmareButton.interactable = true;
        }
        else
        {
            nightmareImage.sprite = lockedMode;
            nightmareButton.interactable = false;
        }

        if(adWindow)
        {
            adWindowAnim.SetBool("show", false);
        }

        // Clearing and then setting the selection gives keyboard and gamepad navigation a starting
        // button inside the panel just opened.
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(playFirstButton);
    }

    public void PlayGameNormal()
    {
        goNightmare = false;

        playGame.PlayOneShot(playSFX, 0.7f);
        mainMenuPanel.Play("mainMenuEnterGame");
        soundFadeOut = true;
        blackScreenObj.SetActive(true);
        blackScreen.CrossFadeAlpha(1f, 2f, false);
        optionsPanel.SetBool("openMenu", false);
        levelPanel.SetBool("openMenu", false);
    }

    public void PlayGameNightmare()
    {
        goNightmare = true;

        playGame.PlayOneShot(playSFX, 0.7f);
        mainMenuPanel.Play("mainMenuEnterGame");
        soundFadeOut = true;
        blackScreenObj.SetActive(true);
        blackScreen.CrossFadeAlpha(1f, 2f, false);
        optionsPanel.SetBool("openMenu", false);
        levelPanel.SetBool("openMenu", false);
    }

    // Options
    public void OptionsMenu()
    {
        optionsPanel.SetBool("openMenu", true);

        if (levelPanel != null)
        {
            levelPanel.SetBool("openMenu", false);
        }

        if(adWindow)
        {
            adWindowAnim.SetBool("show", false);
        }

        optionsButton.PlayOneShot(clickSFX, 0.7f);
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(optionsFirstButton);
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void playMenuBack()
    {
        backButton.PlayOneShot(clickSFX, 0.7f);
        levelPanel.SetBool("openMenu", false);

        if (adWindow)
        {
            adWindowAnim.SetBool("show", true);
        }

        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(menuFirstButton);
    }

    public void OptionsBack()
    {
        backButton.PlayOneShot(clickSFX, 0.7f);
        optionsPanel.SetBool("openMenu", false);

        if (adWindow)
        {
            adWindowAnim.SetBool("show", true);
        }

        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(menuFirstButton);
    }

    // Pause
    public void Resume()
    {
        pauseGame.isPaused = false;
        pauseGame.gameResume();
    }

    public void MainMenu()
    {
        pauseGame.gameResume();

        // Reverses the offsets used in nextScene: a menu at index 0 loads normal at 1 and
        // nightmare at 3, and those scenes go back by 1 or 3 to reach 0. goNightmare must match
        // the mode of the scene this instance sits in.
        if(!goNightmare)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
        }
        else
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 3);
        }
    }

    public void RetryGame()
    {
        retryButtonAudio.PlayOneShot(clickSFX, 0.6f);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    IEnumerator lowearVolume()
    {
        yield return new WaitForSeconds(0.2f);
        // AudioListener.volume is global and is not restored here, so the lowered level carries
        // into the loaded scene unless something there sets it again.
        AudioListener.volume -= 0.2f;

        if (AudioListener.volume > 0)
        {
            soundFadeOut = true;
        }
    }

    // Empezar
    IEnumerator nextScene()
    {
        yield return new WaitForSeconds(2f);

        if(!goNightmare)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
        else
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 3);
        }

        // Nightmare suma 3 escenas directamente
    }
}
