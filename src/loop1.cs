/*
 * Runs one visit of an enemy. StartLoop1 plays the spawn-point animation, then chained coroutines
 * wait a random delay, announce the enemy, spawn it at waypoint1Position, and after another random
 * delay send it home. ghoulAttacking is true from the end of the first delay until the enemy is
 * told to leave. The spawn is pushed back by 33 seconds when clownController reports the clown on
 * the map.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class loop1 : MonoBehaviour
{
    public GameObject enemy;
    public AudioSource monsterComing;
    public AudioSource monsterLeave;
    public Animator waypoint1;
    public Animator waypoint2;
    public GameObject waypoint1Position;

    public clownController clownController;
    public bool ghoulAttacking;
    public GameObject clownNote;
    private bool spawnedYet;

    public float minTime;
    public float maxTime;

    public float leaveMinTime;
    public float leaveMaxTime;

    public bool isNightmare;

    public void StartLoop1()
    {
        if(!isNightmare)
        {
            waypoint1.Play("enemySpawnPoint");
        }
        else
        {
            waypoint1.Play("enemySpawnPointNightmare");
        }
        
        StartCoroutine(monsterToSpawnTime());
    }

    IEnumerator monsterToSpawnTime()
    {
        float delay = Random.Range(minTime, maxTime);
        yield return new WaitForSeconds(delay);
        // Set before the clown check, so it reads true through the warning sound and the 8.5 to 13
        // second approach.
        ghoulAttacking = true;

        if(!clownController.clownOnMap)
        {
            Debug.Log("Monster spawn time at " + delay + " seconds");
            monsterComing.Play();
            StartCoroutine(monsterSpawn());
        }
        else
        {
            // After the extra 33 seconds the spawn goes ahead without checking the clown again.
            StartCoroutine(waitMoreTime());
        }
    }

    IEnumerator monsterSpawn()
    {
        float delay = Random.Range(8.5f, 13);
        yield return new WaitForSeconds(delay);

        Debug.Log("Monster spawned at " + delay + " seconds");

        Vector3 spawnPos = waypoint1Position.transform.position;
        // The position is set before activation so the enemy appears at the spawn point.
        enemy.transform.position = spawnPos;
        enemy.SetActive(true);

        waypoint1.Play("enemyWaypoint1");
        waypoint2.Play("enemyWaypoint2");

        StartCoroutine(monsterToLeaveTimer());
    }

    IEnumerator monsterToLeaveTimer()
    {
        float delay = Random.Range(leaveMinTime, leaveMaxTime);
        yield return new WaitForSeconds(delay);
        ghoulAttacking = false;
        Debug.Log("Monster leaved at " + delay + " seconds");
        // goHome on the enemyController and the leave bools on both waypoint animators start the
        // return.
        enemy.GetComponent<enemyController>().goHome = true;
        waypoint1.SetBool("leave", true);
        waypoint2.SetBool("leave", true);
        StartCoroutine(monsterLeaveSound());

        // spawnedYet makes the clown note appear after the first departure only.
        if(!spawnedYet)
        {
            spawnedYet = true;
            clownNote.SetActive(true);
        }
    }

    IEnumerator monsterLeaveSound()
    {
        // Integer overload, so the leave sound waits 4, 5 or 6 seconds.
        float delay = Random.Range(4, 7);
        yield return new WaitForSeconds(delay);
        monsterLeave.Play();
    }

    IEnumerator waitMoreTime()
    {
        yield return new WaitForSeconds(33);
        Debug.Log("DELAYED FOR CLOWN Monster spawn");
        monsterComing.Play();
        StartCoroutine(monsterSpawn());
    }
}
