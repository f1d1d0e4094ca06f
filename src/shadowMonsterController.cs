/*
 * Controls the shadow monster that candleMonster spawns. It chases the player and either catches
 * them or gives up after 30 seconds. A catch stops it, shows the game-over panel and hides it one
 * second later. Both paths go through goHide, which stops the chase, restores the player's regular
 * speed and starts restartMonster. Five seconds later restartMonster puts the monster back at its
 * first position, refills the candle timer, flags the candle for relighting and deactivates the
 * object.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.AI;
using UnityEngine.InputSystem;

public class shadowMonsterController : MonoBehaviour
{
    public playerController playerController;

    public candleMonster candleMonster;

    NavMeshAgent agent;

    public Transform player;

    private Vector3 originalPos;

    public Transform monster;

    private float defaultSpeed;

    public Animator shadowAnim;

    public Animator circleShadow;

    public Animator shadowSound;

    public GameObject circleShadowObj;

    public bool followPlayer;

    public bool runHide;

    public GameObject gameOverPanel;

    public GameObject retryFirstButton;

    public float vibrationDuration = 0.45f;
    public float leftMotorStrength = 1f;
    public float rightMotorStrength = 1f;

    public GameObject shadowSlowParticles;

    public safeZone safeZone;

    public ParticleSystem shadowSlow1;
    public ParticleSystem shadowSlow2;
    public ParticleSystem shadowSlow3;
    public ParticleSystem shadowSlow4;
    public GameObject panicFace;
    public GameObject megaPanicFace;

    void OnEnable()
    {
        shadowSlowParticles.SetActive(true);
        // The slowing particles start after 3.2 seconds, and only if the player is inside safeZone
        // at that moment.
        Invoke("startSlowParticle", 3.2f);

    }

    void OnDisable()
    {
        panicFace.SetActive(false);
        megaPanicFace.SetActive(false);
    }

   void Start()
   {    
       agent = GetComponent<NavMeshAgent>(); 

       // Start runs once, at first activation, so these are the speed and position that every
       // restart returns to.
       defaultSpeed = agent.speed;

       originalPos = transform.position;

   }

    void Update()
    {
        // The flag starts the 30 second timer here instead of a direct call. restartMonster sets
        // it before deactivating, and deactivation stops this object's coroutines, so each new
        // activation starts a fresh timer on its first Update.
        if(runHide)
        {
            StartCoroutine(hide());
            runHide = false;

        }

        if(followPlayer)
        {
            agent.SetDestination(player.position);
        }


        if(agent.velocity.x > 0)
        {
            monster.localScale = new Vector3(-0.18f, monster.localScale.y, monster.localScale.z);
        }
        else if(agent.velocity.x < 0)
        {
            monster.localScale = new Vector3(0.18f, monster.localScale.y, monster.localScale.z);
        }

    }

    IEnumerator hide()
    {
        yield return new WaitForSeconds(30);

        goHide();

    }

     IEnumerator restartMonster()
    {
        yield return new WaitForSeconds(5);

        transform.position = originalPos;

        // Setting the timer to maxFloatValue, the candle's ceiling of 100, lets the candle burn
        // down through all three stages again.
        candleMonster.timer = candleMonster.maxFloatValue;

        candleMonster.restartCandle = true;

        agent.speed = defaultSpeed;

        circleShadowObj.SetActive(false);

        runHide = true;

        shadowSlowParticles.SetActive(false);

        this.gameObject.SetActive(false);

    }

     void OnTriggerEnter(Collider other) //initial attack, stop the player and make the monster dissapear
    {
        if(other.gameObject.CompareTag("Player"))
        {
            StartCoroutine(goHideCoroutine());

            gameObject.GetComponent<AudioSource>().Play();

            shadowAnim.SetTrigger("attack");

            Invoke("Vibration", 0.28f);

            // Speed 0 freezes the agent in place, and disabling the collider below keeps a second
            // contact from running this again.
            agent.speed = 0;


            playerController.isDead = true;

            gameOverPanel.SetActive(true);

            EventSystem.current.SetSelectedGameObject(null);

            EventSystem.current.SetSelectedGameObject(retryFirstButton);

            gameObject.GetComponent<BoxCollider>().enabled = false;

            shadowSlow1.Stop();
            shadowSlow2.Stop();
            shadowSlow3.Stop();
            shadowSlow4.Stop();

        }
    }

    void goHide()
    {
            followPlayer = false;
            // Clearing followPlayer stops Update from retargeting the player.
            agent.speed = 0;

            circleShadowObj.SetActive(true);
            circleShadow.Play("circleShadowOut");

            shadowSound.Play("shadowMonsterSoundOut");

            shadowAnim.SetTrigger("hide");

            // Disabling the collider ends contact, and the player's speed is set back to
            // regularSpeed, undoing any reductions from slowDownPlayer.
            gameObject.GetComponent<BoxCollider>().enabled = false;

            //stop hunting

            playerController.speed = playerController.regularSpeed;

            StartCoroutine(restartMonster());

            shadowSlow1.Stop();
            shadowSlow2.Stop();
            shadowSlow3.Stop();
            shadowSlow4.Stop();

    }

    IEnumerator goHideCoroutine()
    {
        yield return new WaitForSeconds(1);

        goHide();

            Cursor.visible = true;
    }

    void Vibration()
    {
        if (Gamepad.current != null)
            {
                Gamepad.current.SetMotorSpeeds(leftMotorStrength, rightMotorStrength);
                Invoke("StopVibration", vibrationDuration);
            }
    }

    void StopVibration()
    {
        if (Gamepad.current != null)
            {
                Gamepad.current.SetMotorSpeeds(0, 0);
            }
    }

    void startSlowParticle()
    {
        if(safeZone.inside == true)
            {
                shadowSlow1.Play();
                shadowSlow2.Play();
                shadowSlow3.Play();
                shadowSlow4.Play();
            }
    }

    

    
}
