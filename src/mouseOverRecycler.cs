/*
 * Sells sticks, fibers and iris coins from moneyCount's counts for money. Update shows a cover
 * over each item type whose count is zero or below. recycleItem acts on whichever of the three
 * button flags is set on this instance: it removes one item, adds sellAmount to count and plays
 * the sale feedback, or plays a refusal sound when none are held.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem.UI;

public class mouseOverRecycler : MonoBehaviour, IPointerEnterHandler
{
    public bool stickButton;
    public bool fiberButton;
    public bool coinButton;

    public GameObject stickCover;
    public GameObject fiberCover;
    public GameObject coinCover;
    public moneyCount moneyCount;

    public int sellAmount;

    public Animator coinUI;
    public Animator saw;
    public AudioSource sell;
    public AudioSource cantSell;
    public AudioSource sawSfx;

    public Image slot;
    public Color alpha;
    public ParticleSystem parts;
    public Color newColor;

    // Update is called once per frame
    public void Update()
    {
        //actualizar sprites
        if(moneyCount.numStick <= 0)
        {
            stickCover.SetActive(true);
        }
        else
        {
            stickCover.SetActive(false);
        }
        if(moneyCount.numFiber <= 0)
        {
            fiberCover.SetActive(true);
        }
        else
        {
            fiberCover.SetActive(false);
        }
        if(moneyCount.numIrisCoin <= 0)
        {
            coinCover.SetActive(true);
        }
        else
        {
            coinCover.SetActive(false);
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
    }

    public void recycleItem()
    {
        // The three flags are checked independently, so an instance with several set sells one of
        // each flagged item in one call.
        if(stickButton)
        {
            // Requires at least one item, so the count does not go below zero here; numStick 2
            // with sellAmount 5 leaves numStick 1 and raises count by 5.
            if(moneyCount.numStick >= 1)
            {
                moneyCount.numStick -= 1;
                moneyCount.count += sellAmount;

                coinUI.Play("moneyRiseAnim");

                saw.SetTrigger("spin");

                sell.Play();
                // The slot tint and particle start colour take the inspector colours and are not
                // restored in this script.
                slot.color = alpha;

                parts.startColor = newColor;

                // Clears the spin trigger after 1.4 seconds so an unused trigger cannot spin the
                // saw later.
                StartCoroutine(reset());
            }
            else
            {
                cantSell.Play();
            }
        }

        if(fiberButton)
        {
            if(moneyCount.numFiber >= 1)
            {
                moneyCount.numFiber -= 1;
                moneyCount.count += sellAmount;

                coinUI.Play("moneyRiseAnim");

                saw.SetTrigger("spin");
                sell.Play();
                slot.color = alpha;

                parts.startColor = newColor;

                StartCoroutine(reset());
            }
            else
            {
                cantSell.Play();
            }
        }

        if(coinButton)
        {
            if(moneyCount.numIrisCoin >= 1)
            {
                moneyCount.numIrisCoin -= 1;
                moneyCount.count += sellAmount;

                coinUI.Play("moneyRiseAnim");

                saw.SetTrigger("spin");
                sell.Play();
                slot.color = alpha;

                parts.startColor = newColor;

                StartCoroutine(reset());
            }
            else
            {
                cantSell.Play();
            }
        }
    }

    IEnumerator reset()
    {
        yield return new WaitForSeconds(1.4f);
        saw.ResetTrigger("spin");
    }
}
