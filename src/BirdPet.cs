using UnityEngine;
using System.Collections;

/// <summary>
/// Bird pet that follows like the bat and pays money every ten seconds, scaled by the day.
/// </summary>
public class BirdPet : MonoBehaviour
{
    public Transform player;            // El jugador (Estrí)
    public SpriteRenderer birdSprite1;  // El sprite de View_1
    public SpriteRenderer birdSprite2;  // El sprite de View_2
    public Animator birdAnimator;       // Animator para controlar animación de vuelo
    public float followSpeed = 5f;      // Velocidad de la morcega para acompañar a Estrí
    public float hoverSpeed = 11f;      // Velocidad de la oscilación arriba y abajo
    public float hoverAmount = 0.0035f; // Cantidad de movimiento hacia arriba y abajo
    public Vector3 offset = new Vector3(0f, 2f, -3f); // Ajuste de la posición de la pájaro respecto a Estrí
    public float distanceThreshold = 3f; // Distancia para activar la animación de vuelo
    public moneyCount moneyCount;
    
    public loopFrogSpawn loopFrogSpawn;

    public playerController playerController;

    /// <summary>
    /// Kept so disabling the pet stops the payout; re-enabling starts a fresh ten-second wait.
    /// </summary>
    Coroutine crowAbilityRoutine;

    void OnEnable()
    {
        crowAbilityRoutine = StartCoroutine(crowAbility());
    }


    void OnDisable()
    {
        if (crowAbilityRoutine != null)
        {
            StopCoroutine(crowAbilityRoutine);
            crowAbilityRoutine = null;
        }
    }

    void Update()
    {
        // Calcula la posición deseada, considerando el offset y el hoverSpeed para que la morcega se mueva de forma natural
        Vector3 targetPosition = player.position + offset;

        // Mueve la morcega hacia la posición objetivo con interpolación
        transform.position = Vector3.Lerp(transform.position, targetPosition, followSpeed * Time.deltaTime);

        // Efecto de oscilación arriba y abajo (flotación)
        float hover = Mathf.Sin(Time.time * hoverSpeed) * hoverAmount;
        transform.position = new Vector3(transform.position.x, transform.position.y + hover, transform.position.z);

        // Rotar el sprite para simular la inclinación (si lo deseas)
        RotateSprite();

        // Activar o desactivar la animación de vuelo basada en la distancia al jugador
        CheckDistanceAndUpdateAnimator();
    }

    void RotateSprite()
    {
        // Rotar el sprite en el eje Y para que se vea hacia la dirección del movimiento
        if (transform.position.x > player.position.x)
        {
            // La morcega se mueve a la izquierda, flipX en true
            birdSprite1.flipX = true;
            birdSprite2.flipX = true;
        }
        else
        {
            // La morcega se mueve a la derecha, flipX en false
            birdSprite1.flipX = false;
            birdSprite2.flipX = false;
        }
    }

    void CheckDistanceAndUpdateAnimator()
    {
        // Calcula la distancia entre la morcega y el jugador
        float distance = Mathf.Abs(transform.position.x - player.position.x);

        // Si la distancia es mayor al umbral, activa la animación de vuelo
        if (distance > distanceThreshold)
        {
            birdAnimator.SetBool("run", true); // Activa la animación de vuelo
        }
        else
        {
            birdAnimator.SetBool("run", false); // Detiene la animación de vuelo
        }
    }

    IEnumerator crowAbility()
    {
        while (true)
        {
            yield return new WaitForSeconds(10);

            if (playerController.isDead == false)
            {
                // Day 1 pays 1, day 2 pays 2, and any other day value pays 4 per tick.
                if (loopFrogSpawn.Day == 1)
                {
                    moneyCount.count++;
                }
                else if (loopFrogSpawn.Day == 2)
                {
                    moneyCount.count += 2;
                }
                else 
                {
                    moneyCount.count += 4;
                }
            }
        }
    }
}
