/*
 * Runs one farm plot through planting, three waterings and harvest, with its state kept in the
 * cropable, wetable1 to wetable3 and getable flags. OnTriggerStay reads held buttons on every
 * physics step while the player is inside, and spends seeds and water from the GameManager2 on
 * gameManager. Each watering starts a coroutine that, after 10 seconds, shows the next crop model
 * and opens the next watering. Harvest adds coins to count, resets the soil and, after 0.75
 * seconds, allows planting again. The material tracks the soil: CroppedDirt when dry,
 * WetCroppedDirt while growing, Dirt when empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

public class plantCrop1_lvl2 : MonoBehaviour
{
    public GameObject This;
    public GameObject crop1, crop2, crop3, getableCrop;
    public Animator coinUI;

    public Animator plantAnim;

    public GameObject gameManager;

    public GameObject squareOutline;

    /// <summary>
    /// At most one of these is true at a time; each is set by the stage before it and cleared when
    /// watered, so a plot cannot be watered twice in one stage.
    /// </summary>
    public bool wetable1, wetable2, wetable3;

    public bool cropable = true;
    public bool getable;

    // Materiales
    public Material Dirt, CroppedDirt, WetCroppedDirt;

    public ParticleSystem plantCropParticle;

    public ParticleSystem waterCropParticle;

    public ParticleSystem coinParticle1, coinParticle2;

    public AudioSource source;

    public AudioClip wateringCan;
    public AudioClip plantingCrop;
    public AudioClip getPlant;

    public AudioSource source3D;
    public AudioClip pop;

    /// <summary>
    /// Coins added per harvest; it is private, so the Inspector cannot change it.
    /// </summary>
    private int gains = 3;

    public bool isNightmare;

    public challengeProgress challengeProgress;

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

    void OnTriggerStay(Collider other)
    {
        // Held buttons are read, so holding is enough; cropable is cleared at once so the hold
        // spends only one seed.
        if (gameManager.GetComponent<GameManager2>().numSeeds1 > 0  && cropable)
        {
            // && binds tighter than ||, so this is either the keyboard Plant button with the
            // player, or a connected gamepad's west button with the player.
            if (other.CompareTag("Player") && Input.GetButton("Plant") || Gamepad.current != null && other.CompareTag("Player") && Gamepad.current.buttonWest.isPressed)
            {
                gameManager.GetComponent<GameManager2>().numSeeds1--;
                cropable = false;
                wetable1 = true;
                This.GetComponent<MeshRenderer>().material = CroppedDirt;
                crop1.SetActive(true);
                plantAnim.Play("Plant1_1");
                
                plantCropParticle.Play();

                source.pitch = UnityEngine.Random.Range(0.98f, 1.02f);
                source.volume = 0.76f;
                source.PlayOneShot(plantingCrop);
            }
        }

        // Regado
        if (gameManager.GetComponent<GameManager2>().water >= 5f && wetable1)
        {
            // Each watering needs 5 water and spends 5; with 12 water the plot gets two waterings,
            // leaving 2, and the third waits for a refill. Because wetable1 is set just above,
            // holding both buttons can plant and water in the same call.
            if (other.CompareTag("Player") && Input.GetButton("Water") || Gamepad.current != null && other.CompareTag("Player") && Gamepad.current.buttonSouth.isPressed)
            {
                wetable1 = false;
                gameManager.GetComponent<GameManager2>().water -= 5;
                This.GetComponent<MeshRenderer>().material = WetCroppedDirt;

                StartCoroutine(growStage2());
                waterCropParticle.Play();

                source.pitch = UnityEngine.Random.Range(0.88f, 1.12f);
                source.PlayOneShot(wateringCan);
            }
        }

        if (gameManager.GetComponent<GameManager2>().water >= 5f && wetable2)
        {
            if (other.CompareTag("Player") && Input.GetButton("Water") || Gamepad.current != null && other.CompareTag("Player") && Gamepad.current.buttonSouth.isPressed)
            {
                wetable2 = false;
                gameManager.GetComponent<GameManager2>().water -= 5;
                This.GetComponent<MeshRenderer>().material = WetCroppedDirt;

                StartCoroutine(growStage3());
                waterCropParticle.Play();

                source.pitch = UnityEngine.Random.Range(0.88f, 1.12f);
                source.PlayOneShot(wateringCan);
            }
        }

        if (gameManager.GetComponent<GameManager2>().water >= 5f && wetable3)
        {
            if (other.CompareTag("Player") && Input.GetButton("Water") || Gamepad.current != null && other.CompareTag("Player") && Gamepad.current.buttonSouth.isPressed)
            {
                wetable3 = false;
                gameManager.GetComponent<GameManager2>().water -= 5;
                This.GetComponent<MeshRenderer>().material = WetCroppedDirt;

                StartCoroutine(growHarvestable());
                waterCropParticle.Play();

                source.pitch = UnityEngine.Random.Range(0.88f, 1.12f);
                source.PlayOneShot(wateringCan);
            }
        }

        // para obtener la planta y las monedas.
        if (getable)
        {
            // Harvest uses the same button as watering; getable only turns true 10 seconds after
            // the third watering, so one press cannot both water and harvest.
            if (other.CompareTag("Player") && Input.GetButton("Water") || Gamepad.current != null && other.CompareTag("Player") && Gamepad.current.buttonSouth.isPressed)
            {
                coinParticle1.Play();
                coinParticle2.Play();

                getableCrop.SetActive(false);
                This.GetComponent<MeshRenderer>().material = Dirt;
                gameManager.GetComponent<GameManager2>().count = gameManager.GetComponent<GameManager2>().count + gains;
                coinUI.Play("moneyRiseAnim");

                source.pitch = 1f;
                source.PlayOneShot(getPlant);

                getable = false;
                StartCoroutine(resetCropable());
            }
        }
    }
    /// <summary>
    /// The soil returns to CroppedDirt to show the next watering is due, and the previous stage's
    /// model is hidden after the new one is shown.
    /// </summary>
    IEnumerator growStage2()
    {
        yield return new WaitForSeconds(10f);
        This.GetComponent<MeshRenderer>().material = CroppedDirt;
        wetable2 = true;
        crop2.SetActive(true);
        plantAnim.Play("Plant1_2");
        source3D.GetComponent<AudioSource>().pitch = UnityEngine.Random.Range(0.8f, 1.2f);
        source3D.PlayOneShot(pop);

        crop1.SetActive(false);
    }

    IEnumerator growStage3()
    {
        yield return new WaitForSeconds(10f);
        This.GetComponent<MeshRenderer>().material = CroppedDirt;
        wetable3 = true;
        crop3.SetActive(true);
        plantAnim.Play("Plant1_3");
        source3D.GetComponent<AudioSource>().pitch = UnityEngine.Random.Range(0.8f, 1.2f);
        source3D.PlayOneShot(pop);

        crop2.SetActive(false);
    }

    IEnumerator growHarvestable()
    {
        yield return new WaitForSeconds(10f);
        This.GetComponent<MeshRenderer>().material = CroppedDirt;
        getable = true;
        getableCrop.SetActive(true);
        plantAnim.Play("Plant1_4");
        source3D.GetComponent<AudioSource>().pitch = UnityEngine.Random.Range(0.8f, 1.2f);
        source3D.PlayOneShot(pop);

        crop3.SetActive(false);
    }

    IEnumerator resetCropable()
    {
        yield return new WaitForSeconds(0.75f);
        cropable = true;
    }
}
