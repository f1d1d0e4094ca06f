/*
 * Drives the nightmare stage through a simulated host clock and checks three parts of it: the
 * shrine's spoken introduction, the coin-bought shrine challenges whose completions take tentacles
 * down, and the water tentacles that rise, strike and kill. Small builders make each scene object,
 * add the colliders and references it needs, and hand the player's shared money counter to
 * whatever spends or counts coins. Host.Step, Host.Run and Host.Touch then advance frames and
 * deliver trigger contacts in the order each test needs. Timed assertions sample state on either
 * side of the game's own delays, and each test starts from Host.Reset with the static tentacle
 * flag cleared.
 */
using System;
using System.Linq;
using System.Reflection;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using Xunit;
using static Build;

public class NightmareTests
{
    /// <summary>
    /// xUnit makes a new instance for every test, so this runs before each one. isTentacleActive is
    /// static and stays set once a tentacle is up. Left over from an earlier test, it can keep
    /// every water in the next test from raising its tentacle, as
    /// OnlyOneTentacleRisesAtATimeAndOnlyWhenTheChanceAllows shows.
    /// </summary>
    public NightmareTests() { Host.Reset(); tentacleController.isTentacleActive = false; }

    /// <summary>
    /// Returns the first Collider on the component's object. For the player that is the
    /// CharacterController, and for the shrine, water and tentacle it is the trigger that Trigger
    /// added.
    /// </summary>
    static Collider Col(Component c) { return c.GetComponent<Collider>(); }

    static T Trigger<T>(Component c) where T : Collider
    {
        // The collider is added beside any already there and marked as a trigger. Contacts then
        // reach the game's trigger handlers instead of blocking the body.
        T col = c.gameObject.AddComponent<T>();
        col.isTrigger = true;
        return col;
    }

    static playerController Player(float z = 0f)
    {
        // The counter is built first because the player setup below stores it in moneyCount. The
        // shrine and the fishing site later reuse the same counter through player.moneyCount.
        moneyCount money = Make<moneyCount>("GameManager", m => { Wire(m); m.maxWater = 100f; });
        return Make<playerController>("Player", p =>
        {
            p.tag = "Player";
            // CharacterController derives from Collider, so it is the player's side of every Touch
            // in these tests.
            p.gameObject.AddComponent<CharacterController>();
            p.transform.position = new Vector3(0f, 0f, z);
            Wire(p);
            p.moneyCount = money;
            // The chained assignment starts stamina full, at its maximum of 100.
            p.maxStamina = p.stamina = 100f;
        });
    }

    // ---- Shrine introduction ----

    static tutorialEventNightmare Introduction(playerController player, bool skip = false)
    {
        // The camera starts on the player. The introduction moves m_Follow to newFollow and later
        // back again, and the timeline checks both.
        var vCam = Make<CinemachineVirtualCamera>("VirtualCamera", v => v.m_Follow = player.transform);
        return Make<tutorialEventNightmare>("ShrineEvent", t =>
        {
            t.gameObject.AddComponent<AudioSource>();
            Trigger<SphereCollider>(t);
            // Three lines, one for each spoken beat. Line reports which one is active, and after
            // the last beat none is, which gives -1.
            t.tutoText = new[] { Off("Line1"), Off("Line2"), Off("Line3") };
            t.vCam = vCam;
            Wire(t);
            t.skipTuto = skip;
        });
    }

    /// <summary>
    /// Runs the host from the current clock up to an absolute time, so every check in the timeline
    /// is measured from t0. For example, if the clock already stands at t0 + 0.2, Until(t0 + 0.65f)
    /// runs for 0.45 s.
    /// </summary>
    static void Until(float time) { Host.Run(time - Time.time); }

    /// <summary>
    /// The shrine's animator and its frame's animator must both have speaking set. If only one of
    /// them has it, this counts as silent.
    /// </summary>
    static bool Speaking(tutorialEventNightmare t) { return t.shrineAnim.GetBool("speaking") && t.shrineFrameAnim.GetBool("speaking"); }

