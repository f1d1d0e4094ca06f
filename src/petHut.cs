/*
 * Opens and closes the pet hut menu while the player is in range, and shows the button of each pet
 * whose unlock key is saved. Open and close both set onCD for 0.3 seconds so one press cannot
 * toggle twice, and the menu object is turned off 0.3 seconds after closing, when pausing is
 * allowed again. Gamepad focus starts on uiFirstButton the first time and returns to the last
 * selected button on later opens.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;


public class petHut : MonoBehaviour
{
    public Animator petHutUIanim;

    public GameObject outline, petHutUI;

    public bool hutOpen, atRange;

    //atalhos and events
    private bool isFirstOpen = true;
    private AudioSource source;
    public AudioClip open, close;

    public GameObject uiFirstButton;

    public playerController playerController;

    public bool onCD, newCD;

    private GameObject lastSelectedButton;

    public GameObject frogButton, crowButton, batButton, opossumButton;

    public pauseGame pauseGame;


    void Start()
    {
        source = GetComponent<AudioSource>();
        lastSelectedButton = uiFirstButton; 
    }

    void Update()
    {
        // && binds tighter than ||, so each side is a full check: keyboard Interact or gamepad
        // south, in range and not paused.
        if (Input.GetButtonDown("Interact") && atRange && !pauseGame.isPaused || 
            (Gamepad.current != null && Gamepad.current.buttonSouth.wasPressedThisFrame && atRange && !pauseGame.isPaused))
        {
            if(hutOpen == false && onCD == false)
            {
                OpenCloset();
            }
        }

        if (Gamepad.current != null && Gamepad.current.buttonEast.wasPressedThisFrame && atRange && hutOpen && !onCD)
        {
            CloseCloset();
        }

        // Escape or F close only while in range, and only once NewCD has set newCD 0.2 seconds
        // after an open.
        if (Input.GetKeyDown(KeyCode.Escape) && atRange || Input.GetKeyDown(KeyCode.F) && atRange)
        {
            if (hutOpen == true && newCD == true && onCD == false)
            {
                CloseCloset();
            }
        }

        //save last button the player selected
        if (hutOpen && EventSystem.current.currentSelectedGameObject != null)
        {
            lastSelectedButton = EventSystem.current.currentSelectedGameObject;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        { 
            atRange = true;
            outline.SetActive(true);

            // Unlock keys are written by pick-up scripts such as takeFrog and crowTake; a button
            // is only turned on here when its key holds 1.
            if(PlayerPrefs.HasKey("frogUnlocked") && PlayerPrefs.GetInt("frogUnlocked") == 1)
            {
                frogButton.SetActive(true);
            }
            if (PlayerPrefs.HasKey("crowUnlocked") && PlayerPrefs.GetInt("crowUnlocked") == 1)
            {
                crowButton.SetActive(true);
            }
            if (PlayerPrefs.HasKey("batUnlocked") && PlayerPrefs.GetInt("batUnlocked") == 1)
            {
                batButton.SetActive(true);
            }
            if (PlayerPrefs.HasKey("opossumUnlocked") && PlayerPrefs.GetInt("opossumUnlocked") == 1)
            {
                opossumButton.SetActive(true);
            }
        }    
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            atRange = false;
            // Leaving always closes; CloseCloset plays the close sound only if the menu was open,
            // but still starts the cooldown and hide timers.
            CloseCloset();
            outline.SetActive(false);
        }
    }

    void OpenCloset()
    {
        onCD = true;
        StartCoroutine(SetCDFalse());

        petHutUI.SetActive(true);

        //Gamepad
        GameObject selectButton = isFirstOpen ? uiFirstButton : lastSelectedButton;
        // Clearing the selection first makes the EventSystem select the button anew even when it
        // is already the stored one.
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(selectButton);

        pauseGame.canPause = false;

        source.PlayOneShot(open);
        hutOpen = true;

        petHutUIanim.SetTrigger("open");

        Cursor.visible = true;

        StartCoroutine(NewCD());

        playerController.pauseDelay = true;

        isFirstOpen = false;
    }

    public void CloseCloset()
    {
        if (hutOpen == true)
        {
            source.PlayOneShot(close);
        }
        onCD = true;
        StartCoroutine(SetCDFalse());

        hutOpen = false;
        petHutUIanim.SetTrigger("close");
        Cursor.visible = false;
        StartCoroutine(DeactivateMenu());

        playerController.pauseCD();
    }

    System.Collections.IEnumerator DeactivateMenu()
    {
        // Matches the 0.3-second cooldown, so the menu hides as onCD clears.
        yield return new WaitForSeconds(0.3f);
        pauseGame.canPause = true;

        petHutUI.SetActive(false);

        //Gamepad
        EventSystem.current.SetSelectedGameObject(null);
    }

    System.Collections.IEnumerator SetCDFalse()
    {
        yield return new WaitForSeconds(0.3f);
        onCD = false;
    }

    System.Collections.IEnumerator NewCD()
    {
        yield return new WaitForSeconds(0.2f);
        newCD = true;
    }
}
