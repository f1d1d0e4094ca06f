/*
 * Lets the player feed a waiting crow for one iris coin and then makes it the equipped pet. The
 * trigger shows the pop-up and outlines, Update spends the coin on the interact press, and
 * startFollow runs 1.5 seconds later to equip, place and unlock the crow.
 */
using UnityEngine;
using UnityEngine.InputSystem;


public class crowTake : MonoBehaviour
{
    public bool onRange, used;

    public GameObject takeCrow, crowPet;

    public PetHutButton petHutButton;

    public moneyCount moneyCount;

    public GameObject[] outlineCrow;

    public Animator crowNeeds;

    public GameObject heartsAndSound, monsterNotesCrow;

    public AudioSource crowCall, crowFly;

    void Update()
    {
        if (onRange && !used)
        {
            // Keyboard Interact or the gamepad south button both count; with fewer than 1 coin the
            // press does nothing and used stays false, so the player can try again.
            if (Input.GetButtonDown("Interact") || (Gamepad.current != null && onRange && !used && Gamepad.current.buttonSouth.wasPressedThisFrame))
            {
                if (moneyCount.numIrisCoin >= 1)
                {
                    used = true;

                    monsterNotesCrow.SetActive(true);

                    //CrowGetTreat
                    moneyCount.numIrisCoin -= 1;
                    // Setting used and disabling the collider keep the treat from being paid for
                    // twice.
                    gameObject.GetComponent<SphereCollider>().enabled = false;

                    crowNeeds.SetBool("popUp", false);

                    heartsAndSound.SetActive(true);

                    // startFollow is found by name and runs 1.5 seconds after the payment.
                    Invoke("startFollow", 1.5f);
                    foreach (GameObject crowOutline in outlineCrow)
                    {
                        crowOutline.SetActive(false);
                    }
                }
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            onRange = true;

            crowNeeds.SetBool("popUp", true);

            foreach (GameObject crowOutline in outlineCrow)
            {
                if(!used)
                {
                    crowOutline.SetActive(true);
                }
                
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            onRange = false;

            crowNeeds.SetBool("popUp", false);

            foreach (GameObject crowOutline in outlineCrow)
            {
                crowOutline.SetActive(false);
            }
        }
    }

    public void UnlockCrow()
    {
        // The key is written once; petHut reads crowUnlocked equal to 1 to show the crow button.
        if (!PlayerPrefs.HasKey("crowUnlocked"))
        {
            PlayerPrefs.SetInt("crowUnlocked", 1);
            PlayerPrefs.Save();
        }
    }

    public void startFollow()
    {
        // equipCrow runs first, so the despawn particle uses the old pet's position before the
        // crow is moved onto the pick-up spot.
        petHutButton.equipCrow();
        crowPet.transform.position = takeCrow.transform.position - new Vector3(0, 0, 0);
        UnlockCrow();
        takeCrow.SetActive(false);
    }

    //sounds
    public void crowDoCall()
    {
        crowCall.Play();
    }

    public void crowFlySound()
    {
        crowFly.Play();
    }
}
