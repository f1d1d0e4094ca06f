/*
 * Runs the paid challenge sequence. While the player is in the trigger, pressing Interact or the
 * gamepad south button spends one iris coin to activate a random challenge of the next tier, up to
 * four tiers. A 3.5 second cooldown through interactCD blocks repeat purchases while the button is
 * held. challengeProgress reports each finished challenge to challengeCompleted, which swaps
 * tentacles for their broken versions and plays a roar. The fourth completion plays the death roar
 * and turns on endGame and the boat text.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.InputSystem;
using TMPro;

public class challengesNightmare : MonoBehaviour
{
    public bool atRange = false;
    public bool canInteract = false;
    public int nextChallenge = 0;
    public Animator needsAnim;
    public moneyCount moneyCount;
    public Animator particlesPay;
    public GameObject[] challenges1;
    public GameObject[] challenges2;
    public GameObject[] challenges3;
    public GameObject[] challenges4;
    public int completedChallenges = 0;
    public GameObject tent1;
    public GameObject tent2_1;
    public GameObject tent2_2;
    public GameObject tent3_1;
    public GameObject tent3_2;
    public GameObject tent1Part;
    public GameObject tent2_1Part;
    public GameObject tent2_2Part;
    public GameObject tent3_1Part;
    public GameObject tent3_2Part;
    public AudioSource krakenSource;
    public AudioClip krakenRoar;
    public AudioClip krakenRoarDeath;
    public GameObject endGame;
    public GameObject tentacleController;
    public GameObject canUseBoatText;
    public fishingSite fishingSite;
    private int selectedFishChallenge;
    public GameObject getRidKrakenTrigger;

    void Start()
    {
        canInteract = true;
        // Tiers run from 1 to 4; once this reaches 5, purchases stop and the else branch keeps the
        // popup hidden.
        nextChallenge = 1;
    }

    void Update()
    {
        if(atRange == true && nextChallenge < 5)
        {
            if(canInteract == true)
            {
                needsAnim.SetBool("popUp", true);
            }
            // && binds tighter than ||, so each input needs canInteract, and the coin and tier
            // checks then apply to both inputs. GetButton reads a held button, which canInteract
            // limits to one purchase per cooldown.
            if ((Input.GetButton("Interact") && canInteract == true || Gamepad.current != null && Gamepad.current.buttonSouth.isPressed && canInteract == true) && moneyCount.numIrisCoin >= 1 && nextChallenge < 5)
            {
                canInteract = false;
                Invoke("interactCD", 3.5f);
                moneyCount.numIrisCoin -= 1;
                giveChallenge();
                particlesPay.SetTrigger("pay");
                needsAnim.SetBool("popUp", false);
                // Incremented after giveChallenge, which reads the tier just bought.
                nextChallenge += 1;
                
            }
        }
        else
        {
            needsAnim.SetBool("popUp", false);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            atRange = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            atRange = false;
        }
    }

    void giveChallenge()
    {
        // Each branch picks one random entry of its tier's array and activates it along with its
        // direct children, but not deeper descendants.
        if (nextChallenge == 1)
        {
            // Selecionar um desafio aleatório
            int selectedChallenge = Random.Range(0, challenges1.Length);
            GameObject selectedGameObject = challenges1[selectedChallenge];
            selectedGameObject.SetActive(true);

            // Ativar todos os filhos do GameObject pai
            foreach (Transform child in selectedGameObject.transform)
            {
                child.gameObject.SetActive(true);
            }
        }
        else if (nextChallenge == 2)
        {
            // Selecionar um desafio aleatório
            int selectedChallenge = Random.Range(0, challenges2.Length);
            GameObject selectedGameObject = challenges2[selectedChallenge];
            selectedGameObject.SetActive(true);
            // Remembered so the tier-3 purchase can set the fishing odds to match the fishing
            // challenge chosen here.
            selectedFishChallenge = selectedChallenge;
            // Ativar todos os filhos do GameObject pai
            foreach (Transform child in selectedGameObject.transform)
            {
                child.gameObject.SetActive(true);
            }
        }
        else if (nextChallenge == 3)
        {
            // Selecionar um desafio aleatório
            int selectedChallenge = Random.Range(0, challenges3.Length);
            GameObject selectedGameObject = challenges3[selectedChallenge];
            selectedGameObject.SetActive(true);
            // Indices 0, 1 and 2 map to changeProbsChall1, 2 and 3; any other index leaves the
            // odds unchanged.
            if(selectedFishChallenge == 0)
            {
                fishingSite.changeProbsChall1();
            }
            else if (selectedFishChallenge == 1)
            {
                fishingSite.changeProbsChall2();
            }
            else if (selectedFishChallenge == 2)
            {
                fishingSite.changeProbsChall3();
            }
            // Ativar todos os filhos do GameObject pai
            foreach (Transform child in selectedGameObject.transform)
            {
                child.gameObject.SetActive(true);
            }
        }
        else if (nextChallenge == 4)
        {
            // Selecionar um desafio aleatório
            int selectedChallenge = Random.Range(0, challenges4.Length);
            GameObject selectedGameObject = challenges4[selectedChallenge];
            selectedGameObject.SetActive(true);

            // Ativar todos os filhos do GameObject pai
            foreach (Transform child in selectedGameObject.transform)
            {
                child.gameObject.SetActive(true);
            }
        }
    }

    void interactCD()
    {
        canInteract = true;
    }

    public void challengeCompleted()
    {
        // Counts completions in order, not by which challenge finished; a fifth or later call
        // matches no branch.
        completedChallenges++;

        if (completedChallenges == 1)
        {
            tent1.SetActive(false);
            tent1Part.SetActive(true);
            krakenSource.PlayOneShot(krakenRoar);
        }
        else if (completedChallenges == 2)
        {
            tent2_1.SetActive(false);
            tent2_1Part.SetActive(true);
            krakenSource.PlayOneShot(krakenRoar);
        }
        else if (completedChallenges == 3)
        {
            tent2_2.SetActive(false);
            tent2_2Part.SetActive(true);
            krakenSource.PlayOneShot(krakenRoar);
        }
        else if (completedChallenges == 4)
        {
            // The last completion disables getRidKrakenTrigger and tentacleController and removes
            // both remaining tentacles at once.
            getRidKrakenTrigger.SetActive(false);
            tent3_1.SetActive(false);
            tent3_2.SetActive(false);
            tent3_1Part.SetActive(true);
            tent3_2Part.SetActive(true);
            krakenSource.PlayOneShot(krakenRoarDeath);
            endGame.SetActive(true);
            canUseBoatText.SetActive(true);
            tentacleController.SetActive(false);
        }
    }
}
