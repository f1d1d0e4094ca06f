// Foraging, the trees, fishing, the boat, the ending and the achievements, driven as a player would.
using System.Linq;
using System.Reflection;
using Cinemachine;
using Steamworks;
using Steamworks.Data;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Build;

public class ForageTests
{
    /// <summary>
    /// xUnit builds a new instance of the class for each test, so Host.Reset runs once before every
    /// test. TheLastAchievementFollowsTheOtherTwelve also calls it mid-test and then expects
    /// achievement 13, which it had just seen unlocked, to read as locked again.
    /// </summary>
    public ForageTests() { Host.Reset(); }

    /// <summary>
    /// Adds a trigger BoxCollider to the component's object and returns it so callers can touch it.
    /// Passing on = false leaves the spot disabled at the start, as the crow and map-coin spots are
    /// built.
    /// </summary>
    static BoxCollider Trigger(Component c, bool on = true)
    {
        var box = c.gameObject.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.enabled = on;
        return box;
    }

    /// <summary>
    /// Presses, steps, releases and steps again, so the press and the release each fall in a frame
    /// of their own. Code that reads a button-down edge sees one press, and the next call starts
    /// from a released button. Passing "Start" instead drives the pause menu.
    /// </summary>
    static void Interact(string button = "Interact")
    {
        Host.PressButton(button);
        Host.Step();
        Host.ReleaseButton(button);
        Host.Step();
    }

    /// <summary>
    /// Reads the store's unlock state for the numbered achievement, so 9 reads "ACHIEVEMENT_9".
    /// Every achievement assertion below goes through this.
    /// </summary>
    static bool Unlocked(int n) { return new Achievement("ACHIEVEMENT_" + n).State; }

    // The farm every job stands on: the coins and items, the player, the recycler and the achievements.
    class Farm
    {
        /// <summary>
        /// Null unless Level(true) was called. WithoutTheStoreClientNothingUnlocks expects that,
        /// without this client, no achievement unlocks whatever the checks report.
        /// </summary>
        public SteamTest store;
        public moneyCount money;
        public playerController player;
        public recycler recycler;
        public AchievementTest achievements;
        /// <summary>
        /// CharacterController derives from Collider, so the player's controller is the collider
        /// that Host.Touch and Host.Untouch move into and out of each trigger.
        /// </summary>
        public Collider Body { get { return player.GetComponent<CharacterController>(); } }
    }

    /// <summary>
    /// Later objects are handed the ones built before them: the player gets the money counter, and
    /// the achievements get both. The Make calls therefore keep this order.
    /// </summary>
    static Farm Level(bool store = false)
    {
        var f = new Farm();
        if (store) f.store = Make<SteamTest>("Store");
        f.money = Make<moneyCount>("GameManager", m => { Wire(m); m.maxWater = 100f; });
        f.player = Make<playerController>("Player", p =>
        {
            p.tag = "Player";
            p.gameObject.AddComponent<CharacterController>();
            Wire(p);
            p.moneyCount = f.money;
            // The player starts with full stamina, 100 of 100, and with a current speed equal to
            // its regular speed of 5.
            p.maxStamina = p.stamina = 100f;
            p.speed = p.regularSpeed = 5f;
            p.canMove = true;
        });
        // The recycler is shared by every pickup, whose unlock flags the tests read through it.
        f.recycler = Make<recycler>("Recycler", x => Wire(x));
        f.achievements = Make<AchievementTest>("Achievements", a =>
        {
            Wire(a);
            a.moneyCount = f.money;
            a.playerController = f.player;
        });
        return f;
    }

    // What the first pickup shows: the item gone, its icon and recycler entry on, one forage counted, the pickup sound.
    static void Taken(Farm f, Component spot, GameObject item, GameObject icon, GameObject recyclerEntry, bool unlocked)
    {
        Assert.False(item.activeSelf);
        Assert.True(icon.activeSelf);
        Assert.True(recyclerEntry.activeSelf);
        // The caller passes the recycler unlock flag for the item's kind; the first pickup of that
        // kind must have set it.
        Assert.True(unlocked);
        // Exactly 1 holds only for the first pickup in a test, so each caller checks this right
        // after its first take.
        Assert.Equal(1, f.achievements.forageTaken);
        Assert.True(spot.GetComponent<AudioSource>().isPlaying);
    }

    static challengeProgress Challenge(string name)
    {
        // With maxProgress 100, the progress text reads "n/100 -", which the crow test checks
        // after its sticks.
        return Make<challengeProgress>(name, c => { Wire(c); c.maxProgress = 100; });
    }

    // ---- Crow drops ----

    // A crow drop spot whose rolls follow the seed.
    static itemGen Crow(Farm f, int seed, bool nightmare = false, itemGenCoinController coins = null)
    {
        // The seed is set before the spot exists, so a given seed yields the same drop sequence on
        // every run. The tests with fixed seeds depend on this.
        Random.InitState(seed);
        return Make<itemGen>("CrowDrop", g =>
        {
            // The spot starts disabled; the first crow test still expects it to be off 2.8 s after
            // a crow shows.
            Trigger(g, false);
            g.gameObject.AddComponent<AudioSource>();
            Wire(g);
            g.moneyCount = f.money;
            g.playerController = f.player;
            g.recycler = f.recycler;
            g.achievementTest = f.achievements;
            // No roll comes before 10 s of running clock. The next test sees randomSelectItem
            // still 0 at 9.5 s and rolled by 10.5 s.
            g.timeToStart = 10f;
            g.timeToGenerateAgain = 1f;
            g.isNightmare = nightmare;
            g.itemGenCoinController = coins;
        });
    }

    /// <summary>
    /// These three arrays share the index order stick, fiber, iris coin. One kind index therefore
    /// picks the crow, the item and the counter of the same kind.
    /// </summary>
    static GameObject[] Crows(itemGen g) { return new[] { g.stickCrow, g.fiberCrow, g.irisCrow }; }
    static GameObject[] Items(itemGen g) { return new[] { g.stickItem, g.fiberItem, g.irisCoinItem }; }
    static int[] Counts(moneyCount m) { return new[] { m.numStick, m.numFiber, m.numIrisCoin }; }

    // Steps the run until a crow shows; its kind: 0 stick, 1 fiber, 2 iris coin.
    static int NextDrop(itemGen g)
    {
        // Steps half a second at a time for at most 5000 steps, which is 2500 s of game time, and
        // stops as soon as any crow is active.
        for (int i = 0; i < 5000 && !Crows(g).Any(c => c.activeSelf); i++) Host.Step(0.5f);
        // FindIndex gives -1 when no crow showed within that limit, and the caller's indexing with
        // -1 then throws.
        return System.Array.FindIndex(Crows(g), c => c.activeSelf);
    }

    [Fact]
    public void ACrowDropsAnItemThatThePlayerTakes()
    {
        Farm f = Level();
        itemGen g = Crow(f, 5);
        BoxCollider spot = g.GetComponent<BoxCollider>();
        // Drops wait for the player's clock; the next test shows nothing drops while it is
        // stopped.
        f.player.timeIsRunning = true;

        int k = NextDrop(g);
        // The test expects the crow entity up and the item still hidden. The spot is still off 2.8
        // s later, and by 3.2 s the item shows and its crow is gone.
        Assert.True(g.crowGiveEntity.activeSelf);
        Assert.False(Items(g)[k].activeSelf);
        Host.Run(2.8f, 0.1f);
        Assert.False(spot.enabled);
        Host.Run(0.4f, 0.1f);
        Assert.True(Items(g)[k].activeSelf);
        Assert.False(Crows(g)[k].activeSelf);

        Host.Touch(f.Body, spot);
        // The stick outline is expected on touch whatever kind k dropped.
        Assert.True(g.outlineStick.activeSelf);
        Interact();
        // One item of kind k and none of the others, so k = 1 gives {0, 1, 0}.
        int[] expected = new int[3];
        expected[k] = 1;
        Assert.Equal(expected, Counts(f.money));
        // The icon, the recycler entry and the recycler unlock flag are picked by k, in the same
        // stick, fiber, coin order.
        Taken(f, g, Items(g)[k], new[] { g.stickIcon, g.fiberIcon, g.irisCoinIcon }[k],
            new[] { g.stickRecycler, g.fiberRecycler, g.coinRecycler }[k],
            new[] { f.recycler.stickUnlock, f.recycler.fiberUnlock, f.recycler.coinUnlock }[k]);
        Host.Run(3f, 0.1f);
        // The crow entity is expected to leave within 3 s of the take.
        Assert.False(g.crowGiveEntity.activeSelf);
    }

