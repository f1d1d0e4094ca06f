using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Candle timer. It burns down while the player is inside the house and refills outside. Passing
/// 66, 33 and 0 puts out one candle each, and reaching 0 summons the shadow monster.
/// </summary>
public class candleMonster : MonoBehaviour
{
    private AudioSource audioSource;

    public GameObject candleLight1;
    public GameObject candleLight2;
    public GameObject candleLight3;

    public GameObject smokePart1;
    public GameObject smokePart2;
    public GameObject smokePart3;

    public GameObject shadowMonster;
    public GameObject shadowBed;

    public Animator shadowMonsterAnim;
    public Animator shadowBedAnim;

    public Animator shadowSound;

    public bool insideHouse;
    public bool timeWorking;

    public bool restartCandle;

    public float timer;

    //limits
    public const float minFloatValue = -60f;
    public const float maxFloatValue = 100f;

    //sound that will be played once
    private bool played1;
    private bool played2;
    private bool played3;

    //modifiers of timers
    public float timeDecreaseSpeed;
    public float timeIncreaseSpeed;

    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if(insideHouse)
        {
            if(timeWorking == true)
            { 
                timer -= timeDecreaseSpeed * Time.deltaTime;
            }

        }
        else
        {
            if(timeWorking == true)
            { 
                timer += timeIncreaseSpeed * Time.deltaTime;
            }
        }

        // Keeps the timer between -60 and 100. The floor leaves room for the 55-second drop below
        // zero.
        timer = Mathf.Clamp(timer, minFloatValue, maxFloatValue);

        if(timer <= 66)
        {
            candleLight3.SetActive(false);
            smokePart3.SetActive(true);

            // Each played flag limits the sound to one play per threshold crossing. Going back
            // above the threshold re-arms it.
            if(played1 == false)
            { 
            audioSource.Play();
            played1 = true;
            }
        }
        else{
            candleLight3.SetActive(true);
            smokePart3.SetActive(false);

            played1 = false;
        }

        if(timer <= 33)
        {
            candleLight2.SetActive(false);
            smokePart2.SetActive(true);

            if(played2 == false)
            { 
            audioSource.Play();
            played2 = true;
            }
            

        }
        else
        {
            candleLight2.SetActive(true);
            smokePart2.SetActive(false);

            played2 = false;
        }

        
        // The window from 0 to -0.9 lets the spawn fire only once. Subtracting 55 moves the timer
        // out of that window, for example from -0.1 to -55.1, and played3 keeps the timer rising
        // back through it from spawning again until the shadow monster restarts the candle.
        if(timer <= 0 && timer >=-0.9 && played3 == false)
        {

            //we'll have 55 sec to save the player and we'll reset the timer...
            timer = timer-55;

            candleLight1.SetActive(false);
            smokePart1.SetActive(true);

            //shadow appearing
            shadowBed.SetActive(true);
            shadowBedAnim.Play("shadowMonsterOut");

            shadowMonster.SetActive(true);
            shadowMonsterAnim.Play("shadowSpawn");

            //sound
            shadowSound.Play("shadowMonsterSoundIn");


            StartCoroutine(startMoving());

            if(played3 == false)
            { 
            audioSource.Play();
            played3 = true;
            }
        }

        // Set by the shadow monster after it finishes. This relights the first candle and re-arms
        // all three sounds.
        if(restartCandle)
        {
            candleLight1.SetActive(true);
            smokePart1.SetActive(false);

            restartCandle = false;

            played1 = false;
            played2 = false;
            played3 = false;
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

    IEnumerator startMoving()
    {
        yield return new WaitForSeconds(3.7f);
        // Waits 3.7 seconds so the spawn animation can play before the monster chases and can
        // collide.
        shadowMonster.GetComponent<shadowMonsterController>().followPlayer = true;

        shadowMonster.GetComponent<BoxCollider>().enabled = true;
    }
}
