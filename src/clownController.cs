/*
 * Schedules the two clown appearances each night. Update starts callClown once, on the first night
 * frame. callClown waits 50 to 89 s, then activates the clown and its balloon, resets the clown1
 * timer and chains callClownie. callClownie waits 60 to 99 s and then activates clownie with a
 * fresh clown2 timer. If loop1.ghoulAttacking is set at either moment, the matching delay
 * coroutine spawns the clown 25 s later without checking again. anim.speed is held at 0 while a
 * clown is out.
 */
using UnityEngine;
using System.Collections;

public class clownController : MonoBehaviour
{
    public lightCycle lightCycle;
    public loop1 loop1;
    public GameObject clown;
    public GameObject clownie;
    public GameObject balloonClown;

    public bool atClownRange = false;

    /// <summary>
    /// Set on the first night frame so callClown starts only once. Nothing in this class clears it.
    /// </summary>
    public bool clownCalled = false;
    public bool haveBalloon = false;
    public bool clownOnMap = false; // VARIABLE PARA NO TENER QUE ESPERAR A QUE SE FUNDA EL PAYASO PARA QUE APAREZCA EL SIGUIENTE
    public Animator anim;

    private void Start()
    {
        anim = gameObject.GetComponent<Animator>();
    }

    private void Update()
    {
        if(lightCycle.isNight && !clownCalled)
        {
            clownCalled = true;
            StartCoroutine(callClown());
        }
    }

    IEnumerator callClown()
    {
        // With int arguments, Random.Range excludes the maximum, so the wait is 50 to 89 whole
        // seconds.
        yield return new WaitForSeconds(Random.Range(50, 90));
        if(!loop1.ghoulAttacking)
        {
            anim.speed = 0;
            clownOnMap = true;
            clown.SetActive(true);
            balloonClown.SetActive(true);
            // The timer is refilled from defaultTime each time, so every appearance counts down
            // the full time.
            clown.GetComponent<clown1>().timer = clown.GetComponent<clown1>().defaultTime;
            clown.GetComponent<clown1>().timerRunning = true;
            StartCoroutine(canTakeBalloon());
            StartCoroutine(callClownie());
        }
        else
        {
            StartCoroutine(clownDelay());
        }
    }

    IEnumerator canTakeBalloon()
    {
        // The balloon cannot be taken during the first 5.5 s, because the clown's BoxCollider is
        // only enabled after that.
        yield return new WaitForSeconds(5.5f);
        clown.GetComponent<BoxCollider>().enabled = true;
    }

    IEnumerator callClownie()
    {
        // With int arguments the wait is 60 to 99 s, counted from the moment the first clown
        // appeared.
        yield return new WaitForSeconds(Random.Range(60, 100));
        if(!loop1.ghoulAttacking)
        {
            anim.speed = 0;
            clownOnMap = true;
            clownie.SetActive(true);
            clownie.GetComponent<clown2>().timer = clownie.GetComponent<clown2>().defaultTime;
            clownie.GetComponent<clown2>().timerRunning = true;
            StartCoroutine(canGiveBalloon());
        }
        else
        {
            StartCoroutine(clownieDelay());
        }
    }

    IEnumerator canGiveBalloon()
    {
        // Clownie accepts the balloon only after 2 s, once its BoxCollider is enabled.
        yield return new WaitForSeconds(2f);
        clownie.GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// This retry does not check ghoulAttacking again, so the clown always appears 25 s later.
    /// </summary>
    IEnumerator clownDelay()
    {
        yield return new WaitForSeconds(25f);
        anim.speed = 0;
        clownOnMap = true;
        clown.SetActive(true);
        balloonClown.SetActive(true);
        clown.GetComponent<clown1>().timer = clown.GetComponent<clown1>().defaultTime;
        clown.GetComponent<clown1>().timerRunning = true;
        StartCoroutine(canTakeBalloon());
        StartCoroutine(callClownie());
    }

    IEnumerator clownieDelay()
    {
        yield return new WaitForSeconds(25f);
        anim.speed = 0;
        clownOnMap = true;
        clownie.SetActive(true);
        clownie.GetComponent<clown2>().timer = clownie.GetComponent<clown2>().defaultTime;
        clownie.GetComponent<clown2>().timerRunning = true;
        StartCoroutine(canGiveBalloon());
    }
}
