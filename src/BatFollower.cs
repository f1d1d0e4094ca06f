using UnityEngine;

/// <summary>
/// Bat pet that eases toward a fixed offset from the player with a small bob and a tilt toward the
/// player.
/// </summary>
public class BatFollower : MonoBehaviour
{
    public Transform player; // El jugador (Estrí)
    public GameObject batSpritesContainer; // Contenedor con los sprites de la morcega (IMPORTANTE: Debe ser hijo de BatFollower)
    public float followSpeed = 5f; // Velocidad de la morcega para acompañar a Estrí
    public float hoverSpeed = 11f; // Velocidad de la oscilación arriba y abajo
    public float hoverAmount = 0.0035f; // Cantidad de movimiento hacia arriba y abajo
    public Vector3 offset = new Vector3(0f, 2f, -3f); // Ajuste de la posición de la morcega respecto a Estrí

    public float tiltAngle = 15f; // Máximo ángulo de inclinación en el eje Z
    public float tiltSpeed = 2f; // Suavidad de la inclinación

    private float currentTilt = 0f; // Inclinación actual

    void Update()
    {
        // Calcula la posición deseada, considerando el offset y el hoverSpeed para que la morcega se mueva de forma natural
        Vector3 targetPosition = player.position + offset;

        // Mueve la morcega hacia la posición objetivo con interpolación
        transform.position = Vector3.Lerp(transform.position, targetPosition, followSpeed * Time.deltaTime);

        // Efecto de oscilación arriba y abajo (flotación)
        float hover = Mathf.Sin(Time.time * hoverSpeed) * hoverAmount;
        // The bob is added on top of the lerped position each frame, so it accumulates into the
        // follow rather than being a fixed offset.
        transform.position = new Vector3(transform.position.x, transform.position.y + hover, transform.position.z);

        RotateSprite();
    }

    void RotateSprite()
    {
        // Calcula la diferencia de posición en el eje X entre la morcega y Estrí
        float difference = transform.position.x - player.position.x;

        // La morcega está a la izquierda de Estrí
        if (difference < 0)
        {
            // Voltear el sprite de la morcega para que se vea hacia la izquierda
            batSpritesContainer.transform.localScale = new Vector3(-1f, 1f, 1f);
        }
        else // La morcega está a la derecha de Estrí
        {
            // Voltear el sprite de la morcega para que se vea hacia la derecha
            batSpritesContainer.transform.localScale = new Vector3(1f, 1f, 1f);
        }

        // Calcula la inclinación basada en la diferencia de posición
        float targetTilt = Mathf.Clamp(difference, -1f, 1f) * tiltAngle;

        // Aplica la inclinación de manera suave
        currentTilt = Mathf.Lerp(currentTilt, targetTilt, tiltSpeed * Time.deltaTime);

        // Aplica la inclinación sobre el eje Z a los sprites de la morcega
        Vector3 tiltRotation = batSpritesContainer.transform.localRotation.eulerAngles;
        tiltRotation.z = -currentTilt; // Invierte la inclinación si se quiere
        batSpritesContainer.transform.localRotation = Quaternion.Euler(tiltRotation);
    }
}
