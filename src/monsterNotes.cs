/*
 * Shows a note UI when the player is in range and presses Interact or the gamepad south button
 * while the game is not paused. The note closes on gamepad east, on Escape or F, or when the
 * player leaves range. At Start the note object and its collider are enabled only if the saved
 * MonsterNoteSpawned flag is 1. Opening and closing each set onCD for 0.3 s, so one press cannot
 * undo the other at once. While the note is open, pausing is disabled and the cursor is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.EventSystems;


public class monsterNotes : MonoBehaviour
{
    public Animator monsterNoteUIanim;
    public GameObject outline;
    public GameObject monsterNoteUI;
    public bool notesOpen;
    public bool atRange;
    private AudioSource source;
    public AudioClip open;
    public AudioClip close;

    public GameObject uiFirstButton;

    public playerController playerController;

    public bool onCD;
    public bool newCD;

    public GameObject noteObject;

    public pauseGame pauseGame;


    private void Start()
    {
        source = GetComponent<AudioSource>();

        if(PlayerPrefs.GetInt("MonsterNoteSpawned") == 1)
        {
            noteObject.SetActive(true);
            gameObject.GetComponent<BoxCollider>().enabled = true;
        }
    }

    private void Update()
    {
        // This reads as a keyboard path or a gamepad path, and each needs the player in range and
        // the game unpaused.
        if(Input.GetButtonDown("Interact") && atRange && !pauseGame.isPaused || Gamepad.current != null && Gamepad.current.buttonSouth.wasPressedThisFrame && atRange && !pauseGame.isPaused)
        {
            if(!notesOpen && !onCD)
            {
                OpenNotes();
            }
        }

        if (Gamepad.current != null && Gamepad.current.buttonEast.wasPressedThisFrame && atRange && notesOpen && !onCD)
        {
            CloseNotes();
        }

        if(Input.GetKeyDown(KeyCode.Escape) && atRange || Input.GetKeyDown(KeyCode.F) && atRange)
        {
            // Closing by key also needs newCD, which is set 0.2 s after an open and never cleared
            // here.
            if(notesOpen && newCD && !onCD)
            {
                CloseNotes();
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            atRange = true;
            outline.SetActive(true);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            atRange = false;
            // Runs even when the notes are closed: only the sound is skipped, while the close
            // trigger, cursor hiding, the delayed deactivation and pauseCD still happen.
            CloseNotes();
            outline.SetActive(false);
        }
    }

    private void OpenNotes()
    {
        onCD = true;
        StartCoroutine(SetCDFalse());

        monsterNoteUI.SetActive(true);
        source.pitch = 1.08f;
        source.PlayOneShot(open);

        notesOpen = true;
        monsterNoteUIanim.SetTrigger("open");
        Cursor.visible = true;

        StartCoroutine(NewCD());

        playerController.pauseDelay = true;

        // Puts focus on the first button so gamepad navigation starts there.
        EventSystem.current.SetSelectedGameObject(uiFirstButton);

        pauseGame.canPause = false;
    }

    IEnumerator DeactivateMenu()
    {
        yield return new WaitForSeconds(0.3f);
        pauseGame.canPause = true;
        monsterNoteUI.SetActive(false);
        EventSystem.current.SetSelectedGameObject(null);
    }

    public void CloseNotes()
    {
        if(notesOpen)
        {
            source.pitch = 0.88f;
            source.PlayOneShot(close);
        }

        onCD = true;
        StartCoroutine(SetCDFalse());

        notesOpen = false;
        monsterNoteUIanim.SetTrigger("close");
        Cursor.visible = false;
        
        // The UI stays active for 0.3 s while closing, then it is hidden and pausing is allowed
        // again.
        StartCoroutine(DeactivateMenu());

        playerController.pauseCD();
    }

    IEnumerator SetCDFalse()
    {
        yield return new WaitForSeconds(0.3f);
        onCD = false;
    }

    IEnumerator NewCD()
    {
        yield return new WaitForSeconds(0.2f);
        newCD = true;
    }
}
