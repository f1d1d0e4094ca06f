/*
 * Runs a one-shot scare. Once all three fish kinds have been caught, a timer counts down only
 * while the player is inside the house trigger. At zero it plays music, starts the fish animation,
 * closes the closet and shop, and points the camera at another target. Coroutines then slow the
 * animation at 5 s and 8 s, end it at 11 s, and restore the camera after timeToRecoverCam.
 */
using Cinemachine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class fishScreamer : MonoBehaviour
{
    public shopManager shopManager;
    public closet closet;
    public fishingSite fishingSite;
    public float remainingTime;
    public AudioSource music;
    public Animator fishAnim;
    public bool insideHouse;
    bool activated;
    public CinemachineVirtualCamera cam;
    public Transform newFollowObj;
    Transform defaultFollowObj;
    public float timeToRecoverCam;
    // Start is called before the first frame update
    void Start()
    {
        // Cached before any change, so camRecover can put the original follow target back.
        defaultFollowObj = cam.m_Follow;
    }

    // Update is called once per frame
    void Update()
    {
        if(fishingSite.bigCatched == true && fishingSite.midCatched == true && fishingSite.smallCatched == true && insideHouse == true)
        {
            remainingTime -= Time.deltaTime;
        }

        // This is checked apart from the countdown, so a remainingTime already at or below zero
        // fires on the first frame; activated stops it from firing twice.
        if(remainingTime <= 0f && activated == false)
        {
            activated = true;
            music.Play();
            fishAnim.SetBool("active", true);
            StartCoroutine(slowDown1());
            StartCoroutine(slowDown2());
            StartCoroutine(stopFish());
            cam.m_Follow = newFollowObj;
            StartCoroutine(camRecover());
            closet.CloseCloset();
            shopManager.CloseShop();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            insideHouse = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            insideHouse = false;
        }
    }

    IEnumerator camRecover()
    {
        yield return new WaitForSeconds(timeToRecoverCam);
        cam.m_Follow = defaultFollowObj;
    }

    IEnumerator slowDown1()
    {
        yield return new WaitForSeconds(5f);
        fishAnim.speed = 0.5f;
    }

    IEnumerator slowDown2()
    {
        yield return new WaitForSeconds(8f);
        fishAnim.speed = 0.23f;
    }

    IEnumerator stopFish()
    {
        yield return new WaitForSeconds(11);
        fishAnim.SetBool("active", false);
    }
}
