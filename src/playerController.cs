/*
 * Moves the player each frame with a CharacterController and handles running, stamina and the end
 * of a run. Update works in a fixed order: gravity from a downward raycast, keyboard plus gamepad
 * movement, sprite facing and the "isRun" animation from previousPosition, then the stamina bar,
 * run start, drain, exhaustion and recharge, death checks, the survival clock and a final speed
 * clamp. Running stays blocked while pauseDelay is true; recycler sets it when its panel opens,
 * and pauseCD clears it 0.3 s after the panel closes. The three end-of-run methods write the money
 * total and an hh:mm:ss survival time to labels, and only playerSurvived stores them in
 * PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using Cinemachine;
using UnityEngine.InputSystem;

public class playerController : MonoBehaviour
{
    //Initialization

    private float minValue;
    private float maxValue;

    /// <summary>
    /// Units per second used by MoveCharacter. It is multiplied by runSpeedMultiplier when a run
    /// starts and reset to regularSpeed when stamina runs out.
    /// </summary>
    public float speed = 5f;
    public bool canRun = true;
    public float fallSpeed = 9.8f;
    /// <summary>
    /// Only the y component changes here, so this carries vertical velocity from one frame to the
    /// next.
    /// </summary>
    private Vector3 moveDirection = Vector3.zero;

    private CharacterController characterController;

    public GameObject playerSprite;
    /// <summary>
    /// Position at the end of the previous Update, compared with the current one to get facing and
    /// whether the walk animation plays.
    /// </summary>
    private Vector3 previousPosition;
    public Animator animate;
    public AnimationClip playerWalk;

    public ParticleSystem dashParticles;

    /// <summary>
    /// Remembers the current facing so the sprite scale is written only on a change of direction.
    /// </summary>
    public bool isMovingLeft;
    
    public float runSpeedMultiplier;
    
    /// <summary>
    /// Seconds delayRecharge waits before recharging begins.
    /// </summary>
    public float timeWaitCooldownRun;

    /// <summary>
    /// Stamina regained per second while recharging is true.
    /// </summary>
    public float cooldownRun;

    public float regularSpeed;

    public bool useGravity;

    public bool isRunning;

    public bool recharging;
    
    public GameObject fullBar;
    public float stamina;
    public float maxStamina;
    public float minStamina;
    
    public Image staminaBar;
    
    /// <summary>
    /// Fraction of the remaining gap the bar closes in one frame. It is computed after use, so each
    /// frame uses the previous frame's value, and the first frame uses 0.
    /// </summary>
    float lerpSpeed;

    public bool canMove;

    public bool isDead;
    public bool isDeadInstantly;
   
    public moneyCount moneyCount;

    public TextMeshProUGUI totalMoneyTMP;

    public TextMeshProUGUI survivedTimeTMP;

    public float timeAlive;

    public bool timeIsRunning;

    public CinemachineImpulseSource impulse;

    bool stopShake;

    public Color fullColor;
    public Color rechargingColor;

    public slowDownPlayer slowDownPlayer;

    public pauseGame pauseGame;

    /// <summary>
    /// While true, run input is ignored.
    /// </summary>
    public bool pauseDelay;

    /// <summary>
    /// While true, run input does not boost speed, and canRun stays true.
    /// </summary>
    public bool beingSlowedDown;

    /// <summary>
    /// Clamped input from Update, read by MoveCharacter in the same frame.
    /// </summary>
    private Vector3 movementInput;

    public bool isGrounded;

    public GameObject deadFace;
    public GameObject panicFace;
    public GameObject megaPanicFace;

    public GameObject timerMinutes;
    public GameObject timerHours;

    //Start()
        private void Start()
    {

        characterController = GetComponent<CharacterController>();

        //Se guarda la posición actual del jugador
        previousPosition = transform.position;

        // Overrides any inspector value, so a run turns 5 into 8.2.
        runSpeedMultiplier = 1.64f;

        // The animator float named after the walk clip sets the walk pace: 0.9 normally and 1.24
        // while running.
        animate.SetFloat(playerWalk.name, 0.9f);

        minValue = 1.5f;
        maxValue = 20f;
    }

    //Update()
    void Update()
    {

        //MovementInput
        if (useGravity)  // Requiere l'ús de la gravetat al personatge
        {
            // The ray starts at the pivot, so the player counts as grounded only with a surface
            // within 1 unit below it.
            isGrounded = Physics.Raycast(transform.position, -Vector3.up, 1f);
            if (isGrounded)
            { 
                moveDirection.y = 0f; //Quan aquest està a terra no te velocitat al eix Y
            }
            if (!isGrounded) //Si el personatge no està a terra:
            {
                // Velocity builds up each airborne frame; with fallSpeed 9.8 at 60 fps, about
                // 0.163 is added per frame.
                moveDirection.y -= fallSpeed * Time.deltaTime; //Se li aplica velocitat al eix Y
            }           
        }


        //Desplaçament del personatge segons la gravetat i la direcció del jugador
        transform.GetComponent<CharacterController>().Move(moveDirection * Time.deltaTime);

        if(canMove)
        {
            Vector2 stickVector = Vector2.zero;
            // Gamepad.current is null when no pad is connected, so the stick stays at zero.
            if(Gamepad.current != null)
            {
                stickVector = Gamepad.current.leftStick.ReadValue();
            }

            float horizontalInput = Input.GetAxisRaw("Horizontal");
            float verticalInput = Input.GetAxisRaw("Vertical");

            // Keyboard and stick add up, so holding both right gives x = 2. ClampMagnitude then
            // cuts it to length 1, which keeps doubled or diagonal input at normal speed.
            movementInput = new Vector3(horizontalInput + stickVector.x, 0, verticalInput + stickVector.y);
            movementInput = Vector3.ClampMagnitude(movementInput, 1);
            MoveCharacter();


            //Si la posició actual del personatge no es la mateixa que la anterior, es a dir, que està caminant:
            if (transform.position.x < previousPosition.x)
            {
                // Moving left sets a positive x scale and moving right a negative one, both 0.192
                // in size.
                if (!isMovingLeft)
                {
                    //Es gira el sprite a la dreta
                    playerSprite.transform.localScale = new Vector3(0.192f, 0.192f, 0.192f);


                    isMovingLeft = true;
                }
            }
            else if (transform.position.x > previousPosition.x)
            {
                if (isMovingLeft)
                {
                    playerSprite.transform.localScale = new Vector3(-0.192f, 0.192f, 0.192f);

                    isMovingLeft = false;
                }
            }
        }

        // The full position is compared, so falling also sets "isRun" even with no input.
        if (transform.position != previousPosition)
        {
            //Aquest es la animació que correrà per defecte
            animate.SetBool("isRun", true);
        }
        else
        {
            //Aquest es la animació que correrà no es mou
            animate.SetBool("isRun", false);
        }

        previousPosition = transform.position; //Ara previousPosition se li assigna la posició actual del jugador

        // The bar eases toward stamina / maxStamina; for example, stamina 50 of 100 gives a target
        // of 0.5.
        staminaBar.fillAmount = Mathf.Lerp(staminaBar.fillAmount, stamina / maxStamina, lerpSpeed);
        lerpSpeed = 20f * Time.deltaTime;

        // Keeps stamina within [minStamina, maxStamina] before the run logic reads it.
        if (stamina > maxStamina){
            stamina = maxStamina;
        }

        if(stamina < minStamina){
            stamina = minStamina;
        }
        

        // The run starts only when canRun is true, and canRun turns false at once. The boost is
        // therefore applied a single time until stamina refills to maximum.
        if ((Input.GetButton("Run") && canRun && !pauseGame.isPaused && !pauseDelay) || (Gamepad.current != null && Gamepad.current.buttonEast.isPressed  && canRun && !pauseGame.isPaused && !pauseDelay))
        {
            if (!beingSlowedDown) // Solo aumentamos la velocidad si no estamos siendo afectados por el slowdown
            {
                speed *= runSpeedMultiplier;
                isRunning = true;
                canRun = false;

                dashParticles.Play();


            }
        }

        if (isRunning)
        {
            // Drains 20 per second; with a maximum of 100, a full bar lasts 5 s.
            stamina -= 20f * Time.deltaTime;
            animate.SetFloat(playerWalk.name, 1.24f);
        }

        // Runs every frame while stamina sits at the minimum, so a new delayRecharge() coroutine starts each
        // of those frames until recharging lifts stamina back above it.
        if (stamina <= minStamina)
        {
            StartCoroutine(delayRecharge());

            // Exhaustion ends the run: normal walk pace, particles off, recharging bar colour and
            // speed back to regularSpeed.
            animate.SetFloat(playerWalk.name, 0.9f);
            isRunning = false;

            dashParticles.Stop();


            staminaBar.color = rechargingColor;

            speed = regularSpeed;
        }

        if (recharging)
        {
            // For example, cooldownRun 10 refills an empty bar of 100 in 10 s, once the wait has
            // passed.
            stamina += cooldownRun * Time.deltaTime;
        }

        // Only a completely refilled bar re-enables running and restores the full colour.
        if (stamina >= maxStamina)
        {
            recharging = false;
            canRun = true;

            staminaBar.color = fullColor;
        }

        if (isDead == true)
        {
            playerDead();
        }

        // The survival clock advances only while the player is not instantly dead and
        // timeIsRunning is true.
        if(isDeadInstantly == true)
        {
            playerDeadInstantly();
        }else
        {
            if (timeIsRunning)
            {
                timeAlive += Time.deltaTime;
            }

            // At 3600 s, one hour, the minutes display is swapped for the hours display.
            if(timeAlive >= 3600)
            {
                timerMinutes.SetActive(false);
                timerHours.SetActive(true);
            }
        }

        //CLAMP SPEED
        speed = Mathf.Clamp(speed, minValue, maxValue);
    }

    //Function to move character
    void MoveCharacter()
    {

        // Frame displacement is input × speed × deltaTime; full input at 8.2 speed and 60 fps
        // moves about 0.137 units.
        Vector3 move = movementInput * speed * Time.deltaTime;
        characterController.Move(move);
    }

    //In case the player dies:
    public void playerDead()
    {
        StartCoroutine(goingDead());

        timeIsRunning = false;

        // The shown total is the money gathered this run (count) plus totalMoney.
        int totalMoneyThisRun = moneyCount.count + moneyCount.totalMoney;
        string toLabMoney = totalMoneyThisRun.ToString();
        totalMoneyTMP.text = toLabMoney;

        // For example, 3725.4 s gives 1 hour, 125.4 % 3600 / 60 → 2 minutes and 3725.4 % 60 → 5
        // seconds, shown as "01:02:05".
        int hours = Mathf.FloorToInt(timeAlive / 60f / 60f);
        int minutes = Mathf.FloorToInt(timeAlive % 3600 / 60f);
        int seconds = Mathf.FloorToInt(timeAlive % 60f);

        string survivedTimeDisplay = string.Format("{0:00}:{1:00}:{2:00}", hours, minutes, seconds);

        survivedTimeTMP.text = survivedTimeDisplay;
    }

    public void playerDeadInstantly()
    {
        StartCoroutine(goingDeadInstantly());

        timeIsRunning = false;

        int totalMoneyThisRun = moneyCount.count + moneyCount.totalMoney;
        string toLabMoney = totalMoneyThisRun.ToString();
        totalMoneyTMP.text = toLabMoney;

        int hours = Mathf.FloorToInt(timeAlive / 60f / 60f);
        int minutes = Mathf.FloorToInt(timeAlive % 3600 / 60f);
        int seconds = Mathf.FloorToInt(timeAlive % 60f);

        string survivedTimeDisplay = string.Format("{0:00}:{1:00}:{2:00}", hours, minutes, seconds);

        survivedTimeTMP.text = survivedTimeDisplay;
    }

    //If the player survives and moves on:
    public void playerSurvived()
    {
        timeIsRunning = false;

        int totalMoneyThisRun = moneyCount.count + moneyCount.totalMoney;
        string toLabMoney = totalMoneyThisRun.ToString();
        totalMoneyTMP.text = toLabMoney;
        // Only this path saves the total and the time to PlayerPrefs, as strings under
        // "totalMoney" and "totalTime".
        PlayerPrefs.SetString("totalMoney", toLabMoney);

        int hours = Mathf.FloorToInt(timeAlive / 60f / 60f);
        int minutes = Mathf.FloorToInt(timeAlive % 3600 / 60f);
        int seconds = Mathf.FloorToInt(timeAlive % 60f);

        string survivedTimeDisplay = string.Format("{0:00}:{1:00}:{2:00}", hours, minutes, seconds);

        survivedTimeTMP.text = survivedTimeDisplay;
        PlayerPrefs.SetString("totalTime", survivedTimeDisplay);
    }

    /// <summary>
    /// After 0.4 s it shakes the camera, stops movement, fires the "dead" trigger and shows only
    /// the dead face. stopShakeTime then blocks further shakes.
    /// </summary>
    IEnumerator goingDead()
    {
        yield return new WaitForSeconds(0.4f);

        Invoke("shake", 0f);

        canMove = false;


        animate.SetTrigger("dead");
        panicFace.SetActive(false);
        megaPanicFace.SetActive(false);
        deadFace.SetActive(true);

        StartCoroutine(stopShakeTime());
    }

    IEnumerator goingDeadInstantly()
    {
        // Same sequence as goingDead with an almost immediate 0.01 s delay.
        yield return new WaitForSeconds(0.01f);

        Invoke("shake", 0f);

        canMove = false;


        animate.SetTrigger("dead");
        panicFace.SetActive(false);
        megaPanicFace.SetActive(false);
        deadFace.SetActive(true);

        StartCoroutine(stopShakeTime());
    }

    IEnumerator stopShakeTime()
    {
        yield return new WaitForSeconds(0.1f);

        // Once set, shake generates no impulse for the rest of this object's life.
        stopShake = true;
    }

    void shake()
    {
        if (!stopShake)
        {
            impulse.GenerateImpulse(0.5f);
        }
    }

    /// <summary>
    /// Sets recharging after the wait. recharging is cleared again only when stamina reaches
    /// maximum.
    /// </summary>
    IEnumerator delayRecharge()
    {
        yield return new WaitForSeconds(timeWaitCooldownRun);
        recharging = true;
    }

    /// <summary>
    /// Started by recycler on close, so input from the closing press does not start a run during
    /// the 0.3 s delay.
    /// </summary>
    public void pauseCD()
    {
        StartCoroutine(pauseCDrun());
    }
    IEnumerator pauseCDrun()
    {
        yield return new WaitForSeconds(0.3f);

        pauseDelay = false;
    }
}
