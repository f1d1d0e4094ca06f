/*
 * Opens and closes a recycling panel when the player is in range. Entering the trigger shows an
 * outline and sets onRange. Interact or the south button opens the panel, and F, Escape or the
 * east button close it; leaving the trigger also closes it. open turns true 0.2 s after opening
 * and false 0.28 s after closing, so close inputs work only once the panel has opened. The
 * player's pauseDelay is set on open and cleared through pauseCD after close, which stops the east
 * button, also the gamepad run button, from starting a run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;

public class recycler : MonoBehaviour
{
    public GameObject outline;

    public GameObject panelUI;

    public Animator panel;

    public bool onRange;
    public bool open;

    public AudioSource openSfx;
    public AudioSource closeSfx;

    public GameObject firstButtonStick;
    public GameObject firstButtonFiber;
    public GameObject firstButtonCoin;

    public playerController playerController;

    public bool stickUnlock;
    public bool fiberUnlock;
    public bool coinUnlock;

    void Update()
    {
        // && binds tighter than ||, so each side of the || is a complete condition.
        if (onRange && Input.GetButtonDown("Interact") || Gamepad.current != null && onRange && Gamepad.current.buttonSouth.wasPressedThisFrame)
        {
            // Brings the outline back after 0.3 s only if the player is still in range and open is
            // still false.
            StartCoroutine(cd());

            if (!open)
            {
                OpenRecycler();
            }
        }

        if (onRange && Input.GetKeyDown("f") && open)
        {
            CloseRecycler();
        }

        if (onRange && Input.GetKeyDown("escape") && open || Gamepad.current != null && onRange && Gamepad.current.buttonEast.wasPressedThisFrame && open)
        {
            CloseRecycler();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            outline.SetActive(true);

            onRange = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            outline.SetActive(false);

            onRange = false;

            // Called even when the panel is closed; then no close sound plays, but the other close
            // steps still run.
            CloseRecycler();
        }
    }

    public void OpenRecycler()
    {
        // Selection is cleared now and set 0.3 s later, so gamepad focus lands on the first
        // unlocked material button. The order of preference is stick, fiber, then coin.
        EventSystem.current.SetSelectedGameObject(null);
        StartCoroutine(setSelection());
        Cursor.visible = true;
        panelUI.SetActive(true);
        StartCoroutine(openDelay());

        panel.SetBool("enter", true);

        outline.SetActive(false);

        openSfx.Play();

        playerController.pauseDelay = true;
    }

    public void CloseRecycler()
    {
        if (open)
        {
            closeSfx.Play();
        }

        Cursor.visible = false;

        StartCoroutine(setActiveFalse());

        panel.SetBool("enter", false);



        playerController.pauseCD();
    }


    IEnumerator cd()
    {
        yield return new WaitForSeconds(0.3f);

        if (onRange && !open)
        {
            outline.SetActive(true);
        }
    }

    IEnumerator setActiveFalse()
    {
        yield return new WaitForSeconds(0.28f);
        // open is cleared only after the close animation delay, so close inputs in those 0.28 s
        // call CloseRecycler again.
        open = false;
        panelUI.SetActive(false);
        if(onRange)
        {
            outline.SetActive(true);
        }
    }

    IEnumerator setSelection()
    {
        yield return new WaitForSeconds(0.3f);

        if (stickUnlock)
        {
            EventSystem.current.SetSelectedGameObject(firstButtonStick);
        }
        else if (fiberUnlock)
        {
            EventSystem.current.SetSelectedGameObject(firstButtonFiber);
        }
        else if (coinUnlock)
        {
            EventSystem.current.SetSelectedGameObject(firstButtonCoin);
        }
        else
        {
            EventSystem.current.SetSelectedGameObject(null);
        }      
    }

    IEnumerator openDelay()
    {
        yield return new WaitForSeconds(0.2f);

        open = true;
    }
}
