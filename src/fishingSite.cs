/*
 * Runs a fishing spot as a phase machine driven by Interact presses inside its trigger. The phases
 * are buying the rod for 6 sticks and 6 fibers, waiting, casting, a random 28–48 s bite, catching
 * and taking the catch, and then the spot loops back to waiting. Each step clears its phase flag
 * and disables the box collider, and a coroutine later sets the next flag and re-enables it, so a
 * held button cannot run two steps at once. One roll of 0–99 picks trash or a small, mid or big
 * fish: selectFish shows the catch, and TakeFish pays money, marks the trophy and advances
 * challenges.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

public class fishingSite : MonoBehaviour
{
    /// <summary>
    /// In the normal flow at most one flag is true at a time; faseFishing only marks the wait for a
    /// bite and has no Interact branch.
    /// </summary>
    public bool faseCompra, faseWaiting, faseFishing, faseCatch, faseTake;
    public moneyCount moneyCount;
    public Animator needs;
    public GameObject outline1, outline2, fishingRod, needsObj, rope, hook;
    public GameObject fish1, fish2, fish3, wheelTire;
    public Animator fishingRodAnim, fishSplash;
    public ParticleSystem splashPart, fishSplashPart, splashExit, getFish, getCoin;
    public AudioSource takeFishSfx, takeTrashSfx, fishingRodAudio;
    public AudioClip buildFish, throwFish, takeFish, noMaterials;
    public GameObject strugglingAudio;
    public Animator coinUI;
    public GameObject trophyBig, trophyMid, trophySmall, trophyTrash;
    /// <summary>
    /// Set when a kind is first caught and never cleared here; fishScreamer reads the three fish
    /// flags.
    /// </summary>
    public bool bigCatched, midCatched, smallCatched, trashCatched;
    /// <summary>
    /// onCD throttles the missing-materials sound; onRange records whether the player is inside,
    /// for interactCD.
    /// </summary>
    bool onCD, onRange;
    int randomNumber;

    //challenge 2 score
    public GameObject challenge2_1, challenge2_2, challenge2_3;

    //fish probs
    [SerializeField] int prob1, prob2, prob3, prob4;

    /// <summary>
    /// The roll thresholds work like this: 0–9 is trash, prob1 up to prob2-1 is small, prob3 up to
    /// prob4-1 is mid, and anything else is big.
    /// </summary>
    void Start()
    {
        // Defaults give 10% trash, 30% small (10–39), 40% mid (40–79) and 20% big (80–99).
        prob1 = 10;
        prob2 = 40;
        prob3 = 40;
        prob4 = 80;
    }

    void OnTriggerStay(Collider other)
    {
        if(faseCompra == true)
        {
            // && binds tighter than ||, so this reads as (player and keyboard Interact) or
            // (gamepad present, player and south button).
            if(other.CompareTag("Player") && Input.GetButton("Interact") || Gamepad.current != null && other.CompareTag("Player") && Gamepad.current.buttonSouth.isPressed)
            {
                if(moneyCount.numStick >= 6 && moneyCount.numFiber >= 6)
                {
                    Buy();
                }
                
                //sfx si falta material
                else if(onCD == false)
                {
                    // Without the 1 s cooldown the sound would replay on every physics step while
                    // the button is held.
                    onCD = true;
                    fishingRodAudio.PlayOneShot(noMaterials);
                    outline1.SetActive(false);
                    outline2.SetActive(false);
                    StartCoroutine(interactCD());
                }
                
            }
        }

        if(faseWaiting == true)
        {
            if(other.CompareTag("Player") && Input.GetButton("Interact") || Gamepad.current != null && other.CompareTag("Player") && Gamepad.current.buttonSouth.isPressed)
            {
                ThrowFishingRod();
            }
        }

        if(faseCatch == true)
        {
            if(other.CompareTag("Player") && Input.GetButton("Interact") || Gamepad.current != null && other.CompareTag("Player") && Gamepad.current.buttonSouth.isPressed)
            {
                CatchFish();
            }
        }

        if(faseTake == true)
        {
            if(other.CompareTag("Player") && Input.GetButton("Interact") || Gamepad.current != null && other.CompareTag("Player") && Gamepad.current.buttonSouth.isPressed)
            {
                TakeFish();
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // The prompt and outline react only in an interactive phase, so nothing pops up while the
        // line is out or between steps.
        if(faseCompra == true || faseWaiting == true || faseCatch == true || faseTake == true)
        {
            if(other.CompareTag("Player"))
            {
                onRange = true;
                needs.SetBool("popUp", true);
                outline1.SetActive(true);
                outline2.SetActive(true);
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if(faseCompra == true || faseWaiting == true || faseCatch == true || faseTake == true)
        {
            if(other.CompareTag("Player"))
            {
                onRange = false;
                needs.SetBool("popUp", false);
                outline1.SetActive(false);
                outline2.SetActive(false);
            }
        }
    }

    void Buy()
    {
        faseCompra = false;
        // Turning the collider off stops OnTriggerStay at once; re-enabling it in UseCDBuy lets
        // the trigger detect the player again.
        gameObject.GetComponent<BoxCollider>().enabled = false;
        needs.SetBool("popUp", false);
        moneyCount.numStick -= 6;
        moneyCount.numFiber -= 6;
        fishingRodAnim.Play("fishingRodBuild");
        fishingRodAudio.PlayOneShot(buildFish);
        StartCoroutine(activeRopeAndHook());
        fishingRod.GetComponent<SpriteRenderer>().enabled = true;
        outline1.SetActive(false);
        outline2.SetActive(false);
        StartCoroutine(UseCDBuy());
    }

    IEnumerator activeRopeAndHook()
    {
        yield return new WaitForSeconds(0.5f);
        rope.SetActive(true);
        hook.SetActive(true);
    }

    IEnumerator UseCDBuy()
    {
        yield return new WaitForSeconds(1.8f);
        faseWaiting = true;
        needsObj.SetActive(false);
        gameObject.GetComponent<BoxCollider>().enabled = true;
    }

    void ThrowFishingRod()
    {
        faseWaiting = false;
        gameObject.GetComponent<BoxCollider>().enabled = false;
        fishingRodAnim.SetTrigger("throw");
        fishingRodAudio.PlayOneShot(throwFish);
        outline1.SetActive(false);
        outline2.SetActive(false);
        splashPart.Play();
        faseFishing = true;
        StartCoroutine(lookForFish());
    }

    IEnumerator lookForFish()
    {
        // Float Range: the bite comes at any moment between 28 and 48 seconds after the cast.
        float delay = UnityEngine.Random.Range(28f, 48f);
        yield return new WaitForSeconds(delay);
        Debug.Log("Hokeed at " + delay + " seconds");
        fishingRodAnim.SetTrigger("hokeed");
        strugglingAudio.SetActive(true);
        fishSplash.Play("fishSplashParticle");
        fishSplashPart.Play();
        faseFishing = false;
        faseCatch = true;
        gameObject.GetComponent<BoxCollider>().enabled = true;
    }

    void CatchFish()
    {
        faseCatch = false;
        gameObject.GetComponent<BoxCollider>().enabled = false;
        fishingRodAnim.SetTrigger("catch");
        fishingRodAudio.PlayOneShot(takeFish);
        strugglingAudio.SetActive(false);
        outline1.SetActive(false);
        outline2.SetActive(false);
        fishSplashPart.Stop();
        fishSplash.SetTrigger("catched");
        splashExit.Play();
        // Integer Range excludes the upper bound, giving 0–99, so each unit of the thresholds is
        // one percent.
        randomNumber = UnityEngine.Random.Range(0,100);
        // Reveals the matching catch object; TakeFish later branches on the same randomNumber to
        // hide it and pay out.
        selectFish();
        StartCoroutine(goTake());
    }

    IEnumerator goTake()
    {
        yield return new WaitForSeconds(2f);
        faseCatch = false;
        faseTake = true;
        gameObject.GetComponent<BoxCollider>().enabled = true;
    }

    void TakeFish()
    {
        faseTake = false;
        gameObject.GetComponent<BoxCollider>().enabled = false;
        outline1.SetActive(false);
        outline2.SetActive(false);

        // Trash pays nothing and advances no challenge.
        if(randomNumber < 10)
        {
            Debug.Log("Basura!");
            wheelTire.SetActive(false);
            getFish.Play();
            takeTrashSfx.Play();
            trophyTrash.SetActive(true);
            trashCatched = true;
        }
        else if(randomNumber >= prob1 && randomNumber < prob2)
        {
            // A small fish pays 120; its challenge object is advanced only when it exists and is
            // active.
            Debug.Log("Pez pequeño");
            fish1.SetActive(false);
            moneyCount.count += 120;
            getFish.Play();
            getCoin.Play();
            takeFishSfx.Play();
            coinUI.Play("moneyRiseAnim");
            trophySmall.SetActive(true);
            smallCatched = true;

            //challenge2
            if(challenge2_1 != null && challenge2_1.activeSelf == true)
            {
                challenge2_1.GetComponent<challengeProgress>().ProgressChallenge();
            }
        }
        else if(randomNumber >= prob3 && randomNumber < prob4)
        {
            // A mid fish pays 220.
            Debug.Log("Pez mediano");
            fish2.SetActive(false);
            moneyCount.count += 220;
            getFish.Play();
            getCoin.Play();
            takeFishSfx.Play();
            coinUI.Play("moneyRiseAnim");
            trophyMid.SetActive(true);
            midCatched = true;

            //challenge2
            if(challenge2_2 != null && challenge2_2.activeSelf == true)
            {
                challenge2_2.GetComponent<challengeProgress>().ProgressChallenge();
            }
        }
        else
        {
            // Every roll not matched above lands here; with the default thresholds that is 80–99,
            // the big fish worth 320.
            Debug.Log("Trucha!");
            fish3.SetActive(false);
            moneyCount.count += 320;
            getFish.Play();
            getCoin.Play();
            takeFishSfx.Play();
            coinUI.Play("moneyRiseAnim");
            trophyBig.SetActive(true);
            bigCatched = true;

            //challenge2
            if(challenge2_3 != null && challenge2_3.activeSelf == true)
            {
                challenge2_3.GetComponent<challengeProgress>().ProgressChallenge();
            }
        }

        StartCoroutine(goWaiting());
    }

    IEnumerator goWaiting()
    {
        yield return new WaitForSeconds(0.5f);
        // Returns to waiting, so the rod can be cast again without buying it again.
        faseWaiting = true;
        gameObject.GetComponent<BoxCollider>().enabled = true;
    }

    void selectFish()
    {
        if(randomNumber < 10)
        {
            Debug.Log("Basura!");
            wheelTire.SetActive(true);
        }
        else if(randomNumber >= prob1 && randomNumber < prob2)
        {
            Debug.Log("Pez pequeño");
            fish1.SetActive(true);
        }
        else if(randomNumber >= prob3 && randomNumber < prob4)
        {
            Debug.Log("Pez mediano");
            fish2.SetActive(true);
        }
        else
        {
            Debug.Log("Trucha!");
            fish3.SetActive(true);
        }
    }

    IEnumerator interactCD()
    {
        yield return new WaitForSeconds(1f);
        // The outline comes back only if the player is still inside; otherwise OnTriggerEnter
        // restores it on return.
        if(onRange == true)
        {
            outline1.SetActive(true);
            outline2.SetActive(true);
        }
        onCD = false;
        
    }

    //challenges probabilities
    public void changeProbsChall1()
    {
        // Challenge 1 gives small 10–54 (45%), mid 55–79 (25%) and big 20%.
        prob1 = 10;
        prob2 = 55;
        prob3 = 55;
        prob4 = 80;
    }

    public void changeProbsChall2()
    {
        // Challenge 2 gives small 10–34 (25%), mid 35–79 (45%) and big 20%.
        prob1 = 10;
        prob2 = 35;
        prob3 = 35;
        prob4 = 80;
    }

    public void changeProbsChall3()
    {
        // Challenge 3 gives small 25%, mid 35–54 (20%) and big 55–99 (45%).
        prob1 = 10;
        prob2 = 35;
        prob3 = 35;
        prob4 = 55;
    }
}
