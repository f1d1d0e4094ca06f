/*
 * Locks the object's local X scale to its starting value every frame, leaving Y and Z free.
 */
using UnityEngine;

public class keepXscale : MonoBehaviour
{
    private Vector3 originalScale;

    void Start()
    {
        originalScale = transform.localScale;
    }

    void Update()
    {
        transform.localScale = new Vector3(originalScale.x, transform.localScale.y, transform.localScale.z);
    }
}
