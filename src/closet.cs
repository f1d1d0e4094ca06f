/*
 * Opens a clothing closet UI when the Player is in range and presses Interact or the gamepad south
 * button. It closes on gamepad east, F, Escape, or leaving the trigger. onCD is a 0.3 s lockout
 * after open and Escape presses, and the UI object is deactivated 0.3 s after closing unless it
 * was reopened.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.InputSystem;

public class closet : MonoBehaviour
{
    private Animator closetAnim;
    public Animator closetUIAnim;
    public GameObject outline;
    public GameObject closetUI;



    public bool doorOpen;
    public bool atRange;

    private AudioSource source;

    public AudioClip open;
    public AudioClip close;


    public bool onCD;
    public bool newCD;

    public bool closetOpen;

    public GameObject uiFirstButton;
    public playerController playerController;
    // Start is called before the first frame update
    void Start()
    {
        closetAnim = GetComponent<Animator>();
        source = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // Grouped as (keyboard && in range && no cooldown) || (gamepad && in range && no
        // cooldown); the cooldown starts even when the door is already open and nothing else
        // happens.
        if(Input.GetButtonDown("Interact") && atRange == true && onCD == false || Gamepad.current != null && Gamepad.current.buttonSouth.wasPressedThisFrame && atRange == true && onCD == false)
        {
            onCD = true;
            StartCoroutine(setCDfalse());
            if(doorOpen == false)
            {
                OpenCloset();
            }
        }
        if(Gamepad.current != null && Gamepad.current.buttonEast.wasPressedThisFrame && atRange == true && onCD == false && doorOpen == true)
        {
            CloseCloset();
        }
        // F skips the range and onCD checks but needs newCD, which turns true only 0.2 s after
        // opening.
        if(Input.GetKeyDown(KeyCode.F) && doorOpen == true && newCD == true)
        {
            CloseCloset();
        }
        
        if(Input.GetKeyDown(KeyCode.Escape) && atRange == true && onCD == false)
        {
            onCD = true;
            StartCoroutine(setCDfalse());
            CloseCloset();
            
        }


    }

    void OnTriggerStay(Collider other)
    {  
        if(other.CompareTag("Player"))
        {
            atRange = true;
            outline.SetActive(true);
        }
    }

    void OnTriggerExit(Collider other)
    {  
        if(other.CompareTag("Player")) 
        {
            CloseCloset();
            atRange = false;
            outline.SetActive(false);
        }
    }

    void OpenCloset()
    {
        // The first button is selected for gamepad navigation but stays non-interactable until
        // newcdCD enables it 0.2 s later.
        uiFirstButton.GetComponent<UnityEngine.UI.Button>().interactable = false;
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(uiFirstButton);
        closetOpen = true;
        closetUI.SetActive(true);
        source.PlayOneShot(open);
        doorOpen = true;
        closetAnim.SetBool("isOpen", true);
        closetUIAnim.Play("openShop");
        Cursor.visible = true;
        StartCoroutine(newcdCD());
        playerController.pauseDelay = true;
    }
    /// <summary>
    /// This also runs when the closet is already closed, for example on every trigger exit: the
    /// sound is gated on doorOpen, but the close animation, hidden cursor and pauseCD call happen
    /// each time.
    /// </summary>
    public void CloseCloset()
    {
        if(doorOpen == true)
        {
            source.PlayOneShot(close);
        }
        doorOpen = false;
        closetAnim.SetBool("isOpen", false);

        closetUIAnim.Play("closeShop");
        Cursor.visible = false;
        StartCoroutine(activeFalse());
        newCD = false;
        playerController.pauseCD();
        
    }
 
    IEnumerator activeFalse()
    {
        yield return new WaitForSeconds(0.3f);
        // A reopen during the 0.3 s wait sets doorOpen true again, and this check stops the UI
        // from being hidden underneath it.
        if(doorOpen == true) yield break;
        closetOpen = false;
        closetUI.SetActive(false);
    }
    IEnumerator setCDfalse()
    {
        yield return new WaitForSeconds(0.3f);
        onCD = false;
    }
    IEnumerator newcdCD()
    {
        yield return new WaitForSeconds(0.2f);
        newCD = true;
        uiFirstButton.GetComponent<UnityEngine.UI.Button>().interactable = true;
    }
}
