/*
 * Runs one encounter with a clown that either takes the player's balloon or turns into a chaser
 * that kills them. Update counts timer down while timerRunning is true. When the timer drops below
 * zero, it switches to killer mode once and starts startRun, which later lets the nav agent chase
 * the player. OnTriggerStay and OnTriggerExit keep atClownieRange in step with the player. While
 * the player is in range and holds a balloon, pressing Interact or the gamepad south button ends
 * the encounter, and activeFalse hides the clown 10 s later. If canKill is set when the player is
 * in range, playerDead brings up the game over panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.InputSystem;
using UnityEngine.EventSystems;

public class clown2 : MonoBehaviour
{
    /// <summary>
    /// Its speed is set to 0 in Start so the clown stands still until startRun raises it to 10.
    /// </summary>
    private NavMeshAgent agent;
    public GameObject balloon;
    public GameObject playerBalloon;
    public GameObject outline;
    public clownController clownController;
    public Animator anim;
    public Animator musicBox;

    /// <summary>
    /// Only Player-tagged colliders set this, in OnTriggerStay and OnTriggerExit. It gates the
    /// prompt, the balloon hand-in and the kill.
    /// </summary>
    public bool atClownieRange = false;
    /// <summary>
    /// Latched once the timer runs out, so the timeout block runs on one frame only and the balloon
    /// can no longer be handed in.
    /// </summary>
    public bool killerMode = false;
    /// <summary>
    /// Only startRun sets this. While it is true the agent chases the player each frame, and being
    /// in range kills.
    /// </summary>
    public bool canKill = false;

    /// <summary>
    /// clownController copies this into timer each time it activates the clown.
    /// </summary>
    public float defaultTime;
    /// <summary>
    /// Seconds left before killer mode. It counts down by Time.deltaTime, so a value of 30 runs out
    /// after about 30 s.
    /// </summary>
    public float timer;

    public Transform player;
    public Transform clownie;
    public GameObject gameOverPanel; 

    [Header("Player Script")]
    public playerController playerController;

    public bool timerRunning = false;
    public NavMeshSurface surface;
    public GameObject cabinDoorCollider;
    public AudioSource clownieRunSound;
    public GameObject clownieCry;
    public GameObject clownieAttackBalloon;
    public GameObject clownieAttackNoBalloon;
    public GameObject balloonPopFx;
    public GameObject clownieGetMad;
    private AudioSource audioSource;
    public Animator needs;
    public GameObject needsObj;

    private bool active = false; // Variable para realizar un seguimiento si el botón ya se ha activado

    public GameObject retryFirstButton;

    [Header("Clownies Hint Note Script")]
    public clownsHintNotes clownsHintNotes;

    [Header("Left Particle System")]
    public ParticleSystem leftParticleSystem;

    [Header("Right Particle System")]
    public ParticleSystem rightParticleSystem;

    public float vibrationDuration = 0.45f;
    public float leftMotorStrength = 1f;
    public float rightMotorStrength = 1f;

    /// <summary>
    /// Both outcomes disable the hint notes, so they are re-enabled every time the object is
    /// activated again.
    /// </summary>
    private void OnEnable()
    {
        clownsHintNotes.enabled = true;
    }

    private void Start()
    {
        audioSource = gameObject.GetComponent<AudioSource>();

        timerRunning = true;
        agent = GetComponent<NavMeshAgent>();
        agent.speed = 0;
    }

    private void Update()
    {
        if(timerRunning)
        {
            timer -= Time.deltaTime;
        }

        // The !killerMode test keeps this block to the first frame the timer goes negative, even
        // though the timer keeps counting down afterwards.
        if (timer < 0 && !killerMode)
        {
            killerMode = true;
            anim.SetTrigger("killer");
            clownieGetMad.SetActive(true);
            needs.SetBool("popUp", false);
            StartCoroutine(musicBoxFade());
            StartCoroutine(startRun());
            // Desactiva las partículas y el script clownsHintNotes
            clownsHintNotes.enabled = false;

            // EmissionModule writes go straight to the particle system. Zeroing the rates here
            // stops the hint particles, which clownsHintNotes no longer updates once disabled.
            var leftEmission = leftParticleSystem.emission;
            leftEmission.rateOverTime = 0;

            var rightEmission = rightParticleSystem.emission;
            rightEmission.rateOverTime = 0;
        }

        // Before the clown can kill, being in range shows the outline and the needs popup. The
        // else branch hides both again.
        if(atClownieRange)
        {
            if(!canKill)
            {
                outline.SetActive(true);
                needs.SetBool("popUp", true);
            }

            if(canKill)
            {
                StartCoroutine(playerDead());
                anim.SetTrigger("attack");
                // isDead is set true right after this check, so the rumble is scheduled only on
                // the first frame the player is caught.
                if (!playerController.isDead)
                {
                    Invoke("Vibration", 0.35f);
                }
                playerController.isDead = true;
            }
        }
        else
        {
            outline.SetActive(false);
            needs.SetBool("popUp", false);
        }

        // The button is read as held, not pressed, so holding it while walking into range also
        // counts.
        if((Input.GetButton("Interact") && atClownieRange) || (Gamepad.current != null && atClownieRange && Gamepad.current.buttonSouth.isPressed))
        {
            if(!killerMode)
            {
                if(clownController.haveBalloon)
                {
                    // Clearing the range flag, stopping the timer and disabling the BoxCollider
                    // end the encounter, so killer mode can no longer start.
                    atClownieRange = false;
                    timerRunning = false;
                    gameObject.GetComponent<BoxCollider>().enabled = false;
                    outline.SetActive(false);
                    balloon.SetActive(true);
                    playerBalloon.SetActive(false);
                    clownController.haveBalloon = false;
                    audioSource.Play();
                    musicBox.Play("clownMusicBoxFade");
                    anim.SetTrigger("exit");
                    StartCoroutine(activeFalse());

                    // Desactiva las partículas y el script clownsHintNotes
                    clownsHintNotes.enabled = false;

                    var leftEmission = leftParticleSystem.emission;
                    leftEmission.rateOverTime = 0;

                    var rightEmission = rightParticleSystem.emission;
                    rightEmission.rateOverTime = 0;
                }
            }
        }

        // The destination is refreshed every frame so the agent follows the player's current
        // position.
        if(canKill)
        {
            agent.SetDestination(player.position);
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            atClownieRange = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            atClownieRange = false;
        }
    }

    /// <summary>
    /// Ten seconds after the hand-in, this clears clownOnMap and sets clownController.anim.speed
    /// back to 1, which clownController set to 0 when it spawned the clown. Then it deactivates the
    /// clown.
    /// </summary>
    IEnumerator activeFalse()
    {
        yield return new WaitForSeconds(10);
        clownieCry.SetActive(true);
        clownController.clownOnMap = false;
        clownController.anim.speed = 1;
        balloon.SetActive(false);
        outline.SetActive(false);
        gameObject.SetActive(false);
        musicBox.Play("idle");
    }

    /// <summary>
    /// Runs 3.4 s after killer mode starts. It disables the cabin door collider and rebuilds the
    /// nav mesh so the agent can path through the doorway, and only then gives the agent speed and
    /// sets canKill.
    /// </summary>
    IEnumerator startRun()
    {
        yield return new WaitForSeconds(3.4f);
        clownieRunSound.Play();
        clownieCry.SetActive(false);
        cabinDoorCollider.SetActive(false);
        surface.BuildNavMesh();
        agent.speed = 10;
        canKill = true;
        gameObject.GetComponent<CapsuleCollider>().enabled = false;
    }

    /// <summary>
    /// Shows the game over panel 0.3 s after the catch. The selection is cleared before the retry
    /// button is selected, and active limits that to once. The attack effect depends on whether the
    /// player still holds a balloon.
    /// </summary>
    IEnumerator playerDead()
    {
        yield return new WaitForSeconds(0.3f);
        clownieRunSound.Stop();
        gameOverPanel.SetActive(true);
        playerBalloon.SetActive(false);
        Cursor.visible = true;

        if (!active)
        {
            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(retryFirstButton);
            active = true;
        }

        if(!clownController.haveBalloon)
        {
            clownieAttackNoBalloon.SetActive(true);
        }
        else
        {
            clownieAttackBalloon.SetActive(true);
            balloonPopFx.SetActive(true);
        }
    }

    IEnumerator musicBoxFade()
    {
        yield return new WaitForSeconds(1f);
        musicBox.Play("clownMusicBoxFade");
        needsObj.SetActive(false);
    }

    /// <summary>
    /// Does nothing without a gamepad. Otherwise it runs both motors and schedules StopVibration
    /// after vibrationDuration seconds.
    /// </summary>
    private void Vibration()
    {
        if (Gamepad.current != null)
        {
            Gamepad.current.SetMotorSpeeds(leftMotorStrength, rightMotorStrength);
            Invoke("StopVibration", vibrationDuration);
        }
    }

    private void StopVibration()
    {
        if (Gamepad.current != null)
        {
            Gamepad.current.SetMotorSpeeds(0f, 0f);
        }
    }
}
