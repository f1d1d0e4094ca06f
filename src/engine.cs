/*
 * Lets the player repair the boat engine by holding a button inside its trigger. Each held physics
 * step spends progress only while the shopManager has at least one numOfMotor piece. Releasing the
 * button, moving or leaving the trigger throws the progress away and locks repairs for a 1 s
 * cooldown. Reaching 10.1 consumes a piece and raises engineLevel. The repair that completes at
 * level 3 or more also opens the boat door and starts the running-engine loop. canRepair is the
 * lock every stop path clears, and in this class only repairCooldown sets it back.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.InputSystem;

public class engine : MonoBehaviour
{
    /// <summary>
    /// Must be true for the trigger to do anything. It is public, so it also has to be enabled from
    /// outside before the first repair.
    /// </summary>
    public bool canRepair = false;
    public GameObject progressBar;
    /// <summary>
    /// Repair progress. It grows by speed per second of holding and completes at 10.1, so a speed
    /// of 2 takes about 5 s.
    /// </summary>
    public float progreso = 0f;
    public float speed;
    /// <summary>
    /// Levels 1 and 2 pick the matching digit sprite. Level 3 and above shows n3 and makes the next
    /// completion the final one.
    /// </summary>
    public int engineLevel;

    public GameObject shopManager;

    /// <summary>
    /// True only while the button is held with a piece available. It drives the smoke and gear icon
    /// in Update and picks the OnTriggerExit branch.
    /// </summary>
    private bool repairing = false;
    /// <summary>
    /// repairCooldown reads this to decide whether to show the prompt again once the lock ends.
    /// </summary>
    private bool onRange = false;
    public AudioSource sfx;
    public GameObject sfxObj;
    public GameObject expSound;
    public GameObject gearIcon;
    public AudioSource myAudioSource;

    public ParticleSystem smokePart;
    public ParticleSystem expPart;

    public AudioClip repairedEngine;
    public AudioClip repairSuccess;
    /// <summary>
    /// Length in seconds of the volume fade in cancelRepair.
    /// </summary>
    private float fadeTime = 0.5f;

    public GameObject engineLoop;

    public Animator door;
    public GameObject doorSfx;

    public GameObject cleanSmoke;

    public ParticleSystem expCleanPart;

    public GameObject doorCollider;

    public Animator needs;

    public Sprite n1;
    public Sprite n2;
    public Sprite n3;

    public GameObject numberCount;
    public GameObject holdText;

    public CharacterController characterController;

    /// <summary>
    /// The strong motor values are used by Vibration after a completed repair. The soft values
    /// rumble while the button is held.
    /// </summary>
    public float vibrationDuration = 0.4f;
    public float leftMotorStrength = 0.8f;
    public float rightMotorStrength = 0.8f;
    public float leftMotorStrengthSoft = 0.1f;
    public float rightMotorStrengthSoft = 0.1f;

    void Update()
    {
        // Smoke is emitted at 8 per second only while repairing.
        if (repairing)
        {
            smokePart.emissionRate = 8f;
            gearIcon.SetActive(true);
        }
        else
        {
            smokePart.emissionRate = 0f;
        }

        // A level of 0 or below leaves the digit sprite unchanged.
        if (engineLevel == 1)   // Comprobar nivel 1
        {
            numberCount.GetComponent<SpriteRenderer>().sprite = n1; // Cambiar sprite a n1
        }
        else if (engineLevel == 2)  // Comprobar nivel 2
        {
            numberCount.GetComponent<SpriteRenderer>().sprite = n2; // Cambiar sprite a n2
        }
        else if (engineLevel >= 3)  // Si es nivel 3
        {
            numberCount.GetComponent<SpriteRenderer>().sprite = n3; // Cambiar sprite a n3
            StartCoroutine(changeSounds()); // Cambiar sonidos
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if(canRepair)
            {
                onRange = true;
                gameObject.GetComponent<Outline>().enabled = true;
                holdText.SetActive(true);
                needs.SetBool("popUp", true);

                // Repair with keyboard
                if (Input.GetButton("Interact") || (Gamepad.current != null && Gamepad.current.buttonSouth.isPressed))
                {
                    // Without a piece nothing is added. The branch further down plays the refusal
                    // sound instead.
                    if (shopManager.GetComponent<shopManager>().numOfMotor >= 1)
                    {
                        repairing = true;
                        needs.SetBool("popUp", false);
                        sfx.volume = 1;
                        sfxObj.SetActive(true);
                        progressBar.SetActive(true);
                        // This runs in a physics callback, where Time.deltaTime is the fixed step,
                        // so the rate does not depend on frame rate.
                        progreso += speed * Time.deltaTime;

                        // The soft rumble is zeroed by cancelRepair on a cancel, or by
                        // StopVibration after a completion.
                        if (Gamepad.current != null)
                        {
                            Gamepad.current.SetMotorSpeeds(leftMotorStrengthSoft, rightMotorStrengthSoft);
                        }
                    }
                }

                // Letting go before the bar is full loses all progress and locks repairs for the 1
                // second cooldown. The held state is read, not the release, because a frame with no
                // physics step would miss the release.
                if(progreso > 0f && !(Input.GetButton("Interact") || (Gamepad.current != null && Gamepad.current.buttonSouth.isPressed)))
                {
                    repairing = false;
                    gameObject.GetComponent<Outline>().enabled = false;
                    holdText.SetActive(false);
                    needs.SetBool("popUp", false);
                    progressBar.SetActive(false);
                    gearIcon.SetActive(false);
                    progreso = 0f;
                    canRepair = false;
                    // repairCooldown unlocks after 1 s. cancelRepair fades out the repair sound
                    // and stops the rumble.
                    StartCoroutine(repairCooldown());
                    StartCoroutine(cancelRepair());
                }

                if (repairing)
                {
                    // Detener la reparación si el jugador se mueve
                    if (characterController.velocity.magnitude > 0f)
                    {
                        repairing = false;
                        gameObject.GetComponent<Outline>().enabled = false;
                        holdText.SetActive(false);
                        needs.SetBool("popUp", false);
                        progressBar.SetActive(false);
                        gearIcon.SetActive(false);
                        progreso = 0f;
                        canRepair = false;
                        StartCoroutine(repairCooldown());
                        StartCoroutine(cancelRepair());
                    }
                }

                if (Input.GetButton("Interact") || (Gamepad.current != null && Gamepad.current.buttonSouth.isPressed))
                {
                    // Checking canRepair and then clearing it makes the refusal play once per
                    // cooldown instead of on every step. With numOfMotor at 0, holding the button
                    // plays it about once a second.
                    if (shopManager.GetComponent<shopManager>().numOfMotor < 1 && canRepair)
                    {
                        Debug.Log("You need a engine piece");
                        myAudioSource.Play();

                        canRepair = false;
                        gameObject.GetComponent<Outline>().enabled = false;
                        holdText.SetActive(false);
                        StartCoroutine(repairCooldown());
                    }
                }
            }
        }

        // Below level 3, repairing is cleared from 8.8 on, which stops the smoke; a held button
        // still adds progress each step until it reaches 10.1 and the completion branch below runs.
        if (progreso >= 8.8f && engineLevel < 3)   // Si el jugador está reparando, controlar la parada en un punto de los engranajes
        {
            repairing = false;
        }

        // Si tiene suficiente progreso y tiene reparaciones (Aunque matemáticamente es imposible que no tenga reparaciones en este punto del juego).
        if (progreso >= 10.1f && engineLevel < 3)
        {
            // progreso is reset before engineLevel rises, so the final branch below cannot also
            // run on this step. At level 2, this branch leaves the engine at level 3, and the next
            // full repair takes the final branch.
            shopManager.GetComponent<shopManager>().numOfMotor -= 1;
            gameObject.GetComponent<Outline>().enabled = false;
            holdText.SetActive(false);
            needs.SetBool("popUp", false);

            canRepair = false;
            repairing = false;
            gearIcon.SetActive(false);
            progressBar.SetActive(false);
            progreso = 0f;
            sfxObj.SetActive(false);
            expPart.Play();
            expSound.SetActive(true);

            StartCoroutine(repairCooldown());
            engineLevel += 1;
            Invoke("Vibration", 0.12f);
        }

        if(progreso >= 10.1f && engineLevel >= 3)
        {
            // Final repair: it consumes a piece like the others, then opens the boat door, removes
            // doorCollider and starts the engine loop.
            shopManager.GetComponent<shopManager>().numOfMotor -= 1;
            gameObject.GetComponent<Outline>().enabled = false;
            holdText.SetActive(false);
            needs.SetBool("popUp", false);
            canRepair = false;
            repairing = false;
            gearIcon.SetActive(false);
            progressBar.SetActive(false);
            progreso = 0f;
            sfxObj.SetActive(false);
            // expSound is switched off and then on again within this step.
            expSound.SetActive(false);
            engineLoop.SetActive(true);
            expCleanPart.Play();
            cleanSmoke.SetActive(true);
            door.Play("boatOpenDoor");
            doorSfx.SetActive(true);
            expSound.SetActive(true);
            engineLevel += 1;
            doorCollider.SetActive(false);
            Invoke("Vibration", 0.1f);
        }
    }

    /// <summary>
    /// After 1 s it restores or hides the prompt based on onRange, unlocks repairs, and turns
    /// expSound off so it can be activated again on the next completion.
    /// </summary>
    IEnumerator repairCooldown()
    {
        yield return new WaitForSeconds(1f);
        if (onRange)    // Hacer visible el mensaje key
        {
            gameObject.GetComponent<Outline>().enabled = true;
            holdText.SetActive(true);
            needs.SetBool("popUp", true);
        }
        else    // Ocultar el mensaje si no está en rango
        {
            gameObject.GetComponent<Outline>().enabled = false;
            holdText.SetActive(false);
            needs.SetBool("popUp", false);
        }

        canRepair = true;
        expSound.SetActive(false);
    }

    /// <summary>
    /// Fades the repair sound from 1 to 0 over fadeTime. With the default 0.5 s, the volume is 0.5
    /// at 0.25 s. Then it disables the sound object and zeroes the rumble.
    /// </summary>
    IEnumerator cancelRepair()
    {
        float currentTime = 0f;

        while (currentTime < fadeTime)
        {
            currentTime += Time.deltaTime;
            sfx.volume = Mathf.Lerp(1f, 0f, currentTime / fadeTime);
            yield return null;
        }

        sfxObj.SetActive(false);

        if (Gamepad.current != null)
        {
            Gamepad.current.SetMotorSpeeds(0f, 0f);
        }
    }

    /// <summary>
    /// After 0.9 s it swaps in the repaired-engine clips, which are heard the next time those
    /// sources play.
    /// </summary>
    IEnumerator changeSounds()
    {
        yield return new WaitForSeconds(0.9f);
        sfx.clip = repairedEngine;
        expSound.GetComponent<AudioSource>().clip = repairSuccess;
    }

    void OnTriggerExit(Collider other)
    {
        // onRange is cleared before the branches, so a pending repairCooldown hides the prompt
        // instead of showing it.
        onRange = false;
        // When not repairing, leaving only resets progress and keeps canRepair. The repairing
        // branch below also locks repairs and fades the sound.
        if (other.CompareTag("Player") && !repairing)   // Si no está reparando, entonces cancelar todo
        {
            repairing = false;
            gameObject.GetComponent<Outline>().enabled = false;
            holdText.SetActive(false);
            needs.SetBool("popUp", false);
            progressBar.SetActive(false);
            progreso = 0f;
        }
        if (other.CompareTag("Player") && repairing)    // Si está reparando, entonces cancelar con sonido, etc...
        {
            repairing = false;
            gameObject.GetComponent<Outline>().enabled = false;
            holdText.SetActive(false);
            needs.SetBool("popUp", false);
            progressBar.SetActive(false);
            gearIcon.SetActive(false);
            progreso = 0f;
            canRepair = false;
            StartCoroutine(repairCooldown());
            StartCoroutine(cancelRepair());
        }
    }

    /// <summary>
    /// Invoked just after a completion. It runs the strong motor values and schedules StopVibration
    /// after vibrationDuration.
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
