using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Makes the deer scream with detection particles when the player enters at night with pet 3
/// equipped, then waits cooldownTime.
/// </summary>
public class deerDetectParticles : MonoBehaviour
{
    public ParticleSystem screamParticles;
    public ParticleSystem detectParticlesOwn;
    public ParticleSystem detectParticlesOther;
    public deerDetectParticles deerDetectOther; // Variable para controlar la variable de la otra linterna.

    public AudioSource scream;

    public loopFrogSpawn loopFrogSpawn;

    public bool ready = true; // Variable para controlar cuando el jugador puede volver a tenerlos.
    public float cooldownTime = 60f; // Cooldown en segundos
    public bool isNightmare = false;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && this.loopFrogSpawn.equippedPetID == 3 && ready)
        {
            if (this.loopFrogSpawn.isNight)
            {
                screamParticles.Play();
                detectParticlesOwn.Play();
                // In Nightmare the other lantern plays its particles too and is locked, so both
                // share one cooldown.
                if (isNightmare)    // Para saber si la linterna está en Nightmare, si lo está, activará las particulas en su linterna también.
                {
                    detectParticlesOther.Play();
                    deerDetectOther.ready = false;
                }
                scream.Play();

                ready = false;
                // Invoke uses the method name as a string, so renaming cooldown breaks it quietly.
                Invoke("cooldown", cooldownTime);
            }
        }
    }

    public void cooldown()
    {
        ready = true;
        if(isNightmare)
        {
            deerDetectOther.ready = true;
        }
    }
}
