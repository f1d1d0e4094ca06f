/*
 * Runs one farm plot whose crop grows through four watered stages and then bears fruit three times
 * before the plot is cleared. While the player is in the trigger, OnTriggerStay checks held
 * buttons on each physics step and follows a chain of flags: cropable, then wetable1 to wetable4,
 * getable1, wetable5, getable2, wetable6 and getable3. Each watering spends water from the
 * moneyCount component on gameManager and starts a coroutine that later sets the next flag. The
 * first four waits are 21 seconds and the two regrow waits are 8 seconds. The first two harvests
 * start short coroutines that open the regrow waterings, and the third harvest returns the plot to
 * dirt and starts resetCropable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using TMPro;
using Cinemachine;
using Facepunch.Steamworks;

public class plantCrop5 : MonoBehaviour
{
    /// <summary>
    /// The plot itself; its material shows the soil state: Dirt when empty, WetCroppedDirt while a
    /// timer runs, and CroppedDirt when the plot is waiting for the player.
    /// </summary>
    public GameObject This;
    public GameObject crop1;
    public GameObject crop2;
    public GameObject crop3;
    public GameObject crop4;
    public GameObject fruit;
    public GameObject getableCrop;
    public Animator coinUI;
    public Animator plantAnim;
    /// <summary>
    /// Each flag allows exactly one step. That step clears the flag, and the coroutine it starts,
    /// or the one after it, sets the next flag in the chain.
    /// </summary>
    public bool wetable1, wetable2, wetable3, wetable4, wetable5, wetable6;
    public bool getable1, getable2, getable3;
    public Material Dirt;
    public Material CroppedDirt;
    public Material WetCroppedDirt;
    public ParticleSystem plantCropParticle;
    public ParticleSystem waterCropParticle;
    public ParticleSystem coinParticle1;
    public ParticleSystem coinParticle2;
    public shopManager shopManager;

    /// <summary>
    /// The upgrade counts seen at the previous first, second and third harvests. Each payout keeps
    /// its own count, so one upgrade is credited to each of the three payouts, as each is next
    /// collected.
    /// </summary>
    private int prev1NumOfUpgrade4;
    private int prev2NumOfUpgrade4;
    private int prev3NumOfUpgrade4;

    public AudioSource source;
    public AudioClip wateringCan;
    public AudioClip plantingCrop;
    public AudioClip getPlant;
    public AudioSource source3D;
    public AudioClip pop;

    public bool isNightmare;
    public challengeProgress challengeProgress;
    public AchievementTest achievementTest;
    public GameObject challenge4_5;

    /// <summary>
    /// squareOutline is shown while the player is in the trigger and hidden when they leave.
    /// </summary>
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
    /// Unity calls this on every physics step while a collider stays inside, so every block clears
    /// its own flag at once, which keeps a held button from repeating the step. The blocks run in
    /// order in a single call, so one held Water press can pass through more than one of them.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        
        if (gameManager.GetComponent<moneyCount>().numSeeds5 > 0 && cropable)
        {
            // && binds tighter than ||: the keyboard Plant button with the player, or a connected
            // gamepad with the player and its west face button.
            if (other.CompareTag("Player") && Input.GetButton("Plant") || Gamepad.current != null && other.CompareTag("Player") && Gamepad.current.buttonWest.isPressed)
            {
                gameManager.GetComponent<moneyCount>().numSeeds5 -= 1;
                cropable = false;
                wetable1 = true;
                This.GetComponent<MeshRenderer>().material = CroppedDirt;
                crop1.SetActive(true);
                plantAnim.Play("Plant5_1");
                plantCropParticle.Play();

                source.pitch = UnityEngine.Random.Range(0.98f, 1.02f);
                source.volume = 0.5f;
                source.PlayOneShot(plantingCrop);
            }
        }

        if (gameManager.GetComponent<moneyCount>().water >= 8 && wetable1){
            if (other.CompareTag("Player") && Input.GetButton("Water") || Gamepad.current != null && other.CompareTag("Player") && Gamepad.current.buttonSouth.isPressed)
            {
                wetable1 = false;
                // This step needs the 8 water it takes.
                gameManager.GetComponent<moneyCount>().water -= 8;
                This.GetComponent<MeshRenderer>().material = WetCroppedDirt;
                StartCoroutine(growStage2());
                waterCropParticle.Play();

                source.pitch = UnityEngine.Random.Range(0.88f, 1.12f);
                source.PlayOneShot(wateringCan);
            }
        }
        // The second to fourth waterings also cost 8 each, so growing the crop to fruit uses 32
        // water in all.
        if (gameManager.GetComponent<moneyCount>().water >= 8 && wetable2){
            if (other.CompareTag("Player") && Input.GetButton("Water") || Gamepad.current != null && other.CompareTag("Player") && Gamepad.current.buttonSouth.isPressed)
            {
                wetable2 = false;
                gameManager.GetComponent<moneyCount>().water -= 8;
                This.GetComponent<MeshRenderer>().material = WetCroppedDirt;
                StartCoroutine(growStage3());
                waterCropParticle.Play();

                source.pitch = UnityEngine.Random.Range(0.88f, 1.12f);
                source.PlayOneShot(wateringCan);
            }
        }
        if (gameManager.GetComponent<moneyCount>().water >= 8 && wetable3){
            if (other.CompareTag("Player") && Input.GetButton("Water") || Gamepad.current != null && other.CompareTag("Player") && Gamepad.current.buttonSouth.isPressed)
            {
                wetable3 = false;
                gameManager.GetComponent<moneyCount>().water -= 8;
                This.GetComponent<MeshRenderer>().material = WetCroppedDirt;
                StartCoroutine(growStage4());
                waterCropParticle.Play();

                source.pitch = UnityEngine.Random.Range(0.88f, 1.12f);
                source.PlayOneShot(wateringCan);
            }
        }
        if (gameManager.GetComponent<moneyCount>().water >= 8 && wetable4){
            if (other.CompareTag("Player") && Input.GetButton("Water") || Gamepad.current != null && other.CompareTag("Player") && Gamepad.current.buttonSouth.isPressed)
            {
                wetable4 = false;
                gameManager.GetComponent<moneyCount>().water -= 8;
                This.GetComponent<MeshRenderer>().material = WetCroppedDirt;
                // The fourth watering leads to the fruit instead of another crop stage.
                StartCoroutine(growFruit());
                waterCropParticle.Play();

                source.pitch = UnityEngine.Random.Range(0.88f, 1.12f);
                source.PlayOneShot(wateringCan);
            }
        }
        // First harvest. Only the fruit is hidden; the plant stays, and the soil material stays as
        // it is for the regrows.
        if (getable1){
            if (other.CompareTag("Player") && Input.GetButton("Water") || Gamepad.current != null && other.CompareTag("Player") && Gamepad.current.buttonSouth.isPressed)
            {
                // Adds 3 to gains1 for each upgrade since the previous first harvest. Example:
                // gains1 at 30 with one new upgrade pays 33, and later cycles keep the 33.
                int delta = shopManager.numOfUpgrade4 - prev1NumOfUpgrade4;
                if (delta > 1){
                    gains1 += 3*delta;
                } else if (delta == 1){
                    gains1 += 3;
                }
                prev1NumOfUpgrade4 = shopManager.numOfUpgrade4;

                getable1 = false;
                gameManager.GetComponent<moneyCount>().count += gains1;
                coinUI.Play("moneyRiseAnim");
                StartCoroutine(openRegrowWatering());
                plantAnim.Play("Plant5_6");
                fruit.SetActive(false);
                coinParticle1.Play();
                coinParticle2.Play();

                source.pitch = 1f;
                source.PlayOneShot(getPlant);
            }
        }
        // This block comes after the getable1 check. Together with the openRegrowWatering delay, it means one
        // press cannot collect the fruit and water the regrow at once.
        if (gameManager.GetComponent<moneyCount>().water >= 6 && wetable5){
            if (other.CompareTag("Player") && Input.GetButton("Water") || Gamepad.current != null && other.CompareTag("Player") && Gamepad.current.buttonSouth.isPressed)
            {
                wetable5 = false;
                gameManager.GetComponent<moneyCount>().water -= 6;
                This.GetComponent<MeshRenderer>().material = WetCroppedDirt;
                StartCoroutine(regrowFruit());
                waterCropParticle.Play();

                source.pitch = UnityEngine.Random.Range(0.98f, 1.02f);
                source.PlayOneShot(wateringCan);
            }
        }
        // Second harvest; it works out gains2 with its own upgrade count, in the same way as
        // gains1.
        if (getable2){
            if (other.CompareTag("Player") && Input.GetButton("Water") || Gamepad.current != null && other.CompareTag("Player") && Gamepad.current.buttonSouth.isPressed)
            {
                int delta = shopManager.numOfUpgrade4 - prev2NumOfUpgrade4;
                if (delta > 1){
                    gains2 += 3*delta;
                } else if (delta == 1){
                    gains2 += 3;
                }
                prev2NumOfUpgrade4 = shopManager.numOfUpgrade4;

                getable2 = false;
                gameManager.GetComponent<moneyCount>().count += gains2;
                coinUI.Play("moneyRiseAnim");
                // Opens the last watering in the same way as openRegrowWatering, again after a 0.05 second delay.
                StartCoroutine(openLastWatering());
                plantAnim.Play("Plant5_6");
                fruit.SetActive(false);
                coinParticle1.Play();
                coinParticle2.Play();


                source.pitch = 1f;
                source.PlayOneShot(getPlant);
            }
        }
        // The last regrow watering; 8 seconds later, regrowLastFruit sets getable3.
        if (gameManager.GetComponent<moneyCount>().water >= 6 && wetable6){
            if (other.CompareTag("Player") && Input.GetButton("Water") || Gamepad.current != null && other.CompareTag("Player") && Gamepad.current.buttonSouth.isPressed)
            {
                wetable6 = false;
                gameManager.GetComponent<moneyCount>().water -= 6;
                This.GetComponent<MeshRenderer>().material = WetCroppedDirt;
                StartCoroutine(regrowLastFruit());
                waterCropParticle.Play();

                source.pitch = UnityEngine.Random.Range(0.98f, 1.02f);
                source.PlayOneShot(wateringCan);
            }
        }
        // Final harvest: it pays gains3, hides both the fruit and getableCrop, and returns the
        // soil to Dirt, which ends the cycle.
        if (getable3){
            if (other.CompareTag("Player") && Input.GetButton("Water") || Gamepad.current != null && other.CompareTag("Player") && Gamepad.current.buttonSouth.isPressed)
            {
                // The same calculation at 3 per upgrade, measured against prev3NumOfUpgrade4.
                int delta = shopManager.numOfUpgrade4 - prev3NumOfUpgrade4;
                if (delta > 1){
                    gains3 += 3*delta;
                } else if (delta == 1){
                    gains3 += 3;
                }
                prev3NumOfUpgrade4 = shopManager.numOfUpgrade4;

                coinParticle1.Play();
                coinParticle2.Play();
                getableCrop.SetActive(false);
                fruit.SetActive(false);
                This.GetComponent<MeshRenderer>().material = Dirt;
                gameManager.GetComponent<moneyCount>().count += gains3;
                coinUI.Play("moneyRiseAnim");

                source.pitch = 1f;
                source.PlayOneShot(getPlant);

                // Clearing getable3 before resetCropable runs blocks a second payout while the plot waits to
                // become plantable again.
                getable3 = false;

                StartCoroutine(resetCropable());

                // The achievement check runs on the final harvest only, not on the two earlier
                // ones.
                achievementTest.achievement4check();

                // The challenge advances only in nightmare mode, and only while challenge4_5
                // exists and is active.
                if (isNightmare && challenge4_5 != null && challenge4_5.activeSelf){
                    challengeProgress.ProgressChallenge();
                }
                
            }
        }
        
    }

    public GameObject gameManager;

    public GameObject squareOutline;

    /// <summary>
    /// The payouts of the three harvests in a cycle. Each starts at 30, rises by 3 per upgrade and
    /// is never reset.
    /// </summary>
    private int gains1 = 30, gains2 = 30, gains3 = 30;

    /// <summary>
    /// True only while the plot is empty. Planting clears it, and resetCropable sets it again 0.75
    /// seconds after the final harvest.
    /// </summary>
    public bool cropable = true;

    /// <summary>
    /// Fires 21 seconds after the first watering. It swaps crop1 for crop2, sets wetable2 and
    /// restores the dry material.
    /// </summary>
    IEnumerator growStage2(){
        yield return new WaitForSeconds(21f);
        
        This.GetComponent<MeshRenderer>().material = CroppedDirt;
        wetable2 = true;
        crop2.SetActive(true);
        plantAnim.Play("Plant5_2");
        source3D.GetComponent<AudioSource>().pitch = UnityEngine.Random.Range(0.8f, 1.2f);
        source3D.PlayOneShot(pop);
        crop1.SetActive(false);
    }
    /// <summary>
    /// Swaps crop2 for crop3 and sets wetable3 after the same 21 second wait.
    /// </summary>
    IEnumerator growStage3(){
        yield return new WaitForSeconds(21f);
        
        This.GetComponent<MeshRenderer>().material = CroppedDirt;
        wetable3 = true;
        crop3.SetActive(true);
        plantAnim.Play("Plant5_3");
        source3D.GetComponent<AudioSource>().pitch = UnityEngine.Random.Range(0.8f, 1.2f);
        source3D.PlayOneShot(pop);
        crop2.SetActive(false);
    }
    /// <summary>
    /// Swaps crop3 for crop4 and sets wetable4 after the same wait.
    /// </summary>
    IEnumerator growStage4(){
        yield return new WaitForSeconds(21f);
        
        This.GetComponent<MeshRenderer>().material = CroppedDirt;
        wetable4 = true;
        crop4.SetActive(true);
        plantAnim.Play("Plant5_4");
        source3D.GetComponent<AudioSource>().pitch = UnityEngine.Random.Range(0.8f, 1.2f);
        source3D.PlayOneShot(pop);
        crop3.SetActive(false);
    }
    /// <summary>
    /// Hides crop4, shows the fruit and getableCrop, and sets getable1. getableCrop stays visible
    /// through both regrows until the final harvest hides it.
    /// </summary>
    IEnumerator growFruit(){
        yield return new WaitForSeconds(21f);
        
        This.GetComponent<MeshRenderer>().material = CroppedDirt;
        getable1 = true;
        getableCrop.SetActive(true);
        fruit.SetActive(true);
        plantAnim.Play("Plant5_6");
        source3D.GetComponent<AudioSource>().pitch = UnityEngine.Random.Range(0.8f, 1.2f);
        source3D.PlayOneShot(pop);
        crop4.SetActive(false);
    }
    /// <summary>
    /// Only sets wetable5. The regrow's water cost and timer belong to the block in OnTriggerStay
    /// that checks this flag.
    /// </summary>
    IEnumerator openRegrowWatering(){
        yield return new WaitForSeconds(0.05f);
        wetable5 = true;
    }
    /// <summary>
    /// Fires 8 seconds after the first regrow watering. It shows the fruit again and sets getable2
    /// without changing any crop model.
    /// </summary>
    IEnumerator regrowFruit(){
        yield return new WaitForSeconds(8f);
        
        This.GetComponent<MeshRenderer>().material = CroppedDirt;
        getable2 = true;
        fruit.SetActive(true);
        plantAnim.Play("Plant5_6");
        source3D.GetComponent<AudioSource>().pitch = UnityEngine.Random.Range(0.8f, 1.2f);
        source3D.PlayOneShot(pop);
    }
    IEnumerator openLastWatering(){
        yield return new WaitForSeconds(0.05f);
        wetable6 = true;
    }
    /// <summary>
    /// Fires 8 seconds after the last regrow watering. It shows the fruit and sets getable3 for the
    /// final harvest.
    /// </summary>
    IEnumerator regrowLastFruit(){
        yield return new WaitForSeconds(8f);
        
        This.GetComponent<MeshRenderer>().material = CroppedDirt;
        getable3 = true;
        fruit.SetActive(true);
        plantAnim.Play("Plant5_6");
        source3D.GetComponent<AudioSource>().pitch = UnityEngine.Random.Range(0.8f, 1.2f);
        source3D.PlayOneShot(pop);
    }
    /// <summary>
    /// Waits 0.75 seconds after the final harvest before the plot can be planted again.
    /// </summary>
    IEnumerator resetCropable()
    {
        yield return new WaitForSeconds(0.75f);
        cropable = true;
    }

}
