/*
 * Runs a bat that must be approached several times before it can be adopted. Each interact press
 * while phase is at most 4 advances phase, triggers the animator's next move, plays touch effects
 * and shuts the trigger for 4 seconds; a call sound plays 5 seconds later. The press made at phase
 * 5 adopts it: notes show, the pet moves to the sprite position, petHutButton equips it, the
 * unlock flag is saved and batTake is hidden. A countdown from timeToHide runs every frame, and
 * when it ends the bat leaves.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class takeBat : MonoBehaviour
{
    public bool onRange;
    public bool used;
    public bool canInteract;

    public GameObject batMonsterNotes;

    public PetHutButton petHutButton;

    public GameObject[] outlineBat;

    public GameObject batTake;
    public GameObject batPet;
    public GameObject batSprites;

    /// <summary>
    /// Starts at 1 in OnEnable; four presses take it to 5, so the fifth press adopts the bat.
    /// </summary>
    public int phase;
    public Animator batFollowPoint;

    public AudioSource batCall, batTouch;

    public ParticleSystem heart;

    public float timeToHide;
    public float currentTime;

    void OnEnable()
    {
        batCall.Play();
        currentTime = timeToHide;
        phase = 1;
        canInteract = true;
        batFollowPoint.Play("moveToPhase1");
    }

    void Update()
    {
        if (onRange && canInteract)
        {
            if (Input.GetButtonDown("Interact") || Gamepad.current != null && onRange && !used && Gamepad.current.buttonSouth.wasPressedThisFrame)
            {
                if (phase <= 4)
                {
                    canInteract = false;
                    gameObject.GetComponent<SphereCollider>().enabled = false;
                    // Cleared by hand, so a new press needs OnTriggerEnter to fire again once
                    // canInteractCD turns the collider back on.
                    onRange = false;
                    Invoke("canInteractCD", 4);

                    batFollowPoint.SetTrigger("move");
                    phase++;

                    batTouch.Play();
                    heart.Play();

                    Invoke("call", 5);

                    foreach (GameObject outline in outlineBat)
                    {
                        outline.SetActive(false);
                    }
                }
                else
                {
                    canInteract = false;
                    gameObject.GetComponent<SphereCollider>().enabled = false;

                    foreach (GameObject outline in outlineBat)
                    {
                        outline.SetActive(false);
                    }

                    used = true;
                    batMonsterNotes.SetActive(true);
                    batPet.transform.position = batSprites.transform.position - new Vector3(0, 0, 0);

                    petHutButton.equipBat();
                    UnlockBat();
                    batTake.SetActive(false);
                }
            }
        }

        // Counts down whether or not the player is near, and is reset only in OnEnable.
        currentTime -= Time.deltaTime;
        if(currentTime <= 0)
        {
            batHide();
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            onRange = true;

            foreach (GameObject outline in outlineBat)
            {
                outline.SetActive(true);
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            onRange = false;

            foreach (GameObject outline in outlineBat)
            {
                outline.SetActive(false);
            }
        }
    }

    public void UnlockBat()
    {
        if (!PlayerPrefs.HasKey("batUnlocked"))
        {
            PlayerPrefs.SetInt("batUnlocked", 1);
            PlayerPrefs.Save();
        }
    }

    void canInteractCD()
    {
        canInteract = true;
        gameObject.GetComponent<SphereCollider>().enabled = true;
    }

    void call()
    {
        batCall.Play();
    }

    void batHide()
    {
        batFollowPoint.SetTrigger("leave");
        Invoke("despawn", 3);
        // Before phase 5, interaction stops as the bat leaves; at phase 5, canInteract is left as
        // it is, so the bat can still be taken during the 3-second exit.
        if(phase < 5)
        {
            canInteract = false;
        }
    }

    void despawn()
    {
        batTake.SetActive(false);
    }
}
