/*
 * Collects a stick when the player is inside the trigger and holding Interact or the south button.
 * Collecting plays a sound, adds one to moneyCount.numStick, shows the stick icon and recycler
 * entry, hides the world item, unlocks sticks in recycler and runs an achievement check. An
 * outline shows while the player is in the trigger.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class takeStick : MonoBehaviour
{
    public moneyCount moneyCount;
    public GameObject outlineStick;
    public GameObject stickItem;
    public GameObject stickIcon;
    public GameObject stickRecycler;
    public recycler recycler;

    public AchievementTest achievementTest;

    private void OnTriggerStay(Collider other)
    {
        //If the player is inside the trigger and presses the interact button, adds one stick
        if (other.CompareTag("Player") && Input.GetButton("Interact") || Gamepad.current != null && other.CompareTag("Player") && Gamepad.current.buttonSouth.isPressed)
        {
            // With the collider off, OnTriggerStay stops firing, so a held button collects only
            // once. The input is read as held rather than just pressed, so a button already held
            // on entry also collects.
            gameObject.GetComponent<BoxCollider>().enabled = false;
            gameObject.GetComponent<AudioSource>().Play();
            moneyCount.numStick++;
            stickIcon.SetActive(true);
            stickRecycler.SetActive(true);
            stickItem.SetActive(false);
            // Lets recycler focus the stick button first when its panel opens.
            recycler.stickUnlock = true;
            achievementTest.achievement3check();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            outlineStick.SetActive(true);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            outlineStick.SetActive(false);
        }
    }
}
