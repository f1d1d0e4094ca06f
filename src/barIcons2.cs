/*
 * Keeps the hotbar item counters in step with the counts held on the game manager object. Pressing
 * the Hotbar button or the gamepad select button plays a bar-change animation and a sound. A press
 * sets onCD and starts a coroutine that clears it half a second later, and presses in between are
 * ignored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class barIcons2 : MonoBehaviour
{
    public TMP_Text seedIconNum1;
    public TMP_Text seedIconNum2;
    public TMP_Text seedIconNum3;
    public TMP_Text seedIconNum4;
    public TMP_Text seedIconNum5;
    public TMP_Text stickNum;
    public TMP_Text fiberNum;
    public TMP_Text irisCoinNum;

    public GameObject gameManager;

    public Animator myAnimator;

    public bool onCD;

    public AudioSource audioBar;

    void Start()
    {
        onCD = false;
    }

    void Update()
    {
        // Each line looks up the GameManager2 component again every frame; if the object lacks
        // one, these lines throw.
        seedIconNum1.text = "" + gameManager.GetComponent<GameManager2>().numSeeds1;
        seedIconNum2.text = "" + gameManager.GetComponent<GameManager2>().numSeeds2;
        seedIconNum3.text = "" + gameManager.GetComponent<GameManager2>().numSeeds3;
        seedIconNum4.text = "" + gameManager.GetComponent<GameManager2>().numSeeds4;
        seedIconNum5.text = "" + gameManager.GetComponent<GameManager2>().numSeeds5;
        stickNum.text = "" + gameManager.GetComponent<GameManager2>().numStick;
        fiberNum.text = "" + gameManager.GetComponent<GameManager2>().numFiber;
        irisCoinNum.text = "" + gameManager.GetComponent<GameManager2>().numIrisCoin; 

        // && binds tighter than ||, so this reads as the Hotbar button, or a connected gamepad
        // whose select button was pressed this frame.
        if(Input.GetButtonDown("Hotbar") || UnityEngine.InputSystem.Gamepad.current != null && UnityEngine.InputSystem.Gamepad.current.selectButton.wasPressedThisFrame)
        {
            // A press during the cooldown is dropped, not queued.
            if(!onCD)
            {
                audioBar.Play();
                myAnimator.SetTrigger("barChange");
                onCD = true;
                StartCoroutine(coolDown());
            }
        }
    }

        IEnumerator coolDown()
    {
        yield return new WaitForSeconds(0.5f);
        onCD = false;
    }
}
