/*
 * Acts as a one-time seed pickup. While the player stands in its trigger the object is outlined,
 * and pressing Interact grants five seeds, enables both door triggers, removes the blocking door
 * collider and destroys the pickup 0.3 s later.
 */
using UnityEngine.InputSystem;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class firstSeed : MonoBehaviour
{
    public GameObject gameManager;
    public GameObject seed1Icon, outlineObj, thisOne;
    public GameObject sprite, shadow, doorTriggerExt, doorTriggerInt, doorColl;
    void OnTriggerStay(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            if(Input.GetButton("Interact") || Gamepad.current != null && Gamepad.current.buttonSouth.isPressed)
            {
                gameManager.GetComponent<moneyCount>().numSeeds1 += 5;
                seed1Icon.SetActive(true);
                thisOne.GetComponent<AudioSource>().Play();
                // Disabling the collider ends further trigger callbacks, so the reward is granted
                // once even while the button stays held.
                thisOne.GetComponent<BoxCollider>().enabled = false;
                sprite.SetActive(false);
                shadow.SetActive(false);
                doorTriggerExt.SetActive(true);
                doorTriggerInt.SetActive(true);
                doorColl.SetActive(false);

                StartCoroutine(deleteTime());

            }

            outlineObj.GetComponent<Outline>().enabled = true;
        }

       
    }

    void OnTriggerExit(Collider other)
    {
        outlineObj.GetComponent<Outline>().enabled = false;
    }

    IEnumerator deleteTime()
    {
        yield return new WaitForSeconds(0.3f);
        // The delay keeps the object, and the AudioSource it just started, alive briefly before
        // removal.
        Destroy(thisOne);
    }
}