    /// <summary>
    /// Gives the index of the first active line, or -1 when none is shown. That happens before the
    /// first beat and after the boxes close.
    /// </summary>
    static int Line(tutorialEventNightmare t) { return Array.FindIndex(t.tutoText, l => l.activeSelf); }

    [Fact]
    public void EnteringTheShrineTellsItsThreeLinesAndUnlocksTheChallenges()
    {
        playerController player = Player();
        tutorialEventNightmare shrine = Introduction(player);
        // One frame passes with everything built and wired before the player touches the shrine's
        // trigger.
        Host.Step();
        Host.Touch(Col(player), Col(shrine));
        // Every later time is taken from the moment of contact.
        float t0 = Time.time;
        Assert.True(shrine.GetComponent<AudioSource>().isPlaying);
        Assert.Same(shrine.newFollow, shrine.vCam.m_Follow);

        // By 0.65 s the boxes and the first line are up and both animators speak. The shrine's
        // trigger is also off, so no further contact can start the introduction again.
        Until(t0 + 0.65f);
        Assert.True(shrine.imgBox.activeSelf && shrine.textBox.activeSelf);
        Assert.Equal(0, Line(shrine));
        Assert.True(Speaking(shrine));
        Assert.False(Col(shrine).enabled);
        // By 2.1 s the camera has come back from newFollow to the player.
        Until(t0 + 2.1f);
        Assert.Same(player.transform, shrine.vCam.m_Follow);
        Until(t0 + 6.3f);
        Assert.False(shrine.shrineAnim.GetBool("speaking"));

        // The second and third lines are shown by 10.65 and 20.65 s. Each speaks, and the second
        // is silent again by 15.65 s.
        Until(t0 + 10.65f);
        Assert.Equal(1, Line(shrine));
        Assert.True(Speaking(shrine));
        Until(t0 + 15.65f);
        Assert.False(Speaking(shrine));
        Until(t0 + 20.65f);
        Assert.Equal(2, Line(shrine));
        // The last line is still speaking at 27.3 s and has stopped by 28.65 s. The challenges
        // panel and the canSkipTutorial2 pref appear only after it stops, and the text box stays
        // up for now.
        Until(t0 + 27.3f);
        Assert.True(Speaking(shrine));
        Assert.False(shrine.challenges.activeSelf);
        Until(t0 + 28.65f);
        Assert.False(Speaking(shrine));
        Assert.True(shrine.challenges.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("canSkipTutorial2"));
        Assert.True(shrine.textBox.activeSelf);
        // By 30.65 s both boxes are hidden and no line is active.
        Until(t0 + 30.65f);
        Assert.False(shrine.imgBox.activeSelf || shrine.textBox.activeSelf);
        Assert.Equal(-1, Line(shrine));
    }

    [Fact]
    public void ASkippedIntroductionIgnoresThePlayer()
    {
        playerController player = Player();
        tutorialEventNightmare shrine = Introduction(player, true);
        Host.Step();
        Host.Touch(Col(player), Col(shrine));
        // With skipTuto set, 31 s pass in half-second steps after contact with no sound and no
        // camera move. The trigger stays on, no boxes or challenges appear, and no pref is
        // written.
        Host.Run(31f, 0.5f);
        Assert.False(shrine.GetComponent<AudioSource>().isPlaying);
        Assert.Same(player.transform, shrine.vCam.m_Follow);
        Assert.True(Col(shrine).enabled);
        Assert.False(shrine.imgBox.activeSelf || shrine.challenges.activeSelf);
        Assert.False(PlayerPrefs.HasKey("canSkipTutorial2"));
    }

    // ---- Shrine challenges ----

