/*
 * Drives a soul across a NavMesh. While calm, it walks to a random waypoint every movementInterval
 * seconds. When the player touches it, it flees fast toward waypointEscape. Once it arrives there
 * scared, it lowers soulController's active-soul count and disables itself. Each OnEnable puts it
 * back at the escape point, restores the calm look and restarts its song, so the same object can
 * be spawned again. The sprite turns to face the way it is moving horizontally.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.AI;

public class SoulMovement : MonoBehaviour
{
    public Transform[] waypoints;
    public Transform waypointEscape;
    public float movementInterval = 5f;
    public Transform player;
    private NavMeshAgent navMeshAgent;
    private float timer = 0f;
    public bool isScared = false;
    public SpriteRenderer spriteRenderer;
    /// <summary>
    /// -1 matches no index, so the first random pick is never rerolled.
    /// </summary>
    private int lastWaypointIndex = -1;
    private Vector3 previousPosition;
    private Vector3 originalScale;
    public GameObject faceWander;
    public GameObject faceScare;
    public GameObject armsDown;
    public GameObject armsUp;
    public AudioClip soulSinger;
    public AudioClip soulScream;
    private AudioSource source;
    public soulController soulController;

    void Start()
    {
        previousPosition = transform.position;
        originalScale = transform.localScale;
    }

    void OnEnable()
    {
        navMeshAgent = GetComponent<NavMeshAgent>();
        source = GetComponent<AudioSource>();
        isScared = false;
        // Enabling teleports the soul to the escape point, so a reused soul starts from where it
        // left.
        transform.position = waypointEscape.position;
        armsUp.SetActive(false);
        faceScare.SetActive(false);
        faceWander.SetActive(true);
        armsDown.SetActive(true);
        // These are the slow wander values; FleeFromPlayer raises them to 13 and 16.
        navMeshAgent.speed = 2f;
        navMeshAgent.acceleration = 1f;
        source.clip = soulSinger;
        source.Play();
    }

    void Update()
    {
        if (!isScared)
        {
            timer += Time.deltaTime;

            if (timer >= movementInterval)
            {
                MoveToRandomWaypoint();
                timer = 0f;
            }
        }

        // pathPending is checked so a stale remainingDistance, read before the escape path is
        // computed, cannot end the flee early.
        if (isScared && navMeshAgent.remainingDistance <= 1f && !navMeshAgent.pathPending)
        {
            soulController.currentActiveSouls -= 1;
            // Se o espírito está com medo e atingiu o ponto de destino, desative-o
            gameObject.SetActive(false);
        }

        FlipSprite();

        // Stored after FlipSprite so next frame's difference covers exactly one frame of movement.
        previousPosition = transform.position;
    }

    void MoveToRandomWaypoint()
    {
        if (waypoints.Length > 0 && navMeshAgent != null)
        {
            int randomIndex;
            // Rerolls a repeat of the last index unless there is only one waypoint. With three
            // waypoints and last index 1, a roll of 1 is drawn again.
            do
            {
                randomIndex = Random.Range(0, waypoints.Length);
            } while (randomIndex == lastWaypointIndex && waypoints.Length > 1);

            lastWaypointIndex = randomIndex; // Update the last waypoint index
            Transform targetWaypoint = waypoints[randomIndex];
            navMeshAgent.SetDestination(targetWaypoint.position);
        }
    }

    void FlipSprite()
    {
        Vector3 movementDirection = transform.position - previousPosition;

        // Moving right makes scale x negative and moving left makes it positive; no horizontal
        // movement keeps the current facing.
        if (movementDirection.x > 0f)
        {
            transform.localScale = new Vector3(-Mathf.Abs(originalScale.x), originalScale.y, originalScale.z);
        }
        else if (movementDirection.x < 0f)
        {
            transform.localScale = new Vector3(Mathf.Abs(originalScale.x), originalScale.y, originalScale.z);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // isScared stops repeat contacts from restarting the flee.
        if (other.CompareTag("Player") && !isScared)
        {
            FleeFromPlayer(other.transform);
        }
    }

    void FleeFromPlayer(Transform playerTransform)
    {
        if (navMeshAgent != null)
        {
            isScared = true;
            armsUp.SetActive(true);
            faceScare.SetActive(true);
            faceWander.SetActive(false);
            armsDown.SetActive(false);
            source.Stop();
            source.PlayOneShot(soulScream, 0.5f);
            navMeshAgent.SetDestination(waypointEscape.position);
            navMeshAgent.speed = 13f;
            navMeshAgent.acceleration = 16f;
        }
    }
}
