/*
 * Each frame, sets this sprite's sorting order to highLayer when the Player-tagged object's z
 * exceeds this object's z plus offset, and to lowLayer otherwise.
 */
using UnityEngine;

public class ChangeOrderInLayer : MonoBehaviour
{
    private SpriteRenderer spriteRenderer;
    public float offset;
    public int lowLayer;
    public int highLayer;
    private Transform playerTransform;

    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        // An object tagged "Player" must exist when Start runs. It is looked up once and cached.
        playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
    }
    
    void Update()
    {
        if (playerTransform.position.z > transform.position.z + offset)
        {
            spriteRenderer.sortingOrder = highLayer;
        }
        else
        {
            spriteRenderer.sortingOrder = lowLayer;
        }
    }
}
