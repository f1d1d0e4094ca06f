/*
 * Toggles pause from the Start button on keyboard or gamepad by freezing scaled time and the audio
 * listener and showing the pause menu. Pausing and resuming are both refused while the shop,
 * closet or recycler is open, while the player is dead, and while canPause is false, which is its
 * default. Every frame the shop state is copied from shopManager.isOpen into shopIsOpen, which
 * stays true for 0.3 seconds after the shop closes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;

public class pauseGame : MonoBehaviour
{
    public bool isPaused;

    public bool shopIsOpen;

    public GameObject pauseMenu;


    public AudioSource button1;

    public AudioSource button2;

    public AudioSource button3;

    public AudioSource button4;

    public AudioSource openPause;

    public AudioSource closePause;

    public Animator optionsMenu;

    public shopManager shopManager;

    public closet closet;

    public recycler recycler;

    public monsterNotes monsterNotes;

    public petHut petHut;

    public playerController playerController;

    public GameObject menuFirstButton;

    public bool canPause = false;


    // Start is called before the first frame update
    void Start()
    {
        // ignoreListenerPause lets these sources play while AudioListener.pause is true, so the
        // menu sounds stay audible during the pause.
        button1.ignoreListenerPause = true;
        button2.ignoreListenerPause = true;
        button3.ignoreListenerPause = true;
        button4.ignoreListenerPause = true;
        openPause.ignoreListenerPause = true;
        closePause.ignoreListenerPause = true;
    }

    // Update is called once per frame
    void Update()
    {
        if ((Input.GetButtonDown("Start") || Gamepad.current != null && Gamepad.current.startButton.wasPressedThisFrame) && !shopIsOpen && !closet.closetOpen && !recycler.open && !playerController.isDead && !playerController.isDeadInstantly && canPause)
        {
            if (!isPaused)
            {
                gamePause();
            }
            else
            {
                gameResume();
            }
        }

        if (shopManager.isOpen == true)
        {
            shopIsOpen = true;
        }
        else
        {
            // shopIsOpen clears only after the 0.3-second wait, so pausing stays blocked that long
            // after the shop closes.
            StartCoroutine(shopIsOpenCD());
        }





    }


    public void gamePause()
    {
        playerController.pauseDelay = true;
        Cursor.visible = true;
        openPause.Play();
        // WaitForSeconds runs on scaled time, so zero timeScale also halts such waits, like the
        // crop growth timers, until gameResume sets it back to 1.
        Time.timeScale = 0f;
        AudioListener.pause = true;
        isPaused = true;
        pauseMenu.SetActive(true);

        // Clearing the selection first means the next call is a real change even if
        // menuFirstButton was already selected.
        EventSystem.current.SetSelectedGameObject(null);

        EventSystem.current.SetSelectedGameObject(menuFirstButton);

        if (Gamepad.current != null)
        {
            Gamepad.current.SetMotorSpeeds(0, 0);
        }



    }

    public void gameResume()
    {
        playerController.pauseCD();
        Cursor.visible = false;
        closePause.Play();
        Time.timeScale = 1f;
        AudioListener.pause = false;
        optionsMenu.Play("OptionsWaiting");
        isPaused = false;
        pauseMenu.SetActive(false);
    }

    IEnumerator shopIsOpenCD()
    {
        yield return new WaitForSeconds(0.3f);
        shopIsOpen = false;
    }
}
