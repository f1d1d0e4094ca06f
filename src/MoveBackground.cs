/*
 * Scrolls this object left at speed units per second and snaps it back to its starting position
 * once it is more than repeatWidth left of it, making a looping background.
 */
using UnityEngine;

public class MoveBackground : MonoBehaviour
{
    public float speed;
    public float repeatWidth;
    private Vector3 startPos;

    void Start()
    {
        startPos = transform.position;
    }

    void Update()
    {
        transform.Translate(Vector3.left * Time.deltaTime * speed);
        if (transform.position.x < startPos.x - repeatWidth)
        {
            transform.position = startPos;
        }
    }
}
