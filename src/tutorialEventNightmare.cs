/*
 * Plays the shrine tutorial when the player enters its trigger, unless skipTuto is set. The camera
 * follows newFollow for 2 seconds while a chain of coroutines shows three texts 10 seconds apart,
 * each with a shrine speaking animation. Eight seconds after the third text appears, the
 * challenges object is activated and a PlayerPrefs flag is saved.
 */
using System.Runtime.CompilerServices;
using System.Collections;
using UnityEngine;
using Cinemachine;

public class tutorialEventNightmare : MonoBehaviour
{
    public GameObject imgBox;
    public GameObject textBox;
    public GameObject[] tutoText;
    public Animator shrineAnim;
    public Animator shrineFrameAnim;
    public CinemachineVirtualCamera vCam;
    public Transform newFollow;
    private Transform defaultFollow;
    private float customTime = 5f;
    private AudioSource source;
    public GameObject challenges;
    public bool skipTuto;

    void Start()
    {
        source = GetComponent<AudioSource>();
        // Saved here so cameraControlBack can restore the camera's original follow target.
        defaultFollow = vCam.m_Follow;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && skipTuto == false)
        {
            // Disabled at once, so a second entry cannot start the sequence again.
            GetComponent<SphereCollider>().enabled = false;
            source.Play();
            vCam.m_Follow = newFollow;
            StartCoroutine(startEvent());
            StartCoroutine(cameraControlBack());
        }
    }

    IEnumerator startEvent()
    {
        yield return new WaitForSeconds(0.58f);
        GetComponent<SphereCollider>().enabled = false;
        imgBox.SetActive(true);
        textBox.SetActive(true);
        tutoText[0].SetActive(true);
        shrineAnim.SetBool("speaking", true);
        shrineFrameAnim.SetBool("speaking", true);
        // Set before stopVoice starts, because the coroutine reads customTime as soon as it
        // starts, when it creates its wait. This first voice stops 5.65 seconds after the text
        // appears.
        customTime = 5.65f;
        StartCoroutine(stopVoice());
        StartCoroutine(text1());
    }

    IEnumerator cameraControlBack()
    {
        yield return new WaitForSeconds(2f);
        vCam.m_Follow = defaultFollow;
    }

    IEnumerator text1()
    {
        yield return new WaitForSeconds(10f);
        tutoText[0].SetActive(false);
        tutoText[1].SetActive(true);

        shrineAnim.SetBool("speaking", true);
        shrineFrameAnim.SetBool("speaking", true);
        customTime = 5f;
        StartCoroutine(stopVoice());
        StartCoroutine(text2());
    }

    IEnumerator text2()
    {
        yield return new WaitForSeconds(10f);
        tutoText[1].SetActive(false);
        tutoText[2].SetActive(true);
        shrineAnim.SetBool("speaking", true);
        shrineFrameAnim.SetBool("speaking", true);
        customTime = 6.8f;
        StartCoroutine(stopVoice());
        // Counting from entry, the texts appear at 0.58, 10.58 and 20.58 seconds, the challenges
        // at 28.58, and the boxes close at 30.58.
        StartCoroutine(text2out());
        StartCoroutine(activeChallenges());
    }

    IEnumerator text2out()
    {
        yield return new WaitForSeconds(10f);
        imgBox.SetActive(false);
        textBox.SetActive(false);
        tutoText[2].SetActive(false);
    }

    IEnumerator activeChallenges()
    {
        yield return new WaitForSeconds(8f);
        challenges.SetActive(true);
        // Stores the flag in PlayerPrefs under canSkipTutorial2 and saves it to disk at once.
        PlayerPrefs.SetInt("canSkipTutorial2", 1);
        PlayerPrefs.Save();
    }

    IEnumerator stopVoice()
    {
        yield return new WaitForSeconds(customTime);
        shrineAnim.SetBool("speaking", false);
        shrineFrameAnim.SetBool("speaking", false);
    }
}
