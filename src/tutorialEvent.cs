/*
 * Runs a timed sequence of crow dialogue boxes and then the crow's departure, which leaves behind
 * a stick the player can pick up. Unless skipTuto is set, the first box appears when the player
 * enters this object's sphere trigger, or after 30 seconds if they never do; each box then starts
 * the timer for the next one through chained coroutines. A separate 152-second timer started in
 * Start shows the last box and triggers the departure, independent of that chain. customTime is
 * shared state: it must be set just before each stopVoice call, which ends the speaking animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Cinemachine;

public class tutorialEvent : MonoBehaviour
{
    public GameObject imgBox;
    public GameObject textBox;
    /// <summary>
    /// Indices 0 to 4 are all read, so the array needs at least five entries.
    /// </summary>
    public GameObject[] tutoText;

    public Animator crowAnim;
    public Animator crowFrameAnim;
    public Animator stickAnim;

    public CinemachineVirtualCamera vCam;
    public Transform newFollow;
    /// <summary>
    /// Only cached when the tutorial is not skipped, because only that path moves the camera away
    /// and back.
    /// </summary>
    Transform defaultFollow;

    /// <summary>
    /// Set by the trigger so the 30-second fallback in text0 does not show the first box a second
    /// time.
    /// </summary>
    bool stopFirstCoroutine;
    /// <summary>
    /// Seconds the crow keeps its speaking animation for the box just shown.
    /// </summary>
    float customTime;

    public GameObject crowObj;
    public GameObject newParent;
    public GameObject getableStick;
    public GameObject crowCol;

    AudioSource source;

    /// <summary>
    /// Read in Start, in OnTriggerEnter, and again when text4's timer ends, so setting it at
    /// runtime still changes the trigger and the ending.
    /// </summary>
    public bool skipTuto;

    // Start is called before the first frame update
    void Start()
    {
        source = GetComponent<AudioSource>();
        if(skipTuto == false)
        {
            defaultFollow = vCam.m_Follow;
            StartCoroutine(text0());
            // Started at the same time as text0, so its 152 seconds run from scene start
            // regardless of when the player reached the trigger.
            StartCoroutine(text4());
        }
        else
        {
            StartCoroutine(text4());
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player") && skipTuto == false)
        {
            // Disabling the collider makes this trigger fire only once.
            gameObject.GetComponent<SphereCollider>().enabled = false;
            stopFirstCoroutine = true;
            //camera
            vCam.m_Follow = newFollow;
            //text
            imgBox.SetActive(true);
            textBox.SetActive(true);
            tutoText[0].SetActive(true);
            //speaking
            crowAnim.SetBool("speaking",true);
            crowFrameAnim.SetBool("speaking",true);
            customTime = 6.1f;
            StartCoroutine(stopVoice());
            StartCoroutine(text0out());
            // The camera follows newFollow for 2.5 seconds and then returns to the target cached
            // in Start.
            StartCoroutine(cameraControlBack());
        }
    }

    IEnumerator cameraControlBack()
    {
        yield return new WaitForSeconds(2.5f);
        //camera
        vCam.m_Follow = defaultFollow;
    }

    IEnumerator text0()
    {
        yield return new WaitForSeconds(30);
        // The same display as the trigger, without the camera move, for a player who has not
        // reached the trigger within 30 seconds.
        if(stopFirstCoroutine == false)
        {
            gameObject.GetComponent<SphereCollider>().enabled = false;
            //text
            imgBox.SetActive(true);
            textBox.SetActive(true);
            tutoText[0].SetActive(true);
            //speaking
            crowAnim.SetBool("speaking",true);
            crowFrameAnim.SetBool("speaking",true);
            customTime = 6.1f;
            StartCoroutine(stopVoice());
            StartCoroutine(text0out());
        }
        
    }

    IEnumerator text0out()
    {
        yield return new WaitForSeconds(10);
        //text
        imgBox.SetActive(false);
        textBox.SetActive(false);
        tutoText[0].SetActive(false);
        // Chain timing from the first box at time T: hidden T+10, box 1 at T+26, hidden T+36, box
        // 2 at T+54, hidden T+64, box 3 at T+84, hidden T+94.
        StartCoroutine(text1());
    }

    IEnumerator text1()
    {
        yield return new WaitForSeconds(16);
        //text
        imgBox.SetActive(true);
        textBox.SetActive(true);
        tutoText[1].SetActive(true);
        //speaking
        crowAnim.SetBool("speaking",true);
        crowFrameAnim.SetBool("speaking",true);
        customTime = 5.5f;
        StartCoroutine(stopVoice());
        StartCoroutine(text1out());
    }

    IEnumerator text1out()
    {
        yield return new WaitForSeconds(10);
        //text
        imgBox.SetActive(false);
        textBox.SetActive(false);
        tutoText[1].SetActive(false);
        StartCoroutine(text2());
    }

    IEnumerator text2()
    {
        yield return new WaitForSeconds(18);
        //text
        imgBox.SetActive(true);
        textBox.SetActive(true);
        tutoText[2].SetActive(true);
        //speaking
        crowAnim.SetBool("speaking",true);
        crowFrameAnim.SetBool("speaking",true);
        customTime = 5.9f;
        StartCoroutine(stopVoice());
        StartCoroutine(text2out());
    }

    IEnumerator text2out()
    {
        yield return new WaitForSeconds(10);
        //text
        imgBox.SetActive(false);
        textBox.SetActive(false);
        tutoText[2].SetActive(false);
        StartCoroutine(text3());
    }

    IEnumerator text3()
    {
        yield return new WaitForSeconds(20);
        //text
        imgBox.SetActive(true);
        textBox.SetActive(true);
        tutoText[3].SetActive(true);
        //speaking
        crowAnim.SetBool("speaking",true);
        crowFrameAnim.SetBool("speaking",true);
        customTime = 3.7f;
        StartCoroutine(stopVoice());
        StartCoroutine(text3out());
    }

    IEnumerator text3out()
    {
        yield return new WaitForSeconds(10);
        //text
        imgBox.SetActive(false);
        textBox.SetActive(false);
        tutoText[3].SetActive(false);
    }

    IEnumerator text4()
    {
        yield return new WaitForSeconds(152);
        // Evaluated when the timer ends, not when it started, so a skipTuto set after Start leads
        // straight to leaveMap.
        if(skipTuto == false)
        {
            //text
        imgBox.SetActive(true);
        textBox.SetActive(true);
        tutoText[4].SetActive(true);
        //speaking
        crowAnim.SetBool("speaking",true);
        crowFrameAnim.SetBool("speaking",true);
        customTime = 8;
        StartCoroutine(stopVoice());
        StartCoroutine(text4out());
        StartCoroutine(leaveMap());
        }
        else
        {
            StartCoroutine(leaveMap());
        }
        
    }

    IEnumerator text4out()
    {
        yield return new WaitForSeconds(12);
        //text
        imgBox.SetActive(false);
        textBox.SetActive(false);
        tutoText[4].SetActive(false);
    }

    IEnumerator leaveMap()
    {
        yield return new WaitForSeconds(8);
        // Reparenting detaches the crow from its current hierarchy before its destroy animation
        // plays.
        crowObj.transform.parent = newParent.transform;
        stickAnim.SetBool("destroy",true);
        crowAnim.SetBool("destroy",true);
        // Uses the AudioSource fetched in Start, so this object must have one.
        source.Play();
        StartCoroutine(spawnStick());
    }

    IEnumerator spawnStick()
    {
        // The stick appears 1.55 seconds into the destroy animations, and the crow's collider
        // object is switched off at the same moment.
        yield return new WaitForSeconds(1.55f);
        getableStick.SetActive(true);
        crowCol.SetActive(false);
    }

    IEnumerator stopVoice()
    {
        // WaitForSeconds is built when the coroutine first runs, which happens inside
        // StartCoroutine, so customTime must be set before that call; a later change does not
        // affect a wait already in progress.
        yield return new WaitForSeconds(customTime);
        //speaking
        crowAnim.SetBool("speaking",false);
        crowFrameAnim.SetBool("speaking",false);
    }
}
