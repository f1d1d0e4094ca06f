/*
 * Counts a timer down on every frame, clamped to [-1, 600], and checks it only when the player
 * enters the trigger. In an allowed phase, with the timer at or below zero, it rolls against
 * probability. A success points the camera at newFollowObj, plays the sound, shows the scare
 * object and schedules destruction. A daytime success also rumbles the gamepad. A failure resets
 * the timer, and a daytime failure also raises probability by probAumentPerTry.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using Cinemachine;
using UnityEngine.InputSystem;

public class screamerPercentageAtEnter : MonoBehaviour
{
    public lightCycle lightCycle;

    public CinemachineVirtualCamera virtualCamera;

    public Transform newFollowObj;

    public float timer;
    public float timeToRecoverCam;
    public float timeToDestroyThis;

    public AudioSource source;

    private float defaultTimer;

    private Transform defaultFollowObj;

    /// <summary>
    /// The -1 floor stops the timer drifting far below zero while the player stays away, and 600
    /// caps it.
    /// </summary>
    private float floatMin = -1f;
    private float floatMax = 600f;

    public GameObject animator;

    public int probAumentPerTry;

    [Range(0, 100)]
    public int probability;

    public float vibrationDuration;
    public float leftMotorStrength;
    public float rightMotorStrength;

    public bool dayScreamer;
    public bool nightScreamer;

    private void Start()
    {
        // Guarda el objetivo de seguimiento por defecto en una variable
        defaultFollowObj = virtualCamera.m_Follow;

        // Guarda el timerVariable por defecto en una variable
        defaultTimer = timer;
    }

    void Update()
    {
        timer -= Time.deltaTime;
        timer = Mathf.Clamp(timer, floatMin, floatMax);
    }

    //Detectando si el jugador está dentro del trigger
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if(dayScreamer && lightCycle.isNight == false)
            {
                if (timer <= 0)
                {
                    // Random.Range(0, 101) returns 0 to 100. Probability 100 always succeeds, and
                    // probability 0 still succeeds on a roll of 0, 1 time in 101.
                    if (Random.Range(0, 101) <= probability)
                    {
                        StartCoroutine(screamDelay());
                        StartCoroutine(destroyGameObject());

                        timer = defaultTimer;

                        virtualCamera.m_Follow = newFollowObj;

                        source.Play();
                        animator.SetActive(true);
                        Invoke("Vibration", 0.15f);
                    }
                    else
                    {
                        timer = defaultTimer;

                        // For example, 20 with an increase of 10 becomes 30, then 40 after each
                        // failed daytime roll. Range limits only the inspector, so the value can
                        // pass 100, and after that every roll succeeds.
                        probability = probability + probAumentPerTry;

                        Debug.Log("no ha habido suerte");
                    }
                }
            }

            // The night branch has no rumble and no probability increase on failure.
            if (nightScreamer && lightCycle.isNight == true)
            {
                if (timer <= 0)
                {
                    if (Random.Range(0, 101) <= probability)
                    {
                        StartCoroutine(screamDelay());
                        StartCoroutine(destroyGameObject());

                        timer = defaultTimer;

                        virtualCamera.m_Follow = newFollowObj;

                        source.Play();
                        animator.SetActive(true);
                    }
                    else
                    {
                        timer = defaultTimer;
                        Debug.Log("no ha habido suerte");
                    }
                }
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
