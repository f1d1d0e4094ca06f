/*
 * While the shadow monster chases, cuts the player's speed by 0.4 every 0.4 seconds the player
 * stays inside this trigger. Leaving restores regularSpeed unless the player is running.
 * beingSlowedDown clears two seconds after the chase or the contact ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class slowDownPlayer : MonoBehaviour
{
    public playerController playerController;

    public shadowMonsterController shadowMonsterController; 

    public bool attacking;

    public bool onRange;

    public float cd;

    public ParticleSystem shadowSlow1;
    public ParticleSystem shadowSlow2;
    public ParticleSystem shadowSlow3;
    public ParticleSystem shadowSlow4;

    void Update()
    {
        //code that triggers the attacking
        if(shadowMonsterController.followPlayer)
        {
            attacking = true;
        }
        else
        {
            attacking = false;

            // This branch starts a new canRunAgain coroutine on every frame the monster is not
            // chasing.
            StartCoroutine(canRunAgain());
        }

        //cooldown until reduce speed to the player every 0.4 seconds if he's in range
        if(attacking == true)
        {
            cd -= Time.deltaTime;
        }

        // For example, staying in range for 2 seconds gives about five reductions, taking 2.0 off
        // the player's speed.
        if(cd <= 0 && onRange == true)
        {
            cd = 0.4f;
            playerController.speed -= 0.4f;

            playerController.beingSlowedDown = true;
        }
    }


    void OnTriggerStay(Collider other)
    {
        if(other.CompareTag("Player") && attacking == true)
        {
            onRange = true;
            // Cancels any pending canRunAgain so that beingSlowedDown is not cleared while the
            // player is still in range.
            StopAllCoroutines();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player") && attacking == true)
        {
            shadowSlow1.Play();
            shadowSlow2.Play();
            shadowSlow3.Play();
            shadowSlow4.Play();
        }

    }

    void OnTriggerExit(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            onRange = false;
            StartCoroutine(canRunAgain());

            CancelInvoke("ReduceSpeed");
            
            if(!playerController.isRunning)
            { 
            playerController.speed = playerController.regularSpeed;
            }

            shadowSlow1.Stop();
            shadowSlow2.Stop();
            shadowSlow3.Stop();
            shadowSlow4.Stop();
        }


    }

    IEnumerator canRunAgain()
    {
        yield return new WaitForSeconds(2);
       
        playerController.beingSlowedDown = false;

    }

}