    // A challenge card as the HUD holds it: switched off, its count, task and box inside.
    static GameObject[] Tier(string name, int count)
    {
        // Builds count cards named name1, name2 and so on; for example, Tier("Crops", 2) gives
        // Crops1 and Crops2. Each card is inactive, and its three children are switched off too.
        // Shown can therefore tell that a purchase turned on both the card and everything inside
        // it.
        return Enumerable.Range(1, count).Select(i => Make<challengeProgress>(name + i, active: false, set: c =>
        {
            c.progressText1 = Make<TextMeshProUGUI>("Count", null, c.transform);
            c.progressText2 = Make<TextMeshProUGUI>("Task", null, c.transform);
            c.contChall = new GameObject("Box");
            c.contChall.transform.SetParent(c.transform);
            foreach (Transform child in c.transform) child.gameObject.SetActive(false);
        }).gameObject).ToArray();
    }

    /// <summary>
    /// Tentacles and Parts list matching entries in the same order, each tentacle beside the part
    /// shown when it goes down. The completion check counts hidden tentacles against shown parts.
    /// </summary>
    static GameObject[] Tentacles(challengesNightmare s) { return new[] { s.tent1, s.tent2_1, s.tent2_2, s.tent3_1, s.tent3_2 }; }
    static GameObject[] Parts(challengesNightmare s) { return new[] { s.tent1Part, s.tent2_1Part, s.tent2_2Part, s.tent3_1Part, s.tent3_2Part }; }

    static challengesNightmare Shrine(playerController player, int coins)
    {
        // The coins go on the counter that the player, the shrine and the fishing site all share,
        // so every purchase shows up in player.moneyCount.numIrisCoin.
        player.moneyCount.numIrisCoin = coins;
        // The four fishing cards are made once. The first three fill the fishing site's challenge
        // slots and all four become the shrine's second tier. The fourth card has no fishing slot,
        // so a catch leaves its count at 0/10.
        GameObject[] fishTier = Tier("Fishing", 4);
        fishingSite fishing = Make<fishingSite>("FishingSite", f =>
        {
            Trigger<BoxCollider>(f);
            f.moneyCount = player.moneyCount;
            f.challenge2_1 = fishTier[0];
            f.challenge2_2 = fishTier[1];
            f.challenge2_3 = fishTier[2];
            Wire(f);
            f.faseCatch = true;
        });
        challengesNightmare shop = Make<challengesNightmare>("Shrine", s =>
        {
            Trigger<BoxCollider>(s);
            Wire(s);
            s.moneyCount = player.moneyCount;
            s.fishingSite = fishing;
            // The four tiers hold 2, 4, 3 and 2 cards. Each purchase shows one card from the next
            // unsold tier.
            s.challenges1 = Tier("Crops", 2);
            s.challenges2 = fishTier;
            s.challenges3 = Tier("Souls", 3);
            s.challenges4 = Tier("Drops", 2);
            // The five tentacles, their controller and the kraken trigger all start active, so the
            // completions can be seen switching them off.
            foreach (GameObject g in Tentacles(s).Append(s.tentacleController).Append(s.getRidKrakenTrigger)) g.SetActive(true);
        });
        // Every card gets a reference back to the shrine. Through it, a finished card reaches the
        // shrine, which takes down tentacles and counts toward the end.
        foreach (GameObject c in shop.challenges1.Concat(shop.challenges2).Concat(shop.challenges3).Concat(shop.challenges4))
            c.GetComponent<challengeProgress>().challengesNightmare = shop;
        return shop;
    }

    // The shrine with the player in range holding Interact, as the purchases begin.
    static challengesNightmare Buying(playerController player, int coins)
    {
        // Interact is pressed and left held, so purchases follow one another while coins last.
        // Callers must Run for them to happen.
        challengesNightmare shop = Shrine(player, coins);
        Host.Step();
        Host.Touch(Col(player), Col(shop));
        Host.PressButton("Interact");
        return shop;
    }

