/*
 * Mirrors otroGameObject horizontally so it faces jugador, setting x scale to -1 when the player
 * is to its right and 1 when to its left; an equal x keeps the current facing.
 */
using UnityEngine;

public class flipOnX : MonoBehaviour
{
    public Transform jugador;
    public Transform otroGameObject;

    void Update()
    {
        if (jugador.position.x > otroGameObject.position.x)
        {
            otroGameObject.localScale = new Vector3(-1, otroGameObject.localScale.y, otroGameObject.localScale.z);
        }
        else if(jugador.position.x < otroGameObject.position.x)
        {
            otroGameObject.localScale = new Vector3(1, otroGameObject.localScale.y, otroGameObject.localScale.z);
        }
    }
}
