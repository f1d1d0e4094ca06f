/*
 * Handles a locked gate that the player opens by interacting inside its trigger. Without haveKey,
 * an attempt plays a rattle and blocks further tries for one second. With it, the collider is
 * disabled so the sequence runs once, the open animations and sound play, and timed coroutines
 * hide the outline, fire particles, remove the blocking colliders, rebuild the NavMesh and hide
 * the first lock. Entering and leaving the trigger toggles the outline and the needs pop-up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.InputSystem;

public class openDoor : MonoBehaviour
{
    public GameObject lock1;
    public GameObject lock2;
    public GameObject collider1;
    public GameObject collider2;
    public GameObject outlineDoor;
    public GameObject otherChains;
    public Animator locker;
    public Animator door1;
    public Animator door2;
    public Animator chains1;
    public Animator chains2;
    public bool haveKey;
    public ParticleSystem spinParcicle;
    public ParticleSystem explotionParticule;
    public NavMeshSurface surface;
    public AudioClip openSound;
    public Animator needs;

    /// <summary>
    /// Cleared on a keyless attempt and set again by startCooldown one second later.
    /// </summary>
    private bool canInteract = true;
    private bool buyed;

    void OnTriggerStay(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            if((Input.GetButton("Interact") && canInteract) || (Gamepad.current != null && Gamepad.current.buttonSouth.isPressed && canInteract))
            {
                if(!haveKey)
                {
                    canInteract = false;
                    gameObject.GetComponent<AudioSource>().Play();
                    chains1.Play("chainTryOpen");
                    chains2.Play("chainTryOpen");
                    locker.Play("lockerTryOpen");
                    StartCoroutine(startCooldown());
                    return;
                }
                // The clip is swapped before Play so the open sound replaces the rattle; the
                // source keeps this clip afterwards.
                gameObject.GetComponent<AudioSource>().clip = openSound;
                gameObject.GetComponent<BoxCollider>().enabled = false;
                needs.SetBool("popUp", false);
                locker.Play("LockOpen");
                door1.Play("GateOpen");
                door2.Play("GateOpen");
                chains1.Play("ChainOpen");
                chains2.Play("ChainOpen");
                lock2.SetActive(false);
                otherChains.SetActive(false);
                gameObject.GetComponent<AudioSource>().Play();

                outlineDoor.GetComponent<Outline>().OutlineWidth = 3.5f;
                // Delays count from this frame: outline hidden at 0.11 s, spin particles at 1.73
                // s, explosion at 2.5 s, colliders removed at 2.8 s, lock1 hidden at 5 s.
                StartCoroutine(borrarColliders());
                StartCoroutine(selfDestroy());
                StartCoroutine(spinParticle());
                StartCoroutine(explotionParticle());
                StartCoroutine(borraOutline());
            }
        }
    }
    IEnumerator startCooldown()
    {
        yield return new WaitForSeconds(1f);
        canInteract = true;
    }

    IEnumerator borraOutline()
    {
        yield return new WaitForSeconds(0.11f);
        outlineDoor.SetActive(false);
    }
    IEnumerator borrarColliders()
    {
        yield return new WaitForSeconds(2.8f);
        collider1.SetActive(false);
        collider2.SetActive(false);
        // Rebuilding after the gate colliders are turned off lets NavMesh agents path through the
        // opened gate.
        surface.BuildNavMesh();
    }

    IEnumerator selfDestroy()
    {
        yield return new WaitForSeconds(5);
        lock1.SetActive(false);
    }

    IEnumerator spinParticle()
    {
        yield return new WaitForSeconds(1.73f);
        spinParcicle.Play();
    }

    IEnumerator explotionParticle()
    {
        yield return new WaitForSeconds(2.5f);
        explotionParticule.Play();
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            outlineDoor.GetComponent<Outline>().enabled = true;
            needs.SetBool("popUp", true);
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            outlineDoor.GetComponent<Outline>().enabled = false;
            needs.SetBool("popUp", false);
        }
    }
}