    static GameObject Shown(GameObject[] tier)
    {
        // Exactly one card in the tier may be active, and every child of that card must be active
        // too. A second shown card or a hidden child fails here.
        GameObject shown = Assert.Single(tier, c => c.activeSelf);
        Assert.All(shown.transform.Cast<Transform>(), child => Assert.True(child.gameObject.activeSelf));
        return shown;
    }

    static challengeProgress Card(GameObject[] tier) { return Shown(tier).GetComponent<challengeProgress>(); }

    [Fact]
    public void TheShrineSellsFourChallengesOneCoinEach()
    {
        playerController player = Player();
        challengesNightmare shop = Shrine(player, 5);
        Host.Step();
        Host.Touch(Col(player), Col(shop));
        Host.Step();
        // In range, the needs pop-up shows before anything is bought.
        Assert.True(shop.needsAnim.GetBool("popUp"));

        Host.PressButton("Interact");
        Host.Step();
        // The first purchase happens within one step of the press. One coin is gone, the first
        // card reads 0/10, the pay particles fire and the pop-up closes.
        Assert.Equal(4, player.moneyCount.numIrisCoin);
        Assert.Equal("0/10 -", Card(shop.challenges1).progressText1.text);
        Assert.True(shop.particlesPay.IsTriggerSet("pay"));
        Assert.False(shop.needsAnim.GetBool("popUp"));

        // The second purchase waits. Nothing has been bought by 3.3 s, and it is done by 3.7 s.
        Host.Run(3.3f);
        Assert.Equal(4, player.moneyCount.numIrisCoin);
        Assert.DoesNotContain(shop.challenges2, c => c.activeSelf);
        Host.Run(0.4f);
        Assert.Equal(3, player.moneyCount.numIrisCoin);
        Shown(shop.challenges2);
        // By 10.9 s the third and fourth tiers are shown. Four more seconds buy nothing, because
        // every tier is sold and one coin remains.
        Host.Run(7.2f);
        Assert.Equal(1, player.moneyCount.numIrisCoin);
        Shown(shop.challenges3);
        Shown(shop.challenges4);
        Host.Run(4f);
        Assert.Equal(1, player.moneyCount.numIrisCoin);
        Assert.False(shop.needsAnim.GetBool("popUp"));
    }

    [Fact]
    public void NothingIsSoldWithoutACoinOrOutOfRangeAndThePadBuysToo()
    {
        playerController player = Player();
        challengesNightmare shop = Shrine(player, 0);
        Gamepad pad = Host.ConnectGamepad();
        Host.Step();
        Host.PressButton("Interact");
        Host.Run(0.5f);
        Host.Touch(Col(player), Col(shop));
        Host.Run(0.5f);
        Assert.True(shop.needsAnim.GetBool("popUp"));
        Assert.DoesNotContain(shop.challenges1, c => c.activeSelf);
        Host.ReleaseButton("Interact");

        // With one coin but out of range, the pad's south button does nothing and the pop-up
        // closes. Walking back in while it is still held buys at once.
        player.moneyCount.numIrisCoin = 1;
        Host.Untouch(Col(player), Col(shop));
        Host.Press(pad.buttonSouth);
        Host.Step();
        Assert.False(shop.needsAnim.GetBool("popUp"));
        Assert.Equal(1, player.moneyCount.numIrisCoin);
        Host.Touch(Col(player), Col(shop));
        Host.Step();
        Assert.Equal(0, player.moneyCount.numIrisCoin);
        Shown(shop.challenges1);
    }

