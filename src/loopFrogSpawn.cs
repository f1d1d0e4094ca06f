/*
 * Runs the day and night clock, counts days, and schedules the pet pick-up offers for each day. In
 * normal mode frog and crow offers appear, in nightmare mode bat and opossum ones, and
 * startNextDay starts a fresh set of timed coroutines whenever a night ends. Each coroutine checks
 * its pick-up's used flag, waits a random time, rolls a chance based on Day and may activate the
 * offer. CheckEquippedPet, run every second and after each spawn, hides an offer for the pet
 * already equipped.
 */
using System.Collections;
using UnityEngine;

public class loopFrogSpawn : MonoBehaviour
{
    public int equippedPetID; //0 none, 1 frog, 2 bird, 3 bat, 4 opossum

    public takeFrog takeFrog;

    public crowTake crowTakeScript;

    public takeBat takeBat;

    public OpossumTake takeOpossum;

    public GameObject frogTake, crowTake, batTake, opossumTake;

    /// <summary>
    /// Seconds spent in the current phase; each counter resets to 0 when its phase ends.
    /// </summary>
    public float dayTime, nightTime;

    public bool isDay, isNight, isNightmare;

    public Animator darkFrame;

    public int Day = 1;

    void Start()
    {
        InvokeRepeating("CheckEquippedPet", 1f, 1f);

    // Day 1 starts only the frog offer, or in nightmare mode the bat and the third opossum timer.
    if(!isNightmare)
        {
            StartCoroutine(spawnFrogTake());
        }
    else
        {
            StartCoroutine(spawnBatTake());
            StartCoroutine(spawnOpossumTake3());
        }
    }

    void Update()
    {
        if (isDay)
        {
            dayTime += Time.deltaTime;
            // A day lasts 476 seconds and a night 250, so a full cycle is 726 seconds.
            if (dayTime >= 476f)
            {
                isDay = false;
                isNight = true;
                dayTime = 0f;

                // In nightmare mode darkFrame enters at the night after day 3 and leaves when any
                // night ends.
                if (isNightmare && Day == 3)
                {
                    darkFrame.SetBool("enter", true);
                }
            }
        }
        else if (isNight)
        {
            nightTime += Time.deltaTime;
            if (nightTime >= 250f)
            {
                isNight = false;
                isDay = true;
                nightTime = 0f;

                startNextDay();

                if(isNightmare)
                {
                    darkFrame.SetBool("enter", false);
                }

            }
        }
    }

    public void startNextDay()
    {
        // Day rises before the coroutines start, and each reads Day again only after its wait.
        Day++;

        if (!isNightmare)
	    {
		    StartCoroutine(spawnFrogTake());
		    StartCoroutine(spawnCrowTake());
		} 
	
	    else
	    {
		    StartCoroutine(spawnBatTake());
		    StartCoroutine(spawnOpossumTake1());
		    StartCoroutine(spawnOpossumTake2());
            StartCoroutine(spawnOpossumTake3());
	    }
    }

    IEnumerator spawnFrogTake()
    {
        if(!takeFrog.used)
        {
            float Timer = Random.Range(320f, 380f);
            yield return new WaitForSeconds(Timer);

            // Frog odds are 50% on day 1 and 70% from day 2 on.
            if (Day == 1)
            {
                if (Random.value < 0.5f)
                {
                    frogTake.SetActive(true);
                    Invoke("CheckEquippedPet", 0f);
                }
            }
            else if (Day >= 2)
            {
                if (Random.value < 0.7f)
                {
                    frogTake.SetActive(true);
                    Invoke("CheckEquippedPet", 0f);
                }
            }
        }
    }

    IEnumerator spawnCrowTake()
    {
        if(!crowTakeScript.used)
        {
            float Timer = Random.Range(15f, 60f);
            yield return new WaitForSeconds(Timer);

            // Crow odds are 75% on day 2 and certain from day 3; it starts from startNextDay only,
            // so day 2 is its first chance.
            if (Day == 2)
            {
                if (Random.value < 0.75f)
                {
                    crowTake.SetActive(true);
                    Invoke("CheckEquippedPet", 0f);
                }
            }
            else if (Day >= 3)
            {
                crowTake.SetActive(true);
                Invoke("CheckEquippedPet", 0f);
            }
        }
    }

    IEnumerator spawnBatTake()
    {
        if (!takeBat.used)
        {
            // When Start runs with dayTime at 0, this 484 to 502 second wait ends 8 to 26 seconds
            // into the first night; the offer appears with 90% odds on day 1 and always later.
            float Timer = Random.Range(484f, 502f);
            yield return new WaitForSeconds(Timer);

            if (Day == 1)
            {
                if (Random.value < 0.9f)
                {
                    batTake.SetActive(true);
                    Invoke("CheckEquippedPet", 0f);
                }
            }
            else if (Day >= 2)
            {
                batTake.SetActive(true);
                Invoke("CheckEquippedPet", 0f);
            }
        }
    }

    IEnumerator spawnOpossumTake1()
    {
        if (!takeOpossum.used)
        {
            float Timer = Random.Range(104f, 137f);
            yield return new WaitForSeconds(Timer);

            // The two checks exclude each other by Day, so each timer activates the opossum at
            // most once: 30% on day 2, 40% from day 3.
            if (Day == 2 && Random.value < 0.3f)
            {
                opossumTake.SetActive(true);
                Invoke("CheckEquippedPet", 0f);
            }

            if (Day >= 3 && Random.value < 0.4f)
            {
                opossumTake.SetActive(true);
                Invoke("CheckEquippedPet", 0f);
            }
        }
    }

    IEnumerator spawnOpossumTake2()
    {
        if (!takeOpossum.used)
        {
            float Timer = Random.Range(223f, 253f);
            yield return new WaitForSeconds(Timer);

            if (Day == 2 && Random.value < 0.3f)
            {
                opossumTake.SetActive(true);
                Invoke("CheckEquippedPet", 0f);
            }

            if (Day >= 3 && Random.value < 0.4f)
            {
                opossumTake.SetActive(true);
                Invoke("CheckEquippedPet", 0f);
            }
        }
    }

    IEnumerator spawnOpossumTake3()
    {
        if (!takeOpossum.used)
        {
            float Timer = Random.Range(342f, 327f);
            yield return new WaitForSeconds(Timer);

            // Only this timer can show the opossum on day 1, with 6% odds.
            if(Day == 1 && Random.value < 0.06f)
            {
                opossumTake.SetActive(true);
                Invoke("CheckEquippedPet", 0f);
            }

            if (Day == 2 && Random.value < 0.3f)
            {
                opossumTake.SetActive(true);
                Invoke("CheckEquippedPet", 0f);
            }

            if (Day >= 3 && Random.value < 0.4f)
            {
                opossumTake.SetActive(true);
                Invoke("CheckEquippedPet", 0f);
            }
        }
    }

    /// <summary>
    /// Only the offer of the pet already equipped is hidden, since equippedPetID can match one
    /// branch at most.
    /// </summary>
    void CheckEquippedPet()
    {
        if (frogTake.activeSelf && equippedPetID == 1)
        {
            frogTake.SetActive(false);
        }
        else if (crowTake.activeSelf && equippedPetID == 2)
        {
            crowTake.SetActive(false);
        }
        else if (batTake.activeSelf && equippedPetID == 3)
        {
            batTake.SetActive(false);
        }
        else if (opossumTake.activeSelf && equippedPetID == 4)
        {
            opossumTake.SetActive(false);
        }
    }
}
