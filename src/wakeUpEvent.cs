/*
 * Runs the opening wake-up scene: the screen starts black, the crow speaks in numbered phases, and
 * each Interact press advances a phase once the prompt allows it. Player control, the HUD and the
 * pause script are restored at the end. The phases are driven by phaseNum and the canSkip gate in
 * Update; coroutines reopen the gate after a delay stored in fDelay. Start reads PlayerPrefs flags
 * that, when set to 1, let the Start button skip the whole scene. The skip paths also disable or
 * redirect the tutorialEvent or tutorialEventNightmare components.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Cinemachine;
using Cinemachine.Utility;
using UnityEngine.Rendering;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.InputSystem;

public class wakeUpEvent : MonoBehaviour
{
    public pauseGame pauseGame;

    public GameObject vcamRotationScript;
    public GameObject player;

    public GameObject crowObj;

    public AudioSource source;
    public AudioClip crowInBed;
    public AudioClip getUp;
    public AudioClip crowFly;

    public Animator crowAnim;
    public Animator crowFrameAnim;

    //camera control
    public CinemachineVirtualCamera vCam;
    Transform vcamTransform;
    public Transform newFollow;
    Transform defaultFollow;

    //fade out crow
    public Image blackScreen;
    public GameObject blackScreenObj;

    //seeds prefab
    public GameObject firstSeeds;

    //texto
    public GameObject imgBox;
    public GameObject textBox;
    public GameObject pressFbutton;
    public GameObject[] crowText;
    /// <summary>
    /// Shared delay read by pressFbuttonOn, so it must be set before each
    /// StartCoroutine(pressFbuttonOn()).
    /// </summary>
    [SerializeField] private float fDelay;

    /// <summary>
    /// Gate for Interact: cleared when a phase advances and set again only by startPressF or
    /// pressFbuttonOn, so one press cannot advance two phases.
    /// </summary>
    public bool canSkip;
    /// <summary>
    /// Takes the values 0, 2, 3 and 4; phase 0 jumps straight to 2.
    /// </summary>
    public int phaseNum;

    //hidden objects when crow is sleeping
    public GameObject uiBars;
    public GameObject uiCoins;
    public GameObject uiHotBar;
    public GameObject moveTuto;

    //skip tutorial
    public GameObject skipTutoText;
    private const string PlayerPrefKey = "canSkipTutorial1";
    private const string PlayerPrefKeyNightmare = "canSkipTutorial2";
    /// <summary>
    /// A value of 1, loaded from PlayerPrefs, makes Update offer the Start-button skip.
    /// </summary>
    public int canSkipTuto;
    public int canSkipTutoNightmare;

    /// <summary>
    /// Once true, the skip prompt is no longer shown and the Start button does nothing; both skip
    /// paths and the first Interact press set it.
    /// </summary>
    bool used;

    public Animator firstSeedsAnim;
    public tutorialEvent tutorialEvent;

    public tutorialEventNightmare tutorialEventNightmare;

    public GameObject shrineChallenges;

    public bool isNightmare;

    //post processing
    public PostProcessVolume postProcessVolume;
    Vignette vignetteEffect;

    //startPressF
    float timeToFirstSkip;


    // Start is called before the first frame update
    void Start()
    {
        vcamTransform = vCam.GetComponent<Transform>();
        defaultFollow = vCam.m_Follow;

        phaseNum = 0;

        blackScreenObj.SetActive(true);
        // Sets the overlay's starting alpha on the CanvasRenderer, which is what CrossFadeAlpha
        // later fades from.
        blackScreen.GetComponent<CanvasRenderer>().SetAlpha(1);

        // Invoke finds the method by its name string, so renaming showText stops this call without
        // a compile error.
        Invoke("showText", 0.05f);

        if(isNightmare == false)
        {
            // Seconds before the first Interact prompt appears and canSkip opens: 6 normally, 3.3
            // in nightmare mode.
            timeToFirstSkip = 6;
        }
        else
        {
            timeToFirstSkip = 3.3f;
        }
        
        source.PlayOneShot(crowInBed);
        StartCoroutine(startPressF());

        canSkipTuto = PlayerPrefs.GetInt(PlayerPrefKey, 0);
        canSkipTutoNightmare = PlayerPrefs.GetInt(PlayerPrefKeyNightmare, 0);

        if(isNightmare == false)
        {
            if (postProcessVolume != null)
            {
                // TryGetSettings leaves vignetteEffect null when the profile has no Vignette,
                // which the next check handles. Override also turns on the parameter's override
                // flag.
                postProcessVolume.profile.TryGetSettings(out vignetteEffect);
                if (vignetteEffect != null)
                {
                    vignetteEffect.intensity.Override(0.324f);
                }
            }
        }
        else
        {
            if (postProcessVolume != null)
            {
                postProcessVolume.profile.TryGetSettings(out vignetteEffect);
                if (vignetteEffect != null)
                {
                    vignetteEffect.intensity.Override(0.400f);
                }
            }
        }
    }

    void Update()
    {
        if(isNightmare == false)
        {
            if(canSkipTuto == 1)
            {
                if(used == false)
                {
                    skipTutoText.SetActive(true);
                }

                // && binds tighter than ||, so this reads as the Start button, or a connected
                // gamepad whose start button went down this frame.
                if (Input.GetButtonDown("Start") || Gamepad.current != null && Gamepad.current.startButton.wasPressedThisFrame)
                {
                    if(used == false)
                    {
                        used = true;
                        canSkipTuto = 0;
                        SkipTutorial();
                    }
                }
            }
        }
        else if(isNightmare == true)
        {
            if(canSkipTutoNightmare == 1)
            {
                if(used == false)
                {
                    skipTutoText.SetActive(true);
                }

                if (Input.GetButtonDown("Start") || Gamepad.current != null && Gamepad.current.startButton.wasPressedThisFrame)
                {
                    if(used == false)
                    {
                        used = true;
                        canSkipTutoNightmare = 0;
                        SkipTutorialNightmare();
                    }
                }
            }
        }

        // GetButton reports a held button, so holding Interact advances each phase as soon as
        // canSkip turns true again.
        if (Input.GetButton("Interact") || Gamepad.current != null && Gamepad.current.buttonSouth.isPressed)
        {
            if(phaseNum == 0 && canSkip == true)
            {
                used = true;
                skipTutoText.SetActive(false);
                canSkipTuto = 0;
                canSkip = false;
                // Moves from 0 to 2. Clearing used and canSkipTuto here withdraws the skip option
                // once the player has started the scene.
                phaseNum = phaseNum + 2;
                //cameraControl
                vCam.m_Follow = newFollow;
                // Tilts the camera 15 degrees about its local X axis; startPlaying applies +15 to
                // undo it.
                vcamTransform.Rotate(-15, 0, 0);
                StartCoroutine(fade());
                source.PlayOneShot(getUp);
                //showText
                crowText[0].SetActive(false);
                crowText[1].SetActive(false);
                StartCoroutine(phase2());
            }
        }
        if (Input.GetButton("Interact") || Gamepad.current != null && Gamepad.current.buttonSouth.isPressed)
        {
            if(phaseNum == 2 && canSkip == true)
            {
                canSkip = false;
                phaseNum = phaseNum + 1;
                crowAnim.SetBool("speaking",true);
                crowFrameAnim.SetBool("speaking",true);
                crowText[2].SetActive(false);
                pressFbutton.SetActive(false);
                crowText[3].SetActive(true);
                // Seconds before the prompt for the last phase appears: 3.95, or 2.2 in nightmare
                // mode.
                fDelay = 3.95f;
                if(isNightmare == true)
                {
                    fDelay = 2.2f;
                }
                StartCoroutine(pressFbuttonOn());
            }
        }
        if (Input.GetButton("Interact") || Gamepad.current != null && Gamepad.current.buttonSouth.isPressed)
        {
            if(phaseNum == 3 && canSkip == true)
            {
                canSkip = false;
                phaseNum = phaseNum + 1;
                crowText[3].SetActive(false); 
                pressFbutton.SetActive(false);
                imgBox.SetActive(false);
                textBox.SetActive(false);
                // From phase 4 no Interact branch matches, so the rest of the scene runs on the
                // startPlaying timer.
                firstSeeds.SetActive(true);
                crowAnim.SetBool("drop", true);
                source.PlayOneShot(crowFly);
                StartCoroutine(startPlaying());
            }
        }
    }

    IEnumerator startPressF()
    {
        yield return new WaitForSeconds(timeToFirstSkip);
        // SkipTutorial destroys crowText[1], and Unity's null check treats a destroyed object as
        // null, so a skip before this timer ends keeps the prompt hidden and canSkip closed.
        if(crowText[1] != null)
        {
            crowText[1].SetActive(true);
            canSkip = true;
        }
    }

    IEnumerator phase2()
    {
        yield return new WaitForSeconds(3);
        imgBox.SetActive(true);
        textBox.SetActive(true);
        crowText[2].SetActive(true);
        fDelay = 5;
        crowAnim.SetBool("speaking",true);
        crowFrameAnim.SetBool("speaking",true);
        // Overwrites the 5 set above, so the prompt comes 2.7 seconds later, or 3.9 seconds in
        // nightmare mode.
        fDelay = 2.7f;
        if(isNightmare == true)
        {
            fDelay = 3.9f;
        }
        StartCoroutine(pressFbuttonOn());
    }

    /// <summary>
    /// Reopens the Interact gate and stops the speaking animation together, when the prompt
    /// appears.
    /// </summary>
    IEnumerator pressFbuttonOn()
    {
        yield return new WaitForSeconds(fDelay);
        pressFbutton.SetActive(true);
        canSkip = true;
        crowAnim.SetBool("speaking",false);
        crowFrameAnim.SetBool("speaking",false);
    }

    IEnumerator startPlaying()
    {
        yield return new WaitForSeconds(4.2f);
        pauseGame.enabled = true;
        uiBars.SetActive(true);
        uiCoins.SetActive(true);
        uiHotBar.SetActive(true);
        vCam.m_Follow = defaultFollow;
        // Returns the camera to the tilt it had before phase 0 while switching back to the default
        // follow target.
        vcamTransform.Rotate(15,0, 0);
        player.GetComponent<playerController>().enabled = true;
        vcamRotationScript.GetComponent<CameraRotationScript>().enabled = true;
        // The crow object is removed 3 seconds after control returns to the player.
        Destroy(crowObj, 3);
        if(moveTuto != null)
        {
            moveTuto.SetActive(true);
        }
        canSkipTuto = 1;
        // Marks the scene as seen, so on later loads Update offers the Start-button skip when not
        // in nightmare mode.
        PlayerPrefs.SetInt(PlayerPrefKey, canSkipTuto);
        PlayerPrefs.Save();
    }

    IEnumerator fade()
    {
        yield return new WaitForSeconds(2);
        // The fade starts 2 seconds after phase 0 and lasts 2.5 seconds, ending at 4.5; the
        // overlay object is destroyed at 6 seconds.
        blackScreen.CrossFadeAlpha(0,2.5f, false);
        Destroy(blackScreenObj, 4);
    }

    //skip tutorial
    public void SkipTutorial()
    {
        used = true;
        tutorialEvent.skipTuto = true;
        // Runs the seeds animation 30 times faster, so it reaches its end almost at once.
        firstSeedsAnim.speed = 30;
        firstSeeds.SetActive(true);
        blackScreen.CrossFadeAlpha(0,2, false);
        Destroy(blackScreenObj, 4);
        source.PlayOneShot(getUp);
        phaseNum = 0;
        crowText[0].SetActive(false);
        // Destroying the prompt also stops startPressF from opening the Interact gate later.
        Destroy(crowText[1]);
        source.PlayOneShot(crowInBed);
        canSkip = false;
        skipTutoText.SetActive(false);
        uiBars.SetActive(true);
        uiCoins.SetActive(true);
        uiHotBar.SetActive(true);
        vCam.m_Follow = defaultFollow;
        vcamTransform.Rotate(15,0,0);
        player.GetComponent<playerController>().enabled = true;
        vcamRotationScript.GetComponent<CameraRotationScript>().enabled = true;
        Destroy(crowObj, 0.01f);
        if(moveTuto != null)
        {
            moveTuto.SetActive(true);
        }
        // pauseGame is enabled 0.8 seconds later, not in the same frame as the Start press that
        // triggered the skip.
        StartCoroutine(letPauseGame());
    }

    public void SkipTutorialNightmare()
    {
        used = true;
        // Both the trigger collider and the component are disabled, so no nightmare tutorial steps
        // run after this skip.
        tutorialEventNightmare.GetComponent<SphereCollider>().enabled = false;
        tutorialEventNightmare.enabled = false;
        shrineChallenges.SetActive(true);
        firstSeedsAnim.speed = 30;
        firstSeeds.SetActive(true);
        blackScreen.CrossFadeAlpha(0,2, false);
        Destroy(blackScreenObj, 4);
        source.PlayOneShot(getUp);
        phaseNum = 0;
        crowText[0].SetActive(false);
        Destroy(crowText[1]);
        source.PlayOneShot(crowInBed);
        canSkip = false;
        skipTutoText.SetActive(false);
        uiBars.SetActive(true);
        uiCoins.SetActive(true);
        uiHotBar.SetActive(true);
        vCam.m_Follow = defaultFollow;
        vcamTransform.Rotate(15, 0, 0);
        player.GetComponent<playerController>().enabled = true;
        vcamRotationScript.GetComponent<CameraRotationScript>().enabled = true;
        Destroy(crowObj, 0.01f);
        if(moveTuto != null)
        {
            moveTuto.SetActive(true);
        }
        StartCoroutine(letPauseGame());
    }

    IEnumerator letPauseGame()
    {
        yield return new WaitForSeconds(0.8f);
        pauseGame.enabled = true;
    }

    void showText()
    {
        // Called by the Invoke in Start 0.05 seconds after the scene begins.
        crowText[0].SetActive(true);
    }
}