    [Fact]
    public void EachStepShakesTheCountAndTheTenthCompletesTheChallengeOnce()
    {
        playerController player = Player();
        challengesNightmare shop = Buying(player, 1);
        Host.Run(0.5f);
        challengeProgress card = Card(shop.challenges1);
        Vector3 rest = card.progressText1.rectTransform.localPosition;
        float taskX = card.progressText2.rectTransform.localPosition.x;

        // One step of progress raises the count and starts a shake. The text has moved after 0.1 s
        // and is back at rest by 0.4 s, while the first tentacle is still up.
        card.ProgressChallenge();
        Assert.Equal("1/10 -", card.progressText1.text);
        Host.Run(0.1f);
        Assert.NotEqual(rest, card.progressText1.rectTransform.localPosition);
        Host.Run(0.3f);
        Assert.Equal(rest, card.progressText1.rectTransform.localPosition);
        Assert.True(shop.tent1.activeSelf);

        // Twelve more steps make 13 in all, yet the text stops at 10/10. The completion happens
        // once: tent1 goes down, its part shows and the roar plays a single time.
        for (int i = 0; i < 12; i++) card.ProgressChallenge();
        Assert.Equal("10/10 -", card.progressText1.text);
        Assert.False(shop.tent1.activeSelf);
        Assert.True(shop.tent1Part.activeSelf);
        Assert.True(shop.tent2_1.activeSelf);
        Assert.Equal(1, shop.krakenSource.oneShots);
        Assert.Same(shop.krakenRoar, shop.krakenSource.lastOneShot);
        // After completion the count stays up for 0.5 s while the task text moves 20 units right.
        // By 0.7 s the card's three children are hidden, but the card itself stays on.
        Host.Run(0.5f);
        Assert.True(card.progressText1.gameObject.activeSelf);
        Assert.Equal(taskX + 20f, card.progressText2.rectTransform.localPosition.x);
        Host.Run(0.2f);
        Assert.False(card.progressText1.gameObject.activeSelf || card.progressText2.gameObject.activeSelf || card.contChall.activeSelf);
        Assert.True(card.gameObject.activeSelf);
    }

    [Fact]
    public void CompletionsTakeTheTentaclesInOrderAndTheFourthEndsTheStage()
    {
        playerController player = Player();
        // Four coins and 11 s buy all four tiers before any progress is made.
        challengesNightmare shop = Buying(player, 4);
        Host.Run(11f);
        GameObject[][] tiers = { shop.challenges1, shop.challenges2, shop.challenges3, shop.challenges4 };
        // The number of tentacles down after each completion. The first three completions take one
        // each, and the fourth takes two and also turns on endGame.
        int[] down = { 1, 2, 3, 5 };

        for (int i = 0; i < 4; i++)
        {
            challengeProgress card = Card(tiers[i]);
            for (int step = 0; step < 10; step++) card.ProgressChallenge();
            Assert.Equal(down[i], Tentacles(shop).Count(t => !t.activeSelf));
            Assert.Equal(down[i], Parts(shop).Count(p => p.activeSelf));
            Assert.Equal(i == 3, shop.endGame.activeSelf);
        }
        // Each completion roars once, and the fourth roar is the death roar. The end also shows
        // the boat text and switches off the tentacle controller and the kraken trigger.
        Assert.Equal(4, shop.krakenSource.oneShots);
        Assert.Same(shop.krakenRoarDeath, shop.krakenSource.lastOneShot);
        Assert.True(shop.canUseBoatText.activeSelf);
        Assert.False(shop.tentacleController.activeSelf);
        Assert.False(shop.getRidKrakenTrigger.activeSelf);
    }

    // Seeds the random numbers so that the next draw the game makes is the one asked for.
    static void Seed(Func<bool> draw)
    {
        // Tries seeds upward from 0 until draw returns true, then sets that seed again so the
        // game's next call repeats the draw. This works only if the game's next random call is the
        // same call draw made, with the same range. If no seed ever satisfies draw, the loop does
        // not end.
        int seed = 0;
        while (true)
        {
            UnityEngine.Random.InitState(seed);
            if (draw()) break;
            seed++;
        }
        UnityEngine.Random.InitState(seed);
    }