    [Fact]
    public void NothingDropsUntilTheClockRunsAndAMissedRollLeavesNothing()
    {
        Farm f = Level();
        itemGen g = Crow(f, 1);
        BoxCollider spot = g.GetComponent<BoxCollider>();
        // The player stands in the spot holding Interact for 300 s with the clock stopped, and the
        // test expects no crow at all.
        Host.Touch(f.Body, spot);
        Host.PressButton("Interact");
        Host.Run(300f, 0.5f);
        Assert.DoesNotContain(Crows(g), c => c.activeSelf);

        f.player.timeIsRunning = true;
        Host.Run(9.5f, 0.5f);
        // Seed 1 gives a roll that drops nothing. randomSelectItem is still 0 at 9.5 s and
        // negative by 10.5 s, with no crow, the spot off, nothing counted and no sound.
        Assert.Equal(0, g.randomSelectItem);
        Host.Run(1f, 0.5f);
        Assert.True(g.randomSelectItem < 0);
        Assert.DoesNotContain(Crows(g), c => c.activeSelf);
        Assert.False(spot.enabled);
        Assert.Equal(new[] { 0, 0, 0 }, Counts(f.money));
        Assert.False(g.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void EveryKindOfDropGivesItsOwnItemAndNightmareProgress()
    {
        Farm f = Level();
        // A spawn time of 1e6 s and an empty prefab list keep this controller from showing any map
        // coin; it is only here so its clock can be watched.
        var coins = Make<itemGenCoinController>("CoinController", c => { c.timeToSpawnCoin = 1e6f; c.coinPrefabs = new GameObject[0]; });
        itemGen g = Crow(f, 7, true, coins);
        challengeProgress[] challenges = { Challenge("Challenge1_1"), Challenge("Challenge1_2") };
        g.challenge1_1 = challenges[0].gameObject;
        g.challenge1_2 = challenges[1].gameObject;
        // On the gamepad, the south button acts as Interact for the takes below.
        Gamepad pad = Host.ConnectGamepad();
        Host.Touch(f.Body, g.GetComponent<BoxCollider>());
        f.player.timeIsRunning = true;

        int[] taken = new int[3];
        // Up to 60 drops, stopping once each kind has been taken at least once. After each take,
        // the counters must equal the running tallies.
        for (int n = 0; n < 60 && taken.Contains(0); n++)
        {
            int k = NextDrop(g);
            // 3.3 s covers the 3.2 s the item needs to appear after its crow shows.
            Host.Run(3.3f, 0.1f);
            // For an iris coin, the test expects the nightmare drop to push the controller's
            // currentTime to within one second of its spawn time.
            if (k == 2) Assert.True(coins.currentTime > 1e6f - 1f);
            Host.Press(pad.buttonSouth);
            Host.Step();
            Host.Release(pad.buttonSouth);
            taken[k]++;
            Assert.Equal(taken, Counts(f.money));
        }
        Assert.DoesNotContain(0, taken);
        // Challenge 1_1 tracks sticks and 1_2 tracks fibers; iris coins feed neither challenge.
        Assert.Equal(taken.Take(2), challenges.Select(c => c.currentProgress));
        Assert.Equal(taken[0] + "/100 -", challenges[0].progressText1.text);
        // forageTaken counts takes of every kind, so it equals the sum of the tallies.
        Assert.Equal(taken.Sum(), f.achievements.forageTaken);
    }

    // ---- Iris coins on the map ----

    static itemGenCoin MapCoin(Farm f, itemGenCoinController controller, int i)
    {
        itemGenCoin coin = Make<itemGenCoin>("MapCoin" + i, c =>
        {
            Trigger(c, false);
            c.gameObject.AddComponent<AudioSource>();
            // Each coin gets its own crow entity with an iris crow under it. Hiding crowGiveEntity
            // therefore also hides the iris crow in the hierarchy, which the test reads through
            // activeInHierarchy.
            c.crowGiveEntity = new GameObject("Crow" + i);
            c.crowGiveEntity.transform.SetParent(c.transform);
            c.irisCrow = new GameObject("IrisCrow" + i);
            c.irisCrow.transform.SetParent(c.crowGiveEntity.transform);
            Wire(c);
            c.moneyCount = f.money;
            c.recycler = f.recycler;
            c.achievementTest = f.achievements;
            c.itemGenCoinController = controller;
        });
        // Coins start inactive; only the controller is expected to show them.
        coin.gameObject.SetActive(false);
        return coin;
    }

    static itemGenCoin[] MapCoins(Farm f, int n, out itemGenCoinController controller)
    {
        // The first coin is due 60 s after the start.
        var ctl = Make<itemGenCoinController>("CoinController", c => c.timeToSpawnCoin = 60f);
        itemGenCoin[] coins = Enumerable.Range(0, n).Select(i => MapCoin(f, ctl, i)).ToArray();
        // The coins themselves form the controller's prefab list, and the tests watch these same
        // objects become active.
        ctl.coinPrefabs = coins.Select(c => c.gameObject).ToArray();
        controller = ctl;
        return coins;
    }

    /// <summary>
    /// Taken coins stay active, so this count only grows as coins appear.
    /// </summary>
    static itemGenCoin[] Shown(itemGenCoin[] coins) { return coins.Where(c => c.gameObject.activeSelf).ToArray(); }

    static void TakeCoin(Farm f, itemGenCoin coin)
    {
        Host.Touch(f.Body, coin.GetComponent<BoxCollider>());
        Interact();
        // Leaving the trigger afterwards means the next coin is touched from outside every coin.
        Host.Untouch(f.Body, coin.GetComponent<BoxCollider>());
    }

    [Fact]
    public void MapCoinsShowOneAtATimeAndEachWaitIsLonger()
    {
        Farm f = Level();
        itemGenCoin[] coins = MapCoins(f, 3, out _);
        // Nothing shows at 59 s, and exactly one coin shows by 60.5 s.
        Host.Run(59f, 0.5f);
        Assert.Empty(Shown(coins));
        Host.Run(1.5f, 0.5f);
        itemGenCoin first = Shown(coins).Single();
        Assert.True(first.irisCrow.activeInHierarchy);
        Assert.False(first.irisCoinItem.activeSelf);
        // The iris coin item appears within 3.5 s, replacing its crow, and the whole crow entity
        // leaves by 9.5 s.
        Host.Run(3.5f, 0.5f);
        Assert.True(first.irisCoinItem.activeSelf);
        Assert.False(first.irisCrow.activeSelf);
        Host.Run(6f, 0.5f);
        Assert.False(first.crowGiveEntity.activeSelf);

        Host.Touch(f.Body, first.GetComponent<BoxCollider>());
        Assert.True(first.outlineIrisCoin.activeSelf);
        Interact();
        Assert.Equal(1, f.money.numIrisCoin);
        Taken(f, first, first.irisCoinItem, first.irisCoinIcon, first.coinRecycler, f.recycler.coinUnlock);

        // The take lands at about 70 s. No new coin has come 259 s later, but one has by 261 s:
        // the wait after the first take is about 260 s, against 60 s for the first coin.
        Host.Run(259f, 1f);
        Assert.Single(Shown(coins));
        Host.Run(2f, 1f);
        Assert.Equal(2, Shown(coins).Length);
    }

    [Fact]
    public void TheCoinCountdownWaitsForTheTakeAndEachCoinShowsOnce()
    {
        Farm f = Level();
        itemGenCoin[] coins = MapCoins(f, 2, out var controller);
        Host.Run(65f, 0.5f);
        itemGenCoin first = Shown(coins).Single();
        // With the first coin never taken, 1000 s pass without a second one. The countdown starts
        // again only at the take.
        Host.Run(1000f, 2f);
        Assert.Single(Shown(coins));

        TakeCoin(f, first);
        Host.Run(261f, 1f);
        // The coin that appears 261 s after the first take must be the other one, not the first
        // again.
        itemGenCoin second = Shown(coins).Single(c => c != first);
        Host.Run(4f, 0.5f);
        TakeCoin(f, second);
        Assert.Equal(2, f.money.numIrisCoin);
        // After the second take, the controller reports filled by 461 s, so the waits grow 60,
        // about 260, about 460. A further 2000 s then bring no new coin and no extra iris coins.
        Host.Run(461f, 1f);
        Assert.True(controller.filled);
        Host.Run(2000f, 2f);
        Assert.Equal(2, Shown(coins).Length);
        Assert.Equal(2, f.money.numIrisCoin);
    }

    // ---- Sticks and trees ----

    [Fact]
    public void AStickIsTakenOnce()
    {
        Farm f = Level();
        takeStick stick = Make<takeStick>("Stick", s =>
        {
            Trigger(s);
            s.gameObject.AddComponent<AudioSource>();
            Wire(s);
            // The stick starts on display, ready to be taken.
            s.stickItem.SetActive(true);
            s.moneyCount = f.money;
            s.recycler = f.recycler;
            s.achievementTest = f.achievements;
        });
        Host.Touch(f.Body, stick.GetComponent<BoxCollider>());
        Assert.True(stick.outlineStick.activeSelf);
        // Holding Interact for a whole second still counts exactly one stick.
        Host.PressButton("Interact");
        Host.Run(1f);
        Assert.Equal(1, f.money.numStick);
        Taken(f, stick, stick.stickItem, stick.stickIcon, stick.stickRecycler, f.recycler.stickUnlock);
    }

    static chopTree Tree(Farm f, float x)
    {
        return Make<chopTree>("Tree", t =>
        {
            // With the player where Level leaves it, a tree at x = 2 is hit and felled from the
            // left, as the first tree test expects. At x = -1 the right-hand triggers fire
            // instead.
            t.transform.position = new Vector3(x, 0f, 4f);
            t.gameObject.AddComponent<Animator>();
            t.gameObject.AddComponent<CinemachineImpulseSource>();
            Trigger(t);
            t.treeUp = new[] { new GameObject("Trunk"), new GameObject("Crown") };
            Wire(t);
            t.playerController = f.player.transform;
            t.treeCenter = t.transform;
            t.haveAxe = true;
            t.canHit = true;
            t.chopSpeed = 0.5f;
            // Regrowth waits at least 60 s and, as the first tree test shows, also waits until the
            // player has moved away.
            t.timeToRegrow = 60f;
            // For a fall from the left, the fall particles move to x = -2; a fall from the right
            // leaves them at x = 0.
            t.newXPosition = -2f;
        });
    }

    static Animator Anim(Component c) { return c.GetComponent<Animator>(); }

    [Fact]
    public void TheAxeFellsATreeThatGrowsBackAfterThePlayerLeaves()
    {
        Farm f = Level();
        chopTree tree = Tree(f, 2f);
        // The tree runs one frame before the player enters its trigger.
        Host.Step();
        Host.Touch(f.Body, tree.GetComponent<BoxCollider>());
        Assert.True(tree.axeIcon.activeSelf);

        Host.PressButton("Interact");
        Host.Step();
        Assert.True(tree.playerAxe.activeSelf);
        Assert.False(tree.axeIcon.activeSelf);
        // Holds Interact for up to 100 steps of 0.1 s, stopping once the tree is destroyed.
        for (int i = 0; i < 100 && !tree.destroyed; i++) Host.Step(0.1f);
        Host.ReleaseButton("Interact");
        // The tree takes 5 to 7 hits, one hit sound each on source2. source plays one sound more,
        // and its last sound is the fall.
        Assert.InRange(tree.source2.oneShots, 5, 7);
        Assert.Equal(tree.source2.oneShots + 1, tree.source.oneShots);
        Assert.Same(tree.treeFallSfx, tree.source.lastOneShot);
        Assert.True(Anim(tree).IsTriggerSet("hitFromLeft"));
        Assert.True(Anim(tree).IsTriggerSet("fallFromLeft"));
        Assert.False(Anim(tree).IsTriggerSet("fallFromRight"));
        Assert.Equal(-2f, tree.fallParticleObj.transform.localPosition.x);
        // The trunk still stands 1.3 s after the fall, everything is gone by 1.8 s, and the camera
        // gets exactly one impulse.
        Host.Run(1.3f, 0.1f);
        Assert.True(tree.fallTreePart.isPlaying);
        Assert.True(tree.treeUp[0].activeSelf);
        Host.Run(0.5f, 0.1f);
        Assert.DoesNotContain(tree.treeUp, t => t.activeSelf);
        Assert.Equal(1, tree.GetComponent<CinemachineImpulseSource>().impulses);

        // 70 s is past the 60 s regrow time, but with the player still near, nothing regrows.
        // Moving to z = -3 regrows the tree at once, back in its idle state with hp 5 to 7 and
        // ready to be hit.
        Host.Run(70f, 0.5f);
        Assert.False(tree.treeUp[0].activeSelf);
        f.player.transform.position = new Vector3(0f, 0f, -3f);
        Host.Step();
        Assert.All(tree.treeUp, t => Assert.True(t.activeSelf));
        Assert.Equal("treeIdle", Anim(tree).currentState);
        Assert.InRange(tree.hp, 5, 7);
        Assert.True(tree.canHit);
    }

    [Fact]
    public void APlayerOnTheRightFellsTheTreeFromThatSideWithTheGamepad()
    {
        Farm f = Level();
        chopTree tree = Tree(f, -1f);
        Gamepad pad = Host.ConnectGamepad();
        Host.Step();
        Host.Touch(f.Body, tree.GetComponent<BoxCollider>());
        // On the gamepad, the west button swings the axe.
        Host.Press(pad.buttonWest);
        Host.Step();
        Host.Release(pad.buttonWest);
        // A single press gives one hit and hides the prompt. By 0.9 s the prompt is back and the
        // axe is put away.
        Host.Run(0.4f, 0.1f);
        Assert.Equal(1, tree.source2.oneShots);
        Assert.True(Anim(tree).IsTriggerSet("hitFromRight"));
        Assert.False(tree.axeIcon.activeSelf);
        Host.Run(0.5f, 0.1f);
        Assert.True(tree.axeIcon.activeSelf);
        Assert.False(tree.playerAxe.activeSelf);

        // Holding the button fells the tree from the right. That side leaves the fall particles at
        // x = 0.
        Host.Press(pad.buttonWest);
        for (int i = 0; i < 100 && !tree.destroyed; i++) Host.Step(0.1f);
        Assert.True(Anim(tree).IsTriggerSet("fallFromRight"));
        Assert.False(Anim(tree).IsTriggerSet("fallFromLeft"));
        Assert.Equal(0f, tree.fallParticleObj.transform.localPosition.x);
        // No hit sounds follow the fall, even though the button stays held for 5 s more.
        int hits = tree.source2.oneShots;
        Host.Run(5f, 0.1f);
        Assert.Equal(hits, tree.source2.oneShots);
    }

    [Fact]
    public void NoSwingWithoutTheAxeOrOutOfRange()
    {
        Farm f = Level();
        chopTree tree = Tree(f, 2f);
        // Without the axe, neither the prompt nor any swing appears.
        tree.haveAxe = false;
        Host.Step();
        Host.Touch(f.Body, tree.GetComponent<BoxCollider>());
        Host.PressButton("Interact");
        Host.Run(2f, 0.1f);
        Assert.False(tree.axeIcon.activeSelf);
        Assert.Equal(0, tree.source2.oneShots);

        tree.haveAxe = true;
        // With the axe but outside the trigger, holding Interact does nothing.
        Host.Untouch(f.Body, tree.GetComponent<BoxCollider>());
        Host.Run(2f, 0.1f);
        Assert.False(tree.playerAxe.activeSelf);
        Assert.Equal(0, tree.source2.oneShots);
    }

    [Fact]
    public void HoldingFKeepsThePromptHiddenAndLeavingHidesIt()
    {
        Farm f = Level();
        chopTree tree = Tree(f, 2f);
        Host.Step();
        BoxCollider range = tree.GetComponent<BoxCollider>();
        Host.Touch(f.Body, range);
        // F is held while Interact swings. The prompt stays hidden a second later, and it stays
        // hidden after F is released too.
        Host.Press(KeyCode.F);
        Interact();
        Host.Run(1f, 0.1f);
        Assert.False(tree.axeIcon.activeSelf);
        Host.Release(KeyCode.F);

        // This swing is made just before leaving. Both presses count, giving two hits, and coming
        // back shows the prompt again.
        Interact();
        Host.Untouch(f.Body, range);
        Host.Run(1f, 0.1f);
        Assert.False(tree.axeIcon.activeSelf);
        Assert.Equal(2, tree.source2.oneShots);
        Host.Touch(f.Body, range);
        Assert.True(tree.axeIcon.activeSelf);
    }

    // ---- Fishing ----

    static fishingSite Site(Farm f)
    {
        return Make<fishingSite>("FishingSite", s =>
        {
            Trigger(s);
            Wire(s);
            s.moneyCount = f.money;
            s.faseCompra = true;
            s.fishingRod.SetActive(true);
            // The rod's sprite stays hidden until bait is bought, when
            // FishingBuysBaitThrowsCatchesAndPays expects it shown.
            s.fishingRod.AddComponent<SpriteRenderer>().enabled = false;
            // The needs panel is up at first and is expected to hide once the hook is ready.
            s.needsObj.SetActive(true);
        });
    }

    // The player, carrying these materials, in range of a site that sells bait.
    static fishingSite SiteInRange(Farm f, int sticks, int fibers)
    {
        // The materials are set before the site is made and before the player steps in.
        f.money.numStick = sticks;
        f.money.numFiber = fibers;
        fishingSite s = Site(f);
        Host.Step();
        Host.Touch(f.Body, s.GetComponent<BoxCollider>());
        return s;
    }

    // A site with its bait bought and the player in range, waiting for the line to be thrown.
    static fishingSite BaitedSite(Farm f)
    {
        // Six sticks and six fibers exactly cover the bait, and the 2 s wait lets the hook appear.
        fishingSite s = SiteInRange(f, 6, 6);
        Interact();
        Host.Run(2f, 0.1f);
        return s;
    }

    static GameObject[] Catches(fishingSite s) { return new[] { s.wheelTire, s.fish1, s.fish2, s.fish3 }; }
    static GameObject[] Trophies(fishingSite s) { return new[] { s.trophyTrash, s.trophySmall, s.trophyMid, s.trophyBig }; }
    /// <summary>
    /// Coins paid per catch kind, in the order trash, small, mid, big; trash pays nothing.
    /// </summary>
    static readonly int[] Rewards = { 0, 120, 220, 320 };

    // Throws the line, waits out the longest bite and catches; the kind shown: 0 trash, 1 small, 2 mid, 3 big.
    static int Catch(fishingSite s)
    {
        Interact();
        // 48.5 s passes the latest bite, since the bite delay is drawn below 48 s, as SeedForRoll
        // mirrors.
        Host.Run(48.5f, 0.5f);
        Interact();
        // Gives -1 if no catch is shown.
        return System.Array.FindIndex(Catches(s), c => c.activeSelf);
    }

    static void TakeCatch()
    {
        // Waits 2.3 s before taking the catch and 0.7 s after, so the reward and trophy are in
        // place before callers assert.
        Host.Run(2.3f, 0.1f);
        Interact();
        Host.Run(0.7f, 0.1f);
    }

    [Fact]
    public void FishingBuysBaitThrowsCatchesAndPays()
    {
        Farm f = Level();
        // With 7 sticks and 6 fibers, buying bait leaves 1 stick and 0 fibers, so bait costs six
        // of each.
        fishingSite s = SiteInRange(f, 7, 6);
        Assert.True(s.needs.GetBool("popUp"));
        Assert.True(s.outline1.activeSelf);

        Interact();
        Assert.Equal(1, f.money.numStick);
        Assert.Equal(0, f.money.numFiber);
        Assert.True(s.fishingRod.GetComponent<SpriteRenderer>().enabled);
        Assert.Equal("fishingRodBuild", s.fishingRodAnim.currentState);
        Host.Run(2f, 0.1f);
        Assert.True(s.hook.activeSelf);
        Assert.False(s.needsObj.activeSelf);

        Interact();
        Assert.Same(s.throwFish, s.fishingRodAudio.lastOneShot);
        Assert.True(s.splashPart.isPlaying);
        // At 27.8 s the line is still before the earliest bite at 28 s. Pressing then shows no
        // struggle, and the line is still out: by 48.3 s the fish is struggling.
        Host.Run(27.8f, 0.5f);
        Interact();
        Assert.False(s.strugglingAudio.activeSelf);
        Host.Run(20.5f, 0.5f);
        Assert.True(s.strugglingAudio.activeSelf);

        Interact();
        int kind = System.Array.FindIndex(Catches(s), c => c.activeSelf);
        Assert.InRange(kind, 0, 3);
        Assert.False(s.strugglingAudio.activeSelf);
        Assert.Same(s.takeFish, s.fishingRodAudio.lastOneShot);
        TakeCatch();
        Assert.Equal(Rewards[kind], f.money.count);
        Assert.True(Trophies(s)[kind].activeSelf);
        // Only the trophy of the caught kind is shown, the catch display is cleared, and that
        // kind's flag is set.
        Assert.Equal(1, Trophies(s).Count(t => t.activeSelf));
        Assert.False(Catches(s)[kind].activeSelf);
        Assert.True(new[] { s.trashCatched, s.smallCatched, s.midCatched, s.bigCatched }[kind]);

        // After a catch is taken, the next press throws the line again.
        Interact();
        Assert.Same(s.throwFish, s.fishingRodAudio.lastOneShot);
    }

    [Fact]
    public void BaitIsRefusedOncePerSecondWithoutSixSticksAndSixFibers()
    {
        Farm f = Level();
        // Six sticks but only five fibers, one short of the bait.
        fishingSite s = SiteInRange(f, 6, 5);
        Host.PressButton("Interact");
        Host.Step();
        Assert.Same(s.noMaterials, s.fishingRodAudio.lastOneShot);
        Assert.False(s.outline1.activeSelf);
        // Holding Interact repeats the refusal about once a second: one sound at 0.9 s and a
        // second by 1.2 s.
        Host.Run(0.9f, 0.1f);
        Assert.Equal(1, s.fishingRodAudio.oneShots);
        Host.Run(0.3f, 0.1f);
        Assert.Equal(2, s.fishingRodAudio.oneShots);
        Host.ReleaseButton("Interact");
        // After release, the outline returns, no sound plays, nothing is spent and the rod stays
        // hidden.
        Host.Run(1.1f, 0.1f);
        Assert.True(s.outline1.activeSelf);
        Assert.Equal(2, s.fishingRodAudio.oneShots);
        Assert.Equal(6, f.money.numStick);
        Assert.Equal(5, f.money.numFiber);
        Assert.False(s.fishingRod.GetComponent<SpriteRenderer>().enabled);
        Host.Untouch(f.Body, s.GetComponent<BoxCollider>());
        // Leaving the trigger closes the needs popup.
        Assert.False(s.needs.GetBool("popUp"));
    }

    [Fact]
    public void EveryCatchPaysItsRewardAndTrophyAndNightmareProgress()
    {
        // The seed is set before anything is built, so this run of casts repeats on every run.
        Random.InitState(11);
        Farm f = Level();
        fishingSite s = BaitedSite(f);
        challengeProgress[] challenges = { Challenge("Challenge2_1"), Challenge("Challenge2_2"), Challenge("Challenge2_3") };
        s.challenge2_1 = challenges[0].gameObject;
        s.challenge2_2 = challenges[1].gameObject;
        s.challenge2_3 = challenges[2].gameObject;

        int[] caught = new int[4];
        // Up to 80 casts, stopping once all four kinds have been caught.
        for (int n = 0; n < 80 && caught.Contains(0); n++)
        {
            int money = f.money.count;
            int kind = Catch(s);
            TakeCatch();
            caught[kind]++;
            Assert.Equal(money + Rewards[kind], f.money.count);
            Assert.True(Trophies(s)[kind].activeSelf);
        }
        Assert.DoesNotContain(0, caught);
        Assert.True(s.trashCatched && s.smallCatched && s.midCatched && s.bigCatched);
        // Skip(1) drops trash, because challenges 2_1, 2_2 and 2_3 count small, mid and big
        // catches.
        Assert.Equal(caught.Skip(1), challenges.Select(c => c.currentProgress));
    }

    // The seed whose catch roll, drawn after the bite delay, lies in [lo, hi).
    static int SeedForRoll(int lo, int hi)
    {
        // Tries seeds from 0 upward and returns the lowest that matches.
        for (int seed = 0; ; seed++)
        {
            Random.InitState(seed);
            // The bite-delay draw is discarded so that the next draw is the roll the site is
            // expected to make. For the window [45, 55), this returns the first seed whose second
            // draw lands in it.
            Random.Range(28f, 48f);
            int roll = Random.Range(0, 100);
            if (roll >= lo && roll < hi) return seed;
        }
    }

    /// <summary>
    /// Each row names the method to call, if any, then a roll window and the kind expected there.
    /// With no call, 40 to 79 is mid. After changeProbsChall1, 45 to 54 is small; after
    /// changeProbsChall2, 35 to 39 is mid; after changeProbsChall3, 55 to 79 is big and 0 to 9 is
    /// trash.
    /// </summary>
    [Theory]
    [InlineData(null, 40, 80, 2)]
    [InlineData("changeProbsChall1", 45, 55, 1)]
    [InlineData("changeProbsChall2", 35, 40, 2)]
    [InlineData("changeProbsChall3", 55, 80, 3)]
    [InlineData("changeProbsChall3", 0, 10, 0)]
    public void ChallengesShiftTheCatchBounds(string challenge, int lo, int hi, int kind)
    {
        Farm f = Level();
        fishingSite s = BaitedSite(f);
        // Reflection finds the public method by name, and Invoke with null arguments calls it
        // without parameters.
        if (challenge != null) typeof(fishingSite).GetMethod(challenge).Invoke(s, null);
        // The seed is set after the bait is bought, so the throw's draws are the ones SeedForRoll
        // checked.
        Random.InitState(SeedForRoll(lo, hi));
        Assert.Equal(kind, Catch(s));
        TakeCatch();
        Assert.Equal(Rewards[kind], f.money.count);
    }

    static shopManager Workbench(Farm f, int motorParts)
    {
        // The engine tests watch numOfMotor fall by one per repair, starting from motorParts.
        return Make<shopManager>("Workbench", x => { Wire(x); x.playerController = f.player; x.numOfMotor = motorParts; });
    }

    static closet Wardrobe(Farm f)
    {
        return Make<closet>("Closet", c =>
        {
            c.gameObject.AddComponent<Animator>();
            c.gameObject.AddComponent<AudioSource>();
            Trigger(c);
            Wire(c);
            c.uiFirstButton.AddComponent<Button>();
            c.playerController = f.player;
        });
    }

    [Fact]
    public void TheFishScareRunsOnceAfterTheThreeFishWhileInTheHouse()
    {
        // The EventSystem is made before the wardrobe and shop UI that the test opens.
        Make<EventSystem>("EventSystem");
        Farm f = Level();
        fishingSite site = Site(f);
        shopManager shop = Workbench(f, 0);
        closet wardrobe = Wardrobe(f);
        var cam = Make<CinemachineVirtualCamera>("Camera", c => c.m_Follow = f.player.transform);
        fishScreamer scare = Make<fishScreamer>("House", x =>
        {
            Trigger(x);
            Wire(x);
            x.fishingSite = site;
            x.shopManager = shop;
            x.closet = wardrobe;
            x.cam = cam;
            // The scare is due after 10 s in the house, and the camera returns 4 s after it
            // starts.
            x.remainingTime = 10f;
            x.timeToRecoverCam = 4f;
        });
        BoxCollider house = scare.GetComponent<BoxCollider>();
        // Two of the three fish are caught, and 20 s inside with the big one missing bring no
        // scare.
        site.smallCatched = site.midCatched = true;
        Host.Touch(f.Body, house);
        Host.Run(20f, 0.5f);
        Assert.False(scare.music.isPlaying);

        site.bigCatched = true;
        // 6 s are spent inside after the big catch; then 20 s outside still bring no scare.
        Host.Run(6f, 0.5f);
        Host.Untouch(f.Body, house);
        Host.Run(20f, 0.5f);
        Assert.False(scare.music.isPlaying);

        // The shop and the wardrobe are open before the scare, so the test can check that it
        // closes both.
        shop.ShopUI.SetActive(true);
        shop.isOpen = true;
        Host.Touch(f.Body, wardrobe.GetComponent<BoxCollider>());
        Host.Step();
        Interact();
        Assert.True(wardrobe.closetUI.activeSelf);
        Host.Touch(f.Body, house);
        // The scare starts between 3.5 s and 4.5 s: the earlier 6 s plus about 4 s now reach the
        // 10 s. The countdown therefore pauses while the player is outside and does not restart.
        Host.Run(3.5f, 0.5f);
        Assert.False(scare.music.isPlaying);
        Host.Run(1f, 0.5f);
        Assert.True(scare.music.isPlaying);
        Assert.True(scare.fishAnim.GetBool("active"));
        Assert.Same(scare.newFollowObj, cam.m_Follow);
        Assert.False(shop.isOpen);
        Assert.Same(shop.closeShopSound, shop.source.lastOneShot);
        Host.Run(0.5f, 0.1f);
        Assert.False(shop.ShopUI.activeSelf);
        Assert.False(wardrobe.closetUI.activeSelf);

        Host.Run(5f, 0.1f);
        // By 5 s the fish animation is slowed to 0.5 and the camera follows the player again. By 8
        // s it is at 0.23, and by 11 s the fish is inactive.
        Assert.Equal(0.5f, scare.fishAnim.speed);
        Assert.Same(f.player.transform, cam.m_Follow);
        Host.Run(3f, 0.1f);
        Assert.Equal(0.23f, scare.fishAnim.speed);
        Host.Run(3f, 0.1f);
        Assert.False(scare.fishAnim.GetBool("active"));

        // With the music stopped, 30 s more inside never start the scare again.
        scare.music.Stop();
        Host.Run(30f, 0.5f);
        Assert.False(scare.music.isPlaying);
    }

    // ---- The boat ----

    static engine Engine(Farm f, shopManager shop)
    {
        return Make<engine>("Engine", e =>
        {
            Trigger(e);
            // The outline starts off; touching the engine is expected to turn it on.
            e.gameObject.AddComponent<Outline>().enabled = false;
            Wire(e);
            e.shopManager = shop.gameObject;
            e.characterController = f.player.GetComponent<CharacterController>();
            e.canRepair = true;
            // Progress fills at this rate per second: after 2 s of holding, progreso lies in 3.5
            // to 4.5.
            e.speed = 2f;
            e.numberCount.AddComponent<SpriteRenderer>();
            e.expSound.AddComponent<AudioSource>();
            // The boat door's collider stays active until the last repair.
            e.doorCollider.SetActive(true);
        });
    }

    [Fact]
    public void HoldingAtTheEngineWithPartsRepairsItAndTheLastRepairOpensTheBoat()
    {
        Farm f = Level();
        shopManager shop = Workbench(f, 4);
        engine e = Engine(f, shop);
        Gamepad pad = Host.ConnectGamepad();
        Host.Step();
        Host.Touch(f.Body, e.GetComponent<BoxCollider>());
        Host.Step();
        Assert.True(e.holdText.activeSelf);
        Assert.True(e.GetComponent<Outline>().enabled);

        // While the bar fills, smoke emits at 8 and the pad's low-frequency motor runs at 0.1.
        Host.Press(pad.buttonSouth);
        Host.Run(2f);
        Assert.True(e.progressBar.activeSelf);
        Assert.InRange(e.progreso, 3.5f, 4.5f);
        Assert.Equal(8f, e.smokePart.emissionRate);
        Assert.Equal(0.1f, pad.lowFrequencyMotorSpeed);
        // By 5.1 s of holding, the first repair is done: level 1, parts down from 4 to 3, the bar
        // off, the explosion played and sprite n1 shown.
        Host.Run(3.1f);
        Assert.Equal(1, e.engineLevel);
        Assert.Equal(3, shop.numOfMotor);
        Assert.False(e.progressBar.activeSelf);
        Assert.True(e.expPart.isPlaying);
        Assert.True(e.expSound.activeSelf);
        Assert.Same(e.n1, e.numberCount.GetComponent<SpriteRenderer>().sprite);
        // The rumble jumps to 0.8 within 0.2 s and is back to 0 by 0.6 s.
        Host.Run(0.2f);
        Assert.Equal(0.8f, pad.lowFrequencyMotorSpeed);
        Host.Run(0.4f);
        Assert.Equal(0f, pad.lowFrequencyMotorSpeed);
        Assert.False(e.engineLoop.activeSelf);

        // 18.4 s more of holding spend the other three parts, reaching level 4. That last repair
        // starts the engine loop and clean smoke, and opens the boat door.
        Host.Run(18.4f);
        Assert.Equal(4, e.engineLevel);
        Assert.Equal(0, shop.numOfMotor);
        Assert.Same(e.n3, e.numberCount.GetComponent<SpriteRenderer>().sprite);
        Assert.True(e.engineLoop.activeSelf);
        Assert.True(e.cleanSmoke.activeSelf);
        Assert.Equal("boatOpenDoor", e.door.currentState);
        Assert.True(e.doorSfx.activeSelf);
        Assert.False(e.doorCollider.activeSelf);
        Host.Run(1f);
        Assert.Same(e.repairedEngine, e.sfx.clip);
    }

    [Fact]
    public void LettingGoMovingOrLeavingResetsTheBar()
    {
        Farm f = Level();
        shopManager shop = Workbench(f, 1);
        engine e = Engine(f, shop);
        BoxCollider spot = e.GetComponent<BoxCollider>();
        Host.Step();
        Host.Touch(f.Body, spot);
        Host.PressButton("Interact");
        Host.Run(2f);
        Assert.True(e.progressBar.activeSelf);
        // Releasing the button clears the bar, the hold text and the progress at once, and the
        // sound object is off within 0.6 s.
        Host.ReleaseButton("Interact");
        Host.Step();
        Assert.False(e.progressBar.activeSelf);
        Assert.False(e.holdText.activeSelf);
        Assert.Equal(0f, e.progreso);
        Host.Run(0.6f);
        Assert.False(e.sfxObj.activeSelf);

        // After a new press, progress stays at 0 for 0.3 s and has risen by 1.3 s.
        Host.PressButton("Interact");
        Host.Run(0.3f);
        Assert.Equal(0f, e.progreso);
        Host.Run(1f);
        Assert.True(e.progreso > 0f);
        // Horizontal input resets the bar within 0.1 s.
        Host.SetAxis("Horizontal", 1f);
        Host.Run(0.1f);
        Assert.Equal(0f, e.progreso);
        Assert.False(e.progressBar.activeSelf);
        Host.SetAxis("Horizontal", 0f);
        Host.Run(1.5f);
        Assert.True(e.progreso > 0f);
        // Leaving the trigger resets the progress at once, without a frame step.
        Host.Untouch(f.Body, spot);
        Assert.Equal(0f, e.progreso);
        Assert.False(e.progressBar.activeSelf);

        // None of these interruptions completed a repair, so the part is kept.
        Host.Run(8f);
        Assert.Equal(0, e.engineLevel);
        Assert.Equal(1, shop.numOfMotor);
    }

    [Fact]
    public void LettingGoWhileTheGameIsPausedResetsTheBarOnResume()
    {
        Farm f = Level();
        shopManager shop = Workbench(f, 1);
        engine e = Engine(f, shop);
        Make<EventSystem>("EventSystem");
        // The tuple assignment hands the pause manager the shop, a new wardrobe, the recycler and
        // the player, and lets it pause.
        Make<pauseGame>("PauseManager", p => { Wire(p); (p.shopManager, p.closet, p.recycler, p.playerController, p.canPause) = (shop, Wardrobe(f), f.recycler, f.player, true); });
        Host.Step();
        Host.Touch(f.Body, e.GetComponent<BoxCollider>());
        Host.PressButton("Interact");
        Host.Run(1f);
        // Start pauses the game while Interact is held, and Interact is then released while
        // paused.
        Interact("Start");
        Host.ReleaseButton("Interact");
        Host.Step();
        Assert.Equal(0f, Time.timeScale);
        // Resuming is expected to clear the progress, hide the bar and stop the smoke.
        Interact("Start");
        Assert.Equal(0f, e.progreso);
        Assert.False(e.progressBar.activeSelf);
        Assert.Equal(0f, e.smokePart.emissionRate);
    }

    [Fact]
    public void WithoutAPartTheEngineRefuses()
    {
        Farm f = Level();
        engine e = Engine(f, Workbench(f, 0));
        Host.Step();
        Host.Touch(f.Body, e.GetComponent<BoxCollider>());
        Host.PressButton("Interact");
        // With no parts, pressing plays the refusal sound and shows no hold text, no bar and no
        // progress.
        Host.Run(0.5f);
        Assert.True(e.myAudioSource.isPlaying);
        Assert.False(e.holdText.activeSelf);
        Assert.False(e.progressBar.activeSelf);
        Assert.Equal(0f, e.progreso);
        Host.ReleaseButton("Interact");
        Host.Run(1f);
        // The hold text returns within a second of release, and the engine is not repaired.
        Assert.True(e.holdText.activeSelf);
        Assert.Equal(0, e.engineLevel);
    }

    [Fact]
    public void OnBoardThePlayerAndThePetRideAtTheBoatsHeight()
    {
        Farm f = Level();
        f.player.transform.position = new Vector3(3f, 0f, 1f);
        // The pet sits on layer 9 with a sphere collider, at height 0.1.
        SphereCollider pet = Make<SphereCollider>("Opossum", p => { p.gameObject.layer = 9; p.transform.position = new Vector3(4f, 0.1f, 1f); });
        Transform boat = new GameObject("Boat").transform;
        boat.position = new Vector3(0f, 2f, 0f);
        boatAxis deck = Make<boatAxis>("Deck", b =>
        {
            Trigger(b);
            b.target = boat;
            b.objectToModify = f.player.transform;
            b.petOpossum = pet.transform;
            // On board, the player rides 0.5 and the pet 0.2 above the boat.
            b.altura = new Vector3(0f, 0.5f, 0f);
            b.alturaPets = new Vector3(0f, 0.2f, 0f);
        });
        BoxCollider board = deck.GetComponent<BoxCollider>();
        Host.Step();

        Host.Touch(f.Body, board);
        Host.Touch(pet, board);
        Host.Step();
        // The boat is at y = 2, so the player goes to 2 + 0.5 = 2.5 and keeps x = 3, z = 1. The
        // pet goes to 2 + 0.2 = 2.2.
        Assert.Equal(new Vector3(3f, 2.5f, 1f), f.player.transform.position);
        Assert.Equal(2.2f, pet.transform.position.y, 4);
        // Raising the boat to 3 and moving the player to x = 5 gives (5, 3.5, 1). The height
        // follows the boat each frame while x and z stay free.
        boat.position = new Vector3(0f, 3f, 0f);
        f.player.transform.position = new Vector3(5f, 2.5f, 1f);
        Host.Step();
        Assert.Equal(new Vector3(5f, 3.5f, 1f), f.player.transform.position);

        Host.Untouch(f.Body, board);
        Host.Step();
        // The player leaves and drops to y = 0, while the pet, still on board, rides at 3 + 0.2 =
        // 3.2.
        Assert.Equal(new Vector3(5f, 0f, 1f), f.player.transform.position);
        Assert.Equal(3.2f, pet.transform.position.y, 4);
        Host.Untouch(pet, board);
        // The pet's start height of 0.1 comes back as soon as it leaves, without a frame step.
        Assert.Equal(0.1f, pet.transform.position.y, 4);
    }

    // ---- Escape and ending ----

    class Escape
    {
        /// <summary>
        /// Filled by the scene factories in Board, so these stay null until that scene loads.
        /// </summary>
        public Farm farm;
        public endGame end;
        public finalCinematicEvents final;
    }

    // The menu (build index 0), the level (1) with the boat's end trigger and the final scene (2):
    // the player, with 300 coins in hand and 700 spent, steps into the boat after timeAlive seconds.
    static Escape Board(bool nightmare, float timeAlive)
    {
        var r = new Escape();
        Host.Scenes[0] = ("MainMenu", null);
        Host.Scenes[1] = ("Level", () =>
        {
            r.farm = Level(true);
            // 300 coins in hand plus 700 spent are saved as the total "1000".
            r.farm.money.count = 300;
            r.farm.money.totalMoney = 700;
            r.farm.player.timeAlive = timeAlive;
            r.end = Make<endGame>("BoatEnd", x =>
            {
                Trigger(x);
                Wire(x);
                x.blackScreenObj = x.blackScreen.gameObject;
                x.blackScreenObj.SetActive(false);
                x.playerController = r.farm.player;
                x.achievementTest = r.farm.achievements;
                x.sceneToMove = 1;
                x.isNightmare = nightmare;
            });
        });
        Host.Scenes[2] = ("Final", () => r.final = Make<finalCinematicEvents>("FinalCinematic", x => Wire(x)));
        // Loads the level, then runs two frames before the player is put into the boat's end
        // trigger.
        SceneManager.LoadScene(1);
        Host.Step();
        Host.Step();
        Host.Touch(r.farm.Body, r.end.GetComponent<BoxCollider>());
        return r;
    }

    [Fact]
    public void EnteringTheBoatEndsTheRunAndTheFinalSceneShowsIt()
    {
        // The final scene is expected to restore this saved volume of 0.7.
        PlayerPrefs.SetFloat("volumeAudio", 0.7f);
        Escape r = Board(false, 1234.5f);
        Assert.Equal("boatCloseDoor", r.end.door.currentState);
        Assert.True(r.end.blackScreenObj.activeSelf);
        Assert.True(r.end.doorCollider.activeSelf);
        Assert.Equal("1000", PlayerPrefs.GetString("totalMoney"));
        // 1234.5 s is 20 min 34.5 s, saved as "00:20:34".
        Assert.Equal("00:20:34", PlayerPrefs.GetString("totalTime"));

        Host.Run(1.3f, 0.1f);
        // By 1.3 s the normal mode is marked done and last completed game is 0. Achievements 9 and
        // 11 unlock, the run being under 1500 s.
        Assert.Equal(1, PlayerPrefs.GetInt("NormalModeCompleted"));
        Assert.Equal(0, PlayerPrefs.GetInt("LastCompletedGame", -1));
        Assert.True(Unlocked(9) && Unlocked(11));
        Host.Run(1.3f, 0.1f);
        // At 2.6 s the black screen is part faded in and the volume is falling. By 3.7 s the
        // volume is 0, yet the level is still active.
        Assert.InRange(r.end.blackScreen.canvasRenderer.GetAlpha(), 0.4f, 0.7f);
        Assert.InRange(AudioListener.volume, 0f, 0.9f);
        Host.Run(1.1f, 0.1f);
        Assert.True(AudioListener.volume <= 0f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);

        Host.Run(0.4f, 0.1f);
        // By 4.1 s the final scene is active. It restores the volume, shows the saved totals,
        // deletes both prefs and shows the normal banner.
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        finalCinematicEvents final = r.final;
        Assert.Equal(0.7f, AudioListener.volume);
        Assert.Equal("1000", final.totalMoneyTMP.text);
        Assert.Equal("00:20:34", final.survivedTimeTMP.text);
        Assert.False(PlayerPrefs.HasKey("totalMoney") || PlayerPrefs.HasKey("totalTime"));
        Assert.True(final.youSurvived.activeSelf);
        Assert.False(final.youSurvivedNightmare.activeSelf);
        // The survived panel appears between 4.8 s and 5.2 s, and the cursor is shown by about 9.4
        // s.
        Host.Run(4.8f, 0.1f);
        Assert.False(final.survivedPanel.activeSelf);
        Host.Run(0.4f, 0.1f);
        Assert.True(final.survivedPanel.activeSelf);
        Assert.False(Cursor.visible);
        Host.Run(4.2f, 0.1f);
        Assert.True(Cursor.visible);

        // MainMenu fades out, and the menu scene loads between 2.2 s and 2.4 s after the call.
        final.MainMenu();
        Assert.True(final.survivedAnim.IsTriggerSet("menuOut"));
        Assert.True(final.blackScreen.activeSelf);
        Host.Run(2.2f, 0.1f);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Host.Run(0.2f, 0.1f);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    /// <summary>
    /// The quick-run reward is inclusive at the limit: 1500 s still earns achievement 11 in normal
    /// mode, and 2100 s earns 12 in nightmare mode, while one second more earns none.
    /// </summary>
    [Theory]
    [InlineData(false, 1500f, 11)]
    [InlineData(false, 1501f, 0)]
    [InlineData(true, 2100f, 12)]
    [InlineData(true, 2101f, 0)]
    public void TheEndingMarksItsModeAndRewardsAQuickRun(bool nightmare, float timeAlive, int quick)
    {
        Escape r = Board(nightmare, timeAlive);
        Host.Run(4.2f, 0.1f);
        Assert.Equal(nightmare ? 0 : 1, PlayerPrefs.GetInt("NormalModeCompleted"));
        Assert.Equal(nightmare ? 1 : 0, PlayerPrefs.GetInt("NightmareModeCompleted"));
        Assert.Equal(nightmare ? 1 : 0, PlayerPrefs.GetInt("LastCompletedGame", -1));
        // Range(9, 4) checks achievements 9 to 12. Where drops the 0 of a slow run: (true, 2100)
        // expects {10, 12} and (false, 1501) expects {9}.
        Assert.Equal(new[] { nightmare ? 10 : 9, quick }.Where(n => n > 0),
            Enumerable.Range(9, 4).Where(Unlocked));
        Assert.Equal(nightmare, r.final.youSurvivedNightmare.activeSelf);
        Assert.Equal(!nightmare, r.final.youSurvived.activeSelf);
    }

    [Fact]
    public void TheFinalSceneWithoutASavedRunShowsNoTotalsAndTheNormalBanner()
    {
        finalCinematicEvents final = Make<finalCinematicEvents>("FinalCinematic", x => Wire(x));
        Host.Step();
        // With no saved run, the volume stays 1, both totals are empty, and the normal banner
        // shows.
        Assert.Equal(1f, AudioListener.volume);
        Assert.Equal("", final.totalMoneyTMP.text);
        Assert.Equal("", final.survivedTimeTMP.text);
        Assert.True(final.youSurvived.activeSelf);
        Assert.False(final.youSurvivedNightmare.activeSelf);
    }

    // ---- Achievements ----

    [Fact]
    public void TheStoreClientStartsAndAchievementsUnlockOnTheirCalls()
    {
        Farm f = Level(true);
        Host.Step();
        // One frame starts the store client. A second SteamTest made afterwards reports
        // notConnected.
        Assert.True(SteamClient.IsValid);
        Assert.False(f.store.notConnected);
        SteamTest again = Make<SteamTest>("StoreAgain");
        Host.Step();
        Assert.True(again.notConnected);

        f.achievements.achievement6check();
        f.achievements.achievement9check();
        f.achievements.achievement10check();
        Assert.True(Unlocked(6) && Unlocked(9) && Unlocked(10));
        // Achievement 8 waits after its check: it is still locked at 3.8 s and unlocked by 4.1 s.
        f.achievements.achievement8check();
        Host.Run(3.8f, 0.1f);
        Assert.False(Unlocked(8));
        Host.Run(0.3f, 0.1f);
        Assert.True(Unlocked(8));
        // Achievement 13 stays locked while others are missing.
        Assert.False(Unlocked(13));
    }

    [Fact]
    public void CountedAchievementsUnlockAtTheirThresholds()
    {
        Farm f = Level(true);
        Host.Step();
        // Each loop stops one call short: 49 of 50 for achievement 3 and 199 of 200 for
        // achievement 4. One more call each unlocks both.
        for (int i = 0; i < 49; i++) f.achievements.achievement3check();
        for (int i = 0; i < 199; i++) f.achievements.achievement4check();
        Assert.False(Unlocked(3) || Unlocked(4));
        f.achievements.achievement3check();
        f.achievements.achievement4check();
        Assert.True(Unlocked(3) && Unlocked(4));
    }

    [Fact]
    public void UpgradesCatchesAndPetsUnlockOnlyWhenEveryPartIsDone()
    {
        Farm f = Level(true);
        shopManager shop = Workbench(f, 0);
        fishingSite site = Site(f);
        checkForFishes check = Make<checkForFishes>("FishCheck", c => { Trigger(c); c.achievementTest = f.achievements; });
        f.achievements.shopManager = shop;
        f.achievements.fishingSite = site;
        f.achievements.checkFishTrigger = check.gameObject;
        Host.Step();

        // All four upgrades must reach 10; 9 on the last one is not enough.
        shop.numOfUpgrade1 = shop.numOfUpgrade2 = shop.numOfUpgrade3 = 10;
        shop.numOfUpgrade4 = 9;
        f.achievements.achievement1check();
        Assert.False(Unlocked(1));
        shop.numOfUpgrade4 = 10;
        f.achievements.achievement1check();
        Assert.True(Unlocked(1));

        site.smallCatched = site.midCatched = site.bigCatched = true;
        // Three catches are not enough: the trigger unlocks achievement 2 only when the trash
        // catch is also done, and then it switches itself off.
        Host.Touch(f.Body, check.GetComponent<BoxCollider>());
        Assert.False(Unlocked(2));
        Host.Untouch(f.Body, check.GetComponent<BoxCollider>());
        site.trashCatched = true;
        Host.Touch(f.Body, check.GetComponent<BoxCollider>());
        Assert.True(Unlocked(2));
        Assert.False(check.gameObject.activeSelf);

        // Three unlocked pets are not enough; the crow is needed too.
        foreach (string pet in new[] { "frog", "bat", "opossum" }) PlayerPrefs.SetInt(pet + "Unlocked", 1);
        f.achievements.achievement7check();
        Assert.False(Unlocked(7));
        PlayerPrefs.SetInt("crowUnlocked", 1);
        f.achievements.achievement7check();
        Assert.True(Unlocked(7));
    }

    [Fact]
    public void MoneyIsPolledEveryThreeSecondsUntilItUnlocks()
    {
        Farm f = Level(true);
        // 2999 in hand plus 7000 spent is 1 short of 10000. Raising it to 3000 at 1 s leaves the
        // achievement locked at 2.8 s, while the poll has unlocked it by 3.2 s.
        f.money.count = 2999;
        f.money.totalMoney = 7000;
        Host.Run(1f);
        f.money.count = 3000;
        Host.Run(1.8f);
        Assert.False(Unlocked(5));
        Host.Run(0.4f);
        Assert.True(Unlocked(5));
        Assert.Equal(10000, f.achievements.totalMoneyEarned);

        // Once unlocked, the poll stops: after the achievement is cleared, 7 s more do not unlock
        // it again.
        new Achievement("ACHIEVEMENT_5").Clear();
        Host.Run(7f);
        Assert.False(Unlocked(5));
    }

    [Fact]
    public void TheLastAchievementFollowsTheOtherTwelve()
    {
        // With 1 to 11 unlocked, no poll gives 13. The check that sets 12 unlocks 13 at once.
        for (int i = 1; i <= 11; i++) new Achievement("ACHIEVEMENT_" + i).Trigger();
        Farm f = Level(true);
        Host.Run(3.5f, 0.1f);
        Assert.False(Unlocked(13));
        f.achievements.achievement12check();
        Assert.True(Unlocked(13));

        Host.Reset();
        // With all twelve unlocked before start, the poll gives 13 between 3.0 s and 3.2 s.
        for (int i = 1; i <= 12; i++) new Achievement("ACHIEVEMENT_" + i).Trigger();
        Level(true);
        Host.Run(3f, 0.1f);
        Assert.False(Unlocked(13));
        Host.Run(0.2f, 0.1f);
        Assert.True(Unlocked(13));
    }

    [Fact]
    public void WithoutTheStoreClientNothingUnlocks()
    {
        Farm f = Level();
        shopManager shop = Workbench(f, 0);
        // Every condition is met: upgrades at 10, 20000 coins, all four pets, and each counted
        // check called 200 times.
        shop.numOfUpgrade1 = shop.numOfUpgrade2 = shop.numOfUpgrade3 = shop.numOfUpgrade4 = 10;
        f.achievements.shopManager = shop;
        f.money.count = 20000;
        foreach (string pet in new[] { "frog", "bat", "opossum", "crow" }) PlayerPrefs.SetInt(pet + "Unlocked", 1);
        AchievementTest a = f.achievements;
        Host.Run(3.5f);
        for (int i = 0; i < 200; i++) { a.achievement3check(); a.achievement4check(); }
        a.achievement1check();
        a.achievement6check();
        a.achievement7check();
        a.achievement8check();
        a.achievement9check();
        a.achievement10check();
        a.achievement11check();
        a.achievement12check();
        Host.Run(5f);
        Assert.DoesNotContain(Enumerable.Range(1, 13), Unlocked);
        // The counter still runs without the client: forageTaken reaches 200 from these rounds.
        Assert.Equal(200, a.forageTaken);
        Assert.False(SteamClient.IsValid);
    }
}
