/*
 * Plays a leaf particle burst whenever a countdown reaches zero, stops it after a random time
 * between partsDurationMin and partsDurationMax, then sets a new random cooldown between minCD and
 * maxCD. actived keeps Update from restarting the burst while the countdown stays at or below
 * zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class leafParticles : MonoBehaviour
{
    public ParticleSystem particles;
    public float leafCD;
    public float minCD;
    public float maxCD;
    public float partsDurationMin;
    public float partsDurationMax;

    private bool actived;
    // Update is called once per frame
    void Update()
    {
        leafCD -= Time.deltaTime;
        if(leafCD <= 0 && !actived)
        {
            actived = true;
            particles.Play();
            StartCoroutine(stopParts());
        }
    }

    IEnumerator stopParts()
    {
        yield return new WaitForSeconds(Random.Range(partsDurationMin, partsDurationMax));
        leafCD = Random.Range(minCD, maxCD);
        particles.Stop();
        actived = false;
    }
}
