using System.Collections;
using UnityEngine;

/// <summary>
/// Slides FlyPetPoint by an offset while something is inside this trigger and back out on exit.
/// </summary>
public class PetFlyHouseCollider : MonoBehaviour
{
    public GameObject flyPetPoint;    // Referencia al hijo FlyPetPoint
    private Vector3 posicionOriginal;  // Para guardar la posición inicial de FlyPetPoint
    public float moveX;                // Distancia en X
    public float moveY;                // Distancia en Y
    public float moveZ = 1f;           // Distancia en Z
    public float moveDuration = 0.5f;  // Duración del movimiento suave

    private void Start()
    {
        // Guardar la posición inicial de FlyPetPoint
        posicionOriginal = flyPetPoint.transform.localPosition;
    }

    // Detectar cuando Estrí toca el collider
    private void OnTriggerEnter(Collider other)
    {
        // Calcular nueva posición con los valores ajustables
        Vector3 nuevaPosicion = posicionOriginal + new Vector3(moveX, moveY, moveZ);

        // Iniciar el movimiento suave
        StartCoroutine(MoveToPosition(flyPetPoint.transform, nuevaPosicion, moveDuration));
    }

    // Detectar cuando Estrí sale del collider
    private void OnTriggerExit(Collider other)
    {
        // Regresar a la posición original con un movimiento suave
        StartCoroutine(MoveToPosition(flyPetPoint.transform, posicionOriginal, moveDuration));
    }

    // Corrutina para mover el objeto suavemente hacia la posición objetivo
    private IEnumerator MoveToPosition(Transform transform, Vector3 targetPosition, float duration)
    {
        // Starting from the current position lets a return begin mid-slide without jumping.
        Vector3 startPosition = transform.localPosition;
        float timeElapsed = 0f;

        while (timeElapsed < duration)
        {
            // The last frame may stop short of t = 1, so the exact target is set after the loop.
            transform.localPosition = Vector3.Lerp(startPosition, targetPosition, timeElapsed / duration);
            timeElapsed += Time.deltaTime;
            yield return null; // Esperar hasta el próximo frame
        }

        // Asegurarse de que la posición final es exacta
        transform.localPosition = targetPosition;
    }
}
