/*
 * Drives a NavMesh enemy that either chases the player or cycles through waypoints, and ends the
 * run when it reaches the player. Touching the player arms tryKill 0.4 seconds later, and tryKill
 * kills only if the enemy is still chasing. A kill raises the game-over panel and, 2.75 seconds
 * later, switches the enemy to goHome patrol. When its x position leaves the range between
 * hideThreshold1 and hideThreshold2, the enemy deactivates itself and restarts loop1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;

public class enemyController : MonoBehaviour
{
    public AudioSource attackSource; //sound effect of attack
    public AudioSource attackFailSource; //sound when trying to attack but player not on range (leaving in the loop)

    public Animator waypoint1;
    public Animator waypoint2;

    public Transform player;
    public bool followPlayer;
    public bool goHome;
    public GameObject[] waypoints;

    public loop1 loop1;
    public GameObject loop1Item;

    public Transform monster;

    public Transform ghoulEnemy;

    NavMeshAgent agent;
    int currentWaypoint = 0;

    public float hideThreshold1 = -60f;
    public float hideThreshold2 = 60f;

    public Animator body;

    public GameObject playerController;

    public bool alreadyAttack;

    public GameObject gameOverPanel;
    public GameObject retryFirstButton;

    public clownController clownController;

    private bool soundedAlready;

    //VIBRATION EFFECT
    public float vibrationDuration = 0.45f;
    public float leftMotorStrength = 1f;
    public float rightMotorStrength = 1f;


    public bool isNightmare;

    public int speedLvl;

    
    private void OnEnable()
    {
        agent = GetComponent<NavMeshAgent>();

        // In nightmare mode each enable raises speedLvl and adds 0.02 to the agent speed, up to 10
        // times, so after ten enables the agent is 0.2 faster. The agent keeps its speed between
        // enables, so the increases add up.
        if(isNightmare)
        {
            body.SetBool("clickerHead", true); 

            if(speedLvl < 10)
            {
                speedLvl++;
                agent.speed = agent.speed + 0.02f;
            }
        }


    }

    // Update is called once per frame
    void Update()
    {
        // Chasing happens only with followPlayer set and goHome clear; the other two branches
        // patrol in the same way.
        if (followPlayer && !goHome)
        {
            //si solo es seguir
            agent.SetDestination(player.position);

        }
        else if (followPlayer && goHome)
        {
            //si es seguir pero en patrol 
            if (waypoints.Length > 0 && agent.remainingDistance < 0.2f)
            {
                // The index advances before it is used, so the first waypoint targeted is index 1.
                // With 3 waypoints the order is 1, 2, 0, 1.
                currentWaypoint = (currentWaypoint + 1) % waypoints.Length;

                agent.SetDestination(waypoints[currentWaypoint].transform.position);
            }
        }
        else if(!followPlayer) //si no estamos en modo followplayer se patrullará también
        {
            if (waypoints.Length > 0 && agent.remainingDistance < 0.2f)
            {
                currentWaypoint = (currentWaypoint + 1) % waypoints.Length;

                agent.SetDestination(waypoints[currentWaypoint].transform.position);
            }
        }

        // The sprite is mirrored by the sign of the x velocity; at zero x velocity the last facing
        // is kept.
        if(agent.velocity.x > 0)
        {
            monster.localScale = new Vector3(-0.2f, monster.localScale.y, monster.localScale.z);
        }
        else if(agent.velocity.x < 0)
        {
            monster.localScale = new Vector3(0.2f, monster.localScale.y, monster.localScale.z);
        }

        // After leaving, the waypoint animators are reset and loop1Item is shown before loop1
        // starts again.
        if(transform.position.x < hideThreshold1 || transform.position.x > hideThreshold2)
        {
            goHome = false;

            this.gameObject.SetActive(false);
            waypoint1.SetBool("leave", false);
            waypoint2.SetBool("leave", false);

            loop1Item.SetActive(true);

            loop1.StartLoop1();
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.CompareTag("Player") && !soundedAlready)
        {
            // soundedAlready blocks repeated attacks while the player stays in contact; only a
            // missed attack in tryKill clears it.
            soundedAlready = true;

            Invoke("tryKill", 0.4f);

            body.SetTrigger("attack");

        }
    }

    IEnumerator moveNow()
    {
        yield return new WaitForSeconds(2.75f);
        
        followPlayer = false;
        goHome = true;

        body.SetBool("Move", true);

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

    void tryKill()
    {
        // followPlayer is read again after the 0.4 second delay, so a player reached while the
        // enemy is already heading home escapes and hears the fail sound.
        if(followPlayer)
        {
            body.SetBool("Move", false);

            attackSource.Play();

            Invoke("Vibration", 0.05f);

            playerController.GetComponent<playerController>().isDeadInstantly = true;

            StartCoroutine(moveNow());

            gameOverPanel.SetActive(true);

            // Clearing the selection first makes the retry button a fresh selection for gamepad
            // navigation.
            EventSystem.current.SetSelectedGameObject(null);

            EventSystem.current.SetSelectedGameObject(retryFirstButton);

            //randomize attack animation
            if (Random.value < 0.5f)
            {
                body.SetBool("clickerHead", false); 
            }
            else
            {
                body.SetBool("clickerHead", true); 
            }

        }
        else
        {
            soundedAlready = false;

            attackFailSource.Play();
        }
    }



    
}
