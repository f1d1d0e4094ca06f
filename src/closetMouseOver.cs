/*
 * One shop entry of the closet UI. BuySkin buys the item for one iris coin while it is locked, or
 * equips its sprites on the player and the preview images once it is bought. Ownership is stored
 * in PlayerPrefs under "unlocked" plus clothID and read at Start to hide the price. Equipping
 * shows this entry's check mark and hides four other checks.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class closetMouseOver : MonoBehaviour, IPointerEnterHandler
{
    // New sprite to change the image to
    public Sprite newSprite;
    public Sprite newSpritePant1;
    public Sprite newSpritePant2;
    public Sprite newSpriteLeg1;
    public Sprite newSpriteLeg2;

    // Image component to modify
    public Image topImg;
    public Image bodyImg;
    public Image pant1Img;
    public Image pant2Img;
    public Image leg1Img;
    public Image leg2Img;

    public GameObject playerTop;
    public GameObject playerBody;
    public GameObject playerPant1;
    public GameObject playerPant2;
    public GameObject playerLeg1;
    public GameObject playerLeg2;

    public GameObject price;

    public GameObject check;
    public GameObject otherCheck1;
    public GameObject otherCheck2;
    public GameObject otherCheck3;
    public GameObject otherCheck4;    
    
    public bool top;
    public bool body;
    public bool pants;

    public int buyed;

    public int clothID;

    public moneyCount moneyCount;

    private AudioSource source;

    public AudioClip buy;
    public AudioClip equip;
    public AudioClip cantBuy;

    void Start()
    {
        // IDs 1, 6 and 11 are marked owned on every Start, so those items never show a price or
        // cost coins.
        PlayerPrefs.SetInt("unlocked1", 1);
        PlayerPrefs.SetInt("unlocked6", 1);
        PlayerPrefs.SetInt("unlocked11", 1);

        
        // A missing key reads as 0, so items that were never bought stay locked.
        buyed = PlayerPrefs.GetInt("unlocked" + clothID);
        if(buyed == 1)
        {
            price.SetActive(false);
        }

        source = GetComponent<AudioSource>();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
    }

    public void BuySkin()
    {
        if(buyed == 0)
        {
            // The coin is spent and ownership is saved immediately, but the item is not equipped
            // until the next BuySkin call.
            if(moneyCount.numIrisCoin >= 1)
            {
                moneyCount.numIrisCoin -= 1;
                buyed = 1;
                PlayerPrefs.SetInt("unlocked" + clothID, 1);
                source.pitch = 1f;
                source.PlayOneShot(buy, 0.22f);
                price.SetActive(false);
            }
            else
            {
                // The failure sound uses pitch 0.2; the success and equip branches set pitch back
                // to 1 before playing.
                source.pitch = 0.2f;
                source.PlayOneShot(cantBuy, 0.5f);
            }
        }
        else
        {
            // top, body and pants are checked independently, so an entry with more than one flag
            // set equips each part in turn.
            if(top)
            {
                playerTop.GetComponent<SpriteRenderer>().sprite = newSprite;
                check.SetActive(true);
                otherCheck1.SetActive(false);
                otherCheck2.SetActive(false);
                otherCheck3.SetActive(false);
                otherCheck4.SetActive(false);
                source.pitch = 1f;
                source.PlayOneShot(equip, 1f);
                topImg.sprite = newSprite;
            }
            if(body)
            {
                playerBody.GetComponent<SpriteRenderer>().sprite = newSprite;
                check.SetActive(true);
                otherCheck1.SetActive(false);
                otherCheck2.SetActive(false);
                otherCheck3.SetActive(false);
                otherCheck4.SetActive(false);
                source.pitch = 1f;
                source.PlayOneShot(equip, 1f);
                bodyImg.sprite = newSprite;
            }
            if(pants)
            {
                // Pants update four player renderers and four preview images together, using the
                // separate pant and leg sprites rather than newSprite.
                playerPant1.GetComponent<SpriteRenderer>().sprite = newSpritePant1;
                playerPant2.GetComponent<SpriteRenderer>().sprite = newSpritePant2;
                playerLeg1.GetComponent<SpriteRenderer>().sprite = newSpriteLeg1;
                playerLeg2.GetComponent<SpriteRenderer>().sprite = newSpriteLeg2; 
                check.SetActive(true);
                otherCheck1.SetActive(false);
                otherCheck2.SetActive(false);
                otherCheck3.SetActive(false);
                otherCheck4.SetActive(false);
                source.pitch = 1f;
                source.PlayOneShot(equip, 1f);
                pant1Img.sprite = newSpritePant1;
                pant2Img.sprite = newSpritePant2;
                leg1Img.sprite = newSpriteLeg1;
                leg2Img.sprite = newSpriteLeg2;
            }
        }
    }
}
