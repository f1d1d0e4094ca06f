/*
 * Starts the night's events once the player walks into the trigger. It disables the start
 * trigger's collider, starts the player timer, switches to night, enables the candle and the
 * tutorial for the current mode, and runs the monster timeline. The timeline is a chain of
 * coroutines, each starting the next. The tension sound plays after monsterTimeSpawn, the monster
 * appears 9 seconds later and leaves after 18 to 26 more seconds, and the leave sound follows 4 to
 * 6 seconds after that. With monsterTimeSpawn at 30, the monster appears at 39 seconds and leaves
 * between 57 and 65.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class startGameEvent : MonoBehaviour
{
    public GameObject tutorialEvent;
    public GameObject startTrigger;

    public AudioSource tensionSound;
    public AudioSource monsterLeave;

    public GameObject monster;
    public Animator waypoint1;
    public Animator waypoint2;
    public playerController playerController;
    public lightCycle lightCycle;
    public GameObject wendigo;

    public GameObject candleEvent;

    public GameObject randomSound1;

    public GameObject petLoop;

    public float deerTimeToSpawn;

    public float monsterTimeSpawn;

    public bool isNightmare;

    public GameObject albino;
    public GameObject soulSystem;

    public GameObject genCoinOnly;

    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            startTrigger
            .GetComponent<BoxCollider>().enabled = false;

            Debug.Log("GameEvent started");

            playerController.timeIsRunning = true;

            petLoop.SetActive(true);

            lightCycle.goNight();

            StartCoroutine(startEvent());

            StartCoroutine(wendigoSpawn());
            
            // Nightmare mode enables a different tutorial component and also activates albino,
            // soulSystem and genCoinOnly.
            if(!isNightmare)
            { 
                tutorialEvent.GetComponent<tutorialEvent>()
                .enabled = true;
            }
            else
            {
                tutorialEvent.GetComponent<tutorialEventNightmare>()
                .enabled = true;

                albino.SetActive(true);
                soulSystem.SetActive(true);
                genCoinOnly.SetActive(true);
            }

            candleEvent.GetComponent<candleMonster>()
            .enabled = true;


            randomSound1.SetActive(true);
        }        
    }

    IEnumerator startEvent()
    {
        yield return new WaitForSeconds(monsterTimeSpawn);
        Debug.Log("Monster is coming...");
        tensionSound.Play();
        StartCoroutine(startEvent2());
    }

    IEnumerator startEvent2()
    {
        yield return new WaitForSeconds(9f);
        Debug.Log("Monster spawned!");
        monster.SetActive(true);
        StartCoroutine(monsterToLeaveTimer());
    }

    IEnumerator monsterToLeaveTimer()
    {
        float stayTime = Random.Range(18f, 26f);

        yield return new WaitForSeconds(stayTime);

        Debug.Log("Monster leaved at " + stayTime + " seconds");

        // goHome switches enemyController to waypoint patrol, which ends with the enemy
        // deactivating itself once it passes its x thresholds.
        monster.GetComponent<enemyController>().goHome = true;
        waypoint1.SetBool("leave", true);
        waypoint2.SetBool("leave", true);

        StartCoroutine(monsterLeaveSound());
    }

    IEnumerator monsterLeaveSound()
    {
        // With integer arguments Random.Range excludes the maximum, so the delay is 4, 5 or 6
        // seconds.
        float soundDelay = Random.Range(4, 7);

        yield return new WaitForSeconds(soundDelay);

        monsterLeave.Play();
    }

    IEnumerator wendigoSpawn()
    {
        yield return new WaitForSeconds(deerTimeToSpawn);

        wendigo.SetActive(true);
    }

}