    [Theory]
    [InlineData(0, 45, "fish1")]
    [InlineData(1, 37, "fish2")]
    [InlineData(2, 60, "fish3")]
    [InlineData(3, 45, "fish2")]
    public void TheThirdPurchaseTunesTheFishingOddsToTheFishingChallenge(int challenge, int roll, string fish)
    {
        // After 3 s the second purchase has not happened yet, so the seeded Range(0, 4) picks
        // which of the four fishing cards it shows. By 7.2 s the third purchase is done as well.
        playerController player = Player();
        challengesNightmare shop = Buying(player, 3);
        Host.Run(3f);
        Seed(() => UnityEngine.Random.Range(0, 4) == challenge);
        Host.Run(4.2f);
        Assert.Same(shop.challenges2[challenge], Shown(shop.challenges2));
        Shown(shop.challenges3);

        // With the player away from the shrine, the next Range(0, 100) is seeded to the given
        // roll, and the fishing site then shows the fish that this roll gives for the chosen card.
        Host.Untouch(Col(player), Col(shop));
        Seed(() => UnityEngine.Random.Range(0, 100) == roll);
        Host.Touch(Col(player), Col(shop.fishingSite));
        Host.Step();
        GameObject[] fishes = { shop.fishingSite.fish1, shop.fishingSite.fish2, shop.fishingSite.fish3 };
        Assert.Equal(fish, Assert.Single(fishes, f => f.activeSelf).name);
        // 2.2 s later the catch has counted on cards 0 to 2, which the fishing site holds. Card 3
        // is not wired to the site and stays at 0/10.
        Host.Run(2.2f);
        string count = shop.challenges2[challenge].GetComponent<challengeProgress>().progressText1.text;
        Assert.Equal(challenge < 3 ? "1/10 -" : "0/10 -", count);
    }

    // ---- Tentacles ----

    // A tentacle as the level holds it: switched off in the water, its reach a trigger, and the
    // lethal strike inside it.
    static tentacleAttack Tentacle(playerController player)
    {
        // The tentacle starts inactive, so only a water trigger raises it. Strike is a child under
        // it that holds the player and the tentacle object, and tentacleReset points back at the
        // tentacle itself.
        return Make<tentacleAttack>("Tentacle", active: false, set: a =>
        {
            Trigger<SphereCollider>(a);
            a.tentacle = Make<tentacleDeath>("Strike", d =>
            {
                d.gameObject.AddComponent<AudioSource>();
                Trigger<BoxCollider>(d);
                Wire(d);
                d.playerController = player;
                d.tentacle = a.gameObject;
            }, a.transform, false).gameObject;
            a.tentacleReset = a.gameObject;
            Wire(a);
            // The foam plays while the tentacle waits, so its stop on attack can be seen.
            a.foamWaitingParticle.Play();
        });
    }

    static tentacleController Water(playerController player, float chance, params tentacleAttack[] tentacles)
    {
        return Make<tentacleController>("Water", w =>
        {
            Trigger<BoxCollider>(w);
            // The water keeps the tentacles' game objects, not their components. The tests use
            // activationProbability 1 for a water that raises and 0 for one that does not.
            w.tentacles = tentacles.Select(t => t.gameObject).ToArray();
            w.activationProbability = chance;
            w.player = player.transform;
        });
    }

    static tentacleDeath Strike(tentacleAttack a) { return a.tentacle.GetComponent<tentacleDeath>(); }

