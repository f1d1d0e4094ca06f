/*
 * While the player is inside the trigger, counts a timer down, but only during a phase this
 * screamer allows. At zero it rolls against probability. A success points the Cinemachine camera
 * at newFollowObj, shows the scare object and frame, plays the sound and rumbles the gamepad. It
 * then restores the camera after timeToRecoverCam and destroys this object after
 * timeToDestroyThis. A failed roll restarts the timer from its starting value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Cinemachine;
using UnityEngine.InputSystem;


public class randomTimeScreamer : MonoBehaviour
{
    public lightCycle lightCycle;

    public CinemachineVirtualCamera virtualCamera;

    public Transform newFollowObj;

    public bool insideColl;

    public float timer;
    /// <summary>
    /// Seconds until screamDelay points the camera back at the follow target saved in Start.
    /// </summary>
    public float timeToRecoverCam;
    /// <summary>
    /// Seconds from a successful roll until this object is destroyed.
    /// </summary>
    public float timeToDestroyThis;

    public AudioSource source;

    private Transform defaultFollowObj;

    /// <summary>
    /// The inspector timer value, copied in Start and used to restart the countdown after a failed
    /// roll.
    /// </summary>
    private float defaultTimer;

    public GameObject animator;

    [Range(0, 100)]
    public int probability;

    public float vibrationDuration = 0.45f;
    public float leftMotorStrength = 1f;
    public float rightMotorStrength = 1f;

    /// <summary>
    /// With both flags set, the timer runs in both phases; with neither set, it never runs and no
    /// roll happens.
    /// </summary>
    public bool dayScreamer;
    public bool nightScreamer;

    public GameObject frame;

    private void Start()
    {
        // Guarda el objetivo de seguimiento por defecto en una variable
        defaultFollowObj = virtualCamera.m_Follow;

        // Guarda el timerVariable por defecto en una variable
        defaultTimer = timer;
    }

    void Update()
    {

        if (insideColl)
        {
            if (dayScreamer && lightCycle.isNight == false)
            {
                timer -= Time.deltaTime;
            }

            if (nightScreamer && lightCycle.isNight == true)
            {
                timer -= Time.deltaTime;
            }
        }


        //Cuando el time es <= 0, volvemos a poner el tiempo al tiempo por defecto y ponemos la animación del grito
        if(timer <= 0)
        {
            // Random.Range with ints excludes 101, so rolls are 1 to 100: probability 0 never
            // triggers and 100 always does.
            if(Random.Range(1,101) <= probability)
            {
                StartCoroutine(screamDelay());
                StartCoroutine(destroyGameObject());

                // Pushes the next roll 8 s away. If timeToDestroyThis is shorter, the object is
                // gone before that roll comes.
                timer = 8f;

                virtualCamera.m_Follow = newFollowObj;

                animator.SetActive(true);
                source.Play();
                frame.SetActive(true);
                // The rumble starts 0.2 s after the scare begins.
                Invoke("Vibration", 0.2f);
            }
            else
            {
                timer = defaultTimer;   
                Debug.Log("no ha habido suerte");
            }
        }
    }

    IEnumerator screamDelay()
    {
        yield return new WaitForSeconds(timeToRecoverCam);
        virtualCamera.m_Follow = defaultFollowObj;
    }

    IEnumerator destroyGameObject()
    {
        yield return new WaitForSeconds(timeToDestroyThis);
        Destroy(gameObject);
    }

    //Detecting the limits
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            insideColl = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            insideColl = false;
        }
    }



    /// <summary>
    /// Motor strengths are 0–1 values. StopVibration checks for the pad again because it can
    /// disconnect during the rumble.
    /// </summary>
    void Vibration()
    {
        if (Gamepad.current != null)
        {
            Gamepad.current.SetMotorSpeeds(leftMotorStrength, rightMotorStrength);
            Invoke("StopVibration", vibrationDuration);
        }
    }

    void StopVibration()
    {
        if (Gamepad.current != null)
        {
            Gamepad.current.SetMotorSpeeds(0f, 0f);
        }

    }
}
