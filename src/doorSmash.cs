/*
 * Plays a smash sound and a short gamepad rumble when an Enemy-tagged collider enters the trigger.
 * alreadyPlayed then blocks repeats until the cooldown coroutine clears it 120 s later.
 * StopVibration is invoked after vibrationDuration to zero the motors, and nothing rumbles when no
 * gamepad is connected.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using System.Collections;

public class doorSmash : MonoBehaviour
{
    private AudioSource myAudioSource;

    /// <summary>
    /// Lockout flag. Public, so it stays visible in the Inspector while the 120 s cooldown runs.
    /// </summary>
    public bool alreadyPlayed = false;

    public float vibrationDuration = 0.5f;
    public float leftMotorStrength = 0.5f;
    public float rightMotorStrength = 0.5f;

    private void Start()
    {
        myAudioSource = GetComponent<AudioSource>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Enemy") && !alreadyPlayed)
        {
            myAudioSource.Play();
            alreadyPlayed = true;
            StartCoroutine(cooldown());

            if (Gamepad.current != null)
            {
                Gamepad.current.SetMotorSpeeds(leftMotorStrength, rightMotorStrength);
                Invoke("StopVibration", vibrationDuration);
            }
        }
    }

    IEnumerator cooldown()
    {
        yield return new WaitForSeconds(120);
        alreadyPlayed = false;
    }

    private void StopVibration()
    {
        if (Gamepad.current != null)
        {
            Gamepad.current.SetMotorSpeeds(0f, 0f);
        }
    }
}
