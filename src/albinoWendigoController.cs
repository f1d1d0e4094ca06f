/*
 * Drives a creature that wanders as a deer on a NavMesh and, when the player stays inside its
 * sphere trigger, turns into a wendigo that chases the player and can end the game. Update runs
 * the deer's walk and idle cycle, its steering, the sprite facing and the night-time trigger
 * radius. OnTriggerStay starts a chain of timed coroutines: transformWendigo, startMoving,
 * backToDeer, deerAgain and cooldownToAttack, each starting the next. One encounter therefore
 * lasts 0.4 + 1 + 6 + 0.4 + 5 = 12.8 seconds from contact until it is armed again. The canKill,
 * followPlayer, transforming and alreadyAttack flags are shared between Update, the trigger and
 * the coroutines, and they decide which phase is active.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
public class albinoWendigoController : MonoBehaviour
{
    public Transform player;
    private NavMeshAgent agent;
    public Animator animDeer, animWendigo, waypointAlbino;
    public bool followPlayer;
    public GameObject waypoint2, wendigoEntity, deerEntity;
    public Transform deer, wendigo;
    public float vibrationDuration = 0.4f; // Duración de la vibración
    public float leftMotorStrength = 1.0f; // Fuerza del motor izquierdo
    public float rightMotorStrength = 1.0f; // Fuerza del motor derecho
    public float deerSpeed, wendigoSpeed;
    public bool canKill;
    public GameObject playerController, gameOverPanel;
    public bool alreadyAttack;
    public GameObject runStepsSound, roarSound, chaseSound, eatSound;
    public AudioSource biteSound, deerWalkSound;
    public float timeToIdle, timeToWalk; // solo para el deer
    /// <summary>
    /// Start copies the inspector values here so both countdowns can be restarted after each walk
    /// and idle cycle.
    /// </summary>
    private float originalTimeToIdle, originalTimeToWalk;
    // distorsionar el area de vision
    public lightCycle lightCycle;
    public float defaultRadius, nightRadius;
    /// <summary>
    /// Makes tryKill select the retry button only the first time it runs.
    /// </summary>
    private bool actived;
    private bool transforming;
    public GameObject retryFirstButton;
    public GameObject opossumPet;
    public GameObject faceChanger, panicFace, megaPanicFace;
    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        originalTimeToIdle = timeToIdle;
        originalTimeToWalk = timeToWalk;
        // Rotation stays off because facing is shown by flipping localScale x in Update instead.
        agent.updateRotation = false;
        waypointAlbino.speed = Random.Range(0.5f, 1.5f);
        animDeer.speed = 1.5f;
    }

    void Update()
    {

        // timeToIdle always runs down, but the idle branch only acts outside a chase; with
        // timeToIdle 5 and timeToWalk 2 the deer walks 5 seconds, stands 2 seconds, then both
        // timers reset.
        timeToIdle -= Time.deltaTime;
        if (timeToIdle <= 0 && canKill == false)
        {
            deerWalkSound.Pause();
            animDeer.SetBool("idle", true);
            agent.speed = 0;
            // The walk countdown only advances while idling, so it measures standing time.
            timeToWalk -= Time.deltaTime;
        }

        if (timeToWalk <= 0 && canKill == false)
        {
            // Both timers are reset in this same frame, so Play runs once per cycle rather than
            // every frame.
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
            // Outside a chase the agent is sent to waypoint2 only once it is within .1 of its
            // current destination.
            if (agent.remainingDistance < .1f)
            {
                agent.SetDestination(waypoint2.transform.position);
            }
        }
        // The sign of x scale mirrors both sprites by horizontal direction, and zero x velocity
        // keeps the last facing.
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


        //distorsion area vision
        if (lightCycle.isNight)
        {
            // At night the trigger radius is divided by nightRadius, so 8 / 2 gives 4, and any
            // nightRadius above 1 shrinks the detection area.
            gameObject.GetComponent<SphereCollider>().radius = defaultRadius / nightRadius;


        }
        else
        {
            gameObject.GetComponent<SphereCollider>().radius = defaultRadius;
        }
    }

    private void OnTriggerStay(Collider other)
    {
        // OnTriggerStay fires every physics step while the player stays inside, so transforming
        // keeps this to one transform until cooldownToAttack enables the sphere collider again.
        if (canKill == false && !transforming && other.CompareTag("Player"))
        {
            transforming = true;
            StartCoroutine(transformWendigo());
            agent.speed = 0;
            animDeer.SetTrigger("transform");
            roarSound.SetActive(true);

            // vibracion
            Invoke("Vibration", .5f);
        }
        // This is reachable only during a chase, through the box collider enabled by
        // transformWendigo; alreadyAttack limits it to one bite until tryKill clears it.
        if (alreadyAttack == false && canKill && other.CompareTag("Player"))
        {
            alreadyAttack = true;
            animWendigo.SetBool("attack", true);
            biteSound.Play();
            // The delay lets the bite play, and the kill lands only if the chase is still on when
            // tryKill runs.
            Invoke("tryKill", .4f);
        }
    }
    IEnumerator transformWendigo()
    {
        yield return new WaitForSeconds(.4f);
        StartCoroutine(startMoving());
        followPlayer = true;
        // Swapping colliders stops further transform triggers and hands player contact to the box
        // collider used for attacks.
        gameObject.GetComponent<SphereCollider>().enabled = false;
        gameObject.GetComponent<BoxCollider>().enabled = true;
        wendigoEntity.SetActive(true);
        deerEntity.SetActive(false);

        faceChanger.SetActive(true);
    }
    IEnumerator startMoving()
    {
        yield return new WaitForSeconds(1);
        // With opossumPet active the chase speed is raised by .94.
        if (opossumPet.activeSelf == false)
        {
            agent.speed = wendigoSpeed;
        }
        else
        {
            agent.speed = (wendigoSpeed + .94f);
        }
        // From here OnTriggerStay takes the attack branch, and Update stops running the idle
        // cycle.
        canKill = true;
        runStepsSound.SetActive(true);
        StartCoroutine(backToDeer());
        chaseSound.SetActive(true);
    }
    IEnumerator backToDeer()
    {
        yield return new WaitForSeconds(6);
        StartCoroutine(deerAgain());
        followPlayer = false;
        // This slow speed covers the 0.4 second untransform until deerAgain restores deerSpeed.
        agent.speed = 0.4f;
        runStepsSound.SetActive(false);
        gameObject.GetComponent<BoxCollider>().enabled = false;
        // Because followPlayer is already false, a pending tryKill now only resets alreadyAttack.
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
        // Enabling the sphere again and clearing transforming arm the next encounter five seconds
        // after the deer reappears.
        gameObject.GetComponent<SphereCollider>().enabled = true;
        transforming = false;
        chaseSound.SetActive(false);
    }

    // control vibracion
    void Vibration()
    {
        if (Gamepad.current != null)
        {
            Gamepad.current.SetMotorSpeeds(leftMotorStrength, rightMotorStrength);
            // The motors are stopped after vibrationDuration, and nothing happens without a
            // connected gamepad.
            Invoke("StopVibration", vibrationDuration);
        }
    }

    void StopVibration()
    {
        if (Gamepad.current != null)
        {
            Gamepad.current.SetMotorSpeeds(0, 0); // Detener la vibración
        }
    }
    void tryKill()
    {
        if (followPlayer)
        {
            animWendigo.SetBool("eat", true);
            // Vibration fires only while isDeadInstantly is still false, so it happens for the
            // first kill only.
            if (playerController.GetComponent<playerController>().isDeadInstantly == false)
            {
                Invoke("Vibration", 0);
            }
            playerController.GetComponent<playerController>().isDeadInstantly = true;
            gameOverPanel.SetActive(true);
            // Stopping coroutines cancels the pending backToDeer chain, so the wendigo does not
            // revert behind the game over panel.
            StopAllCoroutines();
            Cursor.visible = true;
            runStepsSound.SetActive(false);
            chaseSound.SetActive(false);
            eatSound.SetActive(true);
            if (followPlayer)
            {
                agent.speed = 0;
            }

            // seleccion default boton mobile
            if (actived == false)
            {
                // Clearing the selection first makes the retry button receive a fresh selection
                // for gamepad navigation.
                EventSystem.current.SetSelectedGameObject(null);
                EventSystem.current.SetSelectedGameObject(retryFirstButton);
                actived = true;
            }
        }
        else
        {
            alreadyAttack = false;
        }
    }
}
