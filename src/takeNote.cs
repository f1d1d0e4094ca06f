/*
 * Lets the player read a note lying in the world. While the player is inside the trigger an
 * outline shows. The first Interact or south press disables the collider, hides the note, shows
 * the note UI and plays the take sound; 2.6 s later fToExit shows the exit prompt and arms a
 * second press. That second press plays the hide sound, starts the "noteUIExit" animation and
 * destroys this object 3 s later, and taken keeps it from running twice.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.InputSystem;

public class takeNote : MonoBehaviour
{
    public GameObject note;
    public GameObject outline;
    public GameObject noteUI;
    public GameObject fButton;

    public Animator noteAnim;

    public AudioSource source;
    public AudioClip take;
    public AudioClip hide;

    private bool insideTrigger;
    private bool waitingToPress;
    private bool taken;

    void Update()
    {
        if (insideTrigger && Input.GetButtonDown("Interact") || Gamepad.current != null && insideTrigger && Gamepad.current.buttonSouth.wasPressedThisFrame)
        {
            gameObject.GetComponent<BoxCollider>().enabled = false;

            // Cleared by hand so the same press cannot repeat the pickup, and so the outline is
            // hidden from this frame on.
            insideTrigger = false;

            source.PlayOneShot(take);

            note.SetActive(false);
            noteUI.SetActive(true);

            StartCoroutine(fToExit());
        }

        // waitingToPress stays false until fToExit finishes, so a single press cannot both open
        // and close the note.
        if (waitingToPress && Input.GetButtonDown("Interact") && !taken || Gamepad.current != null && waitingToPress && Gamepad.current.buttonSouth.wasPressedThisFrame && !taken)
        {
            taken = true;
            source.PlayOneShot(hide);

            fButton.SetActive(false);
            noteAnim.Play("noteUIExit");

            Destroy(gameObject, 3f);
        }

        if (insideTrigger)
        {
            outline.SetActive(true);
        }
        else
        {
            outline.SetActive(false);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            insideTrigger = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            insideTrigger = false;
        }
    }

    IEnumerator fToExit()
    {
        yield return new WaitForSeconds(2.6f);

        fButton.SetActive(true);

        waitingToPress = true;
    }
}
