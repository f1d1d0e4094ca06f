/*
 * Inner counterpart of cabinDoor on the same door. A Player entering while the door is closed
 * plays OpenFromInside and marks both triggers open, and a Player leaving closes the door unless
 * middle is set. Only the Player tag is handled here, whereas the outer trigger also reacts to
 * Clown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cabinDoorInterior : MonoBehaviour
{
    [Header("States")]
    public bool closed = true;
    
    public Animator door;
    
    public GameObject exteriorTrigger;

    public AudioSource source;

    public AudioClip openDoorSfx;
    public AudioClip closeDoorSfx;


    public bool middle;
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
                door.SetTrigger("OpenFromInside");
                source.GetComponent<AudioSource>().volume = Random.Range(0.5f, 0.9f);
                source.GetComponent<AudioSource>().pitch = Random.Range(0.85f, 1.1f);
                source.PlayOneShot(openDoorSfx);
                closed = false;
                // This writes into the exterior component so neither side reopens a door that is
                // already open.
                exteriorTrigger.GetComponent<cabinDoor>().closed = false;
            }
        }
    }

    void OnTriggerExit(Collider other){
        if(other.CompareTag("Player")){
            if(closed == false && middle == false){
                door.SetTrigger("CloseFromOutside");
                source.GetComponent<AudioSource>().volume = Random.Range(0.5f, 0.9f);
                // This first close sound uses a slightly lower pitch range than the second one,
                // 0.8 to 1.05 against 0.85 to 1.1.
                source.GetComponent<AudioSource>().pitch = Random.Range(0.8f, 1.05f);
                source.PlayOneShot(closeDoorSfx);
                closed = true;
                exteriorTrigger.GetComponent<cabinDoor>().closed = true;

                door.SetTrigger("CloseFromInside");
                source.GetComponent<AudioSource>().volume = Random.Range(0.5f, 0.9f);
                source.GetComponent<AudioSource>().pitch = Random.Range(0.85f, 1.1f);
                source.PlayOneShot(closeDoorSfx);
                closed = true;
                exteriorTrigger.GetComponent<cabinDoor>().closed = true;
            }
        }
        if(other.CompareTag("Player")){
            StartCoroutine(ResetTrigger());
        }
        
    }

    /// <summary>
    /// This runs 0.1 s after each Player exit and clears every trigger this side sets, so stale
    /// triggers cannot fire later.
    /// </summary>
    IEnumerator ResetTrigger()
    {
        yield return new WaitForSeconds(0.1f);
        door.ResetTrigger("CloseFromInside");
        door.ResetTrigger("CloseFromOutside");
        door.ResetTrigger("OpenFromInside");
    }
}
