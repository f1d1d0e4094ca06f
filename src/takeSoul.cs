/*
 * Lets the player collect a soul. While the player is in range a hand icon shows. One press
 * advances the linked challenge if it is active, lowers soulController's active count and refills
 * the oil bar. 0.02 seconds later it refills the lantern, spawns particles and hides the soul.
 */
using System.Runtime.CompilerServices;
using System.Collections;
using UnityEngine;
using UnityEngine.InputSystem;

public class takeSoul : MonoBehaviour
{
    public bool atRange = false;
    public GameObject handIcon;
    public GameObject soul;
    public GameObject destroyParticles;
    public GameObject challenge;
    public soulController soulController;
    public oilBar oilBar;
    public lantern lantern;
    public GameObject oilEdge;
    public Animator oilBarAnim;

    void Update()
    {
        if(atRange == true)
        {
            handIcon.SetActive(true);

            if (Input.GetButtonDown("Interact") || Gamepad.current != null && Gamepad.current.buttonSouth.wasPressedThisFrame)
            {
                // Collection counts toward the challenge only while that challenge object is
                // active; the soul is taken either way.
                if (challenge != null)
                {
                    if (challenge.activeSelf)
                    {
                        challenge.GetComponent<challengeProgress>().ProgressChallenge();
                    }
                }
                
                soulController.currentActiveSouls -= 1;
                oilBar.oilBarRefillSoul();
                oilBarAnim.SetTrigger("jump");
                StartCoroutine(refillDelay());
                handIcon.SetActive(false);
                // Cleared so one stay in range cannot collect twice; the player must re-enter the
                // trigger.
                atRange = false;
            }
        }
        else
        {
            handIcon.SetActive(false);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            atRange = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            atRange = false;
        }
    }

    IEnumerator refillDelay()
    {
        yield return new WaitForSeconds(0.02f);
        lantern.refillOil();
        oilEdge.SetActive(true);
        Instantiate(destroyParticles, transform.position, Quaternion.identity);
        soul.SetActive(false);
    }
}
