/*
 * Runs one farm plot for the second seed type through the same trigger-driven stages as plantCrop.
 * Planting spends one numSeeds2. Three waterings of 7 water each start 20-second timers, 21 water
 * and 60 seconds in all, and the last timer makes the crop harvestable. Harvest pays gains coins,
 * starting at 10, but gives no seed back and no bonus seed, so each cycle uses up one seed. The
 * plot can be planted again 0.75 seconds after harvest.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

public class plantCrop2 : MonoBehaviour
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
    /// Coins per harvest. It grows by 2 for each upgrade-4 purchase counted at harvest and is never
    /// lowered.
    /// </summary>
    private int gains = 10;

    public shopManager shopManager;
    /// <summary>
    /// The numOfUpgrade4 value at the last payout. It starts at 0, so the first harvest counts all
    /// earlier purchases.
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
    public GameObject challenge4_2;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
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
    /// Called on each physics step while the collider stays. Held buttons act once per stage,
    /// because each block clears its flag and only a timer sets the next one.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        // Check crop progress
        if (gameManager.GetComponent<moneyCount>().numSeeds2 > 0 && cropable == true)
        {
            // && binds tighter than ||, so either input path also needs the Player tag.
            if (other.CompareTag("Player") && Input.GetButton("Plant") || Gamepad.current != null && other.CompareTag("Player") && Gamepad.current.buttonWest.isPressed)
            {
                gameManager.GetComponent<moneyCount>().numSeeds2--;
                cropable = false;
                // If Water is held as well and at least 7 water is on hand, the first watering
                // starts later in this same call.
                wetable1 = true;
                This.GetComponent<MeshRenderer>().material = CroppedDirt;
                crop1.SetActive(true);
                plantAnim.Play("Plant2_1");
                plantCropParticle.Play();
                source.pitch = Random.Range(0.98f, 1.02f);
                source.volume = 0.5f;
                source.PlayOneShot(plantingCrop);
            }
        }
        // Each watering needs at least the 7 water it takes.
        if (gameManager.GetComponent<moneyCount>().water >= 7 && wetable1 == true)
        {
            if (other.CompareTag("Player") && Input.GetButton("Water") || Gamepad.current != null && other.CompareTag("Player") && Gamepad.current.buttonSouth.isPressed)
            {
                wetable1 = false;
                // Deplete size of CropUI
                gameManager.GetComponent<moneyCount>().water -= 7;
                //Run PlantCropTransform() methodw
                This.GetComponent<MeshRenderer>().material = WetCroppedDirt;
                // While this 20-second wait runs, wetable2 is still false, so no further watering
                // can fire.
                StartCoroutine(PlantCropTransform());
                waterCropParticle.Play();
                source.pitch = Random.Range(0.88f, 1.12f);
                source.PlayOneShot(wateringCan);
            }
        }
        if (gameManager.GetComponent<moneyCount>().water >= 7 && wetable2 == true)
        {
            if (other.CompareTag("Player") && Input.GetButton("Water") || Gamepad.current != null && other.CompareTag("Player") && Gamepad.current.buttonSouth.isPressed)
            {
                wetable2 = false;
                // Deplete size of CropUI
                gameManager.GetComponent<moneyCount>().water -= 7;
                //Run PlantCropTransform() methodw
                This.GetComponent<MeshRenderer>().material = WetCroppedDirt;
                StartCoroutine(PlantCropTransform2());
                waterCropParticle.Play();
                source.pitch = Random.Range(0.88f, 1.12f);
                source.PlayOneShot(wateringCan);
            }
        }
        if (gameManager.GetComponent<moneyCount>().water >= 7 && wetable3 == true)
        {
            if (other.CompareTag("Player") && Input.GetButton("Water") || Gamepad.current != null && other.CompareTag("Player") && Gamepad.current.buttonSouth.isPressed)
            {
                wetable3 = false;
                // Deplete size of CropUI
                gameManager.GetComponent<moneyCount>().water -= 7;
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
            // Harvest shares the Water button with watering. getable is set only after the third
            // wait, when no wetable flag is left set.
            if (other.CompareTag("Player") && Input.GetButton("Water") || Gamepad.current != null && other.CompareTag("Player") && Gamepad.current.buttonSouth.isPressed)
            {
                int delta = shopManager.numOfUpgrade4 - prevNumOfUpgrade4;
                if (delta > 1)
                {
                    // With the branch below, this adds 2 per purchase for any positive delta. For
                    // example, base 10 with two purchases since the last harvest becomes 14. A
                    // delta of 0 or less leaves gains alone.
                    gains += 2 * delta;
                }
                else if (delta == 1)
                {
                    gains += 2;
                }

                // Every counted purchase is used up here, and none carry over to the next harvest.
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

                // Clearing getable stops a held button from harvesting again on the next physics
                // step.
                getable = false;

                // cropable is set back only after this 0.75-second wait, so the plot cannot be
                // replanted until then.
                StartCoroutine(PlantCropCD());

                achievementTest.achievement4check();

                if (isNightmare)
                {
                    if (challenge4_2 != null && challenge4_2.activeSelf == true)
                    {
                        challengeProgress.ProgressChallenge();
                    }
                }

            }

        }

    }


    /// <summary>
    /// WaitForSeconds follows scaled time, so the 20 seconds stop while paused. Afterwards the dry
    /// material returns and the second watering opens.
    /// </summary>
    IEnumerator PlantCropTransform()
    {
        yield return new WaitForSeconds(20f);
        This.GetComponent<MeshRenderer>().material = CroppedDirt;
        wetable2 = true;
        crop2.SetActive(true);
        plantAnim.Play("Plant2_2");
        source3D.GetComponent<AudioSource>().pitch = Random.Range(0.8f, 1.2f);
        source3D.PlayOneShot(pop);
        crop1.SetActive(false);
    }

    IEnumerator PlantCropTransform2()
    {
        yield return new WaitForSeconds(20f);
        This.GetComponent<MeshRenderer>().material = CroppedDirt;
        wetable3 = true;
        crop3.SetActive(true);
        plantAnim.Play("Plant2_3");
        source3D.GetComponent<AudioSource>().pitch = Random.Range(0.8f, 1.2f);
        source3D.PlayOneShot(pop);
        crop2.SetActive(false);

    }

    /// <summary>
    /// The last stage sets getable and replaces the third growth model with the harvestable one.
    /// </summary>
    IEnumerator PlantCropTransform3()
    {
        yield return new WaitForSeconds(20f);
        This.GetComponent<MeshRenderer>().material = CroppedDirt;
        getable = true;
        getableCrop.SetActive(true);
        plantAnim.Play("Plant2_4");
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
