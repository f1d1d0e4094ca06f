/*
 * Builds the player's room in a simulated host and checks the shop workbench, key gates, recycler,
 * wardrobe and language texts. It checks them through their public fields, button listeners,
 * animator states and audio sources. Build assembles one scene per test and links the shop, pause
 * menu, recycler and wardrobe to each other. AtTheBench and OpenThenClose wrap the usual approach,
 * interact and wait sequence. Input goes through Host: taps hold a control across one step, and
 * Run advances time for delays. Host.Reset in the constructor clears the scene and saved
 * preferences before each test, and the both-levels test resets again between its two passes.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Controls;
using UnityEngine.UI;
using Xunit;
using static Build;

public class ShopTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so this reset runs before every test; the
    /// end-screen test relies on it when it asserts that no selectedLanguage key exists.
    /// </summary>
    public ShopTests() { Host.Reset(); }

    /// <summary>
    /// The colour a shop button takes while its item can't be bought, whether for lack of coins, a
    /// reached maximum or a blocked refill; tests compare against it exactly, with Color.white as
    /// the buyable state.
    /// </summary>
    static readonly Color Grey = new Color(0.35f, 0.35f, 0.35f, 1f);

    // The player's room: the player, coins, pause, workbench, gates, recycler and wardrobe.
    class Room
    {
        public playerController player;
        /// <summary>
        /// The player's collider, passed with a station's trigger to Host.Touch and Host.Untouch to
        /// enter and leave that station.
        /// </summary>
        public Collider body;
        public moneyCount money;
        public pauseGame pause;
        public oilBar oil;
        public shopManager shop;
        /// <summary>
        /// One animator shared by the workbench and every item; tests tell a refusal, a purchase
        /// and a hover apart by its state: bandejaMov1, bandejaMov2 and bandejaMov3.
        /// </summary>
        public Animator tray;
        public Image bigIcon;
        /// <summary>
        /// Every item writes into these same three texts, so the last hover, selection or purchase
        /// decides what they show.
        /// </summary>
        public TextMeshProUGUI itemName, itemDescription, itemAmount;
        public recycler recycler;
        /// <summary>
        /// Index 0 sells sticks, 1 fiber and 2 iris coins, in the order Build creates them.
        /// </summary>
        public mouseOverRecycler[] sell;
        public closet closet;
    }

    /// <summary>
    /// Each station carries only the BoxCollider trigger that Station adds, so this finds that
    /// trigger.
    /// </summary>
    static Collider Trigger(Component c) { return c.GetComponent<Collider>(); }

    /// <summary>
    /// The trigger collider is added before set runs, so it is already on the object when set calls
    /// Wire.
    /// </summary>
    static T Station<T>(string name, Action<T> set) where T : Component
    {
        return Make<T>(name, s => { s.gameObject.AddComponent<BoxCollider>().isTrigger = true; set(s); });
    }

    static openDoor Gate(string name)
    {
        // A locked gate: the audio source plays its rattle, and the outline lights while the
        // player stands in the trigger, as the rattle test checks.
        return Station<openDoor>(name, g =>
        {
            g.gameObject.AddComponent<AudioSource>();
            g.outlineDoor = Make<Outline>(name + "Outline").gameObject;
            Wire(g, false);
        });
    }

    // A shop item: its button, and the details it shows on the workbench's shared panel.
    static Button Item(Room r, string name, bool upgrade)
    {
        // useUpgrade and useAmount are always opposite. Upgrades report a level, such as "Niveau:
        // 0" in the hover test, and other items report an amount, such as "Miktar: 0".
        return Make<mouseOver>(name, m =>
        {
            m.gameObject.AddComponent<Button>().targetGraphic = m.gameObject.AddComponent<Image>();
            m.GetComponent<Image>().sprite = Asset<Sprite>(name);
            m.useUpgrade = upgrade;
            m.useAmount = !upgrade;
            m.bandejaPlay = r.tray;
            m.bigIcon = r.bigIcon.gameObject;
            m.itemName = r.itemName;
            m.itemDescription = r.itemDescription;
            m.itemAmount = r.itemAmount;
            Wire(m, false);
        }).GetComponent<Button>();
    }

    /// <summary>
    /// Builds the room in dependency order: money first, then the player that refers to it, the oil
    /// bar and pause menu, then the workbench with every item and gate, then the recycler and
    /// wardrobe, and last the pause menu's links to the three stations.
    /// </summary>
    static Room Build()
    {
        var r = new Room();
        // Selected and SetSelectedGameObject go through EventSystem.current, so one EventSystem
        // must exist in the scene.
        Make<EventSystem>("EventSystem");
        // maxWater starts at 100, and each level of the first upgrade adds 24: 124 after one
        // purchase, 340 after ten.
        r.money = Make<moneyCount>("GameManager", m => { m.maxWater = 100f; Wire(m, false); });
        r.player = Make<playerController>("Player", p =>
        {
            p.tag = "Player";
            p.gameObject.AddComponent<CharacterController>();
            // Both speeds start at 5. The third upgrade scales regularSpeed to 5.13, and running
            // multiplies that by 1.659 in the upgrade test.
            p.speed = p.regularSpeed = 5f;
            p.stamina = p.maxStamina = 100f;
            p.moneyCount = r.money;
            Wire(p, false);
            // The lantern sits on the player object; the oil test reads its lanternOn sprite and
            // the renderer on lanternImg after a refill.
            lantern l = p.gameObject.AddComponent<lantern>();
            l.playerController = p;
            l.lanternImg = Make<SpriteRenderer>("LanternImg").gameObject;
            Wire(l, false);
        });
        r.body = r.player.GetComponent<Collider>();
        // 40 of 100 oil at the start; the oil test overrides this with 60 and a waste rate of 10
        // per second.
        r.oil = Make<oilBar>("OilBar", o => { o.oilAmount = 40f; o.maxOil = 100f; o.player = r.player.gameObject; Wire(o, false); });
        r.player.GetComponent<lantern>().oilManager = r.oil.gameObject;
        // pauseMenu is not assigned here, so it comes from Wire, and hiding it must follow that
        // call.
        r.pause = Make<pauseGame>("Pause", p => { p.playerController = r.player; p.canPause = true; Wire(p, false); p.pauseMenu.SetActive(false); });
        r.player.pauseGame = r.pause;

        // The tray, icon and panel texts must exist before the workbench, because each Item call
        // hands them to its mouseOver.
        r.tray = Make<Animator>("Tray");
        r.bigIcon = Make<Image>("BigIcon");
        r.itemName = Make<TextMeshProUGUI>("ItemName");
        r.itemDescription = Make<TextMeshProUGUI>("ItemDescription");
        r.itemAmount = Make<TextMeshProUGUI>("ItemAmount");
        r.shop = Station<shopManager>("Workbench", s =>
        {
            s.outline = Make<Outline>("WorkbenchOutline").gameObject;
            s.gameManager = r.money.gameObject;
            // The well shares the money object with the shop; one level of the second upgrade puts
            // its refillSpeed at 11.
            s.getWaterScript = Make<getWater>("Well", w => { w.gameManager = r.money.gameObject; Wire(w, false); }).gameObject;
            s.lantern = r.player.GetComponent<lantern>();
            s.oilBar = r.oil;
            s.pauseGame = r.pause;
            s.playerController = r.player;
            s.playerControllerScript = r.player.gameObject;
            // The opossum, ghoul and deer are scaled by the third upgrade; after one level their
            // speeds read 5.13, 3.57 and 4.02.
            s.opossumFollow = Make<OpossumFollow>("Opossum", o =>
            {
                o.gameObject.AddComponent<NavMeshAgent>();
                o.player = r.player.transform;
                o.playerControllerScript = r.player;
                Wire(o, false);
            });
            s.ghoul = Make<NavMeshAgent>("Ghoul").gameObject;
            // The deer's own behaviour is the monsters' area: here it only holds the speed the shop raises.
            s.deer = new GameObject("Deer");
            // Unity defers Awake and Start on an inactive object, so deactivating the deer before
            // adding wendigoController keeps that component idle; only wendigoSpeed is read here.
            s.deer.SetActive(false);
            s.deer.AddComponent<wendigoController>().wendigoSpeed = 4f;
            s.achievementTest = Make<AchievementTest>("Achievements", a => { a.shopManager = s; a.moneyCount = r.money; a.playerController = r.player; });
            s.bandejaPlay = r.tray;
            // Sets the sixteen button fields of shopManager by name, buttonU1 through buttonOil.
            // The four upgrades, Lanterns and Bag report levels; the keys, seeds, motor and oil
            // report amounts.
            foreach (string n in new[] { "U1", "U2", "U3", "U4", "Lanterns", "Bag", "K1", "K2", "K3", "K4", "S1", "S2", "S3", "S4", "M", "Oil" })
                typeof(shopManager).GetField("button" + n).SetValue(s, Item(r, n, n.StartsWith("U") || n == "Lanterns" || n == "Bag"));
            // Two gates per key, lock1_1 to lock4_2. Buying key n sets haveKey on both of its
            // gates and on no other, as the key test checks.
            for (int n = 1; n <= 4; n++)
                for (int k = 1; k <= 2; k++)
                    typeof(shopManager).GetField($"lock{n}_{k}").SetValue(s, Gate($"Gate{n}_{k}").gameObject);
            // Each price label and its textCost field are one object, so "MAX" written to priceU1
            // and a price written to textCostOfUpgrade1 land on the same text.
            s.priceU1 = s.textCostOfUpgrade1 = Make<TextMeshProUGUI>("PriceU1");
            s.priceU2 = s.textCostOfUpgrade2 = Make<TextMeshProUGUI>("PriceU2");
            s.priceU3 = s.textCostOfUpgrade3 = Make<TextMeshProUGUI>("PriceU3");
            s.priceU4 = s.textCostOfUpgrade4 = Make<TextMeshProUGUI>("PriceU4");
            s.priceBag = s.textCostOfBag = Make<TextMeshProUGUI>("PriceBag");
            s.priceLanterns = s.textCostOfLanterns = Make<TextMeshProUGUI>("PriceLanterns");
            // Opening the shop selects uiFirstButton; buying a key selects its seed button, as the
            // key test shows for S2.
            s.uiFirstButton = s.buttonU1.gameObject;
            s.uiButtonSeed1 = s.buttonS1.gameObject;
            s.uiButtonSeed2 = s.buttonS2.gameObject;
            s.uiButtonSeed3 = s.buttonS3.gameObject;
            s.uiButtonSeed4 = s.buttonS4.gameObject;
            // The seed limit starts at 5, and three bags raise it to 30. Six seed taps from the
            // start therefore buy five.
            s.maxSeeds = 5;
            // ShopUI and the icon and light objects are not assigned above, so they come from
            // Wire, and the hiding below must follow it.
            Wire(s, false);
            // The shop starts shut, seed buttons stay hidden until their key is bought, and the
            // lantern and boat lights stay off until the lantern upgrade turns them on.
            foreach (GameObject off in new[] { s.ShopUI, s.buttonS1.gameObject, s.buttonS2.gameObject, s.buttonS3.gameObject, s.buttonS4.gameObject,
                s.seed2Icon, s.lanternsOn1, s.lanternsOn2, s.lanternsOn3, s.lanternsOn4, s.boatOnLight1, s.boatOnLight2, s.boatLight })
                off.SetActive(false);
        });
        shopManager sh = r.shop;
        // Tests buy by calling onClick.Invoke, which runs these listeners whatever the button's
        // colour or interactable state. Any refusal the tests see therefore comes from the buy
        // method itself.
        foreach (var (button, buy) in new (Button, UnityAction)[] {
            (sh.buttonU1, sh.buyUpgrade1), (sh.buttonU2, sh.buyUpgrade2), (sh.buttonU3, sh.buyUpgrade3), (sh.buttonU4, sh.buyUpgrade4),
            (sh.buttonK1, sh.buyKey1), (sh.buttonK2, sh.buyKey2), (sh.buttonK3, sh.buyKey3), (sh.buttonK4, sh.buyKey4),
            (sh.buttonS1, sh.buySeed1), (sh.buttonS2, sh.buySeed2), (sh.buttonS3, sh.buySeed3), (sh.buttonS4, sh.buySeed4),
            (sh.buttonM, sh.buyMotor), (sh.buttonOil, sh.buyOil), (sh.buttonLanterns, sh.buyLanterns), (sh.buttonBag, sh.buyBag) })
            button.onClick.AddListener(buy);
        // The oil bar gets the same button the shop sells oil through. In the oil test that button
        // is grey right after a refill and white again once the bar has drained.
        r.oil.buttonOil = sh.buttonOil;

        r.recycler = Station<recycler>("Recycler", x =>
        {
            x.playerController = r.player;
            Wire(x, false);
            // panelUI and outline come from Wire and start hidden; the outline shows once the
            // player enters the trigger.
            x.panelUI.SetActive(false);
            x.outline.SetActive(false);
        });
        // Every sell button gets all three covers, not just its own, which is why the refusal test
        // reads both stickCover and coinCover through sell[2].
        GameObject[] covers = { new GameObject("StickCover"), new GameObject("FiberCover"), new GameObject("CoinCover") };
        r.sell = new mouseOverRecycler[3];
        for (int i = 0; i < 3; i++)
        {
            // A for loop's variable is one variable shared by every pass, so each lambda gets its
            // own copy here rather than capturing i.
            int kind = i;
            r.sell[i] = Make<mouseOverRecycler>("Sell" + i, m =>
            {
                // The button calls recycleItem on its own component, so tests sell by invoking
                // onClick.
                m.gameObject.AddComponent<Button>().onClick.AddListener(m.recycleItem);
                m.stickButton = kind == 0;
                m.fiberButton = kind == 1;
                m.coinButton = kind == 2;
                m.stickCover = covers[0];
                m.fiberCover = covers[1];
                m.coinCover = covers[2];
                m.moneyCount = r.money;
                // A stick sells for 3, fiber for 4 and an iris coin for 5. Selling one fiber and
                // one coin from zero coins gives 9.
                m.sellAmount = 3 + kind;
                Wire(m, false);
            });
        }
        // On opening, the recycler selects the first of these whose kind is unlocked, in stick,
        // fiber, coin order, as the selection test shows.
        r.recycler.firstButtonStick = r.sell[0].gameObject;
        r.recycler.firstButtonFiber = r.sell[1].gameObject;
        r.recycler.firstButtonCoin = r.sell[2].gameObject;

        r.closet = Station<closet>("Wardrobe", c =>
        {
            c.gameObject.AddComponent<Animator>();
            c.gameObject.AddComponent<AudioSource>();
            c.playerController = r.player;
            // Clothes later points uiFirstButton at the first cloth item in tests that need
            // wardrobe items.
            c.uiFirstButton = Button("WardrobeFirst").gameObject;
            Wire(c, false);
            c.closetUI.SetActive(false);
            c.outline.SetActive(false);
        });
        // Start reaches the shop through the pause menu; in the close test, Start shuts the shop
        // and isPaused stays false.
        r.pause.shopManager = sh;
        r.pause.closet = r.closet;
        r.pause.recycler = r.recycler;
        return r;
    }

    /// <summary>
    /// This is null when nothing is selected, which the recycler test expects when no kind is
    /// unlocked.
    /// </summary>
    static GameObject Selected { get { return EventSystem.current.currentSelectedGameObject; } }

    /// <summary>
    /// Holds the input across one Host.Step and releases it without another step, so the release is
    /// only seen on the next step the test takes.
    /// </summary>
    static void Tap(string button) { Host.PressButton(button); Host.Step(); Host.ReleaseButton(button); }
    static void Tap(KeyCode key) { Host.Press(key); Host.Step(); Host.Release(key); }
    static void Tap(ButtonControl control) { Host.Press(control); Host.Step(); Host.Release(control); }

    // The room with the player at the workbench holding these coins, the shop opened and past its delay;
    // set adds what the test's scene holds besides.
    static Room AtTheBench(int coins, Action<Room> set = null)
    {
        Room r = Build();
        r.money.count = coins;
        // set runs before the first step, so anything it adds, such as the fish scare or the crop
        // plot, is in place for the scene's first frame.
        set?.Invoke(r);
        Host.Step();
        Host.Touch(r.body, Trigger(r.shop));
        Tap("Interact");
        // 0.25 s is the opening delay; before it passes, buying and closing are ignored, as
        // ShopTakesNoInputUntilItHasOpened checks.
        Host.Run(0.25f);
        return r;
    }

    static void Refused(Room r)
    {
        Assert.Equal(0.2f, r.shop.source.pitch);
        Assert.Same(r.shop.buySeedSound, r.shop.source.lastOneShot);
        Assert.Equal("bandejaMov1", r.tray.currentState);
    }

    [Fact]
    public void WorkbenchOpensBuysAnUpgradeAndCloses()
    {
        Room r = Build();
        r.money.count = 30;
        Host.Step();
        Host.Touch(r.body, Trigger(r.shop));
        Assert.True(r.shop.outline.GetComponent<Outline>().enabled);

        Tap("Interact");
        Assert.True(r.shop.ShopUI.activeSelf);
        Assert.Equal("openShop", r.shop.shopUIanimator.currentState);
        Assert.True(Cursor.visible);
        Assert.Same(r.shop.uiFirstButton, Selected);
        Host.Run(0.25f);
        // Once the delay has passed, the first upgrade is priced at 10.
        Assert.Equal("10", r.shop.textCostOfUpgrade1.text);

        r.shop.buttonU1.onClick.Invoke();
        Host.Step();
        // 30 - 10 leaves 20, and totalMoney counts the 10 spent; the next level's price rises by 4
        // to 14.
        Assert.Equal(20, r.money.count);
        Assert.Equal(10, r.money.totalMoney);
        Assert.Equal(124f, r.money.maxWater);
        Assert.Equal("14", r.shop.textCostOfUpgrade1.text);
        Assert.Equal("Прокачати рівень: 1", r.itemAmount.text);
        Assert.Equal("bandejaMov2", r.tray.currentState);

        // F closes at once, but the panel stays active for its closing animation and is gone by
        // 0.35 s.
        Tap(KeyCode.F);
        Assert.Equal("closeShop", r.shop.shopUIanimator.currentState);
        Assert.False(Cursor.visible);
        Host.Run(0.35f);
        Assert.False(r.shop.ShopUI.activeSelf);
    }

    [Fact]
    public void ShopStaysShutJustAfterLeavingWhilePausedDeadOrAlreadyOpen()
    {
        Room r = Build();
        Host.Step();
        Host.Touch(r.body, Trigger(r.shop));
        Host.Untouch(r.body, Trigger(r.shop));
        Host.Touch(r.body, Trigger(r.shop));
        // Interact right after leaving and re-entering does not open the shop; waiting 0.3 s
        // clears that block.
        Tap("Interact");
        Assert.False(r.shop.ShopUI.activeSelf);
        Host.Run(0.3f);
        // Start pauses, Interact is ignored while paused, and the second Start unpauses.
        Tap("Start");
        Assert.True(r.pause.isPaused);
        Tap("Interact");
        Assert.False(r.shop.ShopUI.activeSelf);
        Tap("Start");

        // A dead player can't open the shop either.
        r.player.isDead = true;
        Tap("Interact");
        Assert.False(r.shop.ShopUI.activeSelf);

        r.player.isDead = false;
        Tap("Interact");
        Assert.True(r.shop.ShopUI.activeSelf);
        Host.Run(0.25f);
        // With the shop open, another Interact neither moves the selection off K1 nor replays
        // anything; only the one sound from opening has played.
        EventSystem.current.SetSelectedGameObject(r.shop.buttonK1.gameObject);
        Tap("Interact");
        Assert.Same(r.shop.buttonK1.gameObject, Selected);
        Assert.Equal(1, r.shop.source.oneShots);
    }

    [Fact]
    public void ShopTakesNoInputUntilItHasOpened()
    {
        Room r = Build();
        r.money.count = 100;
        Host.Step();
        Host.Touch(r.body, Trigger(r.shop));
        Tap("Interact");
        // F and a purchase inside the opening delay are both ignored: coins stay at 100 and only
        // the opening sound has played.
        Tap(KeyCode.F);
        r.shop.buttonU1.onClick.Invoke();
        Assert.Equal(100, r.money.count);
        Assert.Equal(1, r.shop.source.oneShots);

        Host.Run(0.25f);
        Assert.True(r.shop.isOpen);
        r.shop.buttonU1.onClick.Invoke();
        Assert.Equal(90, r.money.count);
    }

    // Opens a station with the pad's South button, then closes it the given way once the pause menu's
    // own 0.3 s hold (pauseGame's shopIsOpenCD, started on each frame the shop was shut) has passed.
    static void OpenThenClose(Room r, Component station, string how)
    {
        // A gamepad is connected so the open press can be South; the step after Touch lets the
        // station register the player before the press.
        Gamepad pad = Host.ConnectGamepad();
        Host.Step();
        Host.Touch(r.body, Trigger(station));
        Host.Step();
        Tap(pad.buttonSouth);
        // 0.6 s is longer than both the 0.25 s opening delay and the pause hold described above,
        // so a Start press closes the station instead of being swallowed.
        Host.Run(0.6f);
        if (how == "F") Tap(KeyCode.F);
        else if (how == "Escape") Tap(KeyCode.Escape);
        else if (how == "East") Tap(pad.buttonEast);
        else if (how == "Start") Tap("Start");
        else Host.Untouch(r.body, Trigger(station));
    }

    [Theory]
    [InlineData("F")]
    [InlineData("East")]
    [InlineData("Start")]
    [InlineData("Leave")]
    public void ShopClosesOnFEastStartOrLeaving(string how)
    {
        Room r = Build();
        OpenThenClose(r, r.shop, how);
        Assert.False(r.shop.isOpen);
        Assert.Same(r.shop.closeShopSound, r.shop.source.lastOneShot);
        // Closing by input leaves the player in the trigger with the outline lit again; walking
        // away turns it off.
        Assert.Equal(how != "Leave", r.shop.outline.GetComponent<Outline>().enabled);
        Host.Run(0.35f);
        Assert.False(r.shop.ShopUI.activeSelf);
        Assert.False(r.pause.isPaused);
    }

    [Fact]
    public void TheFishScareClosesTheShop()
    {
        fishScreamer scare = null;
        Room r = AtTheBench(0, x => scare = Station<fishScreamer>("House", f =>
        {
            f.shopManager = x.shop;
            f.closet = x.closet;
            // All three catches are set on the fishing site. With remainingTime at 1, the shop is
            // still open at 0.9 s; by 1.1 s the fish animation is active and the shop is shut.
            f.fishingSite = Make<fishingSite>("FishingSite", site => { site.bigCatched = site.midCatched = site.smallCatched = true; Wire(site, false); });
            f.remainingTime = 1f;
            f.timeToRecoverCam = 3f;
            Wire(f, false);
        }));
        Host.Touch(r.body, Trigger(scare));
        Host.Run(0.9f);
        Assert.True(r.shop.isOpen);
        Host.Run(0.2f);
        Assert.True(scare.fishAnim.GetBool("active"));
        Assert.False(r.shop.isOpen);
        Host.Run(0.35f);
        Assert.False(r.shop.ShopUI.activeSelf);
    }

    [Fact]
    public void UpgradePricesRiseWithEachLevelUpToMax()
    {
        // Ten purchases cost 10+14+22+34+50+70+94+122+154+190 = 760, each step 4 more than the
        // last. That leaves 240 of 1000, and maxWater rises 24 per level, from 100 to 340.
        Room r = AtTheBench(1000);
        var prices = new List<string>();
        for (int i = 0; i < 10; i++)
        {
            prices.Add(r.shop.textCostOfUpgrade1.text);
            r.shop.buttonU1.onClick.Invoke();
            Host.Step();
        }
        Assert.Equal(new[] { "10", "14", "22", "34", "50", "70", "94", "122", "154", "190" }, prices);
        Assert.Equal(240, r.money.count);
        Assert.Equal(760, r.money.totalMoney);
        Assert.Equal(340f, r.money.maxWater);
        // At level ten the price reads MAX, the coin icon hides and the button greys; an eleventh
        // click is refused.
        Assert.Equal("MAX", r.shop.priceU1.text);
        Assert.False(r.shop.coinIcon1.activeSelf);
        Assert.Equal(Grey, r.shop.buttonU1.image.color);

        r.shop.buttonU1.onClick.Invoke();
        Assert.Equal(240, r.money.count);
        Refused(r);
    }

    [Fact]
    public void UpgradesSpeedUpTheWellThePlayerTheMonstersAndWhatCropsPay()
    {
        plantCrop plot = null;
        Room r = AtTheBench(1000, x => plot = Station<plantCrop>("Plot", p =>
        {
            p.This = Make<MeshRenderer>("Dirt").gameObject;
            p.gameManager = x.money.gameObject;
            p.shopManager = x.shop;
            p.achievementTest = x.shop.achievementTest;
            // The plot is ready to harvest (getable, not cropable), so walking onto it with Water
            // held pays at once.
            p.cropable = false;
            p.getable = true;
            Wire(p, false);
        }));

        r.shop.buttonU2.onClick.Invoke();
        Assert.Equal(11, r.shop.getWaterScript.GetComponent<getWater>().refillSpeed);

        r.shop.buttonU3.onClick.Invoke();
        // One speed level takes the player from 5 to 5.13 and the deer from 4 to 4.02; the opossum
        // and ghoul agents end at 5.13 and 3.57.
        Assert.Equal(5.13f, r.player.regularSpeed, 3);
        Assert.Equal(5.13f, r.shop.opossumFollow.GetComponent<NavMeshAgent>().speed, 3);
        Assert.Equal(3.57f, r.shop.ghoul.GetComponent<NavMeshAgent>().speed, 3);
        Assert.Equal(4.02f, r.shop.deer.GetComponent<wendigoController>().wendigoSpeed, 3);

        // With two levels of the fourth upgrade, this harvest pays 4 coins.
        r.shop.buttonU4.onClick.Invoke();
        r.shop.buttonU4.onClick.Invoke();
        int before = r.money.count;
        Host.PressButton("Water");
        Host.Touch(r.body, Trigger(plot));
        Host.Step();
        Assert.Equal(before + 4, r.money.count);
        Host.ReleaseButton("Water");

        // After the shop has closed, holding Run gives the upgraded regular speed times 1.659.
        Tap(KeyCode.F);
        Host.Run(0.35f);
        Host.PressButton("Run");
        Host.Step();
        Assert.Equal(5.13f * 1.659f, r.player.speed, 3);
    }

    [Fact]
    public void EachKeyUnlocksItsOwnGatesAndSwapsInItsSeedButton()
    {
        // 15 coins: key 2 costs 10 and leaves 5, too few for key 3.
        Room r = AtTheBench(15);

        // Key 2 opens both of its gates, leaves key 1's gates locked, and swaps its button for
        // seed button S2, which becomes selected.
        r.shop.buttonK2.onClick.Invoke();
        Assert.True(r.shop.lock2_1.GetComponent<openDoor>().haveKey);
        Assert.True(r.shop.lock2_2.GetComponent<openDoor>().haveKey);
        Assert.False(r.shop.lock1_1.GetComponent<openDoor>().haveKey);
        Assert.False(r.shop.buttonK2.gameObject.activeSelf);
        Assert.True(r.shop.buttonS2.gameObject.activeSelf);
        Assert.Same(r.shop.buttonS2.gameObject, Selected);
        Assert.Equal(5, r.money.count);
        Assert.Equal(10, r.money.totalMoney);

        r.shop.buttonK3.onClick.Invoke();
        Assert.False(r.shop.lock3_1.GetComponent<openDoor>().haveKey);
        Assert.True(r.shop.buttonK3.gameObject.activeSelf);
        Refused(r);
    }

    [Fact]
    public void SeedsStopAtTheBagsLimitEachBagRaisesItAndMotorPartsStopAtTwo()
    {
        Room r = AtTheBench(1000);
        // Key 1 costs 10 and reveals S1; buying from S1 raises numSeeds2 and shows seed2Icon.
        r.shop.buttonK1.onClick.Invoke();
        // Six taps against the starting limit of 5 buy five seeds; the sixth is refused.
        for (int i = 0; i < 6; i++) r.shop.buttonS1.onClick.Invoke();
        Assert.Equal(5, r.money.numSeeds2);
        Assert.True(r.shop.seed2Icon.activeSelf);
        Refused(r);
        // The grey colour is checked only after a step, because the click alone does not update
        // it.
        Host.Step();
        Assert.Equal(Grey, r.shop.buttonS1.image.color);

        var prices = new List<string>();
        for (int i = 0; i < 3; i++)
        {
            prices.Add(r.shop.textCostOfBag.text);
            r.shop.buttonBag.onClick.Invoke();
            Host.Step();
        }
        // Bags cost 60, 70 and 85 and raise the limit from 5 to 30. A sixth seed then fits, and
        // the amount reads 6/30.
        Assert.Equal(new[] { "60", "70", "85" }, prices);
        Assert.Equal(30, r.shop.maxSeeds);
        Assert.Equal("MAX", r.shop.priceBag.text);
        r.shop.buttonS1.onClick.Invoke();
        Assert.Equal(6, r.money.numSeeds2);
        Assert.Equal("Обсяг: 6/30", r.itemAmount.text);

        // Motor parts cost 10 each and stop at two, so the third tap is refused.
        for (int i = 0; i < 3; i++) r.shop.buttonM.onClick.Invoke();
        Assert.Equal(2, r.shop.numOfMotor);
        Refused(r);
        Assert.Equal("Обсяг: 2", r.itemAmount.text);
        // 1000 minus key 10, bags 60+70+85, six seeds 60 and two motor parts 20 leaves 695.
        Assert.Equal(1000 - 10 - 60 - 70 - 85 - 60 - 20, r.money.count);
    }

    [Theory]
    [InlineData(false, "120")]
    [InlineData(true, "360")]
    public void OilRefillsOnceUntilTheBarDropsAgain(bool nightmare, string nextPrice)
    {
        // The bar starts at 60 of 100 and drains 10 per second. The first refill costs 120 in both
        // modes, leaving 880.
        Room r = AtTheBench(1000, x =>
        {
            x.shop.isNightmare = nightmare;
            x.oil.oilAmount = 60f;
            x.oil.wastePerSecond = 10f;
        });

        r.shop.buttonOil.onClick.Invoke();
        Host.Step();
        Assert.Equal(100f, r.oil.oilAmount);
        Assert.Equal(880, r.money.count);
        // After the refill, the lantern shows its lit sprite, the oil edge appears and the next
        // price shows. The button stays grey, and a second refill is refused while the bar has
        // barely drained.
        Host.Run(0.2f);
        Assert.Same(r.player.GetComponent<lantern>().lanternOn, r.player.GetComponent<lantern>().lanternImg.GetComponent<SpriteRenderer>().sprite);
        Assert.True(r.shop.oilEdge.activeSelf);
        Assert.Equal(nextPrice, r.shop.textCostOfOil.text);
        Assert.Equal(Grey, r.shop.buttonOil.image.color);
        r.shop.buttonOil.onClick.Invoke();
        Assert.Equal(880, r.money.count);
        Refused(r);

        // At 0.8 s after the refill, about 8 oil has drained and the button is white. The next
        // refill then costs 120, or 360 in nightmare mode.
        Host.Run(0.6f);
        Assert.Equal(Color.white, r.shop.buttonOil.image.color);
        r.shop.buttonOil.onClick.Invoke();
        Assert.Equal(880 - int.Parse(nextPrice), r.money.count);
    }

    [Fact]
    public void LanternsWidenTheLightsInThreeLevels()
    {
        // Three levels cost 240, 300 and 360, 900 in all. Each level widens playerLight to 6.2,
        // 6.7 and then 7.2 and turns on more lights; the last level lights the boat.
        Room r = AtTheBench(1000);
        shopManager s = r.shop;
        var prices = new List<string>();
        for (int i = 0; i < 3; i++)
        {
            prices.Add(s.textCostOfLanterns.text);
            s.buttonLanterns.onClick.Invoke();
            Host.Step();
            if (i == 0) Assert.Equal((5.6f, 6.2f, true, false), (s.lanterns1.range, s.playerLight.range, s.lanternsOn2.activeSelf, s.lanternsOn3.activeSelf));
            if (i == 1) Assert.Equal((6.5f, 6.7f, true, false), (s.lanterns3.range, s.playerLight.range, s.lanternsOn4.activeSelf, s.boatLight.activeSelf));
        }
        Assert.Equal(new[] { "240", "300", "360" }, prices);
        Assert.Equal((7.4f, 7.2f), (s.lanterns4.range, s.playerLight.range));
        Assert.True(s.boatOnLight1.activeSelf && s.boatLight.activeSelf);
        Assert.False(s.boatOffLight1.activeSelf);
        Assert.Equal("MAX", s.priceLanterns.text);
        s.buttonLanterns.onClick.Invoke();
        Assert.Equal(1000 - 900, r.money.count);
        Refused(r);
    }

    [Fact]
    public void ButtonsGreyOutWhileThePlayerCannotAffordThem()
    {
        // 9 coins is one short of all nine ten-coin items, so they are grey and U2 is refused. At
        // 10 coins they turn white on the next step, while oil, lanterns and bag (120, 240 and 60)
        // stay grey.
        Room r = AtTheBench(9);
        shopManager s = r.shop;
        Button[] tens = { s.buttonU1, s.buttonU2, s.buttonU3, s.buttonU4, s.buttonK1, s.buttonK2, s.buttonK3, s.buttonK4, s.buttonM };
        Assert.All(tens, b => Assert.Equal(Grey, b.image.color));
        s.buttonU2.onClick.Invoke();
        Refused(r);

        r.money.count = 10;
        Host.Step();
        Assert.All(tens, b => Assert.Equal(Color.white, b.image.color));
        Assert.All(new[] { s.buttonOil, s.buttonLanterns, s.buttonBag }, b => Assert.Equal(Grey, b.image.color));
    }

    [Fact]
    public void HoveringOrSelectingAnItemShowsItInTheSavedLanguage()
    {
        // Language 3 reads the French fields, and hovering sets the level label, the fonts and the
        // big icon and moves the tray to bandejaMov3.
        PlayerPrefs.SetInt("selectedLanguage", 3);
        Room r = Build();
        Host.Step();
        mouseOver upgrade = r.shop.buttonU2.GetComponent<mouseOver>();
        upgrade.ItemNameFrench = "Seau";
        upgrade.ItemDescriptionFrench = "Remplit plus vite";
        upgrade.OnPointerEnter(new PointerEventData(EventSystem.current));
        Assert.Equal(("Seau", "Remplit plus vite", "Niveau: 0"), (r.itemName.text, r.itemDescription.text, r.itemAmount.text));
        Assert.Equal("regularFont", r.itemName.font.name);
        Assert.Equal("regularFontNumbers", r.itemAmount.font.name);
        Assert.Same(upgrade.GetComponent<Image>().sprite, r.bigIcon.sprite);
        Assert.Equal("bandejaMov3", r.tray.currentState);

        // Language 6 reads the Turkish fields and uppercases them under Turkish rules, so kilit
        // becomes KİLİT; selecting an item shows it just as hovering does.
        PlayerPrefs.SetInt("selectedLanguage", 6);
        mouseOver key = r.shop.buttonK1.GetComponent<mouseOver>();
        key.ItemNameTurkish = "kilit";
        key.ItemDescriptionTurkish = "kapıyı aç";
        EventSystem.current.SetSelectedGameObject(key.gameObject);
        Assert.Equal(("KİLİT", "KAPIYI AÇ", "Miktar: 0"), (r.itemName.text, r.itemDescription.text, r.itemAmount.text));
        Assert.Equal("turkishFont", r.itemName.font.name);
        Assert.Equal("regularFontNumbers", r.itemAmount.font.name);
    }

    [Fact]
    public void AGateOpensOnlyWithItsKey()
    {
        Room r = Build();
        // 10 coins is exactly the price of key 1.
        r.money.count = 10;
        Host.Step();
        openDoor gate = r.shop.lock1_1.GetComponent<openDoor>();
        Host.Touch(r.body, Trigger(gate));
        Assert.True(gate.needs.GetBool("popUp"));
        // Without the key, Interact only plays the try-open states on the locker and chain.
        Host.PressButton("Interact");
        Host.Step();
        Host.ReleaseButton("Interact");
        Assert.Equal("lockerTryOpen", gate.locker.currentState);
        Assert.Equal("chainTryOpen", gate.chains1.currentState);

        r.shop.buttonK1.onClick.Invoke();
        // More than a second passes before the second try, longer than the gap the rattle test
        // measures between attempts.
        Host.Run(1.1f);
        Host.PressButton("Interact");
        Host.Step();
        Host.ReleaseButton("Interact");
        Assert.Equal(("LockOpen", "GateOpen", "ChainOpen"), (gate.locker.currentState, gate.door1.currentState, gate.chains2.currentState));
        Assert.False(gate.lock2.activeSelf || gate.otherChains.activeSelf);
        Assert.Same(gate.openSound, gate.GetComponent<AudioSource>().clip);
        Assert.False(gate.needs.GetBool("popUp"));
        // 2.85 s later both blocking colliders are gone and the surface has been rebuilt exactly
        // once; 2.2 s after that the lock object disappears.
        Host.Run(2.85f);
        Assert.False(gate.collider1.activeSelf || gate.collider2.activeSelf);
        Assert.Equal(1, gate.surface.builds);
        Host.Run(2.2f);
        Assert.False(gate.lock1.activeSelf);
        // Key 1 also unlocked the gate's partner, lock1_2.
        Assert.True(r.shop.lock1_2.GetComponent<openDoor>().haveKey);
    }

    [Fact]
    public void ALockedGateRattlesAtMostOnceASecond()
    {
        Room r = Build();
        Gamepad pad = Host.ConnectGamepad();
        Host.Step();
        openDoor gate = r.shop.lock3_1.GetComponent<openDoor>();
        AudioSource rattle = gate.GetComponent<AudioSource>();
        Host.Touch(r.body, Trigger(gate));
        Assert.True(gate.outlineDoor.GetComponent<Outline>().enabled);
        // While South is held, the rattle plays at once. Once stopped, it is not replayed at 0.9 s
        // but plays again by 1.1 s.
        Host.Press(pad.buttonSouth);
        Host.Step();
        Assert.True(rattle.isPlaying);
        rattle.Stop();
        Host.Run(0.9f);
        Assert.False(rattle.isPlaying);
        Host.Run(0.2f);
        Assert.True(rattle.isPlaying);
        Host.Release(pad.buttonSouth);
        Host.Untouch(r.body, Trigger(gate));
        Assert.False(gate.outlineDoor.GetComponent<Outline>().enabled);
        Assert.False(gate.needs.GetBool("popUp"));
        // Leaving clears the outline and the pop-up, but the gate's own BoxCollider stays enabled.
        Assert.True(gate.GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void RecyclerOpensSellsAStickAndCloses()
    {
        Room r = Build();
        r.money.numStick = 2;
        // Selling a stick needs stickUnlock; with two sticks, one sale leaves 1 and pays 3.
        r.recycler.stickUnlock = true;
        Host.Step();
        Host.Touch(r.body, Trigger(r.recycler));
        // The outline shows in the trigger and hides while the panel is open; once the panel has
        // closed it shows again.
        Assert.True(r.recycler.outline.activeSelf);
        Tap("Interact");
        Assert.True(r.recycler.panelUI.activeSelf);
        Assert.True(r.recycler.panel.GetBool("enter"));
        Assert.True(r.recycler.openSfx.isPlaying);
        Assert.False(r.recycler.outline.activeSelf);
        Host.Run(0.35f);
        Assert.Same(r.sell[0].gameObject, Selected);

        r.sell[0].GetComponent<Button>().onClick.Invoke();
        Assert.Equal((1, 3), (r.money.numStick, r.money.count));
        Assert.True(r.sell[0].sell.isPlaying);
        Assert.True(r.sell[0].saw.IsTriggerSet("spin"));
        Assert.Equal("moneyRiseAnim", r.sell[0].coinUI.currentState);

        Tap(KeyCode.F);
        Assert.False(r.recycler.panel.GetBool("enter"));
        Assert.True(r.recycler.closeSfx.isPlaying);
        Host.Run(0.3f);
        Assert.False(r.recycler.panelUI.activeSelf);
        Assert.True(r.recycler.outline.activeSelf);
    }

    [Fact]
    public void TheRecyclerSelectsTheFirstUnlockedItemOrNone()
    {
        Room r = Build();
        Host.Step();
        Host.Touch(r.body, Trigger(r.recycler));
        // With nothing unlocked, a selection made before opening is cleared rather than kept.
        EventSystem.current.SetSelectedGameObject(r.sell[0].gameObject);
        Tap("Interact");
        Host.Run(0.35f);
        Assert.Null(Selected);
        Tap(KeyCode.Escape);
        Host.Run(0.35f);

        // With fiber and coin unlocked but not sticks, fiber is selected first.
        r.recycler.coinUnlock = r.recycler.fiberUnlock = true;
        Tap("Interact");
        Host.Run(0.35f);
        Assert.Same(r.sell[1].gameObject, Selected);
    }

    [Fact]
    public void SellingWithNoneLeftIsRefusedAndShowsTheCover()
    {
        Room r = Build();
        // One fiber, one coin and no sticks: from the first frame, sell[2] shows the stick cover
        // and hides the coin cover.
        r.money.numFiber = r.money.numIrisCoin = 1;
        Host.Step();
        Assert.True(r.sell[2].stickCover.activeSelf);
        Assert.False(r.sell[2].coinCover.activeSelf);

        r.sell[1].GetComponent<Button>().onClick.Invoke();
        Button coin = r.sell[2].GetComponent<Button>();
        // Fiber pays 4 and the coin 5, 9 in all. The coin cover appears on the next step, and a
        // third sale is refused with the cantSell sound and no spin pending 1.5 s on.
        coin.onClick.Invoke();
        Assert.Equal((0, 0, 9), (r.money.numFiber, r.money.numIrisCoin, r.money.count));
        Host.Step();
        Assert.True(r.sell[2].coinCover.activeSelf);
        coin.onClick.Invoke();
        Assert.Equal(9, r.money.count);
        Assert.True(r.sell[2].cantSell.isPlaying);
        Host.Run(1.5f);
        Assert.False(r.sell[2].saw.IsTriggerSet("spin"));
    }

    [Theory]
    [InlineData("Escape")]
    [InlineData("East")]
    [InlineData("Leave")]
    public void RecyclerClosesOnEscapeEastOrLeaving(string how)
    {
        Room r = Build();
        OpenThenClose(r, r.recycler, how);
        Assert.True(r.recycler.closeSfx.isPlaying);
        Host.Run(0.3f);
        Assert.False(r.recycler.open || r.recycler.panelUI.activeSelf);
        Assert.Equal(how != "Leave", r.recycler.outline.activeSelf);
    }

    // The wardrobe's items: two tops (1 owned from the start) and two pants (11 owned from the start).
    static closetMouseOver[] Clothes(Room r)
    {
        // Six renderers for what the player wears and six images for the preview, shared by every
        // item so that equipping one item replaces another's sprites.
        SpriteRenderer[] worn = new SpriteRenderer[6];
        Image[] shown = new Image[6];
        for (int i = 0; i < 6; i++) { worn[i] = Make<SpriteRenderer>("Worn" + i); shown[i] = Make<Image>("Shown" + i); }
        var items = new List<closetMouseOver>();
        foreach (int id in new[] { 1, 2, 11, 12 })
            items.Add(Make<closetMouseOver>("Cloth" + id, c =>
            {
                c.gameObject.AddComponent<AudioSource>();
                c.gameObject.AddComponent<Button>().onClick.AddListener(c.BuySkin);
                // The saved key is unlocked followed by this id; the tests read unlocked2 and
                // unlocked12.
                c.clothID = id;
                c.top = id < 11;
                c.pants = id >= 11;
                c.moneyCount = r.money;
                (c.playerTop, c.playerPant1, c.playerPant2, c.playerLeg1, c.playerLeg2) = (worn[0].gameObject, worn[2].gameObject, worn[3].gameObject, worn[4].gameObject, worn[5].gameObject);
                (c.topImg, c.bodyImg, c.pant1Img, c.pant2Img, c.leg1Img, c.leg2Img) = (shown[0], shown[1], shown[2], shown[3], shown[4], shown[5]);
                Wire(c, false);
            }));
        // The two tops point at each other's check mark, so equipping one clears the other.
        items[0].otherCheck1 = items[1].check;
        items[1].otherCheck1 = items[0].check;
        r.closet.uiFirstButton = items[0].gameObject;
        return items.ToArray();
    }

    [Fact]
    public void WardrobeBuysAnItemForACoinThenEquipsIt()
    {
        Room r = Build();
        closetMouseOver[] items = Clothes(r);
        r.money.numIrisCoin = 1;
        Host.Step();
        Host.Touch(r.body, Trigger(r.closet));
        Host.Step();
        Assert.True(r.closet.outline.activeSelf);
        Tap("Interact");
        Assert.True(r.closet.closetUI.activeSelf);
        Assert.True(r.closet.GetComponent<Animator>().GetBool("isOpen"));
        Assert.Same(items[0].gameObject, Selected);
        // An F press just after opening is ignored: the door stays open, and 0.2 s later the items
        // are interactable.
        Tap(KeyCode.F);
        Assert.True(r.closet.doorOpen);
        Host.Run(0.2f);
        Assert.True(items[0].GetComponent<Button>().interactable);

        Button shirt = items[1].GetComponent<Button>();
        // The first click on the unowned top spends the coin, saves unlocked2 and hides the price.
        // The second click equips it on the player and the preview and moves the check mark from
        // top 1 to top 2.
        shirt.onClick.Invoke();
        Assert.Equal(0, r.money.numIrisCoin);
        Assert.Equal(1, PlayerPrefs.GetInt("unlocked2"));
        Assert.False(items[1].price.activeSelf);
        shirt.onClick.Invoke();
        Assert.Same(items[1].newSprite, items[1].playerTop.GetComponent<SpriteRenderer>().sprite);
        Assert.Same(items[1].newSprite, items[1].topImg.sprite);
        Assert.True(items[1].check.activeSelf);
        Assert.False(items[0].check.activeSelf);

        Tap(KeyCode.F);
        Assert.False(r.closet.GetComponent<Animator>().GetBool("isOpen"));
        Host.Run(0.35f);
        Assert.False(r.closet.closetUI.activeSelf);
    }

    [Fact]
    public void WardrobeStartsWithOneItemOfEachGroupAndRefusesWithoutACoin()
    {
        Room r = Build();
        closetMouseOver[] items = Clothes(r);
        Host.Step();
        Assert.Equal(new[] { false, true, false, true }, Array.ConvertAll(items, i => i.price.activeSelf));

        // Without a coin, buying pants 12 plays cantBuy at pitch 0.2, saves nothing and keeps the
        // price shown.
        items[3].GetComponent<Button>().onClick.Invoke();
        AudioSource source = items[3].GetComponent<AudioSource>();
        Assert.Same(items[3].cantBuy, source.lastOneShot);
        Assert.Equal(0.2f, source.pitch);
        Assert.Equal(0, PlayerPrefs.GetInt("unlocked12"));
        Assert.True(items[3].price.activeSelf);

        // Pants 11 are owned, so one click equips all four leg sprites without spending anything.
        items[2].GetComponent<Button>().onClick.Invoke();
        closetMouseOver pants = items[2];
        Assert.Same(pants.newSpritePant1, pants.playerPant1.GetComponent<SpriteRenderer>().sprite);
        Assert.Same(pants.newSpritePant2, pants.playerPant2.GetComponent<SpriteRenderer>().sprite);
        Assert.Same(pants.newSpriteLeg1, pants.playerLeg1.GetComponent<SpriteRenderer>().sprite);
        Assert.Same(pants.newSpriteLeg2, pants.leg2Img.sprite);
    }

    [Theory]
    [InlineData("Escape")]
    [InlineData("East")]
    [InlineData("Leave")]
    public void WardrobeClosesOnEscapeEastOrLeaving(string how)
    {
        Room r = Build();
        Clothes(r);
        OpenThenClose(r, r.closet, how);
        Assert.False(r.closet.doorOpen);
        Assert.Same(r.closet.close, r.closet.GetComponent<AudioSource>().lastOneShot);
        Host.Run(0.35f);
        Assert.False(r.closet.closetUI.activeSelf);
        Assert.Equal(how != "Leave", r.closet.outline.activeSelf);
    }

    /// <summary>
    /// The two text components declare the same three dropdown fields but are different types, so
    /// the fields are set by name. The language options sit at indexes 0 to 8, the values saved as
    /// selectedLanguage.
    /// </summary>
    static T Texts<T>() where T : Component
    {
        TMP_Dropdown languages = Dropdown("Languages", "uk", "es", "ru", "fr", "pt", "de", "tr", "zh", "ja");
        TMP_Dropdown controls = Dropdown("Controls", "Keyboard", "Xbox", "PlayStation");
        TMP_Dropdown graphics = Dropdown("Graphics", "Low", "Medium", "High");
        return Make<T>("Texts", t =>
        {
            typeof(T).GetField("languageDropdown").SetValue(t, languages);
            typeof(T).GetField("controlDropdown").SetValue(t, controls);
            typeof(T).GetField("dropdownGraphics").SetValue(t, graphics);
            Wire(t, false);
        });
    }

    [Fact]
    public void ChoosingALanguageAndControlsRewritesTheLevelsTexts()
    {
        dropdownControls d = Texts<dropdownControls>();
        Host.Step();
        // With no saved choices, the first language and control option apply, and the control
        // sprite tag is 4.
        Assert.Equal("ВСТАВАЙ <sprite=4>", d.textoOpcion1.text);

        // Changing the dropdown saves selectedLanguage and at once rewrites the texts, fonts, note
        // sprite and control captions.
        d.languageDropdown.value = 1;
        Assert.Equal(1, PlayerPrefs.GetInt("selectedLanguage"));
        Assert.Equal("LEVANTARSE <sprite=4>", d.textoOpcion1.text);
        Assert.Equal("regularFont", d.textResume.font.name);
        Assert.Equal("spanishSprite", d.clownNoteImageUI.sprite.name);
        Assert.Equal("Ratón y teclado", d.controlDropdown.captionText.text);

        // Controls are saved under SelectedOption; option 2 swaps the sprite tag to 13 and adds
        // the [START] hint.
        d.controlDropdown.value = 2;
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedOption"));
        Assert.Equal("SALTAR TUTORIAL [START]", d.textoOpcion0.text);
        Assert.Equal("LEVANTARSE <sprite=13>", d.textoOpcion1.text);
        Assert.Equal("Mando de PlayStation", d.controlDropdown.captionText.text);
    }

    [Fact]
    public void NightmareTextsApplyTheSavedChoicesAtStart()
    {
        // At start, the nightmare texts read both saved choices and move their dropdowns to match;
        // the caption keeps the numbers font while the challenge text takes the Turkish one.
        PlayerPrefs.SetInt("selectedLanguage", 6);
        PlayerPrefs.SetInt("SelectedOption", 1);
        dropdownControlsNightmare d = Texts<dropdownControlsNightmare>();
        Host.Step();
        Assert.Equal((6, 1), (d.languageDropdown.value, d.controlDropdown.value));
        Assert.Equal("UYAN <sprite=8>", d.textoOpcion1.text);
        Assert.Equal("ETRAFTA DOLAŞAN RUHLARI YAKALA", d.challenge1_1.text);
        Assert.Equal("turkishFont", d.challenge1_1.font.name);
        Assert.Equal("Xbox Kontrolcüsü", d.controlDropdown.captionText.text);
        Assert.Equal("regularFontNumbers", d.controlDropdown.captionText.font.name);
    }

    // Each language sets every text's font from its own family; the graphics choice keeps its place.
    static void EveryTextTakesEachLanguage<T>() where T : Component
    {
        // The font family prefix for each language index 0 to 8, in the order Texts lists the
        // options.
        string[] families = { "russian", "regular", "russian", "regular", "regular", "regular", "turkish", "chinese", "japanese" };
        T d = Texts<T>();
        var graphics = (TMP_Dropdown)typeof(T).GetField("dropdownGraphics").GetValue(d);
        var languages = (TMP_Dropdown)typeof(T).GetField("languageDropdown").GetValue(d);
        // Graphics is set to index 2 first, so each language change can be checked to keep that
        // index and re-caption it.
        graphics.value = 2;
        Host.Step();
        // Counting down from 8 makes every assignment differ from the value the dropdown holds. A
        // TMP_Dropdown raises no change event for a value it already has.
        for (int language = 8; language >= 0; language--)
        {
            languages.value = language;
            foreach (FieldInfo f in typeof(T).GetFields())
            {
                // The nightmare level declares textoOpcion7 and textUpgradreTools but never writes them.
                bool unwritten = typeof(T) == typeof(dropdownControlsNightmare) && (f.Name == "textoOpcion7" || f.Name == "textUpgradreTools");
                // Every public TMP_Text field is checked, so a new text that some language leaves
                // in another family fails here.
                if (f.FieldType == typeof(TMP_Text) && !unwritten) Assert.StartsWith(families[language], ((TMP_Text)f.GetValue(d)).font.name);
            }
            Assert.Equal(2, graphics.value);
            Assert.Equal(graphics.options[2].text, graphics.captionText.text);
        }
        // The last pass is index 0, so the caption ends in that language.
        Assert.Equal("Високі", graphics.captionText.text);
    }

    [Fact]
    public void EveryTextTakesEachLanguageInBothLevels()
    {
        EveryTextTakesEachLanguage<dropdownControls>();
        // Resetting between the passes removes the first scene and its saved language before the
        // nightmare scene is built.
        Host.Reset();
        EveryTextTakesEachLanguage<dropdownControlsNightmare>();
    }

    [Fact]
    public void TheEndScreenShowsItsLabelsInTheSavedLanguage()
    {
        // Language 5 gives the German labels and the regular font.
        PlayerPrefs.SetInt("selectedLanguage", 5);
        LanguageChangerEndgame end = Make<LanguageChangerEndgame>("EndScreen", l => Wire(l, false));
        Host.Step();
        Assert.Equal(("Du hast Überlebt", "Menü", "den Albtraum"), (end.survived_Text.text, end.menu_Text.text, end.theNightmare.text));
        Assert.Equal("regularFont", end.coins_Text.font.name);
    }

    [Fact]
    public void TheEndScreenKeepsItsTextsUntilALanguageIsSavedAndUppercasesTurkish()
    {
        // Without a saved language, the end screen keeps its texts as set, and the HasKey check
        // shows it writes no default.
        LanguageChangerEndgame end = Make<LanguageChangerEndgame>("EndScreen", l => { Wire(l, false); l.menu_Text.text = "Menu"; });
        Host.Step();
        Assert.Equal("Menu", end.menu_Text.text);
        Assert.False(PlayerPrefs.HasKey("selectedLanguage"));

        // A new end screen under language 6 shows uppercase Turkish labels in the Turkish font.
        PlayerPrefs.SetInt("selectedLanguage", 6);
        end = Make<LanguageChangerEndgame>("EndScreen", l => Wire(l, false));
        Host.Step();
        Assert.Equal(("KABUS MODUNDA", "HAYATTA KALDIN"), (end.youSurvivedNightmare.text, end.theNightmare.text));
        Assert.Equal("turkishFont", end.time_Text.font.name);
    }
}