    [Fact]
    public void ATentacleRisesInTheWaterStrikesInReachAndKills()
    {
        // The game-over screen selects its retry button through EventSystem.current, so one must
        // exist.
        Make<EventSystem>("EventSystem");
        playerController player = Player(-20f);
        tentacleAttack tentacle = Tentacle(player);
        tentacleController water = Water(player, 1f, tentacle);
        Gamepad pad = Host.ConnectGamepad();
        Host.Step();

        // With chance 1, entering the water raises the tentacle at once. Entering its reach then
        // shows the strike, sets the horizontal attack, stops the foam, shows noteUnlockerOct and
        // shakes the camera with force 1.4.
        Host.Touch(Col(player), Col(water));
        Assert.True(tentacle.gameObject.activeSelf);
        Host.Touch(Col(player), Col(tentacle));
        tentacleDeath strike = Strike(tentacle);
        Assert.True(strike.gameObject.activeSelf);
        Assert.True(tentacle.tentacleAnim.IsTriggerSet("attackHorizontal"));
        Assert.False(tentacle.foamWaitingParticle.isPlaying);
        Assert.True(tentacle.noteUnlockerOct.activeSelf);
        Assert.Equal(1.4f, strike.impulse.lastForce);

        // Touching the strike ends the run. It shows the game-over panel with retry selected,
        // plays the strike sound, runs the low rumble at full speed within 0.05 s, shows the dead
        // face and shakes the camera at 0.5.
        Host.Touch(Col(player), Col(strike));
        Assert.True(strike.gameOverPanel.activeSelf);
        Assert.Same(strike.retryFirstButton, EventSystem.current.currentSelectedGameObject);
        Assert.True(strike.GetComponent<AudioSource>().isPlaying);
        Host.Run(0.05f);
        Assert.Equal(1f, pad.lowFrequencyMotorSpeed);
        Assert.True(player.deadFace.activeSelf);
        Assert.Equal(0.5f, player.impulse.lastForce);
    }

    [Fact]
    public void TheStrikeEndsItsRumbleAndShowsTheCursorAndWorksWithoutAPad()
    {
        Make<EventSystem>("EventSystem");
        playerController player = Player(-20f);
        tentacleAttack tentacle = Tentacle(player);
        tentacle.gameObject.SetActive(true);
        Gamepad pad = Host.ConnectGamepad();
        Host.Step();
        Host.Touch(Col(player), Col(tentacle));
        Host.Touch(Col(player), Col(Strike(tentacle)));
        // The high rumble stops between 0.4 and 0.5 s after the strike. The cursor stays hidden
        // until some time between 2.1 and 2.3 s.
        Host.Run(0.4f);
        Assert.Equal(1f, pad.highFrequencyMotorSpeed);
        Assert.False(Cursor.visible);
        Host.Run(0.1f);
        Assert.Equal(0f, pad.highFrequencyMotorSpeed);
        Host.Run(1.6f);
        Assert.False(Cursor.visible);
        Host.Run(0.2f);
        Assert.True(Cursor.visible);

        // Rebuilt with no gamepad connected, the strike still kills.
        Host.Reset();
        Make<EventSystem>("EventSystem");
        player = Player(-20f);
        tentacle = Tentacle(player);
        tentacle.gameObject.SetActive(true);
        Host.Step();
        Host.Touch(Col(player), Col(tentacle));
        Host.Touch(Col(player), Col(Strike(tentacle)));
        Host.Run(1f);
        Assert.True(player.deadFace.activeSelf);
    }

    [Fact]
    public void AStrikeHidesTheTentacle4Point5SecondsLaterAndTheNextRiseStrikesAgain()
    {
        playerController player = Player(-20f);
        tentacleAttack tentacle = Tentacle(player);
        // isVertical selects the vertical attack trigger instead of the horizontal one.
        tentacle.isVertical = true;
        tentacleController water = Water(player, 1f, tentacle);
        Host.Step();
        Host.Touch(Col(player), Col(water));
        Host.Touch(Col(player), Col(tentacle));
        Assert.True(tentacle.tentacleAnim.IsTriggerSet("attackVertical"));
        // With the trigger cleared, leaving and re-entering the reach does not attack again during
        // the same rise.
        tentacle.tentacleAnim.ResetTrigger("attackVertical");
        Host.Untouch(Col(player), Col(tentacle));
        Host.Touch(Col(player), Col(tentacle));
        Assert.False(tentacle.tentacleAnim.IsTriggerSet("attackVertical"));
        // Between 4.4 and 4.6 s after the strike, both the strike and the tentacle are switched
        // off.
        Host.Run(4.4f);
        Assert.True(tentacle.tentacle.activeSelf);
        Host.Run(0.2f);
        Assert.False(tentacle.tentacle.activeSelf || tentacle.gameObject.activeSelf);

        // Re-entering the water does not raise the hidden tentacle at once. It rises between 15.2
        // and 15.6 s later, and entering its reach then attacks anew.
        Host.Untouch(Col(player), Col(tentacle));
        Host.Untouch(Col(player), Col(water));
        Host.Touch(Col(player), Col(water));
        Host.Run(15.2f);
        Assert.False(tentacle.gameObject.activeSelf);
        Host.Run(0.4f);
        Assert.True(tentacle.gameObject.activeSelf);
        Host.Touch(Col(player), Col(tentacle));
        Assert.True(tentacle.tentacle.activeSelf);
        Assert.True(tentacle.tentacleAnim.IsTriggerSet("attackVertical"));
    }

