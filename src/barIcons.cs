/*
 * Copies the resource counts held on the gameManager's moneyCount component into the hotbar texts
 * every frame. A Hotbar button press, or a gamepad Select press, plays a sound and fires the
 * barChange animation. A coroutine re-arms input half a second later, so presses inside that
 * window are ignored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.InputSystem;

public class barIcons : MonoBehaviour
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
    
    // Start is called before the first frame update
    void Start()
    {
        onCD = false;
    }

    // Update is called once per frame
    void Update()
    {
        // The texts are rewritten every frame, so they follow any change to moneyCount without
        // moneyCount having to notify this script.
        seedIconNum1.text = gameManager.GetComponent<moneyCount>().numSeeds1.ToString();
        seedIconNum2.text = gameManager.GetComponent<moneyCount>().numSeeds2.ToString();
        seedIconNum3.text = gameManager.GetComponent<moneyCount>().numSeeds3.ToString();
        seedIconNum4.text = gameManager.GetComponent<moneyCount>().numSeeds4.ToString();
        seedIconNum5.text = gameManager.GetComponent<moneyCount>().numSeeds5.ToString();
        stickNum.text = gameManager.GetComponent<moneyCount>().numStick.ToString();
        fiberNum.text = gameManager.GetComponent<moneyCount>().numFiber.ToString();
        irisCoinNum.text = gameManager.GetComponent<moneyCount>().numIrisCoin.ToString();
        
        // && binds tighter than ||, so the gamepad half only runs when a gamepad is connected.
        if(Input.GetButtonDown("Hotbar") || Gamepad.current != null && Gamepad.current.selectButton.wasPressedThisFrame)
        {
            if(!onCD)
            {
                audioBar.Play();
                myAnimator.SetTrigger("barChange");
                // This is set before the coroutine starts, and coolDown clears it 0.5 s later.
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
