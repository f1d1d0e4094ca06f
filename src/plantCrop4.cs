/*
 * Runs one farm plot that grows a crop through two watered stages and pays coins when it is
 * harvested. While the player stays in the trigger, OnTriggerStay reads held buttons on each
 * physics step and moves the plot forward through flags: cropable allows planting, wetable1 and
 * wetable2 allow the two waterings, and getable allows collection. Each watering starts a 50
 * second coroutine that shows the next crop model and sets the next flag. Seeds, water and coins
 * are fields of the moneyCount component on gameManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using TMPro;
using Cinemachine;
using Facepunch.Steamworks;

public class plantCrop4 : MonoBehaviour
{
    /// <summary>
    /// The plot itself; its material shows the soil state: Dirt when empty, WetCroppedDirt while a
    /// grow timer runs, and CroppedDirt when the plot is waiting for the player.
    /// </summary>
    public GameObject This;
    public GameObject crop1;
    public GameObject crop2;
    public GameObject getableCrop;
    public Animator coinUI;
    public Animator plantAnim;
    public bool wetable1, wetable2, getable;
    public Material Dirt;
    public Material CroppedDirt;
    public Material WetCroppedDirt;
    public ParticleSystem plantCropParticle;
    public ParticleSystem waterCropParticle;
    public ParticleSystem coinParticle1;
    public ParticleSystem coinParticle2;
    public shopManager shopManager;

    /// <summary>
    /// The upgrade count seen at the previous harvest. It starts at 0, so the first harvest credits
    /// every upgrade bought before it.
    /// </summary>
    private int prevNumOfUpgrade4;

    public AudioSource source;
    public AudioClip wateringCan;
    public AudioClip plantingCrop;
    public AudioClip getPlant;
    public AudioSource source3D;
    public AudioClip pop;

    public bool isNightmare;
    public challengeProgress challengeProgress;
    public AchievementTest achievementTest;
    public GameObject challenge4_4;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            squareOutline.SetActive(true);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            squareOutline.SetActive(false);
        }
    }


    /// <summary>
    /// Unity calls this on every physics step while a collider stays inside, so held buttons fire
    /// again and again. Each block clears its own flag in the step where it acts, so it cannot act
    /// twice. The blocks run in order in a single call, so holding Plant and Water together plants
    /// and waters in the same step.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        
        if (gameManager.GetComponent<moneyCount>().numSeeds4 > 0 && cropable)
        {
            // && binds tighter than ||, so this reads as: the player with the keyboard Plant
            // button, or a connected gamepad with the player and its west face button.
            if (other.CompareTag("Player") && Input.GetButton("Plant") || Gamepad.current != null && other.CompareTag("Player") && Gamepad.current.buttonWest.isPressed)
            {
                gameManager.GetComponent<moneyCount>().numSeeds4 -= 1;
                cropable = false;
                wetable1 = true;
                This.GetComponent<MeshRenderer>().material = CroppedDirt;
                crop1.SetActive(true);
                plantAnim.Play("Plant4_1");
                plantCropParticle.Play();

                source.pitch = UnityEngine.Random.Range(0.98f, 1.02f);
                source.volume = 0.5f;
                source.PlayOneShot(plantingCrop);
            }
        }

        if (gameManager.GetComponent<moneyCount>().water >= 14 && wetable1){
            if (other.CompareTag("Player") && Input.GetButton("Water") || Gamepad.current != null && other.CompareTag("Player") && Gamepad.current.buttonSouth.isPressed)
            {
                wetable1 = false;
                // The plot needs the 14 water it takes to start this step.
                gameManager.GetComponent<moneyCount>().water -= 14;
                This.GetComponent<MeshRenderer>().material = WetCroppedDirt;
                StartCoroutine(growStage2());
                waterCropParticle.Play();

                source.pitch = UnityEngine.Random.Range(0.88f, 1.12f);
                source.PlayOneShot(wateringCan);
            }
        }
        // The second watering costs 13, so a full grow uses 27 water.
        if (gameManager.GetComponent<moneyCount>().water >= 13 && wetable2){
            if (other.CompareTag("Player") && Input.GetButton("Water") || Gamepad.current != null && other.CompareTag("Player") && Gamepad.current.buttonSouth.isPressed)
            {
                wetable2 = false;
                gameManager.GetComponent<moneyCount>().water -= 13;
                This.GetComponent<MeshRenderer>().material = WetCroppedDirt;
                StartCoroutine(growHarvestable());
                waterCropParticle.Play();

                source.pitch = UnityEngine.Random.Range(0.88f, 1.12f);
                source.PlayOneShot(wateringCan);
            }
        }
        // Harvesting uses the same Water and south-button input as watering. It cannot overlap a
        // watering, because getable is set only after wetable2 has been cleared.
        if (getable){
            if (other.CompareTag("Player") && Input.GetButton("Water") || Gamepad.current != null && other.CompareTag("Player") && Gamepad.current.buttonSouth.isPressed)
            {
                // Adds 4 to the stored payout for each upgrade bought since the last harvest. Both
                // branches equal 4*delta, and a delta of 0 or less leaves the payout as it is.
                // Example: gains at 32 with two new upgrades gives 32 + 8 = 40.
                int delta = shopManager.numOfUpgrade4 - prevNumOfUpgrade4;
                if (delta > 1){
                    gains += 4*delta;
                } else if (delta == 1){
                    gains += 4;
                }
                prevNumOfUpgrade4 = shopManager.numOfUpgrade4;

                coinParticle1.Play();
                coinParticle2.Play();
                getableCrop.SetActive(false);
                This.GetComponent<MeshRenderer>().material = Dirt;
                gameManager.GetComponent<moneyCount>().count += gains;
                coinUI.Play("moneyRiseAnim");

                source.pitch = 1f;
                source.PlayOneShot(getPlant);

                // getable is cleared before resetCropable starts, so a held button cannot collect the same
                // harvest twice in the 0.75 seconds before the plot can be planted again.
                getable = false;

                StartCoroutine(resetCropable());

                achievementTest.achievement4check();

                // The challenge advances only in nightmare mode, and only while challenge4_4
                // exists and is active.
                if (isNightmare && challenge4_4 != null && challenge4_4.activeSelf){
                    challengeProgress.ProgressChallenge();
                }          
            }
        }
        
    }

    public GameObject gameManager;

    public GameObject squareOutline;

    /// <summary>
    /// The payout per harvest. It is never reset, so upgrade increases build up over all later
    /// harvests.
    /// </summary>
    private int gains = 32;
    public bool cropable = true;

    /// <summary>
    /// Fires 50 seconds after the first watering. It swaps crop1 for crop2 and restores the dry
    /// material to show that the plot needs water again.
    /// </summary>
    IEnumerator growStage2(){
        yield return new WaitForSeconds(50f);
        
        This.GetComponent<MeshRenderer>().material = CroppedDirt;
        wetable2 = true;
        crop2.SetActive(true);
        plantAnim.Play("Plant4_2");
        source3D.GetComponent<AudioSource>().pitch = UnityEngine.Random.Range(0.8f, 1.2f);
        source3D.PlayOneShot(pop);
        crop1.SetActive(false);
    }
    /// <summary>
    /// Fires the same delay after the second watering. It shows the harvestable model and sets
    /// getable.
    /// </summary>
    IEnumerator growHarvestable(){
        yield return new WaitForSeconds(50f);
        
        This.GetComponent<MeshRenderer>().material = CroppedDirt;
        getable = true;
        getableCrop.SetActive(true);
        plantAnim.Play("Plant4_3");
        source3D.GetComponent<AudioSource>().pitch = UnityEngine.Random.Range(0.8f, 1.2f);
        source3D.PlayOneShot(pop);
        crop2.SetActive(false);
    }
    /// <summary>
    /// Waits 0.75 seconds after a harvest before the plot can be planted again.
    /// </summary>
    IEnumerator resetCropable()
    {
        yield return new WaitForSeconds(0.75f);
        cropable = true;
    }

}
