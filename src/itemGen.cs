/*
 * Runs a timed random roll that now and then sends a crow to drop a stick, fiber or iris coin at
 * this spot, and lets the player collect it by interacting inside the trigger. Update starts the
 * loop once the player controller reports time running. After timeToStart, GenerateRandomNumber
 * rolls every timeToGenerateAgain seconds. A successful roll sets filled, shows the crow and giver
 * entity, and starts a per-item coroutine that swaps crow for item after 3 seconds and re-enables
 * the box collider. randomSelectItem is shared state: a positive value picks the item to try, and
 * a negative value marks the item waiting, which OnTriggerStay reads to credit moneyCount, unlock
 * the recycler slot and run the achievement and challenge hooks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

public class itemGen : MonoBehaviour
{
    public moneyCount moneyCount;
    public playerController playerController;

    public GameObject crowGiveEntity;

    // Objects
    public GameObject stickItem;
    public GameObject fiberItem;
    public GameObject irisCoinItem;

    //crows
    public GameObject stickCrow;
    public GameObject fiberCrow;
    public GameObject irisCrow;

    //outline
    public GameObject outlineStick;
    public GameObject outlineFiber;
    public GameObject outlineIrisCoin;

    //icons
    public GameObject stickIcon;
    public GameObject fiberIcon;
    public GameObject irisCoinIcon;
    public GameObject stickRecycler;
    public GameObject fiberRecycler;
    public GameObject coinRecycler;

    //bool checkers
    public bool filled;
    /// <summary>
    /// Holds 1, 2 or 3 while a tick tries that item; after the roll it is negated (-1 stick, -2
    /// fiber, -3 iris coin) so the branches below do not run again and pickup knows which item is
    /// on the ground.
    /// </summary>
    public int randomSelectItem;
    public float timeToStart;
    public float timeToGenerateAgain;
    /// <summary>
    /// Guards Update so the generation coroutine is started just once.
    /// </summary>
    private bool actived;
    public recycler recycler;

    public GameObject challenge1_1;
    public GameObject challenge1_2;

    public bool isNightmare;


    public itemGenCoinController itemGenCoinController;

    public AchievementTest achievementTest;

    // Update is called once per frame
    void Update()
    {
        if(playerController.timeIsRunning && !actived)
        {
            actived = true;
            StartCoroutine(TimeToStartGenerating());
        }
    }

    IEnumerator TimeToStartGenerating()
    {
        yield return new WaitForSeconds(timeToStart);
        StartCoroutine(GenerateRandomNumber());
    }

    IEnumerator GenerateRandomNumber()
    {
        // Loops for the life of this component; while filled is true no new roll is made, because
        // randomSelectItem keeps its negative code and none of the positive branches match.
        while(true)
        {
            if(!filled)
            {
            // Integer Random.Range excludes the upper bound, so this picks 1, 2 or 3 with equal
            // odds; the outlines are hidden on every unfilled tick.
            randomSelectItem = Random.Range(1, 4);
            //desativar modelos
            outlineStick.SetActive(false);
            outlineFiber.SetActive(false);
            outlineIrisCoin.SetActive(false);
            }

            //si es el NUM 1
            if(randomSelectItem == 1)
            {
                Debug.Log("Stick Selected");
                // Negated before the chance check, so a failed attempt also leaves -1 here until
                // the next tick rerolls.
                randomSelectItem = -1;
                // The integer range 0..100 holds 101 values and 0 to 4 pass: 5/101, about 4.95%
                // per stick attempt.
                if(Random.Range(0,101) < 5)
                {
                    Debug.Log("Success Stick");
                    filled = true;
                    crowGiveEntity.SetActive(true);
                    stickCrow.SetActive(true);
                    StartCoroutine(stickGen());
                    // Hides the crow giver entity 6 seconds after success, 3 seconds after the
                    // item swap.
                    StartCoroutine(disableMover());
                }
                else
                {
                    Debug.Log("Failed Stick");
                }
            }

            //Si es NUM 2
            if(randomSelectItem == 2)
            {
                Debug.Log("Fiber Selected");
                randomSelectItem = -2;
                // The range 0..1000 holds 1001 values and 0 to 46 pass: 47/1001, about 4.7% per
                // fiber attempt.
                if(Random.Range(0,1001) < 47)
                {
                    Debug.Log("Success Fiber");
                    filled = true;
                    crowGiveEntity.SetActive(true);
                    fiberCrow.SetActive(true);
                    StartCoroutine(fiberGen());
                    StartCoroutine(disableMover());
                }
                else
                {
                    Debug.Log("Failed Fiber");
                }
            }

            //Si es NUM 3
            if(randomSelectItem == 3)
            {
                Debug.Log("IrisCoin Selected");
                randomSelectItem = -3;
                // Only 0 passes out of 101 values, about 0.99% per coin attempt.
                if(Random.Range(0,101) < 1)
                {
                    Debug.Log("Success IrisCoin");
                    filled = true;
                    crowGiveEntity.SetActive(true);
                    irisCrow.SetActive(true);
                    StartCoroutine(coinGen());
                    StartCoroutine(disableMover());
                }
                else
                {
                    Debug.Log("Failed IrisCoin");
                }
            }
            
            //tiempo para repetir la funcion
            yield return new WaitForSeconds(timeToGenerateAgain);
        }
    }

    IEnumerator stickGen()
    {
        yield return new WaitForSeconds(3);
        stickItem.SetActive(true);
        stickCrow.SetActive(false);

        // Re-enabled here so the item can be picked up once it appears; OnTriggerStay turns it off
        // again on pickup.
        gameObject.GetComponent<BoxCollider>().enabled = true;  
    }

   IEnumerator fiberGen()
    {
        yield return new WaitForSeconds(3);
        fiberItem.SetActive(true);
        fiberCrow.SetActive(false);

        gameObject.GetComponent<BoxCollider>().enabled = true;  
    }

    IEnumerator coinGen()
    {
        yield return new WaitForSeconds(3);
        irisCoinItem.SetActive(true);
        irisCrow.SetActive(false);
        gameObject.GetComponent<BoxCollider>().enabled = true;  
        if(isNightmare)
        {
            // In nightmare mode, sets the coin controller's currentTime to its timeToSpawnCoin
            // value once the coin appears.
            itemGenCoinController.currentTime = itemGenCoinController.timeToSpawnCoin;
        }
    }

    void OnTriggerStay(Collider other)
    {
        // Accepts the Interact button or the gamepad south button, held while the player stands in
        // the trigger.
        if((other.CompareTag("Player") && Input.GetButton("Interact")) || (Gamepad.current != null && other.CompareTag("Player") && Gamepad.current.buttonSouth.isPressed))
        {
            filled = false;
            // Disabling the collider stops OnTriggerStay from firing next frame, so one press
            // credits one item; clearing filled lets the next loop tick roll again.
            gameObject.GetComponent<BoxCollider>().enabled = false;
            gameObject.GetComponent<AudioSource>().Play();
            
            // The negative code set at roll time selects which counter, icon, recycler slot and
            // unlock flag are updated.
            if(randomSelectItem == -1)
            {
                moneyCount.numStick++;
                stickIcon.SetActive(true);
                stickRecycler.SetActive(true);
                stickItem.SetActive(false);
                recycler.stickUnlock = true;
                achievementTest.achievement3check();
                if(challenge1_1 != null && challenge1_1.activeSelf)
                {
                    challenge1_1.GetComponent<challengeProgress>().ProgressChallenge();
                }
            }
            if(randomSelectItem == -2)
            {
                moneyCount.numFiber++;
                fiberIcon.SetActive(true);
                fiberRecycler.SetActive(true);
                fiberItem.SetActive(false);
                recycler.fiberUnlock = true;
                achievementTest.achievement3check();
                if(challenge1_2 != null && challenge1_2.activeSelf)
                {
                    challenge1_2.GetComponent<challengeProgress>().ProgressChallenge();
                }
            }
            if(randomSelectItem == -3)
            {
                moneyCount.numIrisCoin++;
                irisCoinIcon.SetActive(true);
                coinRecycler.SetActive(true);
                irisCoinItem.SetActive(false);
                recycler.coinUnlock = true;
                achievementTest.achievement3check();
            }
        }   
    }
    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player"))
        {
                // All three outlines show together whatever item is present; the generator loop
                // hides them again on its next unfilled tick.
                outlineStick.SetActive(true);
                outlineFiber.SetActive(true);
                outlineIrisCoin.SetActive(true);
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if(other.CompareTag("Player"))
        {
                outlineStick.SetActive(false);
                outlineFiber.SetActive(false);
                outlineIrisCoin.SetActive(false);
        }
    }
    IEnumerator disableMover()
    {
        yield return new WaitForSeconds(6);
        crowGiveEntity.SetActive(false);
    }
}
