/*
 * Runs a workbench shop where the player spends the coins counted on the game manager's moneyCount
 * on upgrades, cabin keys, seeds, a motor, oil, lanterns and a bag. A trigger collider records
 * whether the player stands at the bench, and Update opens or closes the panel from keyboard or
 * gamepad input. While the panel is shown, Update also rewrites the price labels every frame and
 * greys out buttons the player cannot afford or has maxed. Each buy method checks the coins and,
 * for most items, a purchase cap, moves the price from count into totalMoney, applies its effect
 * and plays a sound and a bandejaPlay state. The canUse and isOpen flags, set through short
 * coroutines, hold off input while the panel animates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using UnityEngine.InputSystem;

//workbench shop: upgrades, cabin keys, seeds and supplies
public class shopManager : MonoBehaviour
{
    
    public bool isOpen;
    /// <summary>
    /// canUse is false during the opening and closing delays; Update and buyUpgrade1 read it, and
    /// the isOpenActive and isOpenDeactive coroutines set it back to true.
    /// </summary>
    private bool canUse = true;

    //item costs
    [Header("Prices and numbers")]
    public int costOfUpgrade1 = 10;
    public int costOfUpgrade2 = 10;
    public int costOfUpgrade3 = 10;
    public int costOfUpgrade4 = 10;
    public int costOfKey1 = 10;
    public int costOfKey2 = 10;
    public int costOfKey3 = 10;
    public int costOfKey4 = 10;
    public int costOfSeed1 = 10;
    public int costOfSeed2 = 10;
    public int costOfSeed3 = 10;
    public int costOfSeed4 = 10;
    public int costOfMotor = 10;
    /// <summary>
    /// When isNightmare is set, each oil purchase triples this price, so 120 becomes 360 and then
    /// 1080.
    /// </summary>
    public int costOfOil = 120;
    public int costOfLanterns = 240;
    public int costOfBag = 60;
    
    public GameObject thisOne;

    //locks needing open
    public GameObject lock1_1;
    public GameObject lock1_2;
    public GameObject lock2_1;
    public GameObject lock2_2;
    public GameObject lock3_1;
    public GameObject lock3_2;
    public GameObject lock4_1;
    public GameObject lock4_2;
    public GameObject workbench;

    //shop panel
    public GameObject ShopUI;
    /// <summary>
    /// shopUIanimator plays the "openShop" and "closeShop" states; bandejaPlay plays "bandejaMov2"
    /// after a successful purchase and "bandejaMov1" after a failed one.
    /// </summary>
    public Animator shopUIanimator;
    public Animator bandejaPlay;
    public GameObject gameManager;
    public GameObject getWaterScript;
    public lantern lantern;
    public oilBar oilBar;
    public Light lanterns1;
    public Light lanterns2;
    public Light lanterns3;
    public Light lanterns4;
    public GameObject lanternsOn1;
    public GameObject lanternsOn2;
    public GameObject lanternsOn3;
    public GameObject lanternsOn4;
    /// <summary>
    /// This object is searched for its playerController only in buyUpgrade3; the separate
    /// playerController field is used for the death check and the pause calls.
    /// </summary>
    public GameObject playerControllerScript;
    
    //shop buttons
    public Button buttonU1, buttonU2, buttonU3, buttonU4;//upgrades
    public Button buttonK1, buttonK2, buttonK3, buttonK4;//cabin keys
    public Button buttonS1, buttonS2, buttonS3, buttonS4;//seeds
    public Button buttonM;//motor
    public Button buttonOil; //Oil
    public Button buttonLanterns;
    public Button buttonBag;

    /// <summary>
    /// Every shop sound plays through this one source, so each branch sets pitch and volume before
    /// playing, because a failed purchase leaves them at 0.2 and 0.3.
    /// </summary>
    public AudioSource source;
    
    public AudioClip buyUpgradeSound;
    public AudioClip buyKeySound;
    public AudioClip buySeedSound;
    public AudioClip buyMotorSound;
    public AudioClip cantBuySound; 
    public AudioClip closeShopSound;
    public AudioClip openShopSound;

    /// <summary>
    /// Set by the trigger callbacks, and Update only opens the shop while it is true.
    /// </summary>
    public bool atWorkbenchRange;
    /// <summary>
    /// True from OpenShop until CloseShop; it turns on the per-frame refresh in Update and lets
    /// isOpenActive drop an opening that was cancelled during its delay.
    /// </summary>
    public bool showShop;
    public pauseGame pauseGame;
    
    public GameObject coinIcon1, coinIcon2, coinIcon3, coinIcon4, coinIcon5, coinIcon6, oilEdge;
    
    /// <summary>
    /// Upper limit for each seed type the player may hold; buyBag raises it to 10, 20 and then 30.
    /// </summary>
    public int maxSeeds;

    /// <summary>
    /// Each icon is shown after the first purchase of its seed type and is not hidden again in this
    /// class.
    /// </summary>
    public GameObject seed2Icon, seed3Icon, seed4Icon, seed5Icon;
    public GameObject outline;
    public Light playerLight;

    public GameObject boatOffLight1, boatOffLight2, boatOnLight1, boatOnLight2, boatLight;

    public TMP_Text priceU1, priceU2, priceU3, priceU4, priceBag, priceLanterns;
    public OpossumFollow opossumFollow;
    public GameObject ghoul, deer;
    public playerController playerController;

    /// <summary>
    /// When true, every oil purchase triples costOfOil.
    /// </summary>
    public bool isNightmare;
    
    //upgrades
    public int numOfUpgrade1;
    public TextMeshProUGUI textCostOfUpgrade1;
    public int numOfUpgrade2;
    public TextMeshProUGUI textCostOfUpgrade2;
    public int numOfUpgrade3;
    public TextMeshProUGUI textCostOfUpgrade3;
    public int numOfUpgrade4;
    public TextMeshProUGUI textCostOfUpgrade4;

    //cabin locks
    public TextMeshProUGUI textCostOfKey1;
    public TextMeshProUGUI textCostOfKey2;
    public TextMeshProUGUI textCostOfKey3;
    public TextMeshProUGUI textCostOfKey4;

    //seeds
    public TextMeshProUGUI textCostOfSeed1;
    public TextMeshProUGUI textCostOfSeed2;
    public TextMeshProUGUI textCostOfSeed3;
    public TextMeshProUGUI textCostOfSeed4;

    public int numOfMotor;
    public TextMeshProUGUI textCostOfMotor;
    /// <summary>
    /// Becomes 1 after an oil purchase and blocks another one until Update, while the panel is
    /// shown, sees oilBar.oilAmount at or below 95 and resets it to 0.
    /// </summary>
    public int filledAlready;
    public TextMeshProUGUI textCostOfOil;

    public int numOfLanterns;
    public TextMeshProUGUI textCostOfLanterns;
    
    public int numOfBag;
    public TextMeshProUGUI textCostOfBag;

    /// <summary>
    /// uiFirstButton gets gamepad focus when the shop opens; each seed button object gets focus
    /// right after its cabin key is bought.
    /// </summary>
    public GameObject uiFirstButton;
    public GameObject uiButtonSeed1, uiButtonSeed2, uiButtonSeed3, uiButtonSeed4;

    public AchievementTest achievementTest;
    
    //checks
    void Update()
    {
        // && binds tighter than ||, so these are two separate tests: the "Interact" button, or the
        // gamepad south button when a pad is connected, each only while in range, not open, not
        // paused and canUse. Gamepad.current is checked for null first, so the second test never
        // reads from a missing pad.
        if(atWorkbenchRange && Input.GetButtonDown("Interact") && !isOpen && !pauseGame.isPaused && canUse || Gamepad.current != null && atWorkbenchRange && Gamepad.current.buttonSouth.wasPressedThisFrame && !isOpen && !pauseGame.isPaused && canUse)
        {
            // A dead player cannot open the shop, even when standing at the bench.
            if(!playerController.isDead)
            {OpenShop();}
        }
        
        // F or the gamepad east button closes the shop. isPressed is true on every frame the
        // button is held, but CloseShop clears isOpen and canUse at once, so holding the button
        // closes the shop only once.
        if(Input.GetKeyDown(KeyCode.F) && isOpen && canUse || Gamepad.current != null && Gamepad.current.buttonEast.isPressed && isOpen && canUse)
        {CloseShop(); }
 
       
         // "Start" also closes the shop while it is open.
         if(isOpen && Input.GetButtonDown("Start"))
        {CloseShop(); }
        
        // Everything below runs every frame while the panel is shown, so labels and colours follow
        // the player's coins and the buy methods never have to touch the price texts.
        if(showShop)
        {
            //TMP text update
            if(numOfUpgrade1 < 10)
            {textCostOfUpgrade1.text = costOfUpgrade1.ToString();}
            else
            {
                priceU1.text = "MAX";
                coinIcon1.SetActive(false);
                
            }
            
            if(numOfUpgrade2 < 10)
            {textCostOfUpgrade2.text = costOfUpgrade2.ToString();}
            else
            {
                priceU2.text = "MAX";
                coinIcon2.SetActive(false);
            }
            
            if(numOfUpgrade3 < 10)
            {textCostOfUpgrade3.text = costOfUpgrade3.ToString();}
            else
            {
                priceU3.text = "MAX";
                coinIcon3.SetActive(false);
            }

            if(numOfUpgrade4 < 10)
            {textCostOfUpgrade4.text = costOfUpgrade4.ToString();}
            else
            {
                priceU4.text = "MAX";
                coinIcon4.SetActive(false);
            }

            // The bag has its own MAX label after three purchases, matching the cap in buyBag.
            if(numOfBag < 3)
            {textCostOfBag.text = costOfBag.ToString();}
            else{priceBag.text = "MAX"; coinIcon5.SetActive(false);}

           
            // Oil, key, seed and motor labels have no MAX state and are rewritten on every
            // refresh.
            textCostOfOil.text = costOfOil.ToString();

            textCostOfKey1.text = costOfKey1.ToString();
            textCostOfKey2.text = costOfKey2.ToString();
            textCostOfKey3.text = costOfKey3.ToString();
            textCostOfKey4.text = costOfKey4.ToString();
            
            textCostOfSeed1.text = costOfSeed1.ToString();
            textCostOfSeed2.text = costOfSeed2.ToString();
            textCostOfSeed3.text = costOfSeed3.ToString();
            textCostOfSeed4.text = costOfSeed4.ToString();

            textCostOfMotor.text = costOfMotor.ToString();

            textCostOfLanterns.text = costOfLanterns.ToString();

            // The oil button's numberLevel shows the oil amount rounded up, so 42.3 is shown as
            // 43.
            buttonOil.GetComponent<mouseOver>().numberLevel = Mathf.CeilToInt(oilBar.oilAmount);

            // The seed buttons mirror the seed counts on moneyCount: button 1 reads numSeeds2, and
            // so on up to button 4, which reads numSeeds5.
            buttonS1.GetComponent<mouseOver>().numberLevel = gameManager.GetComponent<moneyCount>().numSeeds2;
            buttonS2.GetComponent<mouseOver>().numberLevel = gameManager.GetComponent<moneyCount>().numSeeds3;
            buttonS3.GetComponent<mouseOver>().numberLevel = gameManager.GetComponent<moneyCount>().numSeeds4;
            buttonS4.GetComponent<mouseOver>().numberLevel = gameManager.GetComponent<moneyCount>().numSeeds5;
            // The motor button's numberLevel copies the motor purchase count.
            buttonM.GetComponent<mouseOver>().numberLevel = numOfMotor;
            
           
            //change button color based on cost
            //Upgrades
            if(gameManager.GetComponent<moneyCount>().count < costOfUpgrade1 || numOfUpgrade1 == 10)
            {buttonU1.GetComponent<Image>().color = new Color(0.35f, 0.35f, 0.35f, 1f);}
            else{buttonU1.GetComponent<Image>().color = Color.white;}

            if(gameManager.GetComponent<moneyCount>().count < costOfUpgrade2 || numOfUpgrade2 == 10)
            {buttonU2.GetComponent<Image>().color = new Color(0.35f, 0.35f, 0.35f, 1f);}
            else{buttonU2.GetComponent<Image>().color = Color.white;}


            if(gameManager.GetComponent<moneyCount>().count < costOfUpgrade3 || numOfUpgrade3 == 10)
            {buttonU3.GetComponent<Image>().color = new Color(0.35f, 0.35f, 0.35f, 1f);}
            else{buttonU3.GetComponent<Image>().color = Color.white;}

            if(gameManager.GetComponent<moneyCount>().count < costOfUpgrade4 || numOfUpgrade4 == 10)
            {buttonU4.GetComponent<Image>().color = new Color(0.35f, 0.35f, 0.35f, 1f);}
            else{buttonU4.GetComponent<Image>().color = Color.white;}

            //keys
            if(gameManager.GetComponent<moneyCount>().count < costOfKey1)
            {buttonK1.GetComponent<Image>().color = new Color(0.35f, 0.35f, 0.35f, 1f);}
            else{buttonK1.GetComponent<Image>().color = Color.white;}

            if(gameManager.GetComponent<moneyCount>().count < costOfKey2)
            {buttonK2.GetComponent<Image>().color = new Color(0.35f, 0.35f, 0.35f, 1f);}
            else{buttonK2.GetComponent<Image>().color = Color.white;}

            if(gameManager.GetComponent<moneyCount>().count < costOfKey3)
            {buttonK3.GetComponent<Image>().color = new Color(0.35f, 0.35f, 0.35f, 1f);}
            else{buttonK3.GetComponent<Image>().color = Color.white;}

            if(gameManager.GetComponent<moneyCount>().count < costOfKey4)
            {buttonK4.GetComponent<Image>().color = new Color(0.35f, 0.35f, 0.35f, 1f);}
            else{buttonK4.GetComponent<Image>().color = Color.white;}

            //seeds
            if(gameManager.GetComponent<moneyCount>().count < costOfSeed1 || gameManager.GetComponent<moneyCount>().numSeeds2 == maxSeeds)
            {buttonS1.GetComponent<Image>().color = new Color(0.35f, 0.35f, 0.35f, 1f);}
            else{buttonS1.GetComponent<Image>().color = Color.white;}

            if(gameManager.GetComponent<moneyCount>().count < costOfSeed2 || gameManager.GetComponent<moneyCount>().numSeeds3 == maxSeeds)
            {buttonS2.GetComponent<Image>().color = new Color(0.35f, 0.35f, 0.35f, 1f);}
            else{buttonS2.GetComponent<Image>().color = Color.white;}

            if(gameManager.GetComponent<moneyCount>().count < costOfSeed3 || gameManager.GetComponent<moneyCount>().numSeeds4 == maxSeeds)
            {buttonS3.GetComponent<Image>().color = new Color(0.35f, 0.35f, 0.35f, 1f);}
            else{buttonS3.GetComponent<Image>().color = Color.white;}

            if(gameManager.GetComponent<moneyCount>().count < costOfSeed4 || gameManager.GetComponent<moneyCount>().numSeeds5 == maxSeeds)
            {buttonS4.GetComponent<Image>().color = new Color(0.35f, 0.35f, 0.35f, 1f);}
            else{buttonS4.GetComponent<Image>().color = Color.white;}

            //motor, oil, lanterns and bag
            if(gameManager.GetComponent<moneyCount>().count < costOfMotor || numOfMotor == 2)
            {buttonM.GetComponent<Image>().color = new Color(0.35f, 0.35f, 0.35f, 1f);}
            else{buttonM.GetComponent<Image>().color = Color.white;}

            // Oil stays grey while filledAlready is 1, that is until the oil level drops again.
            if(gameManager.GetComponent<moneyCount>().count < costOfOil || filledAlready == 1)
            {buttonOil.GetComponent<Image>().color = new Color(0.35f, 0.35f, 0.35f, 1f);}
            else{buttonOil.GetComponent<Image>().color = Color.white;}

            // At 95 or below, oil can be bought again; 95.0 unlocks it but 95.1 does not.
            if(oilBar.oilAmount <= 95)
            {filledAlready = 0;}

            if(gameManager.GetComponent<moneyCount>().count < costOfLanterns || numOfLanterns == 3)
            {buttonLanterns.GetComponent<Image>().color = new Color(0.35f, 0.35f, 0.35f, 1f);}
            else{buttonLanterns.GetComponent<Image>().color = Color.white;}
            
            // The lantern label switches to "MAX" and hides its coin icon after the third
            // purchase.
            if(numOfLanterns < 3)
            {textCostOfLanterns.text = costOfLanterns.ToString();}
            else{priceLanterns.text = "MAX"; coinIcon6.SetActive(false);}
            
            if(gameManager.GetComponent<moneyCount>().count < costOfBag || numOfBag == 3)
            {buttonBag.GetComponent<Image>().color = new Color(0.35f, 0.35f, 0.35f, 1f);}
            else{buttonBag.GetComponent<Image>().color = Color.white;}
        }
        
    }
    
    //if player is near workbench, then can interact
    void OnTriggerEnter(Collider other)
    {   
        // Only a collider tagged "Player" counts, and enabling the Outline component highlights
        // the bench while the player can use it.
        if(other.CompareTag("Player"))
        {  
            outline.GetComponent<Outline>().enabled = true;
            
            atWorkbenchRange = true;
            
        }
    }

    //out of workbench area then can't interact
    void OnTriggerExit(Collider other)
    {   
        if(other.CompareTag("Player"))
        {   

            // Leaving the area always calls CloseShop, even if the panel was never opened. Because
            // isOpen is then false, no close sound plays, but the close animation, the cursor
            // hiding and pauseCD still run.
            outline.GetComponent<Outline>().enabled = false;
            
            atWorkbenchRange = false;
            CloseShop();
        }
    }

    //button functions
    //****************************UPGRADES*****************************//
    //upgrade 1, increases max water
    public void buyUpgrade1()
    {
        
        // buyUpgrade1 is the only buy method that also checks canUse; with canUse false it does
        // nothing, not even the failure sound.
        if(canUse && gameManager.GetComponent<moneyCount>().count >= costOfUpgrade1 && numOfUpgrade1 < 10)
        {
            // Each successful purchase takes the price from count and adds it to totalMoney, so
            // totalMoney adds up all spending in the shop.
            gameManager.GetComponent<moneyCount>().count -= costOfUpgrade1;
            gameManager.GetComponent<moneyCount>().totalMoney += costOfUpgrade1;
            numOfUpgrade1 ++;
            buttonU1.GetComponent<mouseOver>().numberLevel ++;
            buttonU1.GetComponent<mouseOver>().UpdateBandeja();
            // numOfUpgrade1 is raised first, so the nth purchase adds 4n to the price: 10, 14, 22,
            // 34 and so on, which is 10 + 2n(n+1) after n purchases. The tenth and last purchase
            // costs 190.
            costOfUpgrade1 += numOfUpgrade1 * 4;
            // Ten purchases add 240 to maxWater.
            gameManager.GetComponent<moneyCount>().maxWater += 24;
          
            source.pitch = 1f;
            source.volume = 0.5f;
            source.PlayOneShot(buyUpgradeSound);
             bandejaPlay.Play("bandejaMov2");
            
            achievementTest.achievement1check();
        }
        else if(canUse)
        {
           // Failure path: any sound on the source is stopped, the seed clip plays at pitch 0.2
           // and lower volume, and "bandejaMov1" plays in place of "bandejaMov2".
           source.Stop();
            source.pitch = 0.2f;
            source.volume = 0.3f;
            source.PlayOneShot(buySeedSound);
            bandejaPlay.Play("bandejaMov1");
        }

    }

    //upgrade 2, increase water refill rate
    public void buyUpgrade2()
    {
       
        if(gameManager.GetComponent<moneyCount>().count >= costOfUpgrade2 && numOfUpgrade2 < 10)
        {
            gameManager.GetComponent<moneyCount>().count -= costOfUpgrade2;
            gameManager.GetComponent<moneyCount>().totalMoney += costOfUpgrade2;
            numOfUpgrade2 ++;
            buttonU2.GetComponent<mouseOver>().numberLevel ++;
            buttonU2.GetComponent<mouseOver>().UpdateBandeja();
            costOfUpgrade2 += numOfUpgrade2 * 4;
            // Each level adds 3 to refillSpeed on getWater, so ten levels add 30.
            getWaterScript.GetComponent<getWater>().refillSpeed += 3;
          
            source.pitch = 1f;
            source.volume = 0.5f;
            source.PlayOneShot(buyUpgradeSound);
            bandejaPlay.Play("bandejaMov2");
            
            achievementTest.achievement1check();
        }
        else
        {
            source.Stop();
            source.pitch = 0.2f;
            source.volume = 0.3f;
            source.PlayOneShot(buySeedSound);
            bandejaPlay.Play("bandejaMov1");
        }
    }

    //upgrade 3, increase player speed
    public void buyUpgrade3()
    {
       
        if(gameManager.GetComponent<moneyCount>().count >= costOfUpgrade3 && numOfUpgrade3 < 10)
        {   playerControllerScript.GetComponent<playerController>().speed = playerControllerScript.GetComponent<playerController>().regularSpeed;
            // Just before this, speed is set back to regularSpeed, so the increase below starts
            // from regularSpeed and not from whatever speed holds at that moment.
            gameManager.GetComponent<moneyCount>().count -= costOfUpgrade3;
            gameManager.GetComponent<moneyCount>().totalMoney += costOfUpgrade3;
            numOfUpgrade3 ++;
            buttonU3.GetComponent<mouseOver>().numberLevel ++;
            buttonU3.GetComponent<mouseOver>().UpdateBandeja();
            costOfUpgrade3 += numOfUpgrade3 * 4;
            // Each level adds 0.019 to the run multiplier and 0.13 to speed, then copies speed
            // into regularSpeed; ten levels add 1.3 to regularSpeed.
            playerControllerScript.GetComponent<playerController>().runSpeedMultiplier += 0.019f;
            playerControllerScript.GetComponent<playerController>().speed += 0.13f;
            playerControllerScript.GetComponent<playerController>().regularSpeed = playerControllerScript.GetComponent<playerController>().speed;
          
            source.pitch = 1f;
            source.volume = 0.5f;
            source.PlayOneShot(buyUpgradeSound);
            bandejaPlay.Play("bandejaMov2");
            // The enemies speed up with the player: the opossum agent recomputes its speed, and
            // each level adds 0.07 to the ghoul's NavMeshAgent speed and 0.02 to the deer's
            // wendigoSpeed.
            opossumFollow.UpdateAgentSpeed();
            ghoul.GetComponent<UnityEngine.AI.NavMeshAgent>().speed += 0.07f;
            deer.GetComponent<wendigoController>().wendigoSpeed += 0.02f;
            achievementTest.achievement1check();
        }
        else
        {
            source.Stop();
            source.pitch = 0.2f;
            source.volume = 0.3f;
            source.PlayOneShot(buySeedSound);
            bandejaPlay.Play("bandejaMov1");
        }
    }

    //upgrade 4
    public void buyUpgrade4()
    {
       
        if(gameManager.GetComponent<moneyCount>().count >= costOfUpgrade4 && numOfUpgrade4 < 10)
        {
            gameManager.GetComponent<moneyCount>().count -= costOfUpgrade4;
            gameManager.GetComponent<moneyCount>().totalMoney += costOfUpgrade4;
            numOfUpgrade4 ++;
            buttonU4.GetComponent<mouseOver>().numberLevel ++;
            buttonU4.GetComponent<mouseOver>().UpdateBandeja();
            // This upgrade follows the same price curve and level cap as the others, and in this
            // method it changes no other game value.
            costOfUpgrade4 += numOfUpgrade4 * 4;
          
            source.pitch = 1f;
            source.volume = 0.5f;
            source.PlayOneShot(buyUpgradeSound);
            bandejaPlay.Play("bandejaMov2");
            
            achievementTest.achievement1check();
        }
        else
        {
            source.Stop();
            source.pitch = 0.2f;
            source.volume = 0.3f;
            source.PlayOneShot(buySeedSound);
            bandejaPlay.Play("bandejaMov1");
        }
    }


    //**********************CABIN KEYS*******************//
    public void buyKey1()
    {
        // A key has no purchase cap here; a second purchase cannot happen because the key button
        // is hidden on success.
        if(gameManager.GetComponent<moneyCount>().count >= costOfKey1)
        {
            gameManager.GetComponent<moneyCount>().count -= costOfKey1;
            gameManager.GetComponent<moneyCount>().totalMoney += costOfKey1;
            lock1_1.GetComponent<openDoor>().haveKey = true;
            lock1_2.GetComponent<openDoor>().haveKey = true;

            buttonK1.GetComponent<mouseOver>().numberLevel ++;
            buttonK1.GetComponent<mouseOver>().UpdateBandeja();

            source.pitch = 1f;
            source.volume = 0.2f;
            source.PlayOneShot(buyKeySound);

            // The key button is replaced by the first seed button, so each seed type can be bought
            // only after its cabin key.
            buttonK1.gameObject.SetActive(false);
            buttonS1.gameObject.SetActive(true);

            bandejaPlay.Play("bandejaMov2");
            // The selection is cleared and then set, so gamepad focus moves from the key button,
            // which is now inactive, to the seed button that has just been shown.
            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(uiButtonSeed1);


        }
        else{
            source.Stop();
            source.pitch = 0.2f;
            source.volume = 0.3f;
            source.PlayOneShot(buySeedSound);
            bandejaPlay.Play("bandejaMov1");
            }
    }

    public void buyKey2()
    {
        if(gameManager.GetComponent<moneyCount>().count >= costOfKey2)
        {
            gameManager.GetComponent<moneyCount>().count -= costOfKey2;
            gameManager.GetComponent<moneyCount>().totalMoney += costOfKey2;
            lock2_1.GetComponent<openDoor>().haveKey = true;
            lock2_2.GetComponent<openDoor>().haveKey = true;

            buttonK2.GetComponent<mouseOver>().numberLevel ++;
            buttonK2.GetComponent<mouseOver>().UpdateBandeja();

            source.pitch = 1f;
            source.volume = 0.2f;
            source.PlayOneShot(buyKeySound);

            buttonK2.gameObject.SetActive(false);
            buttonS2.gameObject.SetActive(true);

            bandejaPlay.Play("bandejaMov2");
            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(uiButtonSeed2);
        }
        else{
            source.Stop();
            source.pitch = 0.2f;
            source.volume = 0.3f;
            source.PlayOneShot(buySeedSound);
            bandejaPlay.Play("bandejaMov1");
            }
    }
    public void buyKey3()
    {
        if(gameManager.GetComponent<moneyCount>().count >= costOfKey3)
        {
            gameManager.GetComponent<moneyCount>().count -= costOfKey3;
            gameManager.GetComponent<moneyCount>().totalMoney += costOfKey3;
            lock3_1.GetComponent<openDoor>().haveKey = true;
            lock3_2.GetComponent<openDoor>().haveKey = true;

            buttonK3.GetComponent<mouseOver>().numberLevel ++;
            buttonK3.GetComponent<mouseOver>().UpdateBandeja();

            source.pitch = 1f;
            source.volume = 0.2f;
            source.PlayOneShot(buyKeySound);

            buttonK3.gameObject.SetActive(false);
            buttonS3.gameObject.SetActive(true);

            bandejaPlay.Play("bandejaMov2");
            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(uiButtonSeed3);

        }
        else{
            source.Stop();
            source.pitch = 0.2f;
            source.volume = 0.3f;
            source.PlayOneShot(buySeedSound);
            bandejaPlay.Play("bandejaMov1");
            }
    }
    public void buyKey4()
    {
        if(gameManager.GetComponent<moneyCount>().count >= costOfKey4)
        {
            gameManager.GetComponent<moneyCount>().count -= costOfKey4;
            gameManager.GetComponent<moneyCount>().totalMoney += costOfKey4;
            lock4_1.GetComponent<openDoor>().haveKey = true;
            lock4_2.GetComponent<openDoor>().haveKey = true;

            buttonK4.GetComponent<mouseOver>().numberLevel ++;
            buttonK4.GetComponent<mouseOver>().UpdateBandeja();

            source.pitch = 1f;
            source.volume = 0.2f;
            source.PlayOneShot(buyKeySound);

            buttonK4.gameObject.SetActive(false);
            buttonS4.gameObject.SetActive(true);

            bandejaPlay.Play("bandejaMov2");
            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(uiButtonSeed4);
        }
        else{
            source.Stop();
            source.pitch = 0.2f;
            source.volume = 0.3f;
            source.PlayOneShot(buySeedSound);
            bandejaPlay.Play("bandejaMov1");
            }
    }

    //*****************************SEEDS**********************************//
    public void buySeed1()
    {
        // Seed 1 fills numSeeds2 on moneyCount and is refused once that count reaches maxSeeds.
        if(gameManager.GetComponent<moneyCount>().count >= costOfSeed1 && gameManager.GetComponent<moneyCount>().numSeeds2 < maxSeeds)
        {
            gameManager.GetComponent<moneyCount>().count -= costOfSeed1;
            gameManager.GetComponent<moneyCount>().totalMoney += costOfSeed1;
            gameManager.GetComponent<moneyCount>().numSeeds2 ++;
            // numberLevel copies the new count instead of being incremented, so it always matches
            // numSeeds2 after a purchase.
            buttonS1.GetComponent<mouseOver>().numberLevel = gameManager.GetComponent<moneyCount>().numSeeds2;
            buttonS1.GetComponent<mouseOver>().UpdateBandeja();
            // The matching icon is shown after this seed type is first bought.
            seed2Icon.SetActive(true);
          
            source.pitch = 1f;
            source.volume = 0.35f;
            source.PlayOneShot(buySeedSound);

            bandejaPlay.Play("bandejaMov2");
        }
        else{
            source.Stop();
            source.pitch = 0.2f;
            source.volume = 0.3f;
            source.PlayOneShot(buySeedSound);
            bandejaPlay.Play("bandejaMov1");
            }
    }

    public void buySeed2()
    {
        if(gameManager.GetComponent<moneyCount>().count >= costOfSeed2 && gameManager.GetComponent<moneyCount>().numSeeds3 < maxSeeds)
        {
            gameManager.GetComponent<moneyCount>().count -= costOfSeed2;
            gameManager.GetComponent<moneyCount>().totalMoney += costOfSeed2;
            gameManager.GetComponent<moneyCount>().numSeeds3 ++;
            buttonS2.GetComponent<mouseOver>().numberLevel = gameManager.GetComponent<moneyCount>().numSeeds3;
            buttonS2.GetComponent<mouseOver>().UpdateBandeja();
            seed3Icon.SetActive(true);
          
            source.pitch = 1f;
            source.volume = 0.35f;
            source.PlayOneShot(buySeedSound);

            bandejaPlay.Play("bandejaMov2");
        }
        else{
            source.Stop();
            source.pitch = 0.2f;
            source.volume = 0.3f;
            source.PlayOneShot(buySeedSound);
            bandejaPlay.Play("bandejaMov1");
            }
    }

    public void buySeed3()
    {
        if(gameManager.GetComponent<moneyCount>().count >= costOfSeed3 && gameManager.GetComponent<moneyCount>().numSeeds4 < maxSeeds)
        {
            gameManager.GetComponent<moneyCount>().count -= costOfSeed3;
            gameManager.GetComponent<moneyCount>().totalMoney += costOfSeed3;
            gameManager.GetComponent<moneyCount>().numSeeds4 ++;
            buttonS3.GetComponent<mouseOver>().numberLevel = gameManager.GetComponent<moneyCount>().numSeeds4;
            buttonS3.GetComponent<mouseOver>().UpdateBandeja();
            seed4Icon.SetActive(true);
          
            source.pitch = 1f;
            source.volume = 0.35f;
            source.PlayOneShot(buySeedSound);

            bandejaPlay.Play("bandejaMov2");
        }
        else{
            source.Stop();
            source.pitch = 0.2f;
            source.volume = 0.3f;
            source.PlayOneShot(buySeedSound);
            bandejaPlay.Play("bandejaMov1");
            }
    }

    public void buySeed4()
    {
        if(gameManager.GetComponent<moneyCount>().count >= costOfSeed4 && gameManager.GetComponent<moneyCount>().numSeeds5 < maxSeeds)
        {
            gameManager.GetComponent<moneyCount>().count -= costOfSeed4;
            gameManager.GetComponent<moneyCount>().totalMoney += costOfSeed4;
            gameManager.GetComponent<moneyCount>().numSeeds5 ++;
            buttonS4.GetComponent<mouseOver>().numberLevel = gameManager.GetComponent<moneyCount>().numSeeds5;
            buttonS4.GetComponent<mouseOver>().UpdateBandeja();
            seed5Icon.SetActive(true);

            source.pitch = 1f;
            source.volume = 0.35f;
            source.PlayOneShot(buySeedSound);
            bandejaPlay.Play("bandejaMov2");
        }
        else{
            source.Stop();
            source.pitch = 0.2f;
            source.volume = 0.3f;
            source.PlayOneShot(buySeedSound);
            bandejaPlay.Play("bandejaMov1");
            }
    }

    //*******************************MOTOR***********************************//
     public void buyMotor()
    {
        if(gameManager.GetComponent<moneyCount>().count >= costOfMotor && numOfMotor < 2)
        {
            // numberLevel is first set to the count before purchase and then incremented, so it
            // ends up equal to the new numOfMotor, whatever value it held before.
            buttonM.GetComponent<mouseOver>().numberLevel = numOfMotor;
            gameManager.GetComponent<moneyCount>().count -= costOfMotor;
            gameManager.GetComponent<moneyCount>().totalMoney += costOfMotor;
            numOfMotor ++;
            buttonM.GetComponent<mouseOver>().numberLevel ++;
            buttonM.GetComponent<mouseOver>().UpdateBandeja();
           
            source.Stop();
            source.pitch = 1f;
            source.volume = 0.45f;
            source.PlayOneShot(buyMotorSound);
            
            bandejaPlay.Play("bandejaMov2");
        }
        else{
            source.Stop();
            source.pitch = 0.2f;
            source.volume = 0.3f;
            source.PlayOneShot(buySeedSound);
            bandejaPlay.Play("bandejaMov1");
            } 
    }


    //*****************OIL, LANTERNS AND BAG******************//
     public void buyOil()
    {
        if(gameManager.GetComponent<moneyCount>().count >= costOfOil && filledAlready < 1)
        {
            gameManager.GetComponent<moneyCount>().count -= costOfOil;
            gameManager.GetComponent<moneyCount>().totalMoney += costOfOil;
            // Blocks oil until Update resets filledAlready.
            filledAlready = 1;
            
            source.Stop();
            source.pitch = 1f;
            source.volume = 0.45f;
            source.PlayOneShot(buyMotorSound);
            
            bandejaPlay.Play("bandejaMov2");
            // oilBar is refilled at once, and refillDelay refills the lantern 0.15 seconds later.
            oilBar.oilBarRefill();
            StartCoroutine(refillDelay());


            // The price is tripled only after a successful purchase, so in nightmare mode the
            // prices run 120, 360, 1080 and so on.
            if(isNightmare)
            {costOfOil *= 3;}
        }
        else{
            source.Stop();
            source.pitch = 0.2f;
            source.volume = 0.3f;
            source.PlayOneShot(buySeedSound);
            bandejaPlay.Play("bandejaMov1");
            } 
    }

     public void buyLanterns()
    {
        if(gameManager.GetComponent<moneyCount>().count >= costOfLanterns && numOfLanterns < 3)
        {
            gameManager.GetComponent<moneyCount>().count -= costOfLanterns;
            gameManager.GetComponent<moneyCount>().totalMoney += costOfLanterns;
            numOfLanterns ++;
            buttonLanterns.GetComponent<mouseOver>().numberLevel ++;
            buttonLanterns.GetComponent<mouseOver>().UpdateBandeja();
            // The lantern price rises by 60 per purchase: 240, then 300, then 360.
            costOfLanterns += 60;
            
            // Each level sets fixed ranges instead of adding to them. Level 1 lights lanterns 1
            // and 2 at 5.6 with the player light at 6.2, level 2 turns on lanterns 3 and 4 and
            // sets all four to 6.5 and the player light to 6.7, and level 3 sets 7.4 and 7.2 and
            // swaps the boat's off lights for its on lights.
            if(numOfLanterns == 1)
            {
                lanterns1.range = 5.6f;
                lanterns2.range = 5.6f;
                lanternsOn1.SetActive(true);
                lanternsOn2.SetActive(true);
                playerLight.range = 6.2f;
            }
            if(numOfLanterns == 2)
            {
                lanterns1.range = 6.5f;
                lanterns2.range = 6.5f;
                lanterns3.range = 6.5f;
                lanterns4.range = 6.5f;
                lanternsOn3.SetActive(true);
                lanternsOn4.SetActive(true);
                playerLight.range = 6.7f;
            }

            if(numOfLanterns == 3)
            {
                lanterns1.range = 7.4f;
                lanterns2.range = 7.4f;
                lanterns3.range = 7.4f;
                lanterns4.range = 7.4f;
                playerLight.range = 7.2f;
                boatOffLight1.SetActive(false);
                boatOffLight2.SetActive(false);
                boatOnLight1.SetActive(true);
                boatOnLight2.SetActive(true);
                boatLight.SetActive(true);
            }
            
            source.pitch = 1f;
            source.volume = 0.5f;
            source.PlayOneShot(buyMotorSound);
            
            
            bandejaPlay.Play("bandejaMov2");
        }
        else{
            source.Stop();
            source.pitch = 0.2f;
            source.volume = 0.3f;
            source.PlayOneShot(buySeedSound);
            bandejaPlay.Play("bandejaMov1");
            } 
    }

     public void buyBag()
    {
        if(gameManager.GetComponent<moneyCount>().count >= costOfBag && numOfBag < 3)
        {
            // Same pattern as buyMotor: numberLevel ends equal to the new numOfBag.
            buttonBag.GetComponent<mouseOver>().numberLevel = numOfBag;
            gameManager.GetComponent<moneyCount>().count -= costOfBag;
            gameManager.GetComponent<moneyCount>().totalMoney += costOfBag;
            numOfBag ++;
            buttonBag.GetComponent<mouseOver>().numberLevel ++;
            buttonBag.GetComponent<mouseOver>().UpdateBandeja();
            
            source.Stop();
            source.pitch = 1f;
            source.volume = 0.45f;
            source.PlayOneShot(buyMotorSound);

            bandejaPlay.Play("bandejaMov2");

            // Level 1 allows 10 seeds per type and adds 10 to the price (60 becomes 70). Level 2
            // allows 20 and adds 15 (70 becomes 85). Level 3 allows 30 and leaves the price alone,
            // because the cap of 3 stops further purchases.
            if(numOfBag == 1)
            {
                maxSeeds = 10;
                costOfBag += 10;
                // Each seed button's textBoxItemAmount is set to a string holding the new cap,
                // such as "/10".
                buttonS1.GetComponent<mouseOver>().textBoxItemAmount = "/10";
                buttonS2.GetComponent<mouseOver>().textBoxItemAmount = "/10";
                buttonS3.GetComponent<mouseOver>().textBoxItemAmount = "/10";
                buttonS4.GetComponent<mouseOver>().textBoxItemAmount = "/10";
            }
            if(numOfBag == 2)
            {
                maxSeeds = 20;
                costOfBag += 15;
                buttonS1.GetComponent<mouseOver>().textBoxItemAmount = "/20";
                buttonS2.GetComponent<mouseOver>().textBoxItemAmount = "/20";
                buttonS3.GetComponent<mouseOver>().textBoxItemAmount = "/20";
                buttonS4.GetComponent<mouseOver>().textBoxItemAmount = "/20";
            }
            if(numOfBag == 3)
            {
                maxSeeds = 30;
                buttonS1.GetComponent<mouseOver>().textBoxItemAmount = "/30";
                buttonS2.GetComponent<mouseOver>().textBoxItemAmount = "/30";
                buttonS3.GetComponent<mouseOver>().textBoxItemAmount = "/30";
                buttonS4.GetComponent<mouseOver>().textBoxItemAmount = "/30";
            }
        }
        else{
            source.Stop();
            source.pitch = 0.2f;
            source.volume = 0.3f;
            source.PlayOneShot(buySeedSound);
            bandejaPlay.Play("bandejaMov1");
            } 
    }
    
    /// <summary>
    /// buyOil starts this after calling oilBarRefill; after 0.15 seconds it refills the lantern,
    /// shows oilEdge and calls UpdateBandeja on the oil button.
    /// </summary>
    IEnumerator refillDelay()
    {
        yield return new WaitForSeconds(0.15f);
        lantern.refillOil();
        oilEdge.SetActive(true);

        buttonOil.GetComponent<mouseOver>().UpdateBandeja();
    }

    //****************************PANEL OPEN AND CLOSE FUNCTIONS*********************************//
    //opens shop, plays animation and sets panel active
    public void OpenShop()
    {   
        // showShop turns on the per-frame refresh at once, while isOpen waits for isOpenActive.
        showShop = true;

        // Clearing the selection before setting it puts focus on uiFirstButton each time the shop
        // opens.
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(uiFirstButton);

        // While canUse is false, Update can neither close nor reopen the shop, so the press that
        // opened it cannot trigger anything else during the opening delay.
        canUse = false;
        //short delay before the shop accepts input
        StartCoroutine(isOpenActive());

         Cursor.visible = true; 
        
         ShopUI.SetActive(true);
         shopUIanimator.Play("openShop");

        source.pitch = 1f;
        source.volume = 0.3f;
        source.PlayOneShot(openShopSound);

        // pauseDelay is set on the player controller while the shop opens; CloseShop calls pauseCD
        // on the same controller.
        this.playerController.pauseDelay = true;


    }

    /// <summary>
    /// Waits 0.2 seconds. If CloseShop ran in the meantime, showShop is false and the shop stays
    /// closed, and isOpenDeactive restores canUse.
    /// </summary>
    IEnumerator isOpenActive()
    {
        yield return new WaitForSeconds(0.2f);
        if(!showShop) yield break;
       isOpen = true; canUse = true;

    }

    //trigger of menu close
    public void CloseShop()
    {
        // Turns off the refresh in Update and blocks input until isOpenDeactive finishes.
        showShop = false;

        canUse = false;

        Cursor.visible = false; 

         // The panel stays active while the close animation plays, and isOpenDeactive deactivates
         // it 0.3 seconds later.
         shopUIanimator.Play("closeShop");
         StartCoroutine(isOpenDeactive());

         // The close sound plays only if the shop had finished opening, so leaving the bench with
         // the shop shut makes no sound.
         if(isOpen){

         source.pitch = 1f;
        source.volume = 0.3f;
        source.PlayOneShot(closeShopSound);
         }

        this.playerController.pauseCD();
         // isOpen is cleared last, after the sound check above has read it.
         isOpen = false;
    }
    
    /// <summary>
    /// Because canUse stays false until this finishes, Update cannot open the shop again for at
    /// least 0.3 seconds after a close.
    /// </summary>
    IEnumerator isOpenDeactive()
    {
        //cant click anywhere until menu is fully closed
         yield return new WaitForSeconds(0.3f);
        ShopUI.SetActive(false); 

         canUse = true;
        
    }

}
