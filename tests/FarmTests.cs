/*
 * Tests the farm game's scripts under xUnit by driving a simulated frame host: each test builds
 * only the scene objects it needs, feeds buttons, keys, axes or sticks, steps or runs time, then
 * checks the resulting state. Farm wires the normal level's HUD, workbench, closet, recycler,
 * pause manager, player, pause buttons and achievements to one another. Helpers such as Plot,
 * Well, Bar, Steps and TiltCamera hang further pieces off that level or off a bare manager. Fields
 * that differ between script variants are read and written by name through Get and Set.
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
using UnityEngine.UI;
using Xunit;
using static Build;

public class FarmTests
{
    /// <summary>
    /// xUnit makes a new instance for every test, so this reset runs before each one and nothing
    /// one test leaves in the host carries into the next.
    /// </summary>
    public FarmTests() { Host.Reset(); }

    // Random's seed for which the first crop's harvest roll is 35 or less.
    const int BonusSeed = 400;

    // The normal level as it is wired: the HUD, the player, the pause menu and what the pause menu checks.
    sealed class Level
    {
        /// <summary>
        /// Plots, the well, the first seed, the hotbar and the player all point at this one
        /// manager, so the money, water and seed counts asserted through it are the ones those
        /// scripts change.
        /// </summary>
        public moneyCount hud;
        public playerController player;
        public pauseGame pause;
        public mainMenu menu;
        /// <summary>
        /// The workbench, closet and recycler are also handed to the pause manager, and their open
        /// flags are what stop Start from pausing in the blocker test.
        /// </summary>
        public shopManager shop;
        public closet closet;
        public recycler recycler;
        public AchievementTest achievements;
        /// <summary>
        /// The player's CharacterController is the collider passed to Host.Touch and Host.Untouch,
        /// so trigger scripts see the player as the one entering or leaving.
        /// </summary>
        public Collider body { get { return player.GetComponent<CharacterController>(); } }
    }

    // The coin text, the water bar and its edge, on the level's moneyCount or the second level's GameManager2.
    static T Manager<T>(float maxWater = 50f) where T : MonoBehaviour
    {
        // The edge is made outside the lambda so it can be captured; the dry-water tests watch it
        // hide once water reaches zero.
        GameObject edge = new GameObject("WaterEdge");
        return Make<T>("GameManager", m =>
        {
            // Set is used instead of direct assignment so the same setup fits both moneyCount and
            // GameManager2.
            Set(m, "text", Make<TextMeshProUGUI>("Coins"));
            Set(m, "waterBar", Make<Slider>("WaterBar"));
            // The default of 50 is the cap the well and crop tests run into; the HUD tests pass
            // 30.
            Set(m, "maxWater", maxWater);
            Set(m, "waterEdge", edge);
        });
    }

    static Level Farm()
    {
        var l = new Level();
        // Pause and game-over screens move the selection, and the tests read it back through
        // EventSystem.current.
        Make<EventSystem>("EventSystem");
        l.hud = Manager<moneyCount>();
        l.shop = Make<shopManager>("Workbench");
        l.closet = Make<closet>("Closet");
        l.recycler = Make<recycler>("Recycler");
        // The pause manager is built before the player so the player can point at it; the
        // back-link to the player is set once both exist.
        l.pause = Make<pauseGame>("PauseManager", p =>
        {
            p.pauseMenu = Off("PauseMenu");
            // All four button sounds share one source.
            p.button1 = p.button2 = p.button3 = p.button4 = Make<AudioSource>("ButtonSound");
            p.openPause = Make<AudioSource>("OpenPause");
            p.closePause = Make<AudioSource>("ClosePause");
            p.optionsMenu = Make<Animator>("PauseOptions");
            p.shopManager = l.shop;
            p.closet = l.closet;
            p.recycler = l.recycler;
            // This is the object the pause test expects to be selected when the menu opens.
            p.menuFirstButton = Button("Resume").gameObject;
            p.canPause = true;
        });
        l.player = Make<playerController>("Player", p =>
        {
            p.tag = "Player";
            p.gameObject.AddComponent<CharacterController>();
            p.playerSprite = new GameObject("PlayerSprite");
            p.animate = Make<Animator>("PlayerAnimator");
            p.playerWalk = Asset<AnimationClip>("walk");
            p.dashParticles = Make<ParticleSystem>("Dash");
            // The base speed of 5 is what the movement numbers come from: 1 s at full axis moves 5
            // units, and a half stick moves 2.5.
            p.speed = p.regularSpeed = 5f;
            p.timeWaitCooldownRun = 1f;
            p.cooldownRun = 50f;
            // Stamina starts full, so 2 s of sprinting leaves roughly 60 in the sprint test.
            p.stamina = p.maxStamina = 100f;
            p.staminaBar = Make<Image>("StaminaBar");
            p.fullColor = Color.green;
            p.rechargingColor = Color.red;
            // canMove starts true; the death test checks that it turns false only after the death
            // delay.
            p.canMove = p.timeIsRunning = true;
            p.moneyCount = l.hud;
            p.totalMoneyTMP = Make<TextMeshProUGUI>("TotalMoney");
            p.survivedTimeTMP = Make<TextMeshProUGUI>("SurvivedTime");
            p.impulse = Make<CinemachineImpulseSource>("Impulse");
            p.pauseGame = l.pause;
            p.deadFace = Off("DeadFace");
            p.panicFace = new GameObject("PanicFace");
            p.megaPanicFace = new GameObject("MegaPanicFace");
            p.timerMinutes = new GameObject("TimerMinutes");
            // The timer test expects TimerMinutes to be active under an hour and to swap with
            // TimerHours once an hour passes.
            p.timerHours = Off("TimerHours");
        });
        // The pause manager reads the player's death flags and sets pauseDelay on resume, so this
        // link has to exist before any Start press.
        l.pause.playerController = l.player;
        l.menu = Make<mainMenu>("PauseButtons", m =>
        {
            m.pauseGame = l.pause;
            m.retryButtonAudio = Make<AudioSource>("RetrySound");
            m.clickSFX = Asset<AudioClip>("click");
        });
        l.achievements = Make<AchievementTest>("Achievements", a =>
        {
            a.shopManager = l.shop;
            a.moneyCount = l.hud;
            a.playerController = l.player;
        });
        return l;
    }

    /// <summary>
    /// GetField sees public instance fields only, and the ?. skips the write when the name is
    /// missing, so a field a variant lacks is passed over without error.
    /// </summary>
    static void Set(object o, string field, object value) { o.GetType().GetField(field)?.SetValue(o, value); }
    /// <summary>
    /// There is no null check here, so reading a missing field throws. The value comes back boxed,
    /// so the asserts compare with Equals and the types must match exactly: int against int, float
    /// against float.
    /// </summary>
    static object Get(object o, string field) { return o.GetType().GetField(field).GetValue(o); }

    // A plot as the level holds it: its trigger and dirt on itself, the stage models hidden, its own
    // sounds and particles, and the level's game manager, workbench, achievements and player.
    static T Plot<T>(Level l, Component gameManager = null) where T : MonoBehaviour
    {
        // The plot is named after its type, and each public field is filled by its type with a
        // fresh object named after the field. Dirt and Assert.Equal can then check names such as
        // "CroppedDirt". Fields of other types keep their defaults.
        return Make<T>(typeof(T).Name, p =>
        {
            p.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            p.gameObject.AddComponent<MeshRenderer>();
            foreach (FieldInfo f in typeof(T).GetFields())
            {
                if (f.FieldType == typeof(GameObject)) f.SetValue(p, Off(f.Name));
                else if (f.FieldType == typeof(Animator)) f.SetValue(p, Make<Animator>(f.Name));
                else if (f.FieldType == typeof(ParticleSystem)) f.SetValue(p, Make<ParticleSystem>(f.Name));
                else if (f.FieldType == typeof(AudioSource)) f.SetValue(p, Make<AudioSource>(f.Name));
                else if (f.FieldType == typeof(AudioClip)) f.SetValue(p, Asset<AudioClip>(f.Name));
                else if (f.FieldType == typeof(Material)) f.SetValue(p, Asset<Material>(f.Name));
            }
            // These links are set by name after the loop because they point at the plot itself or
            // at shared level objects. This in particular overwrites the GameObject the loop just
            // made for it.
            Set(p, "This", p.gameObject);
            // A null manager falls back to the level HUD; only the second-level crop row passes a
            // GameManager2.
            Set(p, "gameManager", (gameManager ?? l.hud).gameObject);
            Set(p, "shopManager", l.shop);
            Set(p, "achievementTest", l.achievements);
            Set(p, "playerTransform", l.player.transform);
        });
    }

    /// <summary>
    /// The button is held for exactly one Step and then released, so a script reacting to a press
    /// sees one press. Tests that need a held button call PressButton and ReleaseButton themselves.
    /// </summary>
    static void Tap(string button) { Host.PressButton(button); Host.Step(); Host.ReleaseButton(button); }
    static void Tap(KeyCode key) { Host.Press(key); Host.Step(); Host.Release(key); }

    // What a player does at a plot until the crop is ripe: plants, then waters each stage once it has grown.
    static void Ripen(int waterings, float wait)
    {
        // After each watering, wait + 0.5 s passes in half-second steps. For the first crop, wait
        // 10 gives 10.5 s, just past the point where the next stage shows (it is still absent at
        // 9.5 s).
        Tap("Plant");
        for (int i = 0; i < waterings; i++) { Tap("Water"); Host.Run(wait + 0.5f, 0.5f); }
    }

    /// <summary>
    /// The Water press on a ripe crop harvests it. The 0.8 s run covers the time during which the
    /// first crop test shows replanting is refused.
    /// </summary>
    static void Harvest() { Tap("Water"); Host.Run(0.8f, 0.1f); }

    /// <summary>
    /// The name compared is the material asset's name as given in Plot, e.g. "Dirt", "CroppedDirt"
    /// or "WetCroppedDirt".
    /// </summary>
    static string Dirt(Component plot) { return plot.GetComponent<MeshRenderer>().material.name; }

    // Coins and water HUD

    [Fact]
    public void TheHudShowsCoinsAndEasesTheWaterBarAndHidesTheEdgeWhenDry()
    {
        moneyCount hud = Manager<moneyCount>(30f);
        // The first step fills water to the 30 maximum while the bar still shows 0, because the
        // bar eases toward its target instead of jumping.
        Host.Step();
        Assert.Equal(30f, hud.water);
        Assert.Equal(0f, hud.waterBar.value);

        hud.count = 7;
        hud.water = 15f;
        Host.Step();
        Assert.Equal("7", hud.text.text);
        // One step after setting 15 of 30, the bar has covered only a small part of the way to 15
        // / 30 = 0.5.
        Assert.InRange(hud.waterBar.value, 0.01f, 0.1f);
        Host.Run(3f);
        // After 3 s it has settled on 0.5 to two decimals.
        Assert.Equal(0.5f, hud.waterBar.value, 2);

        hud.water = 0f;
        // The edge stays shown for at least 0.4 s after water runs dry and is hidden by 0.6 s.
        Host.Run(0.4f);
        Assert.True(hud.waterEdge.activeSelf);
        Host.Run(0.2f);
        Assert.False(hud.waterEdge.activeSelf);
    }

    [Fact]
    public void WaterIsCappedOnlyAtTheTopAndTheEdgeHidesOnce()
    {
        moneyCount hud = Manager<moneyCount>(30f);
        Host.Step();
        // A value above the maximum is clamped back to 30 within one step.
        hud.water = 45f;
        Host.Step();
        Assert.Equal(30f, hud.water);
        // A negative value is kept as it is: there is no lower clamp.
        hud.water = -7f;
        Host.Run(1f);
        Assert.Equal(-7f, hud.water);
        Assert.False(hud.waterEdge.activeSelf);

        // The edge hides once per emptying; switched back on while still dry, it stays on.
        hud.waterEdge.SetActive(true);
        Host.Run(1f);
        Assert.True(hud.waterEdge.activeSelf);
    }

    [Fact]
    public void TheSecondLevelsManagerHasTheSameHudAndItsTestKeys()
    {
        // With the default maximum of 50, the first step fills water to 50.
        GameManager2 m = Manager<GameManager2>();
        Host.Step();
        Assert.Equal(50f, m.water);

        // Keys 8, 9 and 5 together bring the shown count to 100.
        Tap(KeyCode.Keypad8);
        Tap(KeyCode.Keypad9);
        Tap(KeyCode.Keypad5);
        Host.Step();
        Assert.Equal("100", m.text.text);
        // Keypad6 zeroes the count at once, without an extra step.
        Tap(KeyCode.Keypad6);
        Assert.Equal(0, m.count);

        // Keypad4 takes 50 each press and has no floor: 50, then 0, then -50.
        Tap(KeyCode.Keypad4);
        Assert.Equal(0f, m.water);
        Host.Run(0.6f);
        Assert.False(m.waterEdge.activeSelf);
        Tap(KeyCode.Keypad4);
        Assert.Equal(-50f, m.water);
        // Keypad7 restores water to the 50 maximum.
        Tap(KeyCode.Keypad7);
        Assert.Equal(50f, m.water);

        // Keypad3 sets timeScale to 1.2, and fixedDeltaTime follows as 0.01 × timeScale = 0.012.
        Tap(KeyCode.Keypad3);
        Assert.Equal(1.2f, Time.timeScale, 4);
        Assert.Equal(0.012f, Time.fixedDeltaTime, 4);
        // With LeftControl held, the same key lands timeScale on 11.4.
        Host.Press(KeyCode.LeftControl);
        Tap(KeyCode.Keypad3);
        Host.Release(KeyCode.LeftControl);
        Assert.Equal(11.4f, Time.timeScale, 4);
        // Keypad2 followed by Keypad1 leaves 0.9, with fixedDeltaTime again 0.01 × timeScale =
        // 0.009.
        Tap(KeyCode.Keypad2);
        Tap(KeyCode.Keypad1);
        Assert.Equal(0.9f, Time.timeScale, 4);
        Assert.Equal(0.009f, Time.fixedDeltaTime, 4);
        // At 0.1, Keypad1 changes nothing, so that key does not take the scale below 0.1.
        Time.timeScale = 0.1f;
        Tap(KeyCode.Keypad1);
        Assert.Equal(0.1f, Time.timeScale, 4);

        // Keypad0 deletes this saved flag outright; HasKey turns false.
        PlayerPrefs.SetInt("MonsterNoteSpawned", 1);
        Tap(KeyCode.Keypad0);
        Assert.False(PlayerPrefs.HasKey("MonsterNoteSpawned"));
    }

    // Player

    [Fact]
    public void ThePlayerWalksByTheAxesAndFacesTheWayItGoes()
    {
        // The full level is built so the player has its HUD, pause manager and sprite wired in.
        Level l = Farm();
        playerController p = l.player;
        Host.Step();
        Assert.False(p.animate.GetBool("isRun"));

        // Axis -1 at speed 5 for 1 s puts x at -5. The sprite's x scale is +0.192 when facing
        // left.
        Host.SetAxis("Horizontal", -1f);
        Host.Run(1f);
        Assert.Equal(-5f, p.transform.position.x, 3);
        Assert.True(p.animate.GetBool("isRun"));
        Assert.Equal(0.192f, p.playerSprite.transform.localScale.x);

        // The flip to -0.192 happens within the first step of moving right.
        Host.SetAxis("Horizontal", 1f);
        Host.Step();
        Assert.Equal(-0.192f, p.playerSprite.transform.localScale.x);

        // isRun clears on the first step with no input.
        Host.SetAxis("Horizontal", 0f);
        Host.Step();
        Assert.False(p.animate.GetBool("isRun"));
    }

    [Fact]
    public void KeysAndStickTogetherNeverBeatFullSpeed()
    {
        Level l = Farm();
        Gamepad pad = Host.ConnectGamepad();
        Host.Step();
        // Keys (1, 1) plus stick (1, 0) sum to (2, 1) on x and z. The asserts expect that 2:1
        // direction kept, but a distance of exactly 5 after 1 s: the combined input never moves
        // faster than the base speed.
        Host.SetAxis("Horizontal", 1f);
        Host.SetAxis("Vertical", 1f);
        Host.SetStick(pad.leftStick, new Vector2(1f, 0f));
        Host.Run(1f);
        Vector3 at = l.player.transform.position;
        Assert.Equal(5f, at.magnitude, 3);
        Assert.Equal(2f, at.x / at.z, 3);

        Host.SetAxis("Horizontal", 0f);
        Host.SetAxis("Vertical", 0f);
        // A half-tilted stick alone moves half speed, 0.5 × 5 = 2.5 along -z, so input shorter
        // than 1 is not stretched to full length.
        Host.SetStick(pad.leftStick, new Vector2(0f, -0.5f));
        Host.Run(1f);
        Assert.Equal(at.z - 2.5f, l.player.transform.position.z, 3);
    }

    [Fact]
    public void SprintDrainsStaminaAndComesBackOnlyWhenFull()
    {
        Level l = Farm();
        playerController p = l.player;
        Host.Step();
        // Holding Run raises speed to 8.2 and drains stamina by about 20 per second: 100 falls to
        // roughly 60 after 2 s.
        Host.PressButton("Run");
        Host.Run(2f);
        Assert.Equal(8.2f, p.speed, 3);
        Assert.True(p.dashParticles.isPlaying);
        Assert.InRange(p.stamina, 59f, 61f);

        // By 5.1 s of holding, the sprint has ended on its own. Speed is back to 5 and the bar
        // shows the recharging color.
        Host.Run(3.1f);
        Host.ReleaseButton("Run");
        Assert.Equal(5f, p.speed);
        Assert.False(p.isRunning);
        Assert.False(p.dashParticles.isPlaying);
        Assert.Equal(Color.red, p.staminaBar.color);

        // Stamina is still exactly 0 after another 0.8 s, so the recharge waits before it starts.
        Host.Run(0.8f);
        Assert.Equal(0f, p.stamina);
        // After 0.8 s more it is partway up, between 20 and 40.
        Host.Run(0.8f);
        Assert.InRange(p.stamina, 20f, 40f);
        // A Run tap while stamina is not full does not sprint.
        Tap("Run");
        Assert.Equal(5f, p.speed);

        // Only once stamina reaches 100 does the bar turn back to full color and Run work again.
        Host.Run(1.6f);
        Assert.Equal(100f, p.stamina);
        Assert.Equal(Color.green, p.staminaBar.color);
        Tap("Run");
        Assert.Equal(8.2f, p.speed, 3);
    }

    [Fact]
    public void SpeedStaysInRangeAndSprintWaitsForThePauseToClear()
    {
        Level l = Farm();
        playerController p = l.player;
        Gamepad pad = Host.ConnectGamepad();
        Host.Step();
        // Speed is held between 1.5 and 20 each frame: 30 becomes 20 and 0.5 becomes 1.5.
        p.speed = 30f;
        Host.Step();
        Assert.Equal(20f, p.speed);
        p.speed = 0.5f;
        Host.Step();
        Assert.Equal(1.5f, p.speed);

        p.speed = 5f;
        // Run is ignored while the game is paused.
        l.pause.isPaused = true;
        Tap("Run");
        l.pause.isPaused = false;
        // Run is also ignored while pauseDelay is set after a resume.
        p.pauseDelay = true;
        Tap("Run");
        Assert.Equal(5f, p.speed);
        // With both clear, the gamepad's east button sprints just like the Run button.
        p.pauseDelay = false;
        Host.Press(pad.buttonEast);
        Host.Step();
        Assert.Equal(8.2f, p.speed, 3);
    }

    [Fact]
    public void WithGravityThePlayerFallsUntilGroundIsWithinOneBelow()
    {
        Level l = Farm();
        // Without ground, a fall from y = 3 lasting 0.5 s ends between 1.5 and 2 and the player is
        // not grounded.
        l.player.useGravity = true;
        l.player.transform.position = new Vector3(0f, 3f, 0f);
        Host.Run(0.5f);
        Assert.False(l.player.isGrounded);
        Assert.InRange(l.player.transform.position.y, 1.5f, 2f);

        // The ground is a box 1 unit tall. The player settles between 1 and 1.5 and is grounded,
        // matching the rule that ground within one unit below counts.
        Make<BoxCollider>("Ground", g => g.size = new Vector3(20f, 1f, 20f));
        Host.Run(1f);
        Assert.True(l.player.isGrounded);
        float y = l.player.transform.position.y;
        Assert.InRange(y, 1f, 1.5f);
        // Once grounded, a further second changes y not at all.
        Host.Run(1f);
        Assert.Equal(y, l.player.transform.position.y);
    }

    /// <summary>
    /// The rows give the delay before the death effects: 0.4 s for isDead and 0.01 s for
    /// isDeadInstantly. The test then runs delay + 0.1 s.
    /// </summary>
    [Theory]
    [InlineData(false, 0.4f)]
    [InlineData(true, 0.01f)]
    public void DeathFillsTheScreenFreezesThePlayerAndShakesOnce(bool instantly, float delay)
    {
        Level l = Farm();
        playerController p = l.player;
        // The total shown on death is count plus totalMoney: 12 + 30 = 42.
        l.hud.count = 12;
        l.hud.totalMoney = 30;
        Host.Step();
        // 3725.5 s is 1 h, 2 min and 5.5 s, which is shown as "01:02:05" with the fraction
        // dropped.
        p.timeAlive = 3725.5f;
        if (instantly) p.isDeadInstantly = true; else p.isDead = true;
        Host.Step();
        Assert.Equal("42", p.totalMoneyTMP.text);
        Assert.Equal("01:02:05", p.survivedTimeTMP.text);
        // The texts are filled on the first step, but movement is not frozen until the delay
        // passes.
        Assert.True(p.canMove);

        Host.Run(delay + 0.1f);
        Assert.False(p.canMove);
        Assert.True(p.deadFace.activeSelf);
        Assert.False(p.panicFace.activeSelf || p.megaPanicFace.activeSelf);
        Assert.True(p.animate.IsTriggerSet("dead"));
        // The shake uses a force of 0.5.
        Assert.True(p.impulse.impulses > 0);
        Assert.Equal(0.5f, p.impulse.lastForce);

        // After the first shake, later frames add no more impulses.
        Host.Run(0.5f);
        int shakes = p.impulse.impulses;
        // Movement input is ignored after death and the survival clock stops at its death value.
        Host.SetAxis("Horizontal", 1f);
        Host.Run(1f);
        Assert.Equal(shakes, p.impulse.impulses);
        Assert.Equal(0f, p.transform.position.x);
        Assert.Equal(3725.5f, p.timeAlive);
    }

    [Fact]
    public void SurvivingSavesTheRunAndTheTimerGoesToHoursPastAnHour()
    {
        Level l = Farm();
        playerController p = l.player;
        // TimerDisplay reads timeAlive from the player and writes it into this text.
        TextMeshProUGUI shown = Make<TextMeshProUGUI>("Timer");
        Make<TimerDisplay>("TimerDisplay", t => { t.timerText = shown; t.timeScript = p; });
        // Under an hour the format is minutes, seconds and tenths, e.g. 3599.5 shows as "59:59.5",
        // with the minutes object active.
        p.timeAlive = 3599.5f;
        Host.Step();
        Assert.StartsWith("59:59.5", shown.text);
        Assert.True(p.timerMinutes.activeSelf);

        // At 3600.1 s the format switches to hours and the two timer objects swap.
        Host.Run(0.6f);
        Assert.StartsWith("01:00:00.", shown.text);
        Assert.False(p.timerMinutes.activeSelf);
        Assert.True(p.timerHours.activeSelf);

        l.hud.count = 5;
        l.hud.totalMoney = 20;
        p.timeAlive = 65.25f;
        // playerSurvived saves the total as a string, 5 + 20 = "25", and the time in whole
        // seconds: 65.25 is saved as "00:01:05".
        p.playerSurvived();
        Assert.Equal("25", PlayerPrefs.GetString("totalMoney"));
        Assert.Equal("00:01:05", PlayerPrefs.GetString("totalTime"));
        // The display goes back to the minutes format, "01:05.25", but the hours object stays
        // active: the swap is not undone when time drops below an hour.
        Host.Step();
        Assert.Equal("01:05.25", shown.text);
        Assert.True(p.timerHours.activeSelf);
    }

    // Pause and game over

    [Fact]
    public void StartPausesAndPressingAgainOrResumeResumes()
    {
        Level l = Farm();
        pauseGame pause = l.pause;
        Gamepad pad = Host.ConnectGamepad();
        // The motors are set so the test can see pausing zero the rumble.
        pad.SetMotorSpeeds(0.5f, 0.8f);
        Host.Step();
        // These two sources are set to ignore the listener pause so the open and close sounds can
        // still play while AudioListener.pause is on.
        Assert.True(pause.openPause.ignoreListenerPause && pause.closePause.ignoreListenerPause);

        // One Start press pauses everything: timeScale 0, paused audio, the menu shown with its
        // first button selected, and the gamepad motors stopped.
        Tap("Start");
        Assert.True(pause.isPaused);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(AudioListener.pause);
        Assert.True(pause.pauseMenu.activeSelf);
        Assert.Same(pause.menuFirstButton, EventSystem.current.currentSelectedGameObject);
        Assert.True(pause.openPause.isPlaying);
        Assert.Equal(0f, pad.highFrequencyMotorSpeed);

        // The gamepad's own start button also toggles the pause. Closing resets the options
        // animator and sets pauseDelay, which clears within 0.4 s.
        Host.Press(pad.startButton);
        Host.Step();
        Host.Release(pad.startButton);
        Assert.False(pause.isPaused);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(AudioListener.pause);
        Assert.False(pause.pauseMenu.activeSelf);
        Assert.True(pause.closePause.isPlaying);
        Assert.Equal("OptionsWaiting", pause.optionsMenu.currentState);
        Assert.True(l.player.pauseDelay);
        Host.Run(0.4f);
        Assert.False(l.player.pauseDelay);

        // The menu's Resume undoes the pause just as a second Start press does.
        Tap("Start");
        l.menu.Resume();
        Assert.False(pause.isPaused);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(pause.pauseMenu.activeSelf);
    }

    [Fact]
    public void NoPauseWhileAMenuIsOpenThePlayerIsDeadOrPausingIsOff()
    {
        Level l = Farm();
        Host.Step();
        // Each entry sets or clears one condition that must stop Start from pausing.
        var blockers = new Action<bool>[]
        {
            b => l.pause.canPause = !b,
            b => l.closet.closetOpen = b,
            b => l.recycler.open = b,
            b => l.player.isDead = b,
            b => l.player.isDeadInstantly = b,
        };
        // Each blocker is switched on alone, Start is tried, and the blocker is cleared again
        // before the next.
        foreach (Action<bool> block in blockers)
        {
            block(true);
            Tap("Start");
            Assert.False(l.pause.isPaused);
            block(false);
        }

        // Closing the shop leaves a short window in which Start is still ignored; after 0.4 s it
        // pauses again.
        l.shop.isOpen = true;
        Host.Step();
        l.shop.isOpen = false;
        Tap("Start");
        Assert.False(l.pause.isPaused);
        Host.Run(0.4f);
        Tap("Start");
        Assert.True(l.pause.isPaused);
    }

    [Fact]
    public void GameOverButtonsWakeUpRetryReloadsAndMenuGoesBack()
    {
        int builds = 0;
        Level l = null;
        // Each entry gives a build index a name and a builder that runs when that index loads.
        // builds counts the loads of the normal level.
        Host.Scenes[0] = ("MainMenu", () => { });
        Host.Scenes[1] = ("NormalLevel", () => { builds++; l = Farm(); });
        // The nightmare level is the same farm with goNightmare set on the pause buttons.
        Host.Scenes[3] = ("NightmareLevel", () => { l = Farm(); l.menu.goNightmare = true; });
        SceneManager.LoadScene(1);
        Host.Step();

        Button retry = Button("Retry"), menu = Button("Menu");
        // The game-over buttons start disabled and are enabled after g.time, here 2 s.
        Make<gameOverActiveButtons>("GameOver", g => { g.retry = retry; g.menu = menu; g.retryButton = retry.gameObject; g.time = 2f; });
        Host.Step();
        Assert.False(retry.interactable || menu.interactable);
        // They are still disabled at 1.8 s, enabled by 2.1 s, and then Retry is selected.
        Host.Run(1.8f);
        Assert.False(retry.interactable);
        Host.Run(0.3f);
        Assert.True(retry.interactable && menu.interactable);
        Assert.Same(retry.gameObject, EventSystem.current.currentSelectedGameObject);

        // RetryGame plays the click as a one-shot and reloads index 1, which runs the builder a
        // second time.
        l.menu.RetryGame();
        Assert.Same(l.menu.clickSFX, l.menu.retryButtonAudio.lastOneShot);
        Host.Step();
        Assert.Equal(2, builds);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);

        // From both the normal and the nightmare level, MainMenu returns to index 0 and restores
        // timeScale to 1, even though Start had paused it to 0.
        foreach (int level in new[] { 1, 3 })
        {
            SceneManager.LoadScene(level);
            Host.Step();
            Tap("Start");
            l.menu.MainMenu();
            Host.Step();
            Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
            Assert.Equal(1f, Time.timeScale);
        }
    }

    // Well

    static getWater Well(Level l)
    {
        return Make<getWater>("Well", w =>
        {
            w.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            w.gameManager = l.hud.gameObject;
            w.sfx = Off("WellSound");
            w.handle = Make<Animator>("Handle");
            w.bucket = Make<Animator>("Bucket");
            // The well shares the HUD's water edge, so refilling can show it again after it hid.
            w.vialWaterEdge = l.hud.waterEdge;
            w.holdF = Off("HoldF");
        });
    }

    [Fact]
    public void HoldingInteractAtTheWellRefillsWaterAndTurnsTheHandle()
    {
        Level l = Farm();
        getWater well = Well(l);
        Host.Step();
        l.hud.water = 10f;
        // Touching the well shows the hold prompt.
        Host.Touch(l.body, well.GetComponent<Collider>());
        Host.Step();
        Assert.True(well.holdF.activeSelf);

        // Holding Interact draws about 8 water per second, 10 to 18 over 1 s. The handle, bucket
        // and sound run meanwhile and the prompt hides.
        Host.PressButton("Interact");
        Host.Run(1f);
        Assert.Equal(18f, l.hud.water, 1);
        Assert.True(well.handle.GetBool("spin") && well.bucket.GetBool("down"));
        Assert.True(well.sfx.activeSelf);
        Assert.False(well.holdF.activeSelf);

        // Releasing stops everything within one step and keeps the water drawn so far.
        Host.ReleaseButton("Interact");
        Host.Step();
        Assert.False(well.handle.GetBool("spin") || well.bucket.GetBool("down") || well.sfx.activeSelf);
        Assert.True(well.holdF.activeSelf);
        Assert.Equal(18f, l.hud.water, 1);
    }

    [Fact]
    public void TheWellStopsAtTheTopAndWhenThePlayerLeavesAndReArmsTheEdge()
    {
        Level l = Farm();
        getWater well = Well(l);
        Gamepad pad = Host.ConnectGamepad();
        Host.Step();
        // Emptying hides the edge first, so the refill can be seen to show it again.
        l.hud.water = 0f;
        Host.Run(0.6f);
        Assert.False(l.hud.waterEdge.activeSelf);

        Host.Touch(l.body, well.GetComponent<Collider>());
        // The gamepad south button works as Interact and stays held for the rest of the test.
        Host.Press(pad.buttonSouth);
        Host.Run(1f);
        Assert.True(l.hud.waterEdge.activeSelf);
        Assert.Equal(8f, l.hud.water, 1);
        // Leaving the trigger stops drawing, even with the button held, and hides the prompt; 1.1
        // s later water is still 8.
        Host.Untouch(l.body, well.GetComponent<Collider>());
        Host.Step();
        Assert.False(well.handle.GetBool("spin") || well.sfx.activeSelf || well.holdF.activeSelf);
        Host.Run(1.1f);
        Assert.Equal(8f, l.hud.water, 1);

        l.hud.water = 0f;
        Host.Run(0.6f);
        Assert.False(l.hud.waterEdge.activeSelf);

        // From 49, one held second tops out at the 50 maximum and then stops the animations, sound
        // and prompt.
        l.hud.water = 49f;
        Host.Touch(l.body, well.GetComponent<Collider>());
        Host.Run(1f);
        Assert.Equal(50f, l.hud.water);
        Assert.False(well.handle.GetBool("spin") || well.sfx.activeSelf || well.holdF.activeSelf);
    }

    // First seed

    [Fact]
    public void TheFirstSeedGivesFiveSeedsOnceAndOpensTheCabin()
    {
        Level l = Farm();
        GameObject outline = new GameObject("SeedOutline");
        // The outline starts disabled so the test can see touching turn it on.
        outline.AddComponent<Outline>().enabled = false;
        firstSeed seed = Make<firstSeed>("FirstSeed", s =>
        {
            s.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            s.gameObject.AddComponent<AudioSource>();
            s.gameManager = l.hud.gameObject;
            s.thisOne = s.gameObject;
            s.seed1Icon = Off("Seed1Icon");
            s.outlineObj = outline;
            s.sprite = new GameObject("SeedSprite");
            s.shadow = new GameObject("SeedShadow");
            s.doorTriggerExt = Off("DoorTriggerExt");
            s.doorTriggerInt = Off("DoorTriggerInt");
            s.doorColl = new GameObject("DoorBlock");
        });
        Collider trigger = seed.GetComponent<Collider>();
        Host.Step();
        // Touching turns the outline on, and leaving turns it off at once without a step.
        Host.Touch(l.body, trigger);
        Host.Step();
        Assert.True(outline.GetComponent<Outline>().enabled);
        Host.Untouch(l.body, trigger);
        Assert.False(outline.GetComponent<Outline>().enabled);

        // Interact while touching gives 5 first-crop seeds, shows the seed icon, plays the sound,
        // hides the seed and the door block, and turns on both door triggers.
        Host.Touch(l.body, trigger);
        Host.PressButton("Interact");
        Host.Run(0.2f);
        Assert.Equal(5, l.hud.numSeeds1);
        Assert.True(seed.seed1Icon.activeSelf);
        Assert.True(seed.GetComponent<AudioSource>().isPlaying);
        Assert.False(seed.sprite.activeSelf || seed.shadow.activeSelf || seed.doorColl.activeSelf);
        Assert.True(seed.doorTriggerExt.activeSelf && seed.doorTriggerInt.activeSelf);
        Host.Run(0.2f);
        // Unity's overloaded == makes a destroyed object equal null, so this checks that the seed
        // object is gone by 0.4 s and cannot give seeds twice.
        Assert.True(seed == null);
        Assert.Equal(5, l.hud.numSeeds1);
    }

    // Crops

    [Fact]
    public void TheFirstCropIsPlantedWateredThriceGrownAndHarvested()
    {
        Level l = Farm();
        plantCrop plot = Plot<plantCrop>(l);
        Collider trigger = plot.GetComponent<Collider>();
        // seed1Obtained is 10, so this harvest gives no bonus seed; the bonus test shows 10 is the
        // cap.
        l.hud.numSeeds1 = 5;
        l.hud.seed1Obtained = 10;
        Host.Step();
        Host.Touch(l.body, trigger);
        // Touching a plot shows its square outline.
        Assert.True(plot.squareOutline.activeSelf);

        // Planting takes one seed, 5 to 4, shows the first stage, puts cropped dirt down and plays
        // the planting clip.
        Tap("Plant");
        Assert.Equal(4, l.hud.numSeeds1);
        Assert.True(plot.crop1.activeSelf);
        Assert.Equal("CroppedDirt", Dirt(plot));
        Assert.Equal("Plant1_1", plot.plantAnim.currentState);
        Assert.Same(plot.plantingCrop, plot.source.lastOneShot);

        // Each watering costs 5 water and wets the dirt. The next stage is absent at 9.5 s and
        // present at 10.5 s, and then the dirt dries back.
        foreach (GameObject next in new[] { plot.crop2, plot.crop3, plot.getableCrop })
        {
            float water = l.hud.water;
            Tap("Water");
            Assert.Equal(water - 5f, l.hud.water);
            Assert.Equal("WetCroppedDirt", Dirt(plot));
            Host.Run(9.5f, 0.5f);
            Assert.False(next.activeSelf);
            Host.Run(1f, 0.5f);
            Assert.True(next.activeSelf);
            Assert.Equal("CroppedDirt", Dirt(plot));
        }
        // After three stages the crop is ripe on its last animation state, with the third model
        // hidden.
        Assert.Equal("Plant1_4", plot.plantAnim.currentState);
        Assert.False(plot.crop3.activeSelf);

        // The harvest pays 3 coins and returns the planted seed (4 back to 5). It plays the coin
        // animation and particles and adds one harvest.
        Tap("Water");
        Assert.Equal(3, l.hud.count);
        Assert.Equal(5, l.hud.numSeeds1);
        Assert.Equal("moneyRiseAnim", plot.coinUI.currentState);
        Assert.True(plot.coinParticle1.isPlaying);
        Assert.Equal(1, l.achievements.harvested);
        Assert.False(plot.getableCrop.activeSelf);
        Assert.Equal("Dirt", Dirt(plot));
        // A Plant press right after the harvest is refused; 0.8 s later it plants again.
        Tap("Plant");
        Assert.Equal(5, l.hud.numSeeds1);
        Host.Run(0.8f);
        Tap("Plant");
        Assert.Equal(4, l.hud.numSeeds1);

        Host.Untouch(l.body, trigger);
        Assert.False(plot.squareOutline.activeSelf);
    }

    /// <summary>
    /// The columns are: seed number, water per stage, seconds per stage, pay with no upgrades, and
    /// the extra pay once numOfUpgrade4 is 2. For the third crop that is 9 + 8 + 8 = 25 water and
    /// 30 s stages, paying 18 and then 24 more.
    /// </summary>
    [Theory]
    [InlineData(typeof(plantCrop2), 2, "7 7 7", 20f, 10, 14)]
    [InlineData(typeof(plantCrop3), 3, "9 8 8", 30f, 18, 24)]
    [InlineData(typeof(plantCrop4), 4, "14 13", 50f, 32, 40)]
    [InlineData(typeof(plantCrop1_lvl2), 1, "5 5 5", 10f, 3, 3)]
    public void EachCropTakesItsWaterAndTimeAndPays(Type type, int seed, string costs, float wait, int pay, int payAfterTwoUpgrades)
    {
        Level l = Farm();
        // Only the second-level first crop runs on a GameManager2; the other rows use the level
        // HUD.
        Component manager = type == typeof(plantCrop1_lvl2) ? Manager<GameManager2>() : l.hud;
        // Plot is a private static generic method, so reflection builds Plot<type> for the row's
        // type.
        var plot = (MonoBehaviour)typeof(FarmTests).GetMethod(nameof(Plot), BindingFlags.NonPublic | BindingFlags.Static)
            .MakeGenericMethod(type).Invoke(null, new object[] { l, manager });
        // Two seeds allow one planting in each round.
        Set(manager, "numSeeds" + seed, 2);
        Host.Step();
        Host.Touch(l.body, plot.GetComponent<Collider>());

        Tap("Plant");
        Assert.Equal(1, Get(manager, "numSeeds" + seed));
        foreach (string cost in costs.Split(' '))
        {
            float water = (float)Get(manager, "water");
            Tap("Water");
            Assert.Equal(water - float.Parse(cost), Get(manager, "water"));
            // A second Water press 0.5 s before the stage time is refused: water is unchanged.
            Host.Run(wait - 0.5f, 0.5f);
            Tap("Water");
            Assert.Equal(water - float.Parse(cost), Get(manager, "water"));
            Host.Run(1f, 0.5f);
        }
        Tap("Water");
        Assert.Equal(pay, Get(manager, "count"));
        Host.Run(0.8f, 0.1f);

        // The second round refills water to 50 and repeats the same stages with two upgrades
        // bought.
        l.shop.numOfUpgrade4 = 2;
        Set(manager, "water", 50f);
        Ripen(costs.Split(' ').Length, wait);
        Harvest();
        Assert.Equal(pay + payAfterTwoUpgrades, Get(manager, "count"));
        // Each row ends with 0 seeds: both plantings took one and none came back.
        Assert.Equal(0, Get(manager, "numSeeds" + seed));
    }

    [Fact]
    public void TheFifthCropFruitsThreeTimesWithARegrowBetween()
    {
        Level l = Farm();
        plantCrop5 plot = Plot<plantCrop5>(l);
        // One seed is enough, because this plot fruits three times from one planting.
        l.hud.numSeeds5 = 1;
        Host.Step();
        Host.Touch(l.body, plot.GetComponent<Collider>());
        Tap("Plant");
        // There are four waterings of 8 each, 50 − 32 = 18 water left. The fruit is absent at 20.5
        // s and present by 21.5 s.
        for (int i = 0; i < 4; i++)
        {
            Tap("Water");
            Host.Run(20.5f, 0.5f);
            Assert.False(plot.fruit.activeSelf);
            Host.Run(1f, 0.5f);
        }
        Assert.Equal(50f - 32f, l.hud.water);
        Assert.True(plot.fruit.activeSelf && plot.getableCrop.activeSelf);

        // Each harvest pays 30 coins and hides the fruit. Between harvests a regrow watering costs
        // 6, 18 to 12 to 6, and the fruit returns between 7.5 and 8.5 s.
        for (int harvest = 1; harvest <= 3; harvest++)
        {
            Tap("Water");
            Assert.Equal(30 * harvest, l.hud.count);
            Assert.False(plot.fruit.activeSelf);
            if (harvest == 3) break;
            // The harvest counter does not move until the third harvest.
            Assert.Equal(0, l.achievements.harvested);
            // The 0.1 s gap keeps the harvest press and the regrow watering press apart.
            Host.Run(0.1f);
            Tap("Water");
            Assert.Equal(18f - 6f * harvest, l.hud.water);
            Host.Run(7.5f, 0.5f);
            Assert.False(plot.fruit.activeSelf);
            Host.Run(1f, 0.5f);
            Assert.True(plot.fruit.activeSelf);
        }
        // After the third harvest the plot is counted once, goes back to plain dirt, and can be
        // planted again 0.8 s later.
        Assert.Equal(1, l.achievements.harvested);
        Assert.Equal("Dirt", Dirt(plot));
        Assert.False(plot.getableCrop.activeSelf);
        Host.Run(0.8f);
        Assert.True(plot.cropable);
    }

    [Fact]
    public void APausedGameWatersNoCropUntilItResumes()
    {
        Level l = Farm();
        plantCrop plot = Plot<plantCrop>(l);
        l.hud.numSeeds1 = 1;
        Host.Step();
        Host.Touch(l.body, plot.GetComponent<Collider>());
        Tap("Plant");
        float water = l.hud.water;
        // While paused, Water neither takes water nor clears wetable1.
        Tap("Start");
        Tap("Water");
        Assert.Equal(water, l.hud.water);
        Assert.True(plot.wetable1);
        // After the menu's Resume, the same press waters: 5 water is taken.
        l.menu.Resume();
        Tap("Water");
        Assert.Equal(water - 5f, l.hud.water);
        Assert.False(plot.wetable1);
    }

    [Fact]
    public void WateringNeedsWaterLeftAndPlantingNeedsTheSeedOfThePlot()
    {
        Level l = Farm();
        plantCrop plot = Plot<plantCrop>(l);
        plantCrop3 plot3 = Plot<plantCrop3>(l);
        Gamepad pad = Host.ConnectGamepad();
        l.hud.numSeeds2 = 3;
        Host.Step();
        Host.Touch(l.body, plot.GetComponent<Collider>());
        // The first-crop plot refuses planting when only second-crop seeds are held.
        Tap("Plant");
        Assert.False(plot.crop1.activeSelf);

        // With a first seed, the gamepad west button plants like Plant does.
        l.hud.numSeeds1 = 1;
        Host.Press(pad.buttonWest);
        Host.Step();
        Host.Release(pad.buttonWest);
        Assert.True(plot.crop1.activeSelf);
        // 0.5 water is refused; exactly 5 is accepted and leaves 0.
        l.hud.water = 0.5f;
        Tap("Water");
        Assert.True(plot.wetable1);
        l.hud.water = 5f;
        Host.Press(pad.buttonSouth);
        Host.Step();
        Host.Release(pad.buttonSouth);
        Assert.Equal(0f, l.hud.water);
        Assert.False(plot.wetable1);
        Host.Untouch(l.body, plot.GetComponent<Collider>());

        // On the third crop, the second stage needs 8: after 30.5 s of growth, 7 is refused and 8
        // is accepted.
        l.hud.numSeeds3 = 1;
        l.hud.water = 50f;
        Host.Touch(l.body, plot3.GetComponent<Collider>());
        Tap("Plant");
        Tap("Water");
        Host.Run(30.5f, 0.5f);
        l.hud.water = 7f;
        Tap("Water");
        Assert.True(plot3.wetable2);
        l.hud.water = 8f;
        Tap("Water");
        Assert.Equal(0f, l.hud.water);
    }

    // Each watering is refused short of the water it takes, and taken in full once that much is held;
    // the fifth crop's last two are the regrow waterings after a harvest.
    [Theory]
    [InlineData(typeof(plantCrop3), 3, "9 8 8", 30f)]
    [InlineData(typeof(plantCrop4), 4, "14 13", 50f)]
    [InlineData(typeof(plantCrop5), 5, "8 8 8 8 6 6", 21f)]
    public void AWateringNeedsAllTheWaterItTakes(Type type, int seed, string costs, float wait)
    {
        Level l = Farm();
        // A null manager makes Plot fall back to the level HUD.
        var plot = (MonoBehaviour)typeof(FarmTests).GetMethod(nameof(Plot), BindingFlags.NonPublic | BindingFlags.Static)
            .MakeGenericMethod(type).Invoke(null, new object[] { l, null });
        Set(l.hud, "numSeeds" + seed, 1);
        Host.Step();
        Host.Touch(l.body, plot.GetComponent<Collider>());
        Tap("Plant");
        // Each stage is tried first with one unit too little and then with exactly its cost.
        foreach (float cost in costs.Split(' ').Select(float.Parse))
        {
            l.hud.water = cost - 1f;
            Tap("Water");
            // For the fifth crop's regrow rounds, the first of these presses harvests the ripe
            // fruit and the second is the watering that is refused. On other rounds both presses
            // are refused.
            Host.Run(0.1f);
            Tap("Water");
            Assert.Equal(cost - 1f, l.hud.water);
            l.hud.water = cost;
            Tap("Water");
            Assert.Equal(0f, l.hud.water);
            // Each stage is given its growth time plus 0.5 s before the next round.
            Host.Run(wait + 0.5f, 0.5f);
        }
    }

    [Fact]
    public void TheFirstCropPaysHalfTheNewUpgradesAndGivesBonusSeedsUpToTen()
    {
        Level l = Farm();
        plantCrop plot = Plot<plantCrop>(l);
        l.hud.numSeeds1 = 1;
        l.hud.seed1Obtained = 10;
        Host.Step();
        Host.Touch(l.body, plot.GetComponent<Collider>());

        // Coins build up over the rounds: 3, 7, 12, then 19.
        int coins = 0;
        // The pairs are numOfUpgrade4 and the pay per harvest: 1 gives 3, 3 gives 4, 4 gives 5 and
        // 8 gives 7.
        foreach ((int upgrades, int pay) in new[] { (1, 3), (3, 4), (4, 5), (8, 7) })
        {
            l.shop.numOfUpgrade4 = upgrades;
            l.hud.water = 50f;
            Ripen(3, 10f);
            Harvest();
            Assert.Equal(coins += pay, l.hud.count);
        }
        // Every harvest returned its planted seed, so one seed is left.
        Assert.Equal(1, l.hud.numSeeds1);

        // BonusSeed makes the harvest's random roll fall in bonus range.
        UnityEngine.Random.InitState(BonusSeed);
        // With seed1Obtained at 9, the bonus applies. The planted seed plus one extra brings the
        // count from 0 to 2, and seed1Obtained to 10.
        l.hud.seed1Obtained = 9;
        l.hud.water = 50f;
        Ripen(3, 10f);
        Tap("Water");
        Assert.Equal(2, l.hud.numSeeds1);
        Assert.Equal(10, l.hud.seed1Obtained);
        // The bonus puts one child under the player, gone within 1.1 s.
        Assert.Equal(1, l.player.transform.childCount);
        Host.Run(1.1f);
        Assert.Equal(0, l.player.transform.childCount);

        // The same roll again gives nothing, because seed1Obtained is already 10: the count stays
        // at 2.
        UnityEngine.Random.InitState(BonusSeed);
        Ripen(3, 10f);
        Harvest();
        Assert.Equal(2, l.hud.numSeeds1);
    }

    [Fact]
    public void InNightmareAHarvestAdvancesTheLinkedChallengeWhileItIsShown()
    {
        Level l = Farm();
        plantCrop plot = Plot<plantCrop>(l, null);
        plot.isNightmare = true;
        // The challenge tracker gets two texts and a panel so the harvest can write its progress.
        plot.challengeProgress = Make<challengeProgress>("Challenge", c =>
        {
            c.progressText1 = Make<TextMeshProUGUI>("Progress1");
            c.progressText2 = Make<TextMeshProUGUI>("Progress2");
            c.contChall = new GameObject("ChallengePanel");
        });
        // Progress is linked to this challenge object being active.
        plot.challenge4_1.SetActive(true);
        l.hud.numSeeds1 = 2;
        l.hud.seed1Obtained = 10;
        Host.Step();
        Host.Touch(l.body, plot.GetComponent<Collider>());
        // One harvest with the challenge shown sets progress to 1 and the text to "1/10 -".
        Ripen(3, 10f);
        Harvest();
        Assert.Equal(1, plot.challengeProgress.currentProgress);
        Assert.Equal("1/10 -", plot.challengeProgress.progressText1.text);

        // With the challenge hidden, a harvest still pays, 3 + 3 = 6 coins in all, but progress
        // stays at 1.
        plot.challenge4_1.SetActive(false);
        Ripen(3, 10f);
        Harvest();
        Assert.Equal(1, plot.challengeProgress.currentProgress);
        Assert.Equal(6, l.hud.count);
    }

    // Hotbar

    static T Bar<T>(Component gameManager) where T : MonoBehaviour
    {
        return Make<T>(typeof(T).Name, b =>
        {
            // A TextMeshProUGUI made by Make fits TMP_Text fields because it is a subclass of
            // TMP_Text.
            foreach (FieldInfo f in typeof(T).GetFields())
                if (f.FieldType == typeof(TMP_Text)) f.SetValue(b, Make<TextMeshProUGUI>(f.Name));
            Set(b, "gameManager", gameManager.gameObject);
            Set(b, "myAnimator", Make<Animator>("Hotbar"));
            Set(b, "audioBar", Make<AudioSource>("HotbarSound"));
        });
    }

    [Fact]
    public void TheHotbarShowsTheCountsAndSwitchesAtMostEveryHalfSecond()
    {
        moneyCount hud = Manager<moneyCount>();
        barIcons bar = Bar<barIcons>(hud);
        Gamepad pad = Host.ConnectGamepad();
        // Counts left unset show as "0".
        hud.numSeeds1 = 5;
        hud.numSeeds5 = 2;
        hud.numStick = 3;
        hud.numFiber = 4;
        hud.numIrisCoin = 1;
        Host.Step();
        // The expected order is seeds one to five, then sticks, fibers and iris coins.
        Assert.Equal(new[] { "5", "0", "0", "0", "2", "3", "4", "1" },
            new[] { bar.seedIconNum1, bar.seedIconNum2, bar.seedIconNum3, bar.seedIconNum4, bar.seedIconNum5, bar.stickNum, bar.fiberNum, bar.irisCoinNum }.Select(t => t.text));

        // A switch plays the bar sound and sets the animator trigger.
        Tap("Hotbar");
        Assert.True(bar.audioBar.isPlaying);
        Assert.True(bar.myAnimator.IsTriggerSet("barChange"));
        // The trigger is cleared so that a later switch can be seen setting it again.
        bar.myAnimator.ResetTrigger("barChange");
        // At 0.3 s after a switch, the select button is refused.
        Host.Run(0.3f);
        Host.Press(pad.selectButton);
        Host.Step();
        Host.Release(pad.selectButton);
        Assert.False(bar.myAnimator.IsTriggerSet("barChange"));
        Host.Run(0.3f);
        // At 0.6 s the held select button switches again.
        Host.Press(pad.selectButton);
        Host.Step();
        Assert.True(bar.myAnimator.IsTriggerSet("barChange"));
    }

    [Fact]
    public void TheSecondLevelsHotbarReadsItsManager()
    {
        GameManager2 m = Manager<GameManager2>();
        barIcons2 bar = Bar<barIcons2>(m);
        m.numSeeds3 = 6;
        m.numIrisCoin = 2;
        Host.Step();
        Assert.Equal("6", bar.seedIconNum3.text);
        Assert.Equal("2", bar.irisCoinNum.text);
        // A seed count not set on GameManager2 shows "0".
        Assert.Equal("0", bar.seedIconNum1.text);
        Tap("Hotbar");
        Assert.True(bar.myAnimator.IsTriggerSet("barChange"));
    }

    // Footsteps and camera tilt

    // The player sprite's footsteps: the animation's step event plays on its own audio source.
    static footSteps Steps()
    {
        return Make<footSteps>("PlayerSprite", f =>
        {
            // The footsteps play through a source on the sprite itself.
            f.source = f.gameObject.AddComponent<AudioSource>();
            f.dirtStep = Asset<AudioClip>("dirtStep");
            f.woodStep = Asset<AudioClip>("woodStep");
            f.stepSmoke = Make<ParticleSystem>("StepSmoke");
            // The three smoke colors differ so the tests can tell which surface was used.
            f.grass = Color.green;
            f.wood = Color.red;
            f.cropDirt = Color.black;
        });
    }

    static changeStepSound Area(string name, footSteps steps, Action<changeStepSound> surface)
    {
        return Make<changeStepSound>(name, a =>
        {
            // Each area is a trigger that sets the chosen surface flag on the footsteps while the
            // player is inside.
            a.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            a.footSteps = steps;
            surface(a);
        });
    }

    static CameraRotationScript TiltCamera()
    {
        // The script tilts the transform and sets the field of view on this virtual camera.
        return Make<CameraRotationScript>("VirtualCamera", c => c.gameObject.AddComponent<CinemachineVirtualCamera>());
    }

    static void Scroll(float delta)
    {
        // The scroll value is held for one step and then cleared, so it counts as a single scroll.
        Host.SetAxis("Mouse ScrollWheel", delta);
        Host.Step();
        // The 0.5 s run lets the tilt and field of view settle before Tilted checks them.
        Host.SetAxis("Mouse ScrollWheel", 0f);
        Host.Run(0.5f);
    }

    static void Tilted(CameraRotationScript cam, float tilt, float fov)
    {
        // Both values are compared to one decimal place.
        Assert.Equal(tilt, cam.transform.eulerAngles.x, 1);
        Assert.Equal(fov, cam.GetComponent<CinemachineVirtualCamera>().m_Lens.FieldOfView, 1);
    }

    [Fact]
    public void StepsSoundLikeTheGroundAndScrollTiltsTheCamera()
    {
        Level l = Farm();
        footSteps steps = Steps();
        changeStepSound porch = Area("Porch", steps, a => a.isWood = true);
        CameraRotationScript cam = TiltCamera();
        Host.Step();

        // On wood the step uses the wood clip, volume 0.34 to 0.58, pitch 0.8 to 1.2, with smoke
        // in the wood color.
        Host.Touch(l.body, porch.GetComponent<Collider>());
        steps.stepSound();
        Assert.Equal("woodStep", steps.source.clip.name);
        Assert.InRange(steps.source.volume, 0.34f, 0.58f);
        Assert.InRange(steps.source.pitch, 0.8f, 1.2f);
        Assert.True(steps.source.isPlaying);
        Assert.Equal(Color.red, steps.stepSmoke.startColor);
        Assert.True(steps.stepSmoke.isPlaying);

        // Off the porch it falls back to dirt: volume 0.28 to 0.5, pitch 0.8 to 1.1, with smoke in
        // the grass color.
        Host.Untouch(l.body, porch.GetComponent<Collider>());
        steps.stepSound();
        Assert.Equal("dirtStep", steps.source.clip.name);
        Assert.InRange(steps.source.volume, 0.28f, 0.5f);
        Assert.InRange(steps.source.pitch, 0.8f, 1.1f);
        Assert.Equal(Color.green, steps.stepSmoke.startColor);

        // The camera starts at a tilt of 45 and a field of view of 60.
        Tilted(cam, 45f, 60f);
        Scroll(-1.5f);
        // The field of view follows the tilt along a line from (15, 40) to (45, 60): a tilt of 30
        // gives 40 + (30 − 15) × 20 / 30 = 50.
        Tilted(cam, 30f, 50f);
    }

    [Fact]
    public void CropDirtAndStoneHaveTheirOwnStepsAndLeavingClearsEverySurface()
    {
        Level l = Farm();
        footSteps steps = Steps();
        changeStepSound field = Area("Field", steps, a => a.isCropDirt = true);
        changeStepSound path = Area("Path", steps, a => a.isStone = true);
        Host.Step();

        // Cropped dirt keeps the dirt clip, with a higher pitch of 1.12 to 1.6 and smoke in the
        // cropped-dirt color.
        Host.Touch(l.body, field.GetComponent<Collider>());
        steps.stepSound();
        Assert.Equal("dirtStep", steps.source.clip.name);
        Assert.InRange(steps.source.pitch, 1.12f, 1.6f);
        Assert.Equal(Color.black, steps.stepSmoke.startColor);

        // Leaving any area clears every surface flag, even while another area is still touched, so
        // onStone turns false here.
        Host.Touch(l.body, path.GetComponent<Collider>());
        Host.Untouch(l.body, field.GetComponent<Collider>());
        Assert.False(steps.onStone);
        Host.Untouch(l.body, path.GetComponent<Collider>());
        // Entering the path again sets stone. Stone uses the wood clip, quiet at 0.1 to 0.24, with
        // pitch 1.58 to 1.8.
        Host.Touch(l.body, path.GetComponent<Collider>());
        steps.stepSound();
        Assert.Equal("woodStep", steps.source.clip.name);
        Assert.InRange(steps.source.volume, 0.1f, 0.24f);
        Assert.InRange(steps.source.pitch, 1.58f, 1.8f);
        Assert.Equal(Color.red, steps.stepSmoke.startColor);
    }

    [Fact]
    public void TheTiltStaysWithinItsRangeAndTheRightStickTurnsItTheOtherWay()
    {
        CameraRotationScript cam = TiltCamera();
        Gamepad pad = Host.ConnectGamepad();
        Host.Step();
        // Scrolling far either way stops at the ends of the range: 15 with 40, and 45 with 60.
        Scroll(-5f);
        Tilted(cam, 15f, 40f);
        Scroll(5f);
        Tilted(cam, 45f, 60f);

        // A stick push of 0.08 is ignored.
        Host.SetStick(pad.rightStick, new Vector2(0f, 0.08f));
        Host.Run(0.5f);
        Tilted(cam, 45f, 60f);
        // One step of the stick pushed full up lowers the tilt by 5 to 40, which gives 40 + 25 ×
        // 20 / 30 ≈ 56.67.
        Host.SetStick(pad.rightStick, new Vector2(0f, 1f));
        Host.Step();
        Host.SetStick(pad.rightStick, Vector2.zero);
        Host.Run(0.5f);
        Tilted(cam, 40f, 56.67f);
        // Pushing down raises the tilt back to the 45 maximum.
        Host.SetStick(pad.rightStick, new Vector2(0f, -1f));
        Host.Run(0.5f);
        Tilted(cam, 45f, 60f);
    }
}
