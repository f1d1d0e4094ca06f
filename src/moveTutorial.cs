/*
 * Shows a crow movement hint once timeToActive counts down to zero, and removes it when the
 * player's CharacterController starts moving. While speaking is true, from the hint appearing
 * until stopSpeakingTime passes, movement delays the removal by 3.5 seconds; otherwise the hint is
 * hidden and this object is destroyed at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class moveTutorial : MonoBehaviour
{
    public CharacterController playerController;
    public float timeToActive;
    public float stopSpeakingTime;
    public GameObject textTuto;
    public GameObject textBox;
    public GameObject crowImg;

    public Animator crowFrameAnim;
    public Animator crowAnim;

    private bool activated;
    private bool speaking;
    
    // Update is called once per frame
    void Update()
    {
        timeToActive -= Time.deltaTime;
        if(timeToActive <= 0 && !activated)
        {
            speaking = true;
            activated = true;
            crowImg.SetActive(true);
            textBox.SetActive(true);
            textTuto.SetActive(true);
            crowFrameAnim.SetBool("speaking", true);
            crowAnim.SetBool("speaking", true);
            StartCoroutine(stopSpeak());
        }
        // If the player moves before the timer runs out, speaking is still false, so the object is
        // destroyed without the hint ever showing.
        if(playerController.velocity.magnitude > 0)
        {
            if(!speaking)
            {
            crowImg.SetActive(false);
            textBox.SetActive(false);
            textTuto.SetActive(false);
            crowFrameAnim.SetBool("speaking", false);
            crowAnim.SetBool("speaking", false);
            Destroy(gameObject);
            }
            else
            {
                StartCoroutine(stopSpeakText());
            }
        }
    }

    /// <summary>
    /// Ends only the talking animation; the text stays up until the player moves.
    /// </summary>
    IEnumerator stopSpeak()
    {
        yield return new WaitForSeconds(stopSpeakingTime);
        crowFrameAnim.SetBool("speaking", false);
        crowAnim.SetBool("speaking", false);
        speaking = false;
    }

    
    IEnumerator stopSpeakText()
    {
        yield return new WaitForSeconds(3.5f);
        crowImg.SetActive(false);
        textBox.SetActive(false);
            textTuto.SetActive(false);
            crowFrameAnim.SetBool("speaking", false);
            crowAnim.SetBool("speaking", false);
        Destroy(gameObject);
    }
}
