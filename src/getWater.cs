/*
 * Refills moneyCount.water while the player holds Interact inside the well trigger, animating the
 * handle and bucket and switching the sound object on. It shows the hold prompt when the player is
 * inside but not holding.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

public class getWater : MonoBehaviour
{
    public GameObject gameManager;
    public GameObject sfx;
    public int refillSpeed;
    public Animator handle;
    public Animator bucket;
    public GameObject vialWaterEdge;
    public GameObject holdF;
    // Start is called before the first frame update
    void Start()
    {
        refillSpeed = 8;
    }

    void OnTriggerStay(Collider other)
    {
        // Refilling stops once water is within 0.015 of maxWater; the check at the end switches
        // the effects off once water reaches the cap.
        if(gameManager.GetComponent<moneyCount>().water <= gameManager.GetComponent<moneyCount>().maxWater - 0.015)
        {
            if(other.CompareTag("Player") && Input.GetButton("Interact") || Gamepad.current != null && other.CompareTag("Player") && Gamepad.current.buttonSouth.isPressed)
            {
                // Scaled by time, so refillSpeed is in units per second: 8 per second, or about
                // 0.16 per 0.02 s physics step.
                gameManager.GetComponent<moneyCount>().water += refillSpeed * Time.deltaTime;
                handle.SetBool("spin", true);
                bucket.SetBool("down", true);
                sfx.SetActive(true);

                //vial
                vialWaterEdge.SetActive(true);
                // A new one-second coroutine starts on every refill step, and each one clears
                // alreadyOut when it ends.
                StartCoroutine(edgeIn());
                holdF.SetActive(false);

            }
            else if(other.CompareTag("Player"))
            {
                handle.SetBool("spin", false);
                bucket.SetBool("down", false);
                sfx.SetActive(false);
                holdF.SetActive(true);
            }
            
        }

        if(gameManager.GetComponent<moneyCount>().water >= gameManager.GetComponent<moneyCount>().maxWater)
        {
            handle.SetBool("spin", false);
            bucket.SetBool("down", false);
            sfx.SetActive(false);
            holdF.SetActive(false);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            handle.SetBool("spin", false);
            bucket.SetBool("down", false);
            sfx.SetActive(false);
            holdF.SetActive(false);
        }
    }

    IEnumerator edgeIn()
    {
        yield return new WaitForSeconds(1f);
        gameManager.GetComponent<moneyCount>().alreadyOut = false;
    }
}
