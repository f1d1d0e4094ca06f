/*
 * Handles one coin pickup: three seconds after start, the crow is hidden, the coin is shown and
 * its box collider is enabled; six seconds later the crow-give entity is hidden. A player who
 * holds Interact or the gamepad south button inside the trigger collects the coin, which updates
 * money, icons, the recycler and achievements. Entering and leaving the trigger toggles an
 * outline.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

public class itemGenCoin : MonoBehaviour
{
    public moneyCount moneyCount;
    public playerController playerController;
    public GameObject crowGiveEntity;
    public GameObject irisCoinItem;
    public GameObject irisCrow;
    public GameObject outlineIrisCoin;
    public GameObject irisCoinIcon;
    public GameObject coinRecycler;
    public recycler recycler;
    public itemGenCoinController itemGenCoinController;
    public AchievementTest achievementTest;

    // Start is called before the first frame update
    void Start()
    {
        Invoke("coinGen", 3f);
    }

    // Update is called once per frame
    void Update()
    {
    }

    void coinGen()
    {
        irisCoinItem.SetActive(true);
        irisCrow.SetActive(false);
        gameObject.GetComponent<BoxCollider>().enabled = true;
        StartCoroutine(disableMover());
    }

    void OnTriggerStay(Collider other)
    {

        // && binds tighter than ||, so both branches need the Player tag, and the gamepad branch
        // is skipped when no gamepad is connected.
        if (other.CompareTag("Player") && Input.GetButton("Interact") || Gamepad.current != null && other.CompareTag("Player") && Gamepad.current.buttonSouth.isPressed)
        {
            // Disabling the collider ends trigger callbacks, so a held button does not collect
            // again on later physics steps.
            gameObject.GetComponent<BoxCollider>().enabled = false;
            gameObject.GetComponent<AudioSource>().Play();
            moneyCount.numIrisCoin++;
            irisCoinIcon.SetActive(true);
            coinRecycler.SetActive(true);
            irisCoinItem.SetActive(false);
            recycler.coinUnlock = true;
            // Clearing filled lets itemGenCoinController resume its countdown to the next coin.
            itemGenCoinController.filled = false;
            achievementTest.achievement3check();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            outlineIrisCoin.SetActive(true);
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            outlineIrisCoin.SetActive(false);
        }
    }


    IEnumerator disableMover()
    {
        yield return new WaitForSeconds(6f);
        crowGiveEntity.SetActive(false);

    }



}
