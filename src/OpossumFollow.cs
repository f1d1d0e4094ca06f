using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Opossum pet that follows the player on the navmesh, or hides at the pet hut, and changes the
/// player's run cooldown while enabled.
/// </summary>
public class OpossumFollow : MonoBehaviour
{
    public Transform player;             // Estrita 
    public Transform petHutHide;
    private NavMeshAgent agent;
    private Quaternion originalRotation; // Guarda la rotación original del objeto
    public GameObject opossumSpritesContainer;
    public Animator animator; // Referencia al Animator

    private playerController playerController;

    public bool playerInHome;

    public playerController playerControllerScript;

    public bool isTakePet;

    void OnEnable()
    {
        // Pets flagged isTakePet skip the run perk and the speed copy.
        if (isTakePet == false)
        {
            playerControllerScript.timeWaitCooldownRun = 1.4f;
            playerControllerScript.cooldownRun = 20;
        }
    }


    void OnDisable()
    {
        if (isTakePet == false)
        {
            // These restore values are fixed, so whatever the player had before enabling the pet
            // is not kept.
            playerControllerScript.timeWaitCooldownRun = 1.6f;
            playerControllerScript.cooldownRun = 9;
        }
    }

    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        playerController = player.GetComponent<playerController>(); // Obtén el script del jugador

        agent.updateRotation = false; // Desactiva la rotación automática
        originalRotation = transform.rotation; // Guarda la rotación inicial

        if (isTakePet == false)
        {
            UpdateAgentSpeed(); // Actualiza la velocidad al principio
        }
    }

    void Update()
    {
        if (player != null)
        {
            if (playerInHome == false)
            {
                agent.SetDestination(player.position);
                // A stopping distance of 3 keeps it behind the player; 0 at the hut lets it reach
                // the exact spot.
                agent.stoppingDistance = 3;
            }
            else
            {
                agent.SetDestination(petHutHide.position);
                agent.stoppingDistance = 0;
            }
        }

        // Fuerza la rotación de este objeto a su valor original
        transform.rotation = originalRotation;

        UpdateAnimationState();

        RotateSprite();
    }

    void RotateSprite()
    {
        if (playerInHome == false)
        {
            if (transform.position.x > player.position.x)
            {
                // Facing only changes while moving, so a still opossum keeps its last direction.
                if (agent.velocity.magnitude > 0.1f) // Verifica si la tartaruga se mueve
                {
                    opossumSpritesContainer.transform.localScale = new Vector3(-1.2f, 1.2f, 1.2f); // Voltea el sprite a la izquierda
                }
            }
            else if (transform.position.x < player.position.x)
            {
                if (agent.velocity.magnitude > 0.1f) // Verifica si la tartaruga se mueve
                {
                    opossumSpritesContainer.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f); // Voltea de vuelta a la derecha
                }
            }
        }
        else
        {
            if (transform.position.x > petHutHide.position.x)
            {
                opossumSpritesContainer.transform.localScale = new Vector3(-1.2f, 1.2f, 1.2f); // Voltea el sprite a la izquierda
            }
            else if (transform.position.x < petHutHide.position.x)
            {
                opossumSpritesContainer.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f); // Voltea de vuelta a la derecha
            }
        }
    }

    void UpdateAnimationState()
    {
        // Verifica si el agente está en movimiento
        bool isRunning = agent.velocity.magnitude > 0.1f;

        // Activa o desactiva los parámetros Bool en el Animator
        animator.SetBool("isRunning", isRunning);
    }

    // Método para actualizar la velocidad del agente
    public void UpdateAgentSpeed()
    {
        if (playerController != null)
        {
            agent.speed = playerController.speed;
        }
    }
}
