/*
 * Runs a NavMesh creature that wanders as a deer, turns into a wendigo when the player stays in
 * its sphere trigger, chases, then turns back after a cooldown. Each stage of the cycle is a
 * coroutine that starts the next after its delay: transformWendigo, startMoving, backToDeer,
 * deerAgain, cooldownToAttack. Traced from a transform at 0 s: the wendigo appears at 0.4 s,
 * chases from 1.4 s, reverts at 7.4 s, is a deer again at 7.8 s, and can be triggered again at
 * 12.8 s. The flags canKill and transforming are shared between Update, the trigger and the
 * coroutines, and gate which branches run.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;

public class wendigoController : MonoBehaviour
{
    public Transform player;
    NavMeshAgent agent;
    public Animator animDeer;
    public Animator animWendigo;
    public bool followPlayer;
    public GameObject waypoint2;

    public GameObject wendigoEntity;
    public GameObject deerEntity;

    public Transform deer;
    public Transform wendigo;

    public float deerSpeed;
    public float wendigoSpeed;

    public bool canKill;

    public GameObject playerController;

    public GameObject gameOverPanel;

    public bool alreadyAttack;

    public GameObject runStepsSound, roarSound, chaseSound, eatSound;
    public AudioSource biteSound;

    public AudioSource deerWalkSound;

    public float timeToIdle, timeToWalk;
    /// <summary>
    /// These hold the Inspector values so Update can restart both countdowns after each pause.
    /// </summary>
    float originalTimeToIdle, originalTimeToWalk;
    public lightCycle lightCycle;
    public float defaultRadius, nightRadius;

    public float vibrationDuration = 0.4f; // Duración de la vibración en segundos
    public float leftMotorStrength = 1f;   // Fuerza del motor izquierdo (baja frecuencia)
    public float rightMotorStrength = 1f;  // Fuerza del motor derecho (alta frecuencia)

    /// <summary>
    /// Makes sure the retry button is selected only once per game over.
    /// </summary>
    bool actived;
    bool transforming;

    public GameObject retryFirstButton;

    public GameObject opossumPet;

    public GameObject faceChanger, panicFace, megaPanicFace;

    public GameObject fence, brokenFence, breakPart;

    void Start()
    {
        agent = GetComponent<NavMeshAgent>();

        originalTimeToIdle = timeToIdle;
        originalTimeToWalk = timeToWalk;

        agent.updateRotation = false;
        // Runs once, 7.3 s after Start.
        Invoke(nameof(DestroyFence), 7.3f);
    }

    void Update()
    {
        // timeToIdle runs down while walking, then timeToWalk runs down while standing, then both
        // reset. With 4 and 2 the deer walks 4 s and stands 2 s. timeToIdle keeps dropping during
        // a chase, so after reverting the deer usually stops at once.
        timeToIdle -= Time.deltaTime;

        if (timeToIdle <= 0 && !canKill)
        {
            deerWalkSound.Pause();
            animDeer.SetBool("idle", true);
            agent.speed = 0;
            timeToWalk -= Time.deltaTime;
            
        }

        if (timeToWalk <= 0 && !canKill)
        {
            deerWalkSound.Play();
            agent.speed = deerSpeed;
            animDeer.SetBool("idle", false);
            timeToIdle = originalTimeToIdle;
            timeToWalk = originalTimeToWalk;
            
        }

        if (followPlayer)
        {
            agent.SetDestination(player.position);
        }
        else
        {
            // While not following, a new waypoint2 destination is set only once the current path
            // is nearly finished.
            if (agent.remainingDistance < .1f)
            {
                agent.SetDestination(waypoint2.transform.position);
            }
        }

        // The sign of the x scale sets facing. Zero horizontal velocity leaves the last facing
        // unchanged.
        if (agent.velocity.x > 0)
        {
            deer.localScale = new Vector3(-0.2f, deer.localScale.y, deer.localScale.z);
            wendigo.localScale = new Vector3(-0.226f, wendigo.localScale.y, wendigo.localScale.z);
        }
        else if (agent.velocity.x < 0)
        {
            deer.localScale = new Vector3(0.2f, deer.localScale.y, deer.localScale.z);
            wendigo.localScale = new Vector3(0.226f, wendigo.localScale.y, wendigo.localScale.z);
        }

        if (lightCycle.isNight == true)
        {
            // At night the radius is divided. For example, defaultRadius 4 with nightRadius 2
            // gives 2, and a nightRadius below 1 would enlarge it.
            this.gameObject.GetComponent<SphereCollider>().radius = defaultRadius / nightRadius;
        }
        else
        {
            this.gameObject.GetComponent<SphereCollider>().radius = defaultRadius;
        }

    }

    void OnTriggerStay(Collider other)
    {
        // OnTriggerStay fires every physics step, so transforming keeps this branch to one transform
        // until the cooldown enables the sphere collider again.
        if (canKill == false && !transforming && other.CompareTag("Player"))
        {
            transforming = true;
            StartCoroutine(transformWendigo());
            agent.speed = 0;
            animDeer.SetTrigger("transform");
            roarSound.SetActive(true);
            Invoke(nameof(Vibration), 0.5f);
            
        }

        // alreadyAttack stops repeated bites while the player stays inside. It is cleared only by
        // tryKill when followPlayer is false.
        if (!alreadyAttack && canKill == true && other.CompareTag("Player"))
        {
            alreadyAttack = true;
            animWendigo.SetTrigger("attack");
            biteSound.Play();
            Invoke(nameof(tryKill), 0.4f);
        }
    }


    IEnumerator transformWendigo()
    {
        yield return new WaitForSeconds(.4f);
        StartCoroutine(startMoving());
        // Turning the sphere off prevents a second transform mid-chase, and enabling the box gives
        // the attack branch its contact.
        this.gameObject.GetComponent<SphereCollider>().enabled = false;
        this.gameObject.GetComponent<BoxCollider>().enabled = true;
        wendigoEntity.SetActive(true);
        deerEntity.SetActive(false);

        faceChanger.SetActive(true);
    }

    IEnumerator startMoving()
    {
        yield return new WaitForSeconds(1f);

        // The chase is 0.94 faster when the opossum pet is active.
        if (opossumPet.activeSelf == false)
        {
            agent.speed = wendigoSpeed;
        }
        else
        {
            agent.speed = wendigoSpeed + 0.94f;
        }


        canKill = true;
        runStepsSound.SetActive(true);
        StartCoroutine(backToDeer());
        chaseSound.SetActive(true);
    }

    IEnumerator backToDeer()
    {
        yield return new WaitForSeconds(6);
        StartCoroutine(deerAgain());
        // This slow speed covers the untransform animation until deerAgain restores deerSpeed.
        agent.speed = 0.4f;
        runStepsSound.SetActive(false);
        this.gameObject.GetComponent<BoxCollider>().enabled = false;
        canKill = false;
        animWendigo.SetTrigger("untransform");
        roarSound.SetActive(false);
        faceChanger.SetActive(false);
        panicFace.SetActive(false);
        megaPanicFace.SetActive(false);
        

    }

    IEnumerator deerAgain()
    {
        yield return new WaitForSeconds(.4f);
        deerEntity.SetActive(true);
        wendigoEntity.SetActive(false);
        agent.speed = deerSpeed;
        StartCoroutine(cooldownToAttack());


    }

    IEnumerator cooldownToAttack()
    {
        yield return new WaitForSeconds(5);
        // Re-enabling the sphere and clearing transforming are both needed before the trigger can
        // start another transform.
        this.gameObject.GetComponent<SphereCollider>().enabled = true;
        transforming = false;
        chaseSound.SetActive(false);
    }

    void Vibration()
    {
        // Verifica se o Gamepad está disponível
        if (Gamepad.current != null)
        {
            // Ativa a vibração
            Gamepad.current.SetMotorSpeeds(leftMotorStrength, rightMotorStrength);

            // Chama a função para parar a vibração após o tempo especificado
            Invoke(nameof(StopVibration), vibrationDuration);
        }
    }

    // Método para parar a vibração
    private void StopVibration()
    {
        // Verifica se o Gamepad está disponível
        if (Gamepad.current != null)
        {
            // Para a vibração
            Gamepad.current.SetMotorSpeeds(0f, 0f);
        }
    }

    void DestroyFence()
    {
        breakPart.SetActive(true);
        brokenFence.SetActive(true);
        fence.SetActive(false);
    }


    /// <summary>
    /// Called 0.4 s after a bite so the attack animation plays first, and it kills only when
    /// followPlayer is set.
    /// </summary>
    void tryKill()
    {
        if (followPlayer)
        {
            animWendigo.SetBool("eat", true);

            // Vibrates only on the first kill, before isDeadInstantly is set below.
            if(playerController.GetComponent<playerController>().isDeadInstantly == false)
            {
                Invoke(nameof(Vibration), 0f);
            }

            playerController.GetComponent<playerController>().isDeadInstantly = true;
            gameOverPanel.SetActive(true);

            // Stops the coroutine chain so backToDeer cannot revert the wendigo while the game
            // over panel is shown.
            StopAllCoroutines(); // Para todas as corrotinas ativas

            Cursor.visible = true;
            runStepsSound.SetActive(false);
            chaseSound.SetActive(false);
            eatSound.SetActive(true);
            if (followPlayer)
            {
                agent.speed = 0;
            }
            // Moves the EventSystem selection to the retry button once, so a gamepad can operate
            // the panel.
            if (actived == false)
            {
                // Para a seleção atual (opcional, mas recomendado)
                EventSystem.current.SetSelectedGameObject(null);

                // Define a seleção para retryFirstButton
                EventSystem.current.SetSelectedGameObject(retryFirstButton);
                actived = true;
            }
        }
        else
        {
            // Without followPlayer, clearing the flag lets the next trigger contact bite again.
            alreadyAttack = false;
        }
    }
}
