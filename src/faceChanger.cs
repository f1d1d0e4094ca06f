/*
 * Switches between two panic faces according to how close the player is while inside this object's
 * sphere trigger. The panic range is the trigger's world radius, and the mega-panic range is half
 * of it. With a radius of 10 and a scale of 1, a distance up to 5 shows the mega-panic face and 5
 * to 10 shows the panic face. Faces are left as they are once the player is dead, and leaving the
 * trigger hides both.
 */
using UnityEngine;

public class faceChanger : MonoBehaviour
{
    public GameObject megaPanicFace;
    public GameObject panicFace;
    private SphereCollider sphereCollider;

    public Transform player;

    public playerController playerController;

    private void Start()
    {
        sphereCollider = GetComponent<SphereCollider>();
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            float distance = Vector3.Distance(transform.position, player.position);
            // A sphere collider's radius is scaled by the largest scale axis, so this gives the
            // trigger's radius in world units.
            float scaleFactor = Mathf.Max(transform.localScale.x, transform.localScale.y, transform.localScale.z);
            float panicRange = sphereCollider.radius * scaleFactor;
            float megaPanicRange = panicRange * 0.5f; // Define el rango de 'megaPanic' como la mitad del campo visual

            if (distance <= megaPanicRange)
            {
                if(!playerController.isDead)
                {
                    megaPanicFace.SetActive(true);
                    panicFace.SetActive(false);
                }
            }
            else if (distance > megaPanicRange && distance <= panicRange)
            {
                if (!playerController.isDead)
                {
                    megaPanicFace.SetActive(false);
                    panicFace.SetActive(true);
                }
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            megaPanicFace.SetActive(false);
            panicFace.SetActive(false);
        }
    }
}
