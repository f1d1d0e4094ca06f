using UnityEngine;

/// <summary>
/// Frog pet that hops toward the player, or a dock point while the player is on the boat, and
/// raises max water while enabled.
/// </summary>
public class FrogFollow : MonoBehaviour
{
    public Transform player; // Referencia al jugador
    public Transform dockWaitPos;
    public float followDistance = 2f; // Distancia mínima para mantenerse detrás del jugador
    public float jumpForce = 5f; // Fuerza del salto
    public float jumpCooldown = 1f; // Tiempo mínimo entre saltos
    public float stuckTimeThreshold = 6f; // Tiempo antes de intentar un salto para desatorarse

    private Rigidbody rb;
    private Animator animator;
    private bool isJumping = false;
    private float lastJumpTime;
    private Vector3 lastPosition;
    private float stuckTimer = 0f;

    public GameObject frogSpritesContainer;

    public GameObject shadowObject; // Referencia a la sombra

    public bool playerOnBoat;

    public moneyCount moneyCount;


    void OnEnable()
    {
        // Paired with the subtraction in OnDisable so toggling the pet leaves maxWater unchanged
        // overall.
        this.moneyCount.maxWater += 34;
    }
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        animator = GetComponent<Animator>();
        lastPosition = transform.position;
        PositionShadow();
    }

    void Update()
    {
        // The boat is detected by a fixed world area: x above -1.5 and z below -18.
        if (player.position.x > -1.5f && player.position.z < -18)
        {
            playerOnBoat = true;
        }
        else
        {
            playerOnBoat = false;
        }

        Transform target = playerOnBoat == true ? dockWaitPos : player;

        // Si está lejos, puede saltar, pero no en cada frame
        if (Vector3.Distance(transform.position, target.position) > followDistance && !isJumping && Time.time > lastJumpTime + jumpCooldown)
        {
            JumpTowardsTarget(target);
        }

        CheckIfStuck();
        PositionShadow();
    }

    void JumpTowardsTarget(Transform target)
    {
        RotateSprite(target);
        Vector3 jumpDirection = (target.position - transform.position).normalized;
        jumpDirection.y = 0; // Evita que la rana vuele
        // Direction has y zeroed then a fixed upward 1 added, so each hop is an arc whose height
        // does not depend on the target's height.
        rb.AddForce((new Vector3(jumpDirection.x, 1f, jumpDirection.z)) * jumpForce, ForceMode.Impulse);

        animator.SetTrigger("Jump");
        isJumping = true;
        lastJumpTime = Time.time;
    }

    void OnCollisionEnter(Collision collision)
    {
        // Verifica si la rana aterriza en una superficie sólida
        if (collision.contacts[0].point.y <= transform.position.y + 0.1f)
        {
            isJumping = false;
        }
    }

    void RotateSprite(Transform target)
    {
        if (transform.position.x > target.position.x)
        {
            frogSpritesContainer.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        else
        {
            frogSpritesContainer.transform.localScale = new Vector3(-1f, 1f, 1f);
        }
    }

    void CheckIfStuck()
    {
        Transform target = playerOnBoat == true ? dockWaitPos : player;
        float distance = Vector3.Distance(transform.position, target.position);
        // Under 0.1 units of movement in one frame counts as stuck, timed against
        // stuckTimeThreshold.
        if (Vector3.Distance(transform.position, lastPosition) < 0.1f)
        {
            stuckTimer += Time.deltaTime;
            if (stuckTimer > stuckTimeThreshold && distance > followDistance)
            {
                // A fifth of a normal jump's force, straight up.
                rb.AddForce(Vector3.up * jumpForce * 0.2f, ForceMode.Impulse); // Pequeño salto para salir de obstáculos
                stuckTimer = 0;
            }
        }
        else
        {
            stuckTimer = 0f;
        }
        lastPosition = transform.position;
    }


    void PositionShadow()
    {
        // Ajusta la posición X y Z de la sombra para que siempre coincida con la posición de la rana
        Vector3 shadowPosition = transform.position;
        shadowPosition.y = 0.04f; // Mantén la sombra a una altura fija (por ejemplo, en el suelo)

        // Actualiza la posición de la sombra
        shadowObject.transform.position = shadowPosition;
    }

    void OnDisable()
    {
        this.moneyCount.maxWater -= 34;
        isJumping = false;
        animator.Play("idle"); // Regresa al estado de idle
        // Rebind resets animator parameters and state, clearing a pending Jump trigger before the
        // next enable.
        animator.Rebind(); // Reinicia el Animator completamente
    }
}
