using UnityEngine;

public class grassPush : MonoBehaviour
{
    public Animator animator;
    public Transform player;
    public Vector3 newSize;  // New size for the collider
    public Vector3 originalSize;
    private AudioSource myAudioSource;
    public AudioClip[] sounds;

    void Start()
    {
        myAudioSource = GetComponent<AudioSource>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            // Check the player's relative position to determine the push direction
            if (player.position.x < transform.position.x)
            {
                // Player is on the left of the bush
                animator.SetTrigger("pushRight");
                // The collider is resized on the animator's object, not this one, so the animator
                // must share an object with a BoxCollider.
                animator.GetComponent<BoxCollider>().size = newSize;
                Sounds();
            }
            else
            {
                // Player is on the right of the bush
                animator.SetTrigger("pushLeft");
                animator.GetComponent<BoxCollider>().size = newSize;
                Sounds();
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            animator.GetComponent<BoxCollider>().size = originalSize;
        }
    }

    void Sounds()
    {
        // Range with an int upper bound excludes it, so any index is valid. An empty sounds array
        // throws here.
        AudioClip clip = sounds[UnityEngine.Random.Range(0,sounds.Length)];
        // The pitch is randomized between 0.7 and 1.3 each push so repeated rustles don't sound
        // identical.
        myAudioSource.pitch = UnityEngine.Random.Range(0.7f, 1.3f);
        myAudioSource.PlayOneShot(clip);
    }
}
