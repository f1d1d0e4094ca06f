/*
 * Runs one farm plot for the first seed type as a chain of stages gated by flags and driven from
 * OnTriggerStay while the player stands in its trigger. Planting spends a seed and sets wetable1.
 * Each of three waterings spends 5 water and starts a 10-second timer that enables the next stage,
 * and the last timer sets getable. Harvest pays gains coins, gives the seed back with a chance of
 * a bonus seed, and lets the plot be planted again 0.75 seconds later. Coins, seeds and water live
 * on the moneyCount component of gameManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

public class plantCrop : MonoBehaviour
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
    /// Coins paid per harvest. It starts at 3, is only ever raised, by upgrade-4 purchases counted
    /// at harvest time, and is never reset.
    /// </summary>
    private int gains = 3;
    /// <summary>
    /// A whole number from 0 to 99, because Random.Range gets int arguments. getDouble compares it
    /// with 35.
    /// </summary>
    public float RandNum;
    public Transform playerTransform;
    public GameObject x2sprite;

    public shopManager shopManager;
    /// <summary>
    /// The numOfUpgrade4 value already paid into gains. It starts at 0, so the first harvest counts
    /// every purchase made before it.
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
    public GameObject challenge4_1;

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
    /// Called on each physics step while a collider stays inside. Input.GetButton and isPressed
    /// report held buttons, so each action clears its stage flag as it fires to stop a held button
    /// from repeating it.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        // Check crop progress
        if (gameManager.GetComponent<moneyCount>().numSeeds1 > 0 && cropable == true)
        {
            // && binds tighter than ||, so both sides need the Player tag, and either the Plant
            // button or the gamepad west button plants.
            if (other.CompareTag("Player") && Input.GetButton("Plant") || Gamepad.current != null && other.CompareTag("Player") && Gamepad.current.buttonWest.isPressed)
            {
                gameManager.GetComponent<moneyCount>().numSeeds1--;
                cropable = false;
                // If Water is also held and at least 5 water is on hand, setting wetable1 here
                // lets the first watering run later in this same call.
                wetable1 = true;
                This.GetComponent<MeshRenderer>().material = CroppedDirt;
                crop1.SetActive(true);
                plantAnim.Play("Plant1_1");
                plantCropParticle.Play();
                source.pitch = Random.Range(0.98f, 1.02f);
                source.volume = 0.5f;
                source.PlayOneShot(plantingCrop);
            }
        }
        // Each watering needs at least the 5 water it takes.
        if (gameManager.GetComponent<moneyCount>().water >= 5 && wetable1 == true)
        {
            if (other.CompareTag("Player") && Input.GetButton("Water") || Gamepad.current != null && other.CompareTag("Player") && Gamepad.current.buttonSouth.isPressed)
            {
                wetable1 = false;
                // Deplete size of CropUI
                gameManager.GetComponent<moneyCount>().water -= 5;
                //Run PlantCropTransform() methodw
                This.GetComponent<MeshRenderer>().material = WetCroppedDirt;
                // The plot shows WetCroppedDirt during the 10-second wait. No watering block can
                // fire meanwhile, because wetable2 is still false.
                StartCoroutine(PlantCropTransform());
                waterCropParticle.Play();
                source.pitch = Random.Range(0.88f, 1.12f);
                source.PlayOneShot(wateringCan);
            }
        }
        if (gameManager.GetComponent<moneyCount>().water >= 5 && wetable2 == true)
        {
            if (other.CompareTag("Player") && Input.GetButton("Water") || Gamepad.current != null && other.CompareTag("Player") && Gamepad.current.buttonSouth.isPressed)
            {
                wetable2 = false;
                // Deplete size of CropUI
                gameManager.GetComponent<moneyCount>().water -= 5;
                //Run PlantCropTransform() methodw
                This.GetComponent<MeshRenderer>().material = WetCroppedDirt;
                StartCoroutine(PlantCropTransform2());
                waterCropParticle.Play();
                source.pitch = Random.Range(0.88f, 1.12f);
                source.PlayOneShot(wateringCan);
            }
        }
        if (gameManager.GetComponent<moneyCount>().water >= 5 && wetable3 == true)
        {
            if (other.CompareTag("Player") && Input.GetButton("Water") || Gamepad.current != null && other.CompareTag("Player") && Gamepad.current.buttonSouth.isPressed)
            {
                wetable3 = false;
                // Deplete size of CropUI
                gameManager.GetComponent<moneyCount>().water -= 5;
                //Run PlantCropTransform() methodw
                This.GetComponent<MeshRenderer>().material = WetCroppedDirt;
                StartCoroutine(PlantCropTransform3());
                waterCropParticle.Play();
                source.pitch = Random.Range(0.88f, 1.12f);
                source.PlayOneShot(wateringCan);
            }
        }
        // Harvest uses the same Water button as watering. The two cannot clash, because getable is
        // set only after all three wetable flags have been cleared.
        if (getable == true)
        {
            if (other.CompareTag("Player") && Input.GetButton("Water") || Gamepad.current != null && other.CompareTag("Player") && Gamepad.current.buttonSouth.isPressed)
            {
                // delta counts upgrade-4 purchases not yet paid out on this plot, so gains only
                // grow at harvest time. Each plot keeps its own gains and prevNumOfUpgrade4.
                int delta = shopManager.numOfUpgrade4 - prevNumOfUpgrade4;

                // Example: three purchases since the last payout give delta 3, so gains rises by 1
                // and prevNumOfUpgrade4 ends one below numOfUpgrade4. One more purchase then makes
                // delta 2, which adds 1 more and uses up the carried purchase.
                if (delta > 1)
                {
                    gains += delta / 2;
                }
                else if (delta == 1)
                {
                    // A single purchase adds nothing yet. The next line leaves prevNumOfUpgrade4
                    // unchanged, so that purchase counts toward the next harvest.
                    gains = gains;
                }

                // An odd purchase left over is kept for the next harvest.
                prevNumOfUpgrade4 = shopManager.numOfUpgrade4 - delta % 2;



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

                //Plant Seeds
                gameManager.GetComponent<moneyCount>().numSeeds1++;

                RandNum = Random.Range(0, 100);
                // getDouble must run after the RandNum draw, because it reads that value.
                getDouble();

                getable = false;

                // cropable stays false from planting until 0.75 seconds after this harvest. This
                // is the only place that sets it back.
                StartCoroutine(PlantCropCD());
                
                achievementTest.achievement4check();

                if (isNightmare)
                {
                    if (challenge4_1 != null && challenge4_1.activeSelf == true)
                    {
                        challengeProgress.ProgressChallenge();
                    }
                }

            }

        }

    }


    /// <summary>
    /// The scaled-time wait stops while timeScale is 0. After 10 seconds it restores the dry
    /// material, swaps the first growth model for the second and opens the second watering.
    /// </summary>
    IEnumerator PlantCropTransform()
    {
        yield return new WaitForSeconds(10f);
        This.GetComponent<MeshRenderer>().material = CroppedDirt;
        wetable2 = true;
        crop2.SetActive(true);
        plantAnim.Play("Plant1_2");
        source3D.GetComponent<AudioSource>().pitch = Random.Range(0.8f, 1.2f);
        source3D.PlayOneShot(pop);
        crop1.SetActive(false);
    }

    IEnumerator PlantCropTransform2()
    {
        yield return new WaitForSeconds(10f);
        This.GetComponent<MeshRenderer>().material = CroppedDirt;
        wetable3 = true;
        crop3.SetActive(true);
        plantAnim.Play("Plant1_3");
        source3D.GetComponent<AudioSource>().pitch = Random.Range(0.8f, 1.2f);
        source3D.PlayOneShot(pop);
        crop2.SetActive(false);

    }

    /// <summary>
    /// The final stage sets getable and swaps the third growth model for the harvestable one.
    /// </summary>
    IEnumerator PlantCropTransform3()
    {
        yield return new WaitForSeconds(10f);
        This.GetComponent<MeshRenderer>().material = CroppedDirt;
        getable = true;
        getableCrop.SetActive(true);
        plantAnim.Play("Plant1_4");
        source3D.GetComponent<AudioSource>().pitch = Random.Range(0.8f, 1.2f);
        source3D.PlayOneShot(pop);
        crop3.SetActive(false);
    }

    /// <summary>
    /// Along with allowing planting again, this resets RandNum to 0.
    /// </summary>
    IEnumerator PlantCropCD()
    {
        yield return new WaitForSeconds(0.75f);
        cropable = true;
        RandNum = 0;
    }

    
    /// <summary>
    /// Gives a bonus seed when RandNum is 35 or less, which is 36 of the 100 possible draws, and
    /// only while seed1Obtained is under 10. Each bonus raises seed1Obtained, so bonuses stop once
    /// it reaches 10. The x2 sprite is parented to the player and destroyed after 1 second.
    /// </summary>
    void getDouble()
    {
        if (RandNum <= 35 && gameManager.GetComponent<moneyCount>().seed1Obtained < 10)
        {
            gameManager.GetComponent<moneyCount>().numSeeds1++;
            var sprite = Instantiate(x2sprite, playerTransform).gameObject;
            Destroy(sprite, 1f);
            gameManager.GetComponent<moneyCount>().seed1Obtained++;
        }
    }
    
}