    [Fact]
    public void OnlyOneTentacleRisesAtATimeAndOnlyWhenTheChanceAllows()
    {
        playerController player = Player(-20f);
        tentacleAttack first = Tentacle(player), second = Tentacle(player), third = Tentacle(player);
        // Chance 0 does not raise its tentacle and leaves the water's trigger on. Chance 1 raises
        // its tentacle and turns the trigger off. A third water, with a tentacle already up
        // elsewhere, does nothing and keeps its trigger.
        tentacleController never = Water(player, 0f, first);
        tentacleController always = Water(player, 1f, second);
        tentacleController other = Water(player, 1f, third);
        Host.Step();

        Host.Touch(Col(player), Col(never));
        Assert.False(first.gameObject.activeSelf);
        Assert.True(Col(never).enabled);
        Host.Touch(Col(player), Col(always));
        Assert.True(second.gameObject.activeSelf);
        Assert.False(Col(always).enabled);
        Host.Touch(Col(player), Col(other));
        Assert.False(third.gameObject.activeSelf);
        Assert.True(Col(other).enabled);
    }

    [Fact]
    public void AfterARetryTheWaterRaisesATentacleAgain()
    {
        playerController player = null;
        tentacleAttack tentacle = null;
        tentacleController water = null;
        // Build index 3 maps to a scene named Nightmare whose builder runs on every load. The
        // locals therefore always point at the newest copies.
        Host.Scenes[3] = ("Nightmare", () => { player = Player(-20f); tentacle = Tentacle(player); water = Water(player, 1f, tentacle); });
        SceneManager.LoadScene(3);
        Host.Run(0.1f);
        Host.Touch(Col(player), Col(water));
        Assert.True(tentacle.gameObject.activeSelf);

        // Reloading the active scene by name rebuilds it. The new water must still raise its
        // tentacle even though one rose before the reload.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        Host.Run(0.1f);
        Host.Touch(Col(player), Col(water));
        Assert.True(tentacle.gameObject.activeSelf);
    }

    [Fact]
    public void ARaisedTentacleGoesDownAtTheNextCheckOnceThePlayerIsOnLand()
    {
        playerController player = Player(-20f);
        tentacleAttack tentacle = Tentacle(player);
        tentacleController water = Water(player, 1f, tentacle);
        Host.Step();
        Host.Touch(Col(player), Col(water));
        // While the player stays in the water, the raised tentacle stays up through 30.5 s.
        Host.Run(30.5f, 0.5f);
        Assert.True(tentacle.gameObject.activeSelf);

        Host.Untouch(Col(player), Col(water));
        // With the player out of the water at z -15, the tentacle is still up after 29 s and is
        // down one second later. Leaving the water does not lower it straight away.
        player.transform.position = new Vector3(0f, 0f, -15f);
        Host.Run(29f, 0.5f);
        Assert.True(tentacle.gameObject.activeSelf);
        Host.Run(1f, 0.5f);
        Assert.False(tentacle.gameObject.activeSelf);

        // Walking back in raises it again at once.
        Host.Touch(Col(player), Col(water));
        Assert.True(tentacle.gameObject.activeSelf);
    }
}
