/*
 * Lets the player pick up a waiting frog at no cost with the interact key or gamepad south button,
 * making it the equipped pet and saving frogUnlocked. Outlines show while the player is in the
 * trigger.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class takeFrog : MonoBehaviour
{
    public bool onRange, used;

    public GameObject frogTake, frogSprites, frogPet, frogMonsterNotes;

    public PetHutButton petHutButton;

    public GameObject[] outlineFrog;

    void Update()
    {
        if (onRange && !used)
        {
            if (Input.GetButtonDown("Interact") || (Gamepad.current != null && onRange && !used && Gamepad.current.buttonSouth.wasPressedThisFrame))
            {
                // used is set first, so later presses in range do nothing.
                used = true;

                //FrogGetTreat
                frogMonsterNotes.SetActive(true);

                // The frog pet is placed 0.04 units below the sprites, then equipFrog switches the
                // active pet and records ID 1.
                frogPet.transform.position = frogSprites.transform.position - new Vector3(0, 0.04f, 0);
                petHutButton.equipFrog();
                UnlockFrog();
                frogTake.SetActive(false);

            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            onRange = true;

            foreach(GameObject frogOutline in outlineFrog)
            {
                frogOutline.SetActive(true);
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            onRange = false;

            foreach (GameObject frogOutline in outlineFrog)
            {
                frogOutline.SetActive(false);
            }
        }
    }

    public void UnlockFrog()
    {
        // Written once, for petHut's frog button.
        if(!PlayerPrefs.HasKey("frogUnlocked"))
        {
            PlayerPrefs.SetInt("frogUnlocked", 1);
            PlayerPrefs.Save();
        }
    }
}
