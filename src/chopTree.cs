/*
 * Lets the player chop a tree with an axe and regrows it later. Update starts a hit when the
 * player has an axe, is in trigger range and canHit is set. hitTree then either takes one point
 * off hp with sound, particles and a side-dependent shake, or on the last point fells the tree and
 * schedules its parts to disappear. While the tree is down, a countdown runs, and the tree regrows
 * once the countdown has passed and the player's z is below zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Cinemachine;

public class chopTree : MonoBehaviour
{
    public bool haveAxe;
    public bool onRange;
    public bool canHit;
    public bool destroyed;

    public Transform playerController;
    public Transform treeCenter;

    private Animator treeAnim;

    public GameObject playerAxe;
    public ParticleSystem hitPart1, fallTreePart;

    public AudioSource source, source2;
    public AudioClip[] hitWoodSfx, hitBranchesSfx;
    public AudioClip treeFallSfx;

    public GameObject[] treeUp;

    public float hp;

    public float chopSpeed;

    public float timeToRegrow;

    private float timeToRegrowDefault;

    public bool insideUpZone;

    public float newXPosition;

    public GameObject fallParticleObj;

    public GameObject axeIcon;

    private CinemachineImpulseSource impulse;

    void Start()
    {
        // The integer overload of Random.Range excludes its maximum, so hp is 5, 6 or 7.
        hp = Random.Range(5, 8);
        treeAnim = GetComponent<Animator>();
        impulse = transform.GetComponent<CinemachineImpulseSource>();
        // Keeps the inspector value so Regrow can reset the countdown each cycle.
        timeToRegrowDefault = timeToRegrow;
    }


    void Update()
    {
        // Start never sets canHit, so whether the first hit is possible depends on its starting
        // value.
        if(haveAxe && onRange && canHit)
        {
            // Interact is read with GetButton, so holding it starts a new hit each time the
            // cooldown sets canHit again.
            if(Input.GetButton("Interact") || UnityEngine.InputSystem.Gamepad.current != null && UnityEngine.InputSystem.Gamepad.current.buttonWest.isPressed)
            {
                // Clearing canHit here stops the following frames from starting more hits during
                // the 0.26 s delay.
                canHit = false;
                axeIcon.SetActive(false);
                playerAxe.SetActive(true);
                StartCoroutine(hitTree());
            }
        }

        if(destroyed)
        {
            timeToRegrow -= Time.deltaTime;

            // While the player's z is 0 or more, regrowth waits. The timer keeps going negative
            // meanwhile, so the tree regrows on the first frame the player is back below zero.
            if(playerController.position.z < 0)
            {
                insideUpZone = false;
            }
            else
            {
                insideUpZone = true;
            }

            if(timeToRegrow < 0 && insideUpZone == false)
            {
                Regrow();
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            onRange = true;

            // The prompt appears only for a standing tree and only when the player has an axe.
            if(destroyed == false && haveAxe == true)
            {
                axeIcon.SetActive(true);
            }

        }
    }

    private void OnTriggerExit(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            onRange = false;

            axeIcon.SetActive(false);
        }
    }

    IEnumerator hitTree()
    {
        yield return new WaitForSeconds(0.26f);

        // Example: with hp 5, hits at 5, 4, 3 and 2 each take one point, and the fifth hit, at hp
        // 1, fells the tree, so the tree takes its starting hp in hits.
        if(hp > 1)
        {
            // The cooldown is started only on normal hits; after the felling hit canHit stays
            // false until Regrow.
            StartCoroutine(onCD());
            hp -= 1;

            int randomIndex = Random.Range(0, hitWoodSfx.Length);
            source.pitch = Random.Range(0.9f, 1.2f);
            source.PlayOneShot(hitWoodSfx[randomIndex]);

            int randomBranchIndex = Random.Range(0, hitBranchesSfx.Length);
            source2.pitch = Random.Range(0.9f, 1.2f);
            source2.PlayOneShot(hitBranchesSfx[randomBranchIndex]);

            hitPart1.Play();

            float treeCenterPos = treeCenter.position.x;
            float playerPos = playerController.position.x;

            // A tree to the right of the player plays hitFromLeft; equal x counts as the player
            // being on the right.
            if(treeCenterPos > playerPos)
            {
                treeAnim.SetTrigger("hitFromLeft");
            }

            else if(treeCenterPos <= playerPos)
            {
                treeAnim.SetTrigger("hitFromRight");
            }
        }

        else
        {
            destroyed = true;
            axeIcon.SetActive(false);
            hp -= 1;

            int randomIndex = Random.Range(0, hitWoodSfx.Length);
            source.pitch = Random.Range(0.9f, 1.2f);
            source.PlayOneShot(hitWoodSfx[randomIndex]);

            int randomBranchIndex = Random.Range(0, hitBranchesSfx.Length);
            source2.pitch = Random.Range(0.9f, 1.2f);
            source2.PlayOneShot(hitBranchesSfx[randomBranchIndex]);

            source.pitch = Random.Range(0.9f, 1.2f);
            source.PlayOneShot(treeFallSfx);

            hitPart1.Play();

            float treeCenterPos = treeCenter.position.x;
            float playerPos = playerController.position.x;

            StartCoroutine(treeFallPart());
            StartCoroutine(treeDissappear());

            // Only a fall from the left moves the fall particles to newXPosition. A later fall
            // from the right leaves them at that moved position.
            if(treeCenterPos > playerPos)
            {
                Vector3 particlePosition = fallParticleObj.transform.localPosition;
                particlePosition = new Vector3(newXPosition, particlePosition.y, particlePosition.z);
                fallParticleObj.transform.localPosition = particlePosition;

                treeAnim.SetTrigger("fallFromLeft");
            }

            else if(treeCenterPos <= playerPos)
            {
                treeAnim.SetTrigger("fallFromRight");
            }
        }
    }

    IEnumerator onCD()
    {
        yield return new WaitForSeconds(chopSpeed);

        canHit = true;
        playerAxe.SetActive(false);
        // After chopSpeed seconds the axe is hidden and hits are allowed again; the prompt returns
        // only if the player is still in range and F is not held.
        if(!Input.GetKey(KeyCode.F) && onRange)
        {
            axeIcon.SetActive(true);
        }
    }

    IEnumerator treeFallPart()
    {
        yield return new WaitForSeconds(1.2f);
        fallTreePart.Play();

        playerAxe.SetActive(false);
    }

    /// <summary>
    /// The tree parts vanish and the camera impulse fires 1.65 s after the last hit, shortly after
    /// the fall particles start at 1.2 s.
    /// </summary>
    IEnumerator treeDissappear()
    {
        yield return new WaitForSeconds(1.65f);

        foreach(GameObject GO in treeUp)
        {
            GO.SetActive(false);
        } 

        impulse.GenerateImpulse();
    }

    private void Regrow()
    {
        foreach(GameObject GO in treeUp)
        {
            GO.SetActive(true);
        }

        destroyed = false;
        canHit = true;
        timeToRegrow = timeToRegrowDefault;
        // Play jumps straight to the idle state, leaving the fall pose without waiting for
        // transitions.
        treeAnim.Play("treeIdle");

        // Draws a new 5 to 7, so each regrown tree may need a different number of hits.
        hp = Random.Range(5, 8);
    }

}
