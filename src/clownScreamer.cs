/*
 * Plays a one-time clown jump scare when the player enters the trigger, gated by day or night
 * mode, a cooldown timer and a random roll whose odds grow after each miss. Update counts the
 * timer down. A hit shows the clown, shakes and rotates the camera and pulses the gamepad motors,
 * then destroys this object after timeToDestroyThis.
 */
using System.Collections;
using System.Collections.Generic;
using Cinemachine;
using UnityEngine;
using UnityEngine.InputSystem;

public class clownScreamer : MonoBehaviour
{
    public lightCycle lightCycle;
    public float timer, timeToDestroyThis;
    /// <summary>
    /// The clamp holds timer between -1 and 600, so it stops falling further while waiting.
    /// </summary>
    private float floatMin = -1f, floatMax = 600f, defaultTimer;
    public int probAumentPerTry;
    public bool dayScreamer, nightScreamer;
    [Range(0, 100)] public int probability;

    public GameObject clownScreamerObj;
    public float vibrationDuration; // Duración de la vibración
    public float leftMotorStrength; // Fuerza del motor izquierdo
    public float rightMotorStrength; // Fuerza del motor derecho
    public CinemachineImpulseSource impulse;
    public Animator cameraAnim;

    void Start()
    {
        defaultTimer = timer;
    }
    void Update()
    {
        timer -= Time.deltaTime;
        timer = Mathf.Clamp(timer, floatMin, floatMax);
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // timer <= 0 is the cooldown, and every roll, hit or miss, restarts it from the value
            // captured in Start.
            if (dayScreamer && lightCycle.isNight == false && timer <= 0)
            {
                // Random.Range with ints excludes 101, so the roll is 0 to 100; with probability
                // 30, rolls 0 through 30 hit, 31 chances in 101, and probability 0 still hits on a
                // roll of 0.
                if (Random.Range(0, 101) <= probability)
                {
                    clownScreamerObj.SetActive(true);
                    StartCoroutine(destroyGameObject());
                    timer = defaultTimer;
                    Invoke("Vibration", .15f);
                }
                else
                {
                    timer = defaultTimer;
                    // The Range attribute only limits the inspector, so repeated misses can push
                    // probability past 100, after which every roll hits.
                    probability += probAumentPerTry;
                    Debug.Log("no ha habido suerte");
                }
            }
            if (nightScreamer && lightCycle.isNight && timer <= 0)
            {
                if (Random.Range(0, 101) <= probability)
                {
                    clownScreamerObj.SetActive(true);
                    StartCoroutine(destroyGameObject());
                    timer = defaultTimer;
                    Invoke("Vibration", .15f);
                }
                else
                {
                    timer = defaultTimer;
                    probability += probAumentPerTry;
                    Debug.Log("no ha habido suerte");
                }
            }
        }
    }
    IEnumerator destroyGameObject()
    {
        yield return new WaitForSeconds(timeToDestroyThis);
        clownScreamerObj.SetActive(false);//para usarlo una vez solo, se deberia desactivar el gameObject.
        // Destroying the object removes this component too, so the scare can play only once.
        Destroy(gameObject);
    }

    void Vibration()
    {
        impulse.GenerateImpulse(1f);
        // The camera Animator is enabled only for this rotation, and returnCameraControl switches
        // it off again one second later.
        cameraAnim.enabled = true;
        cameraAnim.SetTrigger("rotateScreamClown");
        Invoke("returnCameraControl", 1);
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
            Gamepad.current.SetMotorSpeeds(0, 0); // Detener la vibración
        }
    }
    void returnCameraControl()
    {
        cameraAnim.enabled = false;
    }
}
