/*
 * Runs a catchable opossum. Each time the object is enabled, it picks one of five run animations
 * on followPointAnim and schedules despawn for that run's length. While the player stands in its
 * trigger, the outlines show and an interact press adopts it: the pet is moved to the sprite's
 * position, equipped through petHutButton, the unlock flag is saved and opossumTake is
 * deactivated. If it is not caught in time, despawn puts the object back at the position saved in
 * Start and hides opossumTake.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class OpossumTake : MonoBehaviour
{
    public Animator followPointAnim;

    /// <summary>
    /// Drawn in OnEnable; integer Random.Range excludes its upper bound, so the value is 1 to 5 and
    /// every branch of PlayAnimation can be reached.
    /// </summary>
    private int randomNumber;

    public bool onRange;
    public bool used;

    public GameObject[] outlines;

    public GameObject opossumTake;
    public GameObject opossumPet;
    public GameObject opossumSprites;
    public GameObject opossumMonsterNotes;

    public PetHutButton petHutButton;

    private Vector3 initialPosition;

    void Start()
    {
        initialPosition = transform.position;
    }

    void OnEnable()
    {
        randomNumber = Random.Range(1, 6);
        PlayAnimation();
    }

    void Update()
    {
        if (onRange)
        {
            if (Input.GetButtonDown("Interact") || Gamepad.current != null && onRange && Gamepad.current.buttonSouth.wasPressedThisFrame)
            {
                used = true;
                opossumMonsterNotes.SetActive(true);
                opossumPet.transform.position = opossumSprites.transform.position - new Vector3(0, 0, 0);

                petHutButton.equipOpossum();
                UnlockOpossum();
                opossumTake.SetActive(false);
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            onRange = true;

            foreach(GameObject outline in outlines)
            {
                outline.SetActive(true);
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            onRange = false;

            foreach (GameObject outline in outlines)
            {
                outline.SetActive(false);
            }
        }
    }

    void PlayAnimation()
    {
        // Each branch pairs a clip with its own despawn delay; for example, 2 plays opossumRun2
        // and despawns after 35.4 seconds.
        if (randomNumber == 1)
        {
            followPointAnim.Play("opossumRun1"); 
            Invoke("despawn", 31.6f);
        }

        else if (randomNumber == 2)
        {
            followPointAnim.Play("opossumRun2");
            Invoke("despawn", 35.4f);
        }

        else if (randomNumber == 3)
        {
            followPointAnim.Play("opossumRun3");
            Invoke("despawn", 30.4f);
        }

        else if (randomNumber == 4)
        {
            followPointAnim.Play("opossumRun4");
            Invoke("despawn", 33.8f);
        }

        else if (randomNumber == 5)
        {
            followPointAnim.Play("opossumRun5");
            Invoke("despawn", 31.8f);
        }
    }

    public void UnlockOpossum()
    {
        // Writes only when the key is absent, so the stored value stays 1 after the first catch;
        // Save flushes it at once.
        if (!PlayerPrefs.HasKey("opossumUnlocked"))
        {
            PlayerPrefs.SetInt("opossumUnlocked", 1);
            PlayerPrefs.Save();
        }
    }

    void despawn()
    {
        transform.position = initialPosition;
        opossumTake.SetActive(false);
    }
}
