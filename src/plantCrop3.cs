/*
 * Runs one farm plot for the third seed type with the same planting, watering and harvest stages
 * as the other plots, all driven from OnTriggerStay. Planting spends one numSeeds3. The waterings
 * cost 9, then 8, then 8 water, 25 in all, and each starts a 30-second scaled-time timer, so
 * growth takes 90 seconds. Harvest pays gains, which starts at 18 and rises by 3 per upgrade-4
 * purchase. It gives no seed back and allows planting again 0.75 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

public class plantCrop3 : MonoBehaviour
{
    public bool cropable = true;
    public GameObject This;
    public GameObject crop1;
    public GameObject crop2;
    public GameObject crop3;
    public GameObject getableCrop;
    public Animator coinUI;
    public Animator plantAnim;
    public GameObject gameManager;
    public GameObject squareOutline;
    public bool wetable1;
    public bool wetable2;
    public bool wetable3;
    public bool getable;
    public Material Dirt;
    public Material CroppedDirt;
    public Material WetCroppedDirt;
    public ParticleSystem plantCropParticle;
    public ParticleSystem waterCropParticle;
    public ParticleSystem coinParticle1;
    public ParticleSystem coinParticle2;
    /// <summary>
    /// Coins per harvest, only ever raised. For example, one purchase makes it 21, and two more
    /// make it 27.
    /// </summary>
    private int gains = 18;

    public shopManager shopManager;
    /// <summary>
    /// numOfUpgrade4 at the last harvest. It starts at 0, so all earlier purchases are counted on
    /// the first payout.
    /// </summary>
    int prevNumOfUpgrade4;

    public AudioSource source;
    public AudioClip wateringCan;
    public AudioClip plantingCrop;
    public AudioClip getPlant;

    public AudioSource source3D;
    public AudioClip pop;
    public bool isNightmare = false;
    public challengeProgress challengeProgress;
    public AchievementTest achievementTest;
    public GameObject challenge4_3;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // The outline stays visible only while the player's collider is inside the trigger.
            squareOutline.SetActive(true);
        }
    }


    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player")) 
        { 
            squareOutline.SetActive(false);
        }
    }
    /// <summary>
    /// Called on each physics step while a collider stays. Each block clears its flag as it fires,
    /// so a held button cannot repeat a stage.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        // Check crop progress
        if (gameManager.GetComponent<moneyCount>().numSeeds3 > 0 && cropable == true)
        {
            if (other.CompareTag("Player") && Input.GetButton("Plant") || Gamepad.current != null && other.CompareTag("Player") && Gamepad.current.buttonWest.isPressed)
            {
                gameManager.GetComponent<moneyCount>().numSeeds3--;
                cropable = false;
                // If Water is held too and at least 9 water is on hand, the first watering runs
                // later in this same call.
                wetable1 = true;
                This.GetComponent<MeshRenderer>().material = CroppedDirt;
                crop1.SetActive(true);
                plantAnim.Play("Plant3_1");
                plantCropParticle.Play();
                source.pitch = Random.Range(0.98f, 1.02f);
                source.volume = 0.5f;
                source.PlayOneShot(plantingCrop);
            }
        }
        // Needs at least the 9 water it takes.
        if (gameManager.GetComponent<moneyCount>().water >= 9 && wetable1 == true)
        {
            if (other.CompareTag("Player") && Input.GetButton("Water") || Gamepad.current != null && other.CompareTag("Player") && Gamepad.current.buttonSouth.isPressed)
            {
                // With wetable1 cleared before the timer starts, this block stays shut until
                // PlantCropTransform sets wetable2 after 30 seconds.
                wetable1 = false;
                // Deplete size of CropUI
                gameManager.GetComponent<moneyCount>().water -= 9;
                //Run PlantCropTransform() methodw
                This.GetComponent<MeshRenderer>().material = WetCroppedDirt;
                StartCoroutine(PlantCropTransform());
                waterCropParticle.Play();
                source.pitch = Random.Range(0.88f, 1.12f);
                source.PlayOneShot(wateringCan);
            }
        }
        // This stage requires as much water as it takes, so it cannot push the count below
        // zero.
        if (gameManager.GetComponent<moneyCount>().water >= 8 && wetable2 == true)
        {
            if (other.CompareTag("Player") && Input.GetButton("Water") || Gamepad.current != null && other.CompareTag("Player") && Gamepad.current.buttonSouth.isPressed)
            {
                wetable2 = false;
                // Deplete size of CropUI
                gameManager.GetComponent<moneyCount>().water -= 8;
                //Run PlantCropTransform() methodw
                This.GetComponent<MeshRenderer>().material = WetCroppedDirt;
                StartCoroutine(PlantCropTransform2());
                waterCropParticle.Play();
                source.pitch = Random.Range(0.88f, 1.12f);
                source.PlayOneShot(wateringCan);
            }
        }
        // Needs at least the 8 water it takes.
        if (gameManager.GetComponent<moneyCount>().water >= 8 && wetable3 == true)
        {
            if (other.CompareTag("Player") && Input.GetButton("Water") || Gamepad.current != null && other.CompareTag("Player") && Gamepad.current.buttonSouth.isPressed)
            {
                // This is the last watering. Its timer sets getable, not another wetable flag.
                wetable3 = false;
                // Deplete size of CropUI
                gameManager.GetComponent<moneyCount>().water -= 8;
                //Run PlantCropTransform() methodw
                This.GetComponent<MeshRenderer>().material = WetCroppedDirt;
                StartCoroutine(PlantCropTransform3());
                waterCropParticle.Play();
                source.pitch = Random.Range(0.88f, 1.12f);
                source.PlayOneShot(wateringCan);
            }
        }

        if (getable == true)
        {
            // Harvest uses the Water button as well. It cannot overlap a watering, because getable
            // is set only after every wetable flag has been cleared.
            if (other.CompareTag("Player") && Input.GetButton("Water") || Gamepad.current != null && other.CompareTag("Player") && Gamepad.current.buttonSouth.isPressed)
            {
                int delta = shopManager.numOfUpgrade4 - prevNumOfUpgrade4;
                if (delta > 1)
                {
                    // With the next branch, this adds 3 per purchase for any positive delta. A
                    // delta of zero or less leaves gains unchanged.
                    gains += 3 * delta;
                }
                else if (delta == 1)
                {
                    gains += 3;
                }

                // The baseline is reset to the current count, so each purchase is paid once and
                // none carry over.
                prevNumOfUpgrade4 = shopManager.numOfUpgrade4;

                coinParticle1.Play();
                coinParticle2.Play();
                getableCrop.SetActive(false);
                This.GetComponent<MeshRenderer>().material = Dirt;

                //Add gain to count
                gameManager.GetComponent<moneyCount>().count += gains;
                //Coin Gain Animation
                coinUI.Play("moneyRiseAnim");

                source.pitch = 1f;
                source.PlayOneShot(getPlant);

                // Clearing getable here stops a held button from paying out again on the next
                // physics step.
                getable = false;

                // This wait is the only thing that sets cropable back to true, so replanting waits
                // 0.75 seconds after harvest.
                StartCoroutine(PlantCropCD());

                achievementTest.achievement4check();

                // Challenge progress counts only on nightmare plots, and only while challenge4_3
                // exists and is active.
                if (isNightmare)
                {
                    if (challenge4_3 != null && challenge4_3.activeSelf == true)
                    {
                        challengeProgress.ProgressChallenge();
                    }
                }

            }

        }

    }


    /// <summary>
    /// The wait runs on scaled time and stops while paused. It then restores dry soil, swaps the
    /// growth models and opens the second watering.
    /// </summary>
    IEnumerator PlantCropTransform()
    {
        yield return new WaitForSeconds(30f);
        This.GetComponent<MeshRenderer>().material = CroppedDirt;
        wetable2 = true;
        crop2.SetActive(true);
        plantAnim.Play("Plant3_2");
        source3D.GetComponent<AudioSource>().pitch = Random.Range(0.8f, 1.2f);
        source3D.PlayOneShot(pop);
        crop1.SetActive(false);
    }

    IEnumerator PlantCropTransform2()
    {
        yield return new WaitForSeconds(30f);
        This.GetComponent<MeshRenderer>().material = CroppedDirt;
        wetable3 = true;
        crop3.SetActive(true);
        plantAnim.Play("Plant3_3");
        source3D.GetComponent<AudioSource>().pitch = Random.Range(0.8f, 1.2f);
        source3D.PlayOneShot(pop);
        crop2.SetActive(false);

    }

    /// <summary>
    /// The final stage sets getable and shows the harvestable model in place of the third growth
    /// model.
    /// </summary>
    IEnumerator PlantCropTransform3()
    {
        yield return new WaitForSeconds(30f);
        This.GetComponent<MeshRenderer>().material = CroppedDirt;
        getable = true;
        getableCrop.SetActive(true);
        plantAnim.Play("Plant3_4");
        source3D.GetComponent<AudioSource>().pitch = Random.Range(0.8f, 1.2f);
        source3D.PlayOneShot(pop);
        crop3.SetActive(false);
    }

    IEnumerator PlantCropCD()
    {
        yield return new WaitForSeconds(0.75f);
        cropable = true;
    }
}
