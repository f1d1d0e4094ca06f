/*
 * Runs a clown visit: a timer counts down while the Player can take the balloon by holding
 * Interact or the gamepad south button inside the trigger. Taking the balloon and timing out both
 * play the exit animation and stop the side particles and hint notes. 4.2 s later the object is
 * deactivated and clownController is told the clown has left the map; only taking the balloon
 * gives the player one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

public class clown1 : MonoBehaviour
{
    public bool atClownRange;
    public GameObject balloonOutline;
    public GameObject balloon;
    public GameObject playerBalloon;

    public clownController clownController;
    public Animator anim;

    public Animator musicBox;

    public float defaultTime;
    public float timer;
    public bool timerRunning;

    private AudioSource source;

    public GameObject leaveWithBalloonSound;

    public clownsHintNotes clownsHintNotes;
    public ParticleSystem leftParticleSystem;
    public ParticleSystem rightParticleSystem;

    void OnEnable(){
        clownsHintNotes.enabled = true;
    }
    // Start is called before the first frame update
    void Start()
    {
        // Nothing here resets timer, so the countdown starts from whatever value it holds when the
        // object is enabled.
        timerRunning = true;
        source = gameObject.GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (timerRunning == true)
        {
            timer -= Time.deltaTime;
        }
        // Once timer reaches zero, this block repeats every frame until the object is deactivated,
        // restarting activeFalse each time; the first coroutine to finish disables the object,
        // which stops the rest.
        if(timer <= 0){
            anim.SetTrigger("exit");
            // Disabling the collider stops the range check and clearing the flag ends a range already
            // entered, so the balloon cannot be taken while leaving.
            gameObject.GetComponent<BoxCollider>().enabled = false;
            atClownRange = false;
            balloon.SetActive(false);
            leaveWithBalloonSound.SetActive(true);
            StartCoroutine(activeFalse());
            clownsHintNotes.enabled = false;
            var emissionModuleleft = leftParticleSystem.emission;
            emissionModuleleft.rateOverTime = 0f;
            var emissionModuleright = rightParticleSystem.emission;
            emissionModuleright.rateOverTime = 0f;
        }

        if(atClownRange == true)
        {
            balloonOutline.SetActive(true);
        }
        else
        {
            balloonOutline.SetActive(false);
        }

        // GetButton and isPressed react to a held button, not only a new press; the flag and
        // collider are cleared right after, so this block runs only once.
        if(atClownRange == true && Input.GetButton("Interact") || Gamepad.current != null && atClownRange == true && Gamepad.current.buttonSouth.isPressed)
        {
            timerRunning = false;
            gameObject.GetComponent<BoxCollider>().enabled = false;
            balloonOutline.SetActive(false);
            balloon.SetActive(false);
            atClownRange = false;
            playerBalloon.SetActive(true);
            clownController.haveBalloon = true;
            anim.SetTrigger("exit");
            source.Play();
            musicBox.Play("clownMusicBoxFade");
            StartCoroutine(activeFalse());
            clownsHintNotes.enabled = false;
            var emissionModuleleft = leftParticleSystem.emission;
            emissionModuleleft.rateOverTime = 0f;
            var emissionModuleright = rightParticleSystem.emission;
            emissionModuleright.rateOverTime = 0f;
        }
    }

    void OnTriggerStay(Collider other)
    {
        
        if(other.CompareTag("Player"))
        {
            atClownRange = true;
        }

    }
    void OnTriggerExit(Collider other)
    {
        
        if(other.CompareTag("Player"))
        {
            atClownRange = false;
        }
    }

    /// <summary>
    /// Besides hiding the clown, this resets clownController's animator speed to 1 and returns the
    /// music box to idle after the fade.
    /// </summary>
    IEnumerator activeFalse()
    {
        yield return new WaitForSeconds(4.2f);
        clownController.clownOnMap = false;
        clownController.anim.speed = 1f;
        this.gameObject.SetActive (false);
        musicBox.Play("idle");
    }
}
