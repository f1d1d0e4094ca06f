/*
 * Equips and unequips the player's lantern, fading the light between intensityOff and intensityOn
 * over switchTime. It also turns the light off when the oilBar component on oilManager reports
 * empty, and restores it through refillOil. emptyOil and deadNow latch so the empty-tank and death
 * handling each run once per event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class lantern : MonoBehaviour
{
    public bool lanternUnequipped;
    public Light lanternLight;
    public GameObject lanternLightObj;
    public float intensityOff;
    public float intensityOn;
    public float switchTime = 0.5f;
    public Animator player;
    public GameObject oilManager;
    public GameObject lanternImg;
    public GameObject lanternLightImg;
    public Sprite lanternOn;
    public Sprite lanternOff;

    public bool emptyOil;
    public AudioClip lanternEquipSFX;
    public AudioClip lanternUnequipSFX;
    public AudioClip lanternLightOnSFX;
    public AudioSource lanternSFX;
    public AudioSource lanternLightOn;
    public AudioSource lanternEmptyOil;

    public playerController playerController;
    private bool deadNow;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Toggles on release of the Lantern button or the gamepad north button; && binds tighter
        // than ||, and both sides check deadNow, so toggling stops after death.
        if(Input.GetButtonUp("Lantern") && !deadNow || (Gamepad.current != null && Gamepad.current.buttonNorth.wasReleasedThisFrame && !deadNow))
        {
            lanternUnequipped = !lanternUnequipped;
            if(lanternUnequipped)
            {
                unequipLantern();
                StartCoroutine(LightOff());
            }
            else
            {
                equipLantern();
                StartCoroutine(LightOn());
            }
        }

        //quitar la lampara si se queda sin aceite
        if(oilManager.GetComponent<oilBar>().empty && !emptyOil)
        {
            emptyOil = true;
            StartCoroutine(LightOff());
            //cambiar sprite
            lanternImg.GetComponent<SpriteRenderer>().sprite = lanternOff;
            lanternLightImg.SetActive(false);
            lanternEmptyOil.Play();
        }

        // Forces the unequipped animator pose once on death; deadNow then blocks the toggle input
        // above.
        if(playerController.isDead && !deadNow)
        {
            player.SetBool("lanternEquipped", false);
            deadNow = true;
        }
    }

    public void refillOil()
    {
        emptyOil = false;
        // The light only fades back in if the lantern is equipped; the sprite and light icon are
        // restored either way.
        if(!lanternUnequipped)
        {
            StartCoroutine(LightOn());
        }
        lanternImg.GetComponent<SpriteRenderer>().sprite = lanternOn;
        lanternLightImg.SetActive(true);
        emptyOil = false;
    }

    void equipLantern()
    {
        player.SetBool("lanternEquipped", true);
        lanternSFX.clip = lanternEquipSFX;
        lanternSFX.PlayOneShot(lanternEquipSFX);
    }
    void unequipLantern()
    {
        player.SetBool("lanternEquipped", false);
        lanternSFX.clip = lanternUnequipSFX;
        lanternSFX.PlayOneShot(lanternUnequipSFX);
    }
    IEnumerator LightOn()
    {
        // With no oil, equipping plays the animation and sound but skips the light fade.
        if(!emptyOil)
        {
            lanternLightOn.PlayOneShot(lanternLightOnSFX);
            float startIntensity = lanternLight.intensity;
            float t = 0;
            // Fades from the current intensity: with switchTime 0.5 and 0.1 second frames it takes
            // about five frames, and the assignment after the loop sets the exact target.
            while(t < switchTime)
            {
                t += Time.deltaTime;
                lanternLight.intensity = Mathf.Lerp(startIntensity, intensityOn, t / switchTime);
                yield return null;
            }
            lanternLight.intensity = intensityOn;
        }

    }
    IEnumerator LightOff()
    {
            float startIntensity = lanternLight.intensity;
            float t = 0;
            while(t < switchTime)
            {
                t += Time.deltaTime;
                lanternLight.intensity = Mathf.Lerp(startIntensity, intensityOff, t / switchTime);
                yield return null;
            }
            lanternLight.intensity = intensityOff;
    }
}
