/*
 * Outer trigger of a door shared with cabinDoorInterior. A Player or Clown entering while the door
 * is closed opens it with randomized volume and pitch, and a Player leaving closes it unless
 * middle is set. Each trigger keeps the two closed flags in step by writing the other component's
 * flag, and a short coroutine clears the animator triggers after every Player exit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cabinDoor : MonoBehaviour
{
    [Header("States")]
    public bool closed = true;

    public Animator door;
    
    public GameObject interiorTrigger;
    public AudioSource source;

    public AudioClip openDoorSfx;
    public AudioClip closeDoorSfx;
    public AudioClip doorSmash;

    public bool middle;


    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider other){
        if(other.CompareTag("Player")){
            if(closed == true){
                door.SetTrigger("OpenFromOutside");
                // Volume and pitch are randomized before each play so repeats vary; PlayOneShot
                // uses the values set just before it.
                source.GetComponent<AudioSource>().volume = Random.Range(0.5f, 0.9f);
                source.GetComponent<AudioSource>().pitch = Random.Range(0.85f, 1.1f);
                source.PlayOneShot(openDoorSfx);
                closed = false;
                // The state is mirrored into the interior trigger so that side does not open an
                // already open door again.
                interiorTrigger.GetComponent<cabinDoorInterior>().closed = false;
            }
        }
        if(other.CompareTag("Clown")){
            if(closed == true){
                door.SetTrigger("OpenFromOutside");
                source.GetComponent<AudioSource>().volume = Random.Range(0.9f, 0.95f);
                source.GetComponent<AudioSource>().pitch = Random.Range(0.85f, 1.1f);
                source.PlayOneShot(doorSmash);
                closed = false;
                interiorTrigger.GetComponent<cabinDoorInterior>().closed = false;
            }
        }
    }

    void OnTriggerExit(Collider other){
        if(other.CompareTag("Player")){
            // Setting middle to true keeps the door open when the player leaves this trigger.
            if(closed == false && middle == false){
                door.SetTrigger("CloseFromInside");
                source.GetComponent<AudioSource>().volume = Random.Range(0.5f, 0.9f);
                source.GetComponent<AudioSource>().pitch = Random.Range(0.85f, 1.1f);
                source.PlayOneShot(closeDoorSfx);
                closed = true;
                interiorTrigger.GetComponent<cabinDoorInterior>().closed = true;

                // Both close triggers are set together here, so the close sound plays twice, each
                // time with separately randomized settings.
                door.SetTrigger("CloseFromOutside");
                source.GetComponent<AudioSource>().volume = Random.Range(0.5f, 0.9f);
                source.GetComponent<AudioSource>().pitch = Random.Range(0.85f, 1.1f);
                source.PlayOneShot(closeDoorSfx);
                closed = true;
                interiorTrigger.GetComponent<cabinDoorInterior>().closed = true;
            }
        }
        if(other.CompareTag("Player")){
            StartCoroutine(ResetTrigger());
        }
        
    }

    /// <summary>
    /// All three triggers are cleared 0.1 s after a Player exit, so one the animator has not
    /// consumed cannot fire a later transition.
    /// </summary>
    IEnumerator ResetTrigger()
    {
        yield return new WaitForSeconds(0.1f);
        door.ResetTrigger("CloseFromOutside");
        door.ResetTrigger("CloseFromInside");
        door.ResetTrigger("OpenFromOutside");
    }
}
