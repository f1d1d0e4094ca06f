using UnityEngine;

/// <summary>
/// Shows particles on the side the player should head toward to reach this clown, and shows none
/// when the player is close.
/// </summary>
public class clownsHintNotes : MonoBehaviour
{
    public Transform player;
    public ParticleSystem leftParticleSystem;
    public ParticleSystem rightParticleSystem;
    public float activeRate = 1f;   // Tasa de emisión de partículas cuando el jugador está cerca
    public float inactiveRate = 0f; // Tasa de emisión de partículas cuando el jugador está lejos

    private ParticleSystem.EmissionModule leftEmission;
    private ParticleSystem.EmissionModule rightEmission;

    private void Start()
    {
        // The emission module handles are cached once; they still point to the live systems.
        leftEmission = leftParticleSystem.emission;
        rightEmission = rightParticleSystem.emission;
    }

    private void Update()
    {
        if (player == null)
        {
            return;
        }

        // Calcula la posición relativa del jugador
        float playerX = player.position.x;

        // Comprueba la distancia en el eje x
        if (Mathf.Abs(playerX - transform.position.x) <= 4.5f)
        {
            SetParticleRate(leftParticleSystem, leftEmission, inactiveRate);
            SetParticleRate(rightParticleSystem, rightEmission, inactiveRate);
        }
        else
        {
            // Comprueba la posición del jugador y ajusta las tasas de emisión
            if (playerX < transform.position.x)
            {
                SetParticleRate(leftParticleSystem, leftEmission, activeRate);
                SetParticleRate(rightParticleSystem, rightEmission, inactiveRate);
            }
            else if (playerX > transform.position.x)
            {
                SetParticleRate(rightParticleSystem, rightEmission, activeRate);
                SetParticleRate(leftParticleSystem, leftEmission, inactiveRate);
            }
        }
    }

    void SetParticleRate(ParticleSystem particleSystem, ParticleSystem.EmissionModule emission, float rate)
    {
        emission.rateOverTime = rate;

        // Play and Stop only run when the state changes, so the system isn't restarted every
        // frame.
        if (rate > 0 && !particleSystem.isPlaying)
        {
            particleSystem.Play();
        }
        else if (rate == 0 && particleSystem.isPlaying)
        {
            particleSystem.Stop();
        }
    }
}
