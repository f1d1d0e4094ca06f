/*
 * Exercises the game's monster, scare and ambience scripts in scenes assembled by hand, one scene
 * per test. Farm builds the player, the EventSystem and the game over panel. The other builders
 * read the player, gameOver and retry fields that Farm sets, so Farm runs first in every test that
 * uses them. Tests then advance simulated time with Host.Run and Host.Step, and fake trigger
 * contacts between a monster's collider and the player's CharacterController with Host.Touch and
 * Host.Untouch. They assert on active flags, animator parameters, audio and gamepad rumble, mostly
 * bracketing each change between a moment just before it and one just after.
 */
using System;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Xunit;
using static Build;

public class MonsterTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so this reset runs once per test and no scene,
    /// clock or input state carries from one test into the next.
    /// </summary>
    public MonsterTests() { Host.Reset(); }

    /// <summary>
    /// Set by Farm and read by Ghoul, DeerParts, Faces, Clowns, Candle and the camera scares, so
    /// Farm must be called before any of them.
    /// </summary>
    playerController player;
    /// <summary>
    /// gameOver is the panel every kill must show, and retry is the button AssertKilled expects the
    /// EventSystem to have selected.
    /// </summary>
    GameObject gameOver, retry;

    // An object the level holds inactive until a script shows it.
    static T Hidden<T>(string name, Action<T> set) where T : Component { return Make(name, set, null, false); }

    /// <summary>
    /// Adds a collider of type T to the owner's object as a trigger and returns it so callers can
    /// set a radius. Passing enabled false leaves the collider off at the start; tests such as the
    /// shadow's then check when the monster's script turns it on.
    /// </summary>
    static T Trigger<T>(Component owner, bool enabled = true) where T : Collider
    {
        T c = owner.gameObject.AddComponent<T>();
        c.isTrigger = true;
        c.enabled = enabled;
        return c;
    }

    /// <summary>
    /// Steps simulated time in 0.1 s slices until done returns true or about max seconds have
    /// passed, then fails the test if done is still false. done is checked before each step, so a
    /// condition already met costs no time; Until(cond, 4.8f) allows roughly 48 steps.
    /// </summary>
    static void Until(Func<bool> done, float max)
    {
        for (float t = 0f; t < max && !done(); t += 0.1f) Host.Step(0.1f);
        // The final check turns a timeout into a test failure instead of letting the test carry on
        // with the condition unmet.
        Assert.True(done());
    }

    /// <summary>
    /// The object the current EventSystem reports as selected; AssertKilled compares it with the
    /// Retry button.
    /// </summary>
    static GameObject Selected { get { return EventSystem.current.currentSelectedGameObject; } }
    /// <summary>
    /// The player's CharacterController doubles as the player's body: every Touch and Untouch below
    /// passes it as the collider entering or leaving a monster's trigger.
    /// </summary>
    Collider Body { get { return player.GetComponent<CharacterController>(); } }

    // The farm: the player out in the open at x, the game over panel with its Retry button.
    void Farm(float x = 0f)
    {
        // Selected reads EventSystem.current, so the scene needs this EventSystem.
        Make<EventSystem>("EventSystem");
        gameOver = Off("GameOverPanel");
        // Retry is kept as its GameObject so it can be compared with currentSelectedGameObject.
        retry = Button("Retry").gameObject;
        // The player is tagged Player and placed at (x, 0, 0). The ghoul from x = -20 and the deer
        // from x = 10 measure their chases against this spot, and Farm(70f) sends the ghoul's
        // chase to the right.
        player = Make<playerController>("Player", p =>
        {
            p.tag = "Player";
            p.transform.position = new Vector3(x, 0f, 0f);
            p.gameObject.AddComponent<CharacterController>();
            p.playerSprite = new GameObject("PlayerSprite");
            p.animate = Make<Animator>("PlayerAnimator");
            p.playerWalk = Asset<AnimationClip>("walk");
            p.staminaBar = Make<Image>("StaminaBar");
            // Stamina starts full and speed at the regular 5. The shadow tests read player.speed
            // falling below 5 while slowed and returning to exactly 5 afterwards.
            p.stamina = p.maxStamina = 100f;
            p.speed = p.regularSpeed = 5f;
            p.canMove = p.timeIsRunning = true;
            // The money counter gets its own text and a water slider with a maximum of 100.
            p.moneyCount = Make<moneyCount>("Money", m => { m.text = Make<TextMeshProUGUI>("Coins"); m.waterBar = Make<Slider>("Water"); m.maxWater = 100f; });
            p.totalMoneyTMP = Make<TextMeshProUGUI>("TotalMoney");
            p.survivedTimeTMP = Make<TextMeshProUGUI>("SurvivedTime");
            p.impulse = Make<CinemachineImpulseSource>("PlayerImpulse");
            p.dashParticles = Make<ParticleSystem>("Dash");
            // The three faces are wired to the player here and handed to faceChanger, the deer,
            // the albino and the shadow, so a face any of them turns on is the one the tests read
            // on player.
            p.deadFace = Off("DeadFace");
            p.panicFace = Off("PanicFace");
            p.megaPanicFace = Off("MegaPanicFace");
            p.timerMinutes = new GameObject("TimerMinutes");
            p.timerHours = Off("TimerHours");
        });
    }

    /// <summary>
    /// Each call makes a separate lightCycle; tests flip isNight on the returned object mid-run to
    /// move a monster or scare between its day and night behaviour.
    /// </summary>
    static lightCycle Sky(bool night) { return Make<lightCycle>("LightCycle", l => l.isNight = night); }

    /// <summary>
    /// instantly selects which death flag is expected: the ghoul, wendigo and albino set
    /// isDeadInstantly, while the clownie and shadow set isDead, and exactly one of the two must be
    /// true. In both cases the game over panel is shown and Retry is selected.
    /// </summary>
    void AssertKilled(bool instantly)
    {
        Assert.Equal(instantly, player.isDeadInstantly);
        Assert.Equal(!instantly, player.isDead);
        Assert.True(gameOver.activeSelf);
        Assert.Same(retry, Selected);
    }

    // ---- The ghoul ----

    loop1 Ghoul(bool nightmare = false)
    {
        // Two waypoint animators sit at x = -30 and x = -40, z = 5. Their states (enemySpawnPoint,
        // enemyWaypoint1, enemySpawnPointNightmare) are how the tests see which stage of a visit
        // loop1 has reached.
        Animator wp1 = Make<Animator>("EnemyWaypoint1"), wp2 = Make<Animator>("EnemyWaypoint2");
        wp1.transform.position = new Vector3(-30f, 0f, 5f);
        wp2.transform.position = new Vector3(-40f, 0f, 5f);
        loop1 loop = Make<loop1>("Loop1", l =>
        {
            l.monsterComing = Make<AudioSource>("MonsterComing");
            l.monsterLeave = Make<AudioSource>("MonsterLeave");
            l.waypoint1 = wp1;
            l.waypoint2 = wp2;
            l.waypoint1Position = new GameObject("SpawnPoint");
            // The spawn point sits at x = -20, which is where the first test finds the ghoul when
            // it appears.
            l.waypoint1Position.transform.position = new Vector3(-20f, 0f, 0f);
            // loop1 gets its own clownController under a daytime sky; the clown test sets
            // clownOnMap on it to delay the visit.
            l.clownController = Make<clownController>("ClownController", c => c.lightCycle = Sky(false));
            l.clownNote = Off("ClownNote");
            // Equal bounds make the arrival delay exactly 10 s, so the first test can bracket it
            // between 9.9 s and 10.1 s.
            l.minTime = l.maxTime = 10f;
            // Equal leave bounds fix the stay at 30 s, after which the ghoul goes home.
            l.leaveMinTime = l.leaveMaxTime = 30f;
            // Nightmare is set on both loop1 and the enemyController below; the nightmare test
            // expects the nightmare spawn state and the clickerHead bool.
            l.isNightmare = nightmare;
        });
        // The ghoul starts inactive, and loop1 reveals it for each visit; the tests watch
        // loop.enemy.activeSelf for that.
        loop.enemy = Hidden<enemyController>("Ghoul", e =>
        {
            e.tag = "Enemy";
            // With a base nav speed of 3, the first test sees about 3 units covered in 1 s, and
            // nightmare visits add 0.02 per visit.
            e.gameObject.AddComponent<NavMeshAgent>().speed = 3f;
            Trigger<BoxCollider>(e);
            e.attackSource = Make<AudioSource>("GhoulAttack");
            e.attackFailSource = Make<AudioSource>("GhoulAttackFail");
            e.waypoint1 = wp1;
            e.waypoint2 = wp2;
            e.waypoints = new[] { wp1.gameObject, wp2.gameObject };
            e.player = player.transform;
            // followPlayer true stands for the player out in the open. The tests set it false for
            // the player in the cabin, where the ghoul heads for its waypoints and its bite fails.
            e.followPlayer = true;
            e.loop1 = loop;
            e.loop1Item = loop.gameObject;
            // The sprite is parented to the ghoul at scale 0.2; the facing test reads its local x
            // scale flipping between -0.2 and 0.2.
            e.monster = Make<SpriteRenderer>("GhoulSprite", s => s.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f), e.transform).transform;
            e.body = Make<Animator>("GhoulBody");
            e.playerController = player.gameObject;
            e.gameOverPanel = gameOver;
            e.retryFirstButton = retry;
            e.clownController = loop.clownController;
            e.isNightmare = nightmare;
        }).gameObject;
        return loop;
    }

    /// <summary>
    /// Traces one full visit: the loop starts at 0 s, the warning sounds at 10 s and the ghoul
    /// appears between 18.4 s and 23.2 s. A 30 s chase and the leave follow, then a second visit
    /// with the player in the cabin.
    /// </summary>
    [Fact]
    public void TheGhoulComesChasesGoesHomeAndComesAgain()
    {
        Farm();
        loop1 loop = Ghoul();
        enemyController ghoul = loop.enemy.GetComponent<enemyController>();
        // StartLoop1 first puts the waypoint animator in its spawn state.
        loop.StartLoop1();
        Assert.Equal("enemySpawnPoint", loop.waypoint1.currentState);

        // 9.9 s is just short of the fixed 10 s delay and 0.2 s more crosses it, so the
        // monsterComing sound starts at 10 s and ghoulAttacking is set with it.
        Host.Run(9.9f);
        Assert.False(loop.monsterComing.isPlaying);
        Host.Run(0.2f);
        Assert.True(loop.monsterComing.isPlaying);
        Assert.True(loop.ghoulAttacking);
        // 8.3 s after the warning (18.4 s in) the ghoul is still hidden, and Until allows 4.8 s
        // more, so it must appear before about 23.2 s.
        Host.Run(8.3f);
        Assert.False(loop.enemy.activeSelf);
        Until(() => loop.enemy.activeSelf, 4.8f);
        // It appears on the spawn point at x = -20 while the waypoint animator moves to its
        // first-waypoint state.
        Assert.Equal(-20f, ghoul.transform.position.x);
        Assert.Equal("enemyWaypoint1", loop.waypoint1.currentState);
        // One second at nav speed 3 toward the player at x = 0 takes it from -20 to about -17,
        // checked to one decimal, with the agent's destination on the player.
        Host.Run(1f);
        Assert.Equal(-17f, ghoul.transform.position.x, 1);
        Assert.Equal(player.transform.position, ghoul.GetComponent<NavMeshAgent>().destination);

        // After the 30 s stay the ghoul heads home and loop1 clears ghoulAttacking. The second
        // waypoint's leave bool is set and the clown note is shown.
        Host.Run(30f);
        Assert.True(ghoul.goHome);
        Assert.False(loop.ghoulAttacking);
        Assert.True(loop.waypoint2.GetBool("leave"));
        Assert.True(loop.clownNote.activeSelf);
        // The leave animation carries the waypoints out past the edge of the map.
        loop.waypoint1.transform.position = loop.waypoint2.transform.position = new Vector3(70f, 0f, 0f);
        // 6 s into the leave the monsterLeave sound plays, and the ghoul hides within 60 s more.
        // Then goHome and leave are cleared and the waypoint is back in its spawn state, ready for
        // another visit.
        Host.Run(6f);
        Assert.True(loop.monsterLeave.isPlaying);
        Until(() => !loop.enemy.activeSelf, 60f);
        Assert.False(ghoul.goHome);
        Assert.False(loop.waypoint1.GetBool("leave"));
        Assert.Equal("enemySpawnPoint", loop.waypoint1.currentState);

        // Back on the map the waypoints wait for the next visit, and the player is in the cabin.
        loop.waypoint1.transform.position = loop.waypoint2.transform.position = new Vector3(-30f, 0f, 5f);
        // With followPlayer false, the next visit's ghoul does not chase the player at x = 0.
        ghoul.followPlayer = false;
        // loop1 schedules the next visit by itself; the ghoul shows up within 24 s.
        Until(() => loop.enemy.activeSelf, 24f);
        Host.Run(1f);
        // One second after appearing it is between x = -23 and -22: it has left the spawn at -20
        // heading toward the waypoints at -30 and -40, away from the player.
        Assert.InRange(ghoul.transform.position.x, -23f, -22f);
    }

    /// <summary>
    /// Starts loop1 and waits for the ghoul, then returns its controller. The 24 s wait covers the
    /// 10 s delay plus the latest arrival, about 23.2 s, seen in the first test.
    /// </summary>
    static enemyController Visit(loop1 loop)
    {
        loop.StartLoop1();
        Until(() => loop.enemy.activeSelf, 24f);
        return loop.enemy.GetComponent<enemyController>();
    }

    /// <summary>
    /// Times a kill by the chasing ghoul after its trigger meets the player's body.
    /// </summary>
    [Fact]
    public void TouchingTheFollowingGhoulKillsAtOnceAndItWandersOff()
    {
        Farm();
        Gamepad pad = Host.ConnectGamepad();
        enemyController ghoul = Visit(Ghoul());
        // The touch sets the attack trigger at once, but the panel waits: it is hidden at 0.35 s
        // and shown by 0.45 s, with isDeadInstantly set and Retry selected.
        Host.Touch(ghoul.GetComponent<Collider>(), Body);
        Assert.True(ghoul.body.IsTriggerSet("attack"));
        Host.Run(0.35f);
        Assert.False(gameOver.activeSelf);
        Host.Run(0.1f);
        AssertKilled(true);
        // The attack sound plays with the death.
        Assert.True(ghoul.attackSource.isPlaying);
        // By 0.55 s the pad's low motor runs at full strength and the dead face is shown; by 1.0 s
        // the motor has stopped.
        Host.Run(0.1f);
        Assert.Equal(1f, pad.lowFrequencyMotorSpeed);
        Assert.True(player.deadFace.activeSelf);
        Host.Run(0.45f);
        Assert.Equal(0f, pad.lowFrequencyMotorSpeed);

        // The ghoul is still following 3.0 s after the touch and stops by 3.25 s, going home with
        // its Move bool set, and the cursor is visible.
        Host.Run(2f);
        Assert.True(ghoul.followPlayer);
        Host.Run(0.25f);
        Assert.False(ghoul.followPlayer);
        Assert.True(ghoul.goHome);
        Assert.True(ghoul.body.GetBool("Move"));
        Assert.True(Cursor.visible);
    }

    /// <summary>
    /// Pairs a cabin attack that fails with a chase attack that kills, both from the same ghoul.
    /// </summary>
    [Fact]
    public void AnAttackOnThePlayerInTheCabinFailsAndTheNextOneCounts()
    {
        Farm();
        enemyController ghoul = Visit(Ghoul());
        // followPlayer false is the cabin case: 0.5 s after the touch the fail sound plays and the
        // player lives.
        ghoul.followPlayer = false;
        Host.Touch(ghoul.GetComponent<Collider>(), Body);
        Host.Run(0.5f);
        Assert.True(ghoul.attackFailSource.isPlaying);
        Assert.False(player.isDeadInstantly);
        Assert.False(gameOver.activeSelf);

        // Untouch comes before the second Touch so the trigger sees a fresh entry rather than a
        // body already inside.
        Host.Untouch(ghoul.GetComponent<Collider>(), Body);
        ghoul.followPlayer = true;
        Host.Touch(ghoul.GetComponent<Collider>(), Body);
        Host.Run(0.5f);
        AssertKilled(true);
    }

    /// <summary>
    /// A clown on the map delays the ghoul's arrival by 33 s without delaying ghoulAttacking.
    /// </summary>
    [Fact]
    public void AClownOnTheMapPutsTheVisitOff33Seconds()
    {
        Farm();
        loop1 loop = Ghoul();
        // clownOnMap is set on the clownController that loop1 holds, before the loop starts.
        loop.clownController.clownOnMap = true;
        loop.StartLoop1();
        // At 10.1 s ghoulAttacking is already set, as in a normal visit. The warning is still
        // silent at 42.9 s and starts by 43.1 s, 33 s after the usual 10 s.
        Host.Run(10.1f);
        Assert.True(loop.ghoulAttacking);
        Host.Run(32.8f);
        Assert.False(loop.monsterComing.isPlaying);
        Host.Run(0.2f);
        Assert.True(loop.monsterComing.isPlaying);
        // The ghoul then appears within 13.1 s of the warning.
        Until(() => loop.enemy.activeSelf, 13.1f);
    }

    /// <summary>
    /// Runs eleven nightmare visits back to back and checks the speed bonus on each.
    /// </summary>
    [Fact]
    public void InNightmareEachOfTheFirstTenVisitsIsFaster()
    {
        Farm();
        loop1 loop = Ghoul(true);
        NavMeshAgent agent = loop.enemy.GetComponent<NavMeshAgent>();
        enemyController ghoul = loop.enemy.GetComponent<enemyController>();
        loop.StartLoop1();
        for (int visit = 1; visit <= 11; visit++)
        {
            Until(() => loop.enemy.activeSelf, 24f);
            // Expected speed is 3 + 0.02 × min(visit, 10): visit 1 gives 3.02 and visit 10 gives
            // 3.2. Visit 11 stays at 3.2 because the bonus stops growing after ten; values are
            // compared to three decimals.
            Assert.Equal(3f + 0.02f * Math.Min(visit, 10), agent.speed, 3);
            // Each nightmare visit sets the clickerHead bool on the ghoul's body animator.
            Assert.True(ghoul.body.GetBool("clickerHead"));
            // Out past the edge it hides, and loop1 schedules the next visit.
            ghoul.transform.position = new Vector3(61f, 0f, 0f);
            // A single step is enough for the ghoul at x = 61 to hide and for the waypoint to
            // enter the nightmare spawn state, which starts the next iteration's wait.
            Host.Step();
            Assert.Equal("enemySpawnPointNightmare", loop.waypoint1.currentState);
        }
    }

    /// <summary>
    /// Checks that the sprite flips with the chase direction and that the ghoul also hides on the
    /// left side.
    /// </summary>
    [Fact]
    public void TheChasingGhoulFacesItsWayAndHidesPastTheLeftEdgeToo()
    {
        Farm(70f);
        loop1 loop = Ghoul();
        enemyController ghoul = Visit(loop);
        // While it moves right toward x = 70 the sprite's local x scale is -0.2. Once the player
        // jumps to -70 it moves left and the scale is 0.2.
        Host.Run(0.1f);
        Assert.Equal(-0.2f, ghoul.monster.localScale.x);
        player.transform.position = new Vector3(-70f, 0f, 0f);
        Host.Run(0.1f);
        Assert.Equal(0.2f, ghoul.monster.localScale.x);
        // Chasing left, it hides with x between -61 and -60, mirroring the x = 61 used in the
        // nightmare test. The waypoint then returns to the ordinary spawn state.
        Until(() => !loop.enemy.activeSelf, 30f);
        Assert.InRange(ghoul.transform.position.x, -61f, -60f);
        Assert.Equal("enemySpawnPoint", loop.waypoint1.currentState);
    }

    // ---- The deer and the wendigo ----

    faceChanger Faces(Transform parent)
    {
        // The faceChanger starts inactive; the deer shows it when it turns into the wendigo. Its
        // sphere of radius 5 sits on an object scaled by 2, so in world space it reaches 10 units
        // from its parent.
        faceChanger f = Hidden<faceChanger>("FaceChanger", c =>
        {
            Trigger<SphereCollider>(c).radius = 5f;
            c.transform.localScale = new Vector3(2f, 2f, 2f);
            c.panicFace = player.panicFace;
            c.megaPanicFace = player.megaPanicFace;
            c.player = player.transform;
            c.playerController = player;
        });
        // With worldPositionStays false, the sphere is centred on the parent and keeps its local
        // scale of 2.
        f.transform.SetParent(parent, false);
        return f;
    }

    /// <summary>
    /// Makes a plain child with its active flag set before parenting; worldPositionStays false
    /// keeps it at the parent's origin. It serves for parts a script shows or hides, such as the
    /// deer and wendigo bodies and the balloons.
    /// </summary>
    static GameObject Part(string name, Transform parent, bool shown)
    {
        var go = new GameObject(name);
        go.SetActive(shown);
        go.transform.SetParent(parent, false);
        return go;
    }

    // The deer and the albino hold the same parts under the same names, and the level wires both alike.
    void DeerParts(dynamic w, float wendigoSpeed, bool night, bool opossum)
    {
        // w is dynamic so one method fills the same-named members on both wendigoController and
        // albinoWendigoController; a member missing on either type fails only at run time.
        // Converting it to Component gives typed access to transform, gameObject and name.
        Component deer = w;
        deer.transform.position = new Vector3(10f, 0f, 0f);
        // The deer starts at x = 10 with nav speed 2; the follow test sees it reach about x = 8
        // after 1 s.
        deer.gameObject.AddComponent<NavMeshAgent>().speed = 2f;
        // The enabled sphere is the sense range that turns the deer into the wendigo. The box,
        // disabled at first, is the bite the tests touch once the wendigo is out.
        Trigger<SphereCollider>(deer);
        Trigger<BoxCollider>(deer, false);
        w.player = player.transform;
        w.animDeer = Make<Animator>(deer.name + "Animator");
        w.animWendigo = Make<Animator>(deer.name + "WendigoAnimator");
        w.waypoint2 = new GameObject(deer.name + "Waypoint2");
        // Waypoint2 at x = 30 is where the walking deer and the albino head.
        w.waypoint2.transform.position = new Vector3(30f, 0f, 0f);
        // The deer body starts shown and the wendigo body hidden; turning and turning back swap
        // the two.
        w.deerEntity = Part(deer.name + "Entity", deer.transform, true);
        w.wendigoEntity = Part(deer.name + "WendigoEntity", deer.transform, false);
        w.deer = w.deerEntity.transform;
        w.wendigo = w.wendigoEntity.transform;
        // The deer walks at 2. The wendigo's chase speed comes from the caller: 6 for the deer and
        // 7 for the albino.
        w.deerSpeed = 2f;
        w.wendigoSpeed = wendigoSpeed;
        w.playerController = player.gameObject;
        w.gameOverPanel = gameOver;
        w.runStepsSound = Off("RunSteps");
        w.roarSound = Off("Roar");
        w.chaseSound = Off("ChaseMusic");
        w.eatSound = Off("Eat");
        w.biteSound = Make<AudioSource>("Bite");
        w.deerWalkSound = Make<AudioSource>("DeerWalk");
        // The walk test sees the deer stop after about 19.9 s and walk again after about 23.9 s.
        w.timeToIdle = 20f;
        w.timeToWalk = 4f;
        w.lightCycle = Sky(night);
        // The tests read the sphere radius as 6 by day, and as 3 at night both with and without
        // the opossum.
        w.defaultRadius = 6f;
        w.nightRadius = 2f;
        w.retryFirstButton = retry;
        // The opossum pet's active flag is the opossum switch; with it shown, the wendigo's chase
        // speed reads 6.94 instead of 6.
        w.opossumPet = new GameObject("OpossumPet");
        w.opossumPet.SetActive(opossum);
        // The face changer hangs under the wendigo body, so it sits wherever the wendigo is.
        w.faceChanger = Faces(w.wendigo).gameObject;
        w.panicFace = player.panicFace;
        w.megaPanicFace = player.megaPanicFace;
    }

    wendigoController Deer(bool night = false, bool opossum = false)
    {
        // The deer adds the fence parts that its walk breaks; the albino has none.
        return Make<wendigoController>("Deer", w =>
        {
            DeerParts(w, 6f, night, opossum);
            w.fence = new GameObject("Fence");
            w.brokenFence = Off("BrokenFence");
            w.breakPart = Off("BreakPart");
        });
    }

    /// <summary>
    /// Follows one chase from the deer's turn to the wendigo's kill, with the timing of each stage.
    /// </summary>
    [Fact]
    public void TheDeerTurnsIntoTheWendigoAndKillsTheFollowedPlayer()
    {
        Farm();
        Gamepad pad = Host.ConnectGamepad();
        wendigoController deer = Deer();
        deer.followPlayer = true;
        NavMeshAgent agent = deer.GetComponent<NavMeshAgent>();
        // followPlayer is forced on, so the deer walks from x = 10 toward the player at 0,
        // reaching about 8 after 1 s at speed 2.
        Host.Run(1f);
        Assert.Equal(8f, deer.transform.position.x, 1);

        // One step after the sense sphere is touched, the transform trigger is set, the deer stops
        // at speed 0 and the roar is shown.
        Host.Touch(deer.GetComponent<SphereCollider>(), Body);
        Host.Step();
        Assert.True(deer.animDeer.IsTriggerSet("transform"));
        Assert.Equal(0f, agent.speed);
        Assert.True(deer.roarSound.activeSelf);
        // By 0.55 s the bodies have swapped and the face changer is shown. The sense sphere is
        // disabled and the pad rumbles at full strength.
        Host.Run(0.55f);
        Assert.True(deer.wendigoEntity.activeSelf);
        Assert.False(deer.deerEntity.activeSelf);
        Assert.True(deer.faceChanger.activeSelf);
        Assert.False(deer.GetComponent<SphereCollider>().enabled);
        Assert.Equal(1f, pad.lowFrequencyMotorSpeed);
        // By 1.45 s the wendigo can kill, runs at its chase speed of 6 and the chase music plays.
        Host.Run(0.9f);
        Assert.True(deer.canKill);
        Assert.Equal(6f, agent.speed);
        Assert.True(deer.chaseSound.activeSelf);

        // Touching the bite box sets the attack trigger and plays the bite at once. 0.45 s later
        // the player is dead instantly, the eat sound is shown and the eat bool is set.
        Host.Touch(deer.GetComponent<BoxCollider>(), Body);
        Host.Step();
        Assert.True(deer.animWendigo.IsTriggerSet("attack"));
        Assert.True(deer.biteSound.isPlaying);
        Host.Run(0.45f);
        AssertKilled(true);
        Assert.True(Cursor.visible);
        Assert.True(deer.eatSound.activeSelf);
        Assert.True(deer.animWendigo.GetBool("eat"));
        // 7 s after the kill the wendigo body is still the one shown.
        Host.Run(7f);
        Assert.True(deer.wendigoEntity.activeSelf);
    }

    /// <summary>
    /// With followPlayer left false a bite does not kill. The wendigo later turns back into the
    /// deer, rests, and turns again.
    /// </summary>
    [Fact]
    public void AfterSixSecondsTheWendigoTurnsBackAndRestsFiveSeconds()
    {
        Farm();
        wendigoController deer = Deer();
        NavMeshAgent agent = deer.GetComponent<NavMeshAgent>();
        Host.Touch(deer.GetComponent<SphereCollider>(), Body);
        Host.Step();
        Host.Run(1.5f);
        // The bite box is touched and released within one step. alreadyAttack is set, then clear
        // again 0.45 s later, with no game over.
        Host.Touch(deer.GetComponent<BoxCollider>(), Body);
        Host.Step();
        Host.Untouch(deer.GetComponent<BoxCollider>(), Body);
        Assert.True(deer.alreadyAttack);
        Host.Run(0.45f);
        Assert.False(deer.alreadyAttack);
        Assert.False(gameOver.activeSelf);

        // About 7.45 s after the turn, six seconds after it could kill, canKill is off and the
        // wendigo slows to 0.4. Its bite box is disabled, the untransform trigger is set, and the
        // face changer and roar are hidden.
        Host.Run(5.5f);
        Assert.False(deer.canKill);
        Assert.Equal(0.4f, agent.speed);
        Assert.False(deer.GetComponent<BoxCollider>().enabled);
        Assert.True(deer.animWendigo.IsTriggerSet("untransform"));
        Assert.False(deer.faceChanger.activeSelf);
        Assert.False(deer.roarSound.activeSelf);
        // 0.8 s later the deer body is back and walks at 2.
        Host.Run(0.8f);
        Assert.True(deer.deerEntity.activeSelf);
        Assert.False(deer.wendigoEntity.activeSelf);
        Assert.Equal(2f, agent.speed);

        // The sense sphere stays disabled while the chase music runs on for 4.4 s more; the music
        // stops within the next 0.8 s. The wendigo body shows again 0.5 s after that, with the
        // player's body never untouched from the sphere.
        Host.Run(4.4f);
        Assert.False(deer.GetComponent<SphereCollider>().enabled);
        Assert.True(deer.chaseSound.activeSelf);
        Host.Run(0.8f);
        Assert.False(deer.chaseSound.activeSelf);
        Host.Run(0.5f);
        Assert.True(deer.wendigoEntity.activeSelf);
    }

    /// <summary>
    /// Covers the deer's walk without the player: the fence break, the walk to waypoint2 and the
    /// idle timer.
    /// </summary>
    [Fact]
    public void TheDeerWalksToItsWaypointIdlesAndBreaksTheFence()
    {
        Farm();
        wendigoController deer = Deer();
        NavMeshAgent agent = deer.GetComponent<NavMeshAgent>();
        // The fence is intact at 7.2 s and broken by 7.4 s, when the broken fence and break part
        // show. The agent then heads for x = 30, and the deer body's local x scale is -0.2 as it
        // walks right.
        Host.Run(7.2f);
        Assert.True(deer.fence.activeSelf);
        Host.Run(0.2f);
        Assert.False(deer.fence.activeSelf);
        Assert.True(deer.brokenFence.activeSelf);
        Assert.True(deer.breakPart.activeSelf);
        Assert.Equal(30f, agent.destination.x);
        Assert.Equal(-0.2f, deer.deer.localScale.x);

        // The deer walks at 2 until 19.6 s and has stopped by 19.9 s, in line with timeToIdle 20:
        // speed 0, idle bool set, walk sound stopped.
        Host.Run(12.4f);
        Assert.Equal(2f, agent.speed);
        Host.Run(0.3f);
        Assert.Equal(0f, agent.speed);
        Assert.True(deer.animDeer.GetBool("idle"));
        Assert.False(deer.deerWalkSound.isPlaying);
        // It is still idle at 23.6 s and walking by 23.9 s, about timeToWalk 4 after the stop,
        // with idle cleared and the walk sound playing.
        Host.Run(3.7f);
        Assert.Equal(0f, agent.speed);
        Host.Run(0.3f);
        Assert.Equal(2f, agent.speed);
        Assert.False(deer.animDeer.GetBool("idle"));
        Assert.True(deer.deerWalkSound.isPlaying);
    }

    /// <summary>
    /// Reads the sense radius by night and by day, and the chase speed with the opossum pet shown.
    /// </summary>
    [Fact]
    public void TheSenseShrinksAtNightAndTheOpossumMakesTheWendigoFaster()
    {
        Farm();
        wendigoController deer = Deer(true, true);
        // One step at night gives radius 3; after isNight is cleared, one more step gives 6. The
        // radius follows the sky each update.
        Host.Step();
        Assert.Equal(3f, deer.GetComponent<SphereCollider>().radius);
        deer.lightCycle.isNight = false;
        Host.Step();
        Assert.Equal(6f, deer.GetComponent<SphereCollider>().radius);

        // 1.5 s after the turn the agent runs at 6.94 to three decimals, against the 6 seen
        // without the opossum.
        Host.Touch(deer.GetComponent<SphereCollider>(), Body);
        Host.Run(1.5f);
        Assert.Equal(6.94f, deer.GetComponent<NavMeshAgent>().speed, 3);
    }

    /// <summary>
    /// Checks which face the face changer shows by distance, and that leaving the sphere hides
    /// both.
    /// </summary>
    [Fact]
    public void TheFacesShowPanicInTheSphereAndMegaPanicWithinHalf()
    {
        Farm();
        // A bare transform at x = 10 stands in for the wendigo, so the face changer is tested
        // without a deer.
        Transform wendigo = new GameObject("Wendigo").transform;
        wendigo.position = new Vector3(10f, 0f, 0f);
        faceChanger faces = Faces(wendigo);
        // It is activated by hand, which is what the deer does when it turns.
        faces.gameObject.SetActive(true);
        // With the player at x = 0, exactly on the 10-unit world radius, only the panic face
        // shows.
        Host.Touch(faces.GetComponent<Collider>(), Body);
        Host.Run(0.1f);
        Assert.True(player.panicFace.activeSelf);
        Assert.False(player.megaPanicFace.activeSelf);

        // At x = 6 the player is 4 units away, inside half the radius, so the mega panic face
        // replaces the panic face.
        player.transform.position = new Vector3(6f, 0f, 0f);
        Host.Step();
        Assert.False(player.panicFace.activeSelf);
        Assert.True(player.megaPanicFace.activeSelf);

        // Once the player is dead, moving away leaves the mega panic face up. Leaving the trigger
        // hides both faces, with no step needed.
        player.isDead = true;
        player.transform.position = Vector3.zero;
        Host.Step();
        Assert.True(player.megaPanicFace.activeSelf);
        Host.Untouch(faces.GetComponent<Collider>(), Body);
        Assert.False(player.megaPanicFace.activeSelf);
        Assert.False(player.panicFace.activeSelf);
    }

    albinoWendigoController Albino()
    {
        // The albino is wired like the deer but with chase speed 7 and a night sky, plus an
        // animator added on waypoint2.
        return Make<albinoWendigoController>("Albino", w =>
        {
            DeerParts(w, 7f, true, false);
            w.waypointAlbino = w.waypoint2.AddComponent<Animator>();
        });
    }

    /// <summary>
    /// Follows the albino's cycle: it heads for waypoint2, follows the player only as the wendigo,
    /// and returns after about 7.5 s.
    /// </summary>
    [Fact]
    public void TheAlbinoFollowsOnlyWhileItIsTheWendigo()
    {
        Farm();
        albinoWendigoController albino = Albino();
        NavMeshAgent agent = albino.GetComponent<NavMeshAgent>();
        // After one step the waypoint animator runs at a speed between 0.5 and 1.5 and the deer
        // animator at 1.5. The agent heads for x = 30 and the night sense radius is 3.
        Host.Step();
        Assert.InRange(albino.waypointAlbino.speed, 0.5f, 1.5f);
        Assert.Equal(1.5f, albino.animDeer.speed);
        Assert.Equal(30f, agent.destination.x);
        Assert.Equal(3f, albino.GetComponent<SphereCollider>().radius);

        // 0.5 s after the sense touch it follows the player as the wendigo; by 1.5 s it runs at 7
        // with the player's position as its destination.
        Host.Touch(albino.GetComponent<SphereCollider>(), Body);
        Host.Run(0.5f);
        Assert.True(albino.followPlayer);
        Assert.True(albino.wendigoEntity.activeSelf);
        Host.Run(1f);
        Assert.Equal(7f, agent.speed);
        Assert.Equal(player.transform.position, agent.destination);
        // By 7.5 s it no longer follows, and by 8 s it is a deer heading back for x = 30.
        Host.Run(6f);
        Assert.False(albino.followPlayer);
        Host.Run(0.5f);
        Assert.Equal(30f, agent.destination.x);
        Assert.True(albino.deerEntity.activeSelf);
    }

    /// <summary>
    /// The albino's bite shows as an animator bool rather than the deer's trigger. 0.45 s after the
    /// box is touched the player is dead instantly, the eat sound is shown and the chase music is
    /// stopped.
    /// </summary>
    [Fact]
    public void TheAlbinoBitesThePlayerItFollows()
    {
        Farm();
        albinoWendigoController albino = Albino();
        Host.Touch(albino.GetComponent<SphereCollider>(), Body);
        Host.Run(1.5f);
        Host.Touch(albino.GetComponent<BoxCollider>(), Body);
        Host.Step();
        Assert.True(albino.animWendigo.GetBool("attack"));
        Host.Run(0.45f);
        AssertKilled(true);
        Assert.True(albino.eatSound.activeSelf);
        Assert.False(albino.chaseSound.activeSelf);
    }

    // ---- The balloon clowns ----

    clownsHintNotes Hints(Component clown)
    {
        // The notes component is added disabled to the clown's own object; the clown turns it on
        // when it appears and off when it leaves, as the timeout test checks. Both particle
        // systems are children of the clown.
        clownsHintNotes h = clown.gameObject.AddComponent<clownsHintNotes>();
        h.enabled = false;
        h.player = player.transform;
        h.leftParticleSystem = Make<ParticleSystem>("LeftNotes", null, clown.transform);
        h.rightParticleSystem = Make<ParticleSystem>("RightNotes", null, clown.transform);
        return h;
    }

    clownController Clowns()
    {
        // One music box animator and one player balloon are shared by both clowns, so the balloon
        // the first clown gives is the one the clownie takes back.
        Animator musicBox = Make<Animator>("MusicBox");
        GameObject playerBalloon = Off("PlayerBalloon");
        // The controller's own Animator reads speed 0 while the player holds the balloon and 1
        // after the first clown leaves. Its loop1 is where ClownArrivals sets ghoulAttacking.
        clownController cc = Make<clownController>("ClownController", c =>
        {
            c.gameObject.AddComponent<Animator>();
            c.lightCycle = Sky(true);
            c.loop1 = Make<loop1>("Loop1");
            c.balloonClown = Off("BalloonClownBody");
        });
        // The first clown waits at x = 20 with a 40 s time. Its trigger box starts disabled, and
        // the tests wait some seconds after it appears before touching it.
        cc.clown = Hidden<clown1>("BalloonClown", c =>
        {
            c.transform.position = new Vector3(20f, 0f, 0f);
            c.gameObject.AddComponent<AudioSource>();
            Trigger<BoxCollider>(c, false);
            // The clown's balloon is shown and its outline hidden; taking the balloon hides the
            // clown's and shows the player's.
            c.balloonOutline = Part("BalloonOutline", c.transform, false);
            c.balloon = Part("Balloon", c.transform, true);
            c.playerBalloon = playerBalloon;
            c.clownController = cc;
            c.anim = Make<Animator>("BalloonClownAnimator");
            c.musicBox = musicBox;
            c.defaultTime = 40f;
            c.leaveWithBalloonSound = Off("LeaveWithBalloon");
            c.clownsHintNotes = Hints(c);
            c.leftParticleSystem = c.clownsHintNotes.leftParticleSystem;
            c.rightParticleSystem = c.clownsHintNotes.rightParticleSystem;
        }).gameObject;
        // The clownie waits at x = -20 with a 60 s time. After that it turns killer, opens the
        // cabin door and chases the player.
        cc.clownie = Hidden<clown2>("Clownie", c =>
        {
            c.transform.position = new Vector3(-20f, 0f, 0f);
            c.gameObject.AddComponent<NavMeshAgent>();
            c.gameObject.AddComponent<AudioSource>();
            Trigger<BoxCollider>(c, false);
            c.gameObject.AddComponent<CapsuleCollider>();
            c.balloon = Part("ClownieBalloon", c.transform, false);
            c.playerBalloon = playerBalloon;
            c.outline = Part("ClownieOutline", c.transform, false);
            c.clownController = cc;
            c.anim = Make<Animator>("ClownieAnimator");
            c.musicBox = musicBox;
            c.defaultTime = 60f;
            c.player = player.transform;
            c.clownie = c.transform;
            c.gameOverPanel = gameOver;
            c.playerController = player;
            // The NavMeshSurface counts its builds; the killer test expects exactly one, made when
            // the cabin door collider goes away.
            c.surface = Make<NavMeshSurface>("NavMeshSurface");
            // The cabin door collider starts active; the killer test sees it still active 1.1 s
            // into killer mode and gone 2.4 s later.
            c.cabinDoorCollider = new GameObject("CabinDoorCollider");
            c.clownieRunSound = Make<AudioSource>("ClownieRun");
            c.clownieCry = Off("ClownieCry");
            c.clownieAttackBalloon = Off("AttackWithBalloon");
            c.clownieAttackNoBalloon = Off("AttackNoBalloon");
            c.balloonPopFx = Off("BalloonPop");
            c.clownieGetMad = Off("ClownieGetMad");
            c.needs = Make<Animator>("Needs");
            c.needsObj = c.needs.gameObject;
            c.retryFirstButton = retry;
            c.clownsHintNotes = Hints(c);
            c.leftParticleSystem = c.clownsHintNotes.leftParticleSystem;
            c.rightParticleSystem = c.clownsHintNotes.rightParticleSystem;
        }).gameObject;
        return cc;
    }

    /// <summary>
    /// One interaction: touch the clown, let a step register the touch, press Interact, let a step
    /// pass with the button held, then release.
    /// </summary>
    void HoldInteractAt(Collider clown)
    {
        Host.Touch(clown, Body);
        Host.Step();
        Host.PressButton("Interact");
        Host.Step();
        Host.ReleaseButton("Interact");
    }

    /// <summary>
    /// Waits up to 90 s for the first clown, gives it 5.6 s, then interacts to take its balloon.
    /// </summary>
    clown1 TakeTheBalloon(clownController clowns)
    {
        clown1 first = clowns.clown.GetComponent<clown1>();
        Until(() => first.gameObject.activeSelf, 90f);
        Host.Run(5.6f);
        HoldInteractAt(first.GetComponent<BoxCollider>());
        return first;
    }

    /// <summary>
    /// Moves the balloon from the first clown to the clownie and checks the map flags at each
    /// handoff.
    /// </summary>
    [Fact]
    public void TheBalloonGoesFromTheFirstClownToTheSecond()
    {
        Farm();
        clownController clowns = Clowns();
        clown2 second = clowns.clownie.GetComponent<clown2>();
        clown1 first = TakeTheBalloon(clowns);
        // After the taking, the balloon clown body is shown and the controller's animator paused
        // at speed 0. The player holds the balloon, haveBalloon is set and the music box fades.
        Assert.True(clowns.balloonClown.activeSelf);
        Assert.Equal(0f, clowns.anim.speed);
        Assert.True(first.playerBalloon.activeSelf);
        Assert.False(first.balloon.activeSelf);
        Assert.True(clowns.haveBalloon);
        Assert.Equal("clownMusicBoxFade", first.musicBox.currentState);
        // 4.3 s later the first clown is gone, clownOnMap is clear and the controller's animator
        // runs again.
        Host.Run(4.3f);
        Assert.False(first.gameObject.activeSelf);
        Assert.False(clowns.clownOnMap);
        Assert.Equal(1f, clowns.anim.speed);

        // The clownie arrives within 100 s and sets clownOnMap. An interaction 2.1 s after it
        // appears hands the balloon back and sets its exit trigger.
        Until(() => second.gameObject.activeSelf, 100f);
        Assert.True(clowns.clownOnMap);
        Host.Run(2.1f);
        HoldInteractAt(second.GetComponent<BoxCollider>());
        Assert.True(second.balloon.activeSelf);
        Assert.False(second.playerBalloon.activeSelf);
        Assert.False(clowns.haveBalloon);
        Assert.True(second.anim.IsTriggerSet("exit"));
        // By 10.1 s it has left crying, clownOnMap is clear and the music box is idle; the first
        // clown stays gone.
        Host.Run(10.1f);
        Assert.False(second.gameObject.activeSelf);
        Assert.True(second.clownieCry.activeSelf);
        Assert.False(clowns.clownOnMap);
        Assert.Equal("idle", second.musicBox.currentState);
        Assert.False(first.gameObject.activeSelf);
    }

    // When each clown comes, from the same draws, with or without the ghoul attacking.
    Vector2 ClownArrivals(bool ghoulAttacking)
    {
        // The reset happens here because the helper runs twice in one test and the constructor's
        // reset only covers the first run. Seeding after the reset gives both runs the same random
        // draws, so any difference comes from ghoulAttacking. x is the first clown's arrival time
        // and y the gap until the clownie appears.
        Host.Reset();
        UnityEngine.Random.InitState(8);
        Farm();
        clownController clowns = Clowns();
        clowns.loop1.ghoulAttacking = ghoulAttacking;
        Until(() => clowns.clown.activeSelf, 120f);
        float first = Time.time;
        Until(() => clowns.clownie.activeSelf, 130f);
        return new Vector2(first, Time.time - first);
    }

    /// <summary>
    /// While the ghoul attacks, both the first clown's arrival and the gap to the clownie grow by
    /// 25 s, give or take 0.2 s.
    /// </summary>
    [Fact]
    public void TheClownsWaitWhileTheGhoulAttacks()
    {
        Vector2 delay = ClownArrivals(true) - ClownArrivals(false);
        Assert.InRange(delay.x, 24.8f, 25.2f);
        Assert.InRange(delay.y, 24.8f, 25.2f);
    }

    /// <summary>
    /// The first clown's 40 s time runs out before its balloon is taken, so it leaves with its own.
    /// </summary>
    [Fact]
    public void TheFirstClownLeavesWithTheBalloonWhenItsTimeRunsOut()
    {
        Farm();
        clownController clowns = Clowns();
        clown1 first = clowns.clown.GetComponent<clown1>();
        Until(() => first.gameObject.activeSelf, 90f);
        // The hint notes turn on when the clown appears.
        Assert.True(first.clownsHintNotes.enabled);
        // At 39.5 s after appearing the clown still holds its balloon. Touching it 0.7 s later,
        // past 40 s, finds it leaving: balloon hidden, leave sound shown, exit trigger set, hint
        // notes off and left emission rate 0.
        Host.Run(39.5f, 0.1f);
        Assert.True(first.balloon.activeSelf);
        Host.Touch(first.GetComponent<BoxCollider>(), Body);
        Host.Run(0.7f);
        Assert.False(first.balloon.activeSelf);
        Assert.True(first.leaveWithBalloonSound.activeSelf);
        Assert.True(first.anim.IsTriggerSet("exit"));
        Assert.False(first.clownsHintNotes.enabled);
        Assert.Equal(0f, first.leftParticleSystem.emission.rateOverTime.constant);

        // Interacting with the leaving clown gives no balloon; 4.3 s later it is gone and
        // clownOnMap is clear.
        HoldInteractAt(first.GetComponent<BoxCollider>());
        Assert.False(first.playerBalloon.activeSelf);
        Assert.False(clowns.haveBalloon);
        Host.Run(4.3f);
        Assert.False(first.gameObject.activeSelf);
        Assert.False(clowns.clownOnMap);
    }

    [Fact]
    public void WithoutTheBalloonTheClownieKeepsWaiting()
    {
        Farm();
        clown2 second = Clowns().clownie.GetComponent<clown2>();
        // The 190 s wait is longer than the 100 s allowed after the balloon is taken in the
        // handoff test.
        Until(() => second.gameObject.activeSelf, 190f);
        Host.Run(2.1f);
        // Without a balloon, the interaction only shows the outline and the needs pop-up and
        // leaves the timer running. Leaving the trigger hides both on the next step.
        HoldInteractAt(second.GetComponent<BoxCollider>());
        Assert.True(second.outline.activeSelf);
        Assert.True(second.needs.GetBool("popUp"));
        Assert.False(second.balloon.activeSelf);
        Assert.True(second.timerRunning);
        Host.Untouch(second.GetComponent<BoxCollider>(), Body);
        Host.Step();
        Assert.False(second.outline.activeSelf);
        Assert.False(second.needs.GetBool("popUp"));
    }

    /// <summary>
    /// Runs once with the player holding the first clown's balloon and once without. The timeout
    /// and the chase are the same; only the attack's effects differ.
    /// </summary>
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ATimedOutClownieOpensTheCabinAndHuntsThePlayer(bool holdingTheBalloon)
    {
        Farm();
        Gamepad pad = Host.ConnectGamepad();
        clownController clowns = Clowns();
        clown2 second = clowns.clownie.GetComponent<clown2>();
        if (holdingTheBalloon) TakeTheBalloon(clowns);
        Until(() => second.gameObject.activeSelf, 190f);
        // 60.3 s after it appears, past its 60 s time, the clownie is in killer mode: killer
        // trigger set, mad sound shown and hint notes off.
        Host.Run(60.3f, 0.1f);
        Assert.True(second.killerMode);
        Assert.True(second.anim.IsTriggerSet("killer"));
        Assert.True(second.clownieGetMad.activeSelf);
        Assert.False(second.clownsHintNotes.enabled);
        // At 1.1 s the needs bubble is hidden and the cabin door collider is still up. By 3.5 s
        // the door collider is gone, the surface has been built once and the run sound plays.
        Host.Run(1.1f);
        Assert.False(second.needsObj.activeSelf);
        Assert.True(second.cabinDoorCollider.activeSelf);
        Host.Run(2.4f);
        Assert.False(second.cabinDoorCollider.activeSelf);
        Assert.Equal(1, second.surface.builds);
        Assert.True(second.clownieRunSound.isPlaying);
        // Half a second later it has moved from x = -20 to between -14 and -11, toward the player
        // at 0.
        Host.Run(0.5f);
        Assert.InRange(second.transform.position.x, -14f, -11f);

        // Its touch marks the player dead at once (isDead, not isDeadInstantly) and sets the
        // attack trigger. The game over panel follows by 0.35 s with full rumble and the player's
        // balloon gone.
        Host.Touch(second.GetComponent<BoxCollider>(), Body);
        Host.Step();
        Assert.True(player.isDead);
        Assert.True(second.anim.IsTriggerSet("attack"));
        Host.Run(0.35f);
        AssertKilled(false);
        Assert.True(Cursor.visible);
        Assert.False(second.playerBalloon.activeSelf);
        Assert.Equal(1f, pad.lowFrequencyMotorSpeed);
        // Holding the balloon decides which attack plays: with it, the pop effect and the balloon
        // attack show; without it, the no-balloon attack shows.
        Assert.Equal(holdingTheBalloon, second.balloonPopFx.activeSelf);
        Assert.Equal(holdingTheBalloon, second.clownieAttackBalloon.activeSelf);
        Assert.Equal(!holdingTheBalloon, second.clownieAttackNoBalloon.activeSelf);
    }

    /// <summary>
    /// Checks which side's notes play, from the player's position relative to the first clown at x
    /// = 20.
    /// </summary>
    [Fact]
    public void TheHintNotesShowTheSideOfTheClownAndNoneNearIt()
    {
        Farm();
        clown1 first = Clowns().clown.GetComponent<clown1>();
        Until(() => first.gameObject.activeSelf, 90f);
        // With the player at x = 0, left of the clown, the left notes play.
        Host.Step();
        Assert.True(first.leftParticleSystem.isPlaying);
        Assert.False(first.rightParticleSystem.isPlaying);
        // At x = 30, right of the clown, the right notes play at emission rate 1.
        player.transform.position = new Vector3(30f, 0f, 0f);
        Host.Step();
        Assert.False(first.leftParticleSystem.isPlaying);
        Assert.True(first.rightParticleSystem.isPlaying);
        Assert.Equal(1f, first.rightParticleSystem.emission.rateOverTime.constant);
        // At x = 24, 4 units away, neither side plays and the right emission rate is 0.
        player.transform.position = new Vector3(24f, 0f, 0f);
        Host.Step();
        Assert.False(first.rightParticleSystem.isPlaying);
        Assert.Equal(0f, first.rightParticleSystem.emission.rateOverTime.constant);
    }

    /// <summary>
    /// The balloon leans against the horizontal input: left input sets movingRight and right input
    /// sets movingLeft.
    /// </summary>
    [Fact]
    public void TheHeldBalloonLeansWithThePlayersSidewaysSpeed()
    {
        Farm();
        balloonController balloon = Make<balloonController>("PlayerBalloon", b =>
        {
            b.playerController = player.GetComponent<CharacterController>();
            b.playerControllerScript = player;
            b.anim = b.gameObject.AddComponent<Animator>();
        });
        Host.SetAxis("Horizontal", -1f);
        Host.Run(0.1f);
        Assert.True(balloon.anim.GetBool("movingRight"));
        Assert.False(balloon.anim.GetBool("movingLeft"));
        Host.SetAxis("Horizontal", 1f);
        Host.Run(0.1f);
        Assert.True(balloon.anim.GetBool("movingLeft"));
        Assert.False(balloon.anim.GetBool("movingRight"));
        // A small input of 0.04 sets neither bool.
        Host.SetAxis("Horizontal", 0.04f);
        Host.Run(0.1f);
        Assert.False(balloon.anim.GetBool("movingLeft"));
        Assert.False(balloon.anim.GetBool("movingRight"));
    }

    /// <summary>
    /// The proximity sound plays on the first entry and not on a later one after it has been
    /// stopped.
    /// </summary>
    [Fact]
    public void TheClownSoundPlaysOnceWhenThePlayerComesNear()
    {
        Farm();
        clownSoundOnProximity near = Make<clownSoundOnProximity>("ClownSound", c =>
        {
            c.gameObject.AddComponent<AudioSource>();
            Trigger<SphereCollider>(c);
        });
        Host.Step();
        Host.Touch(near.GetComponent<Collider>(), Body);
        AudioSource source = near.GetComponent<AudioSource>();
        Assert.True(source.isPlaying);
        source.Stop();
        Host.Untouch(near.GetComponent<Collider>(), Body);
        Host.Touch(near.GetComponent<Collider>(), Body);
        Host.Step();
        Assert.False(source.isPlaying);
    }

    // ---- The candle and its shadow ----

    static ParticleSystem[] Slows(shadowMonsterController s)
    {
        // Fixed order shadowSlow1 to shadowSlow4, so index 0 is shadowSlow1 and index 3 is
        // shadowSlow4.
        return new[] { s.shadowSlow1, s.shadowSlow2, s.shadowSlow3, s.shadowSlow4 };
    }

    candleMonster Candle(float timer)
    {
        // Builds the candle, its hidden shadow and the shadow's slow-down range. The timer
        // argument is the candle's starting time, set to 70, 60 or 1 to control how soon the
        // shadow comes. The shadow's sound animator is shared by the candle and the shadow.
        Animator shadowSound = Make<Animator>("ShadowSound");
        // The shadow waits hidden at (-5, 0, 3), the spot the reset test expects it back at. It
        // has nav speed 2 and a disabled box that is enabled once it follows.
        shadowMonsterController shadow = Hidden<shadowMonsterController>("ShadowMonster", s =>
        {
            s.transform.position = new Vector3(-5f, 0f, 3f);
            s.gameObject.AddComponent<NavMeshAgent>().speed = 2f;
            Trigger<BoxCollider>(s, false);
            s.gameObject.AddComponent<AudioSource>();
            s.playerController = player;
            s.player = player.transform;
            s.monster = Make<SpriteRenderer>("ShadowSprite", null, s.transform).transform;
            s.shadowAnim = s.gameObject.AddComponent<Animator>();
            s.circleShadow = Make<Animator>("CircleShadow");
            s.circleShadowObj = s.circleShadow.gameObject;
            s.circleShadowObj.SetActive(false);
            s.shadowSound = shadowSound;
            s.runHide = true;
            s.gameOverPanel = gameOver;
            s.retryFirstButton = retry;
            s.shadowSlowParticles = Off("ShadowSlowParticles");
            // InTheHouse sets this safeZone's inside flag.
            s.safeZone = Make<safeZone>("SafeZone");
            s.shadowSlow1 = Make<ParticleSystem>("ShadowSlow1");
            s.shadowSlow2 = Make<ParticleSystem>("ShadowSlow2");
            s.shadowSlow3 = Make<ParticleSystem>("ShadowSlow3");
            s.shadowSlow4 = Make<ParticleSystem>("ShadowSlow4");
            s.panicFace = player.panicFace;
            s.megaPanicFace = player.megaPanicFace;
        });
        // A radius-4 trigger parented to the shadow that slows the player; it shares the shadow's
        // four slow particle systems.
        Make<slowDownPlayer>("ShadowSlowRange", d =>
        {
            Trigger<SphereCollider>(d).radius = 4f;
            d.playerController = player;
            d.shadowMonsterController = shadow;
            d.shadowSlow1 = shadow.shadowSlow1;
            d.shadowSlow2 = shadow.shadowSlow2;
            d.shadowSlow3 = shadow.shadowSlow3;
            d.shadowSlow4 = shadow.shadowSlow4;
        }, shadow.transform);
        // The candle's enabled trigger box stands for the house. Its timer falls at rate 10 while
        // the player is inside and rises at rate 5 outside.
        shadow.candleMonster = Make<candleMonster>("CandleEvent", c =>
        {
            c.gameObject.AddComponent<AudioSource>();
            Trigger<BoxCollider>(c);
            c.candleLight1 = new GameObject("CandleLight1");
            c.candleLight2 = new GameObject("CandleLight2");
            c.candleLight3 = new GameObject("CandleLight3");
            c.smokePart1 = Off("Smoke1");
            c.smokePart2 = Off("Smoke2");
            c.smokePart3 = Off("Smoke3");
            c.shadowMonster = shadow.gameObject;
            c.shadowBed = Off("ShadowBed");
            c.shadowMonsterAnim = shadow.shadowAnim;
            c.shadowBedAnim = Make<Animator>("ShadowBedAnimator");
            c.shadowSound = shadowSound;
            c.timeWorking = true;
            c.timer = timer;
            c.timeDecreaseSpeed = 10f;
            c.timeIncreaseSpeed = 5f;
        });
        return shadow.candleMonster;
    }

    /// <summary>
    /// Finds the slow-down range including inactive children, since the shadow starts hidden.
    /// </summary>
    static Collider SlowRange(shadowMonsterController shadow)
    {
        return shadow.GetComponentInChildren<slowDownPlayer>(true).GetComponent<Collider>();
    }

    /// <summary>
    /// Puts the player in the house: the candle trigger is touched and the safe zone marked inside.
    /// </summary>
    shadowMonsterController InTheHouse(candleMonster candle)
    {
        shadowMonsterController shadow = candle.shadowMonster.GetComponent<shadowMonsterController>();
        Host.Touch(candle.GetComponent<Collider>(), Body);
        shadow.safeZone.inside = true;
        return shadow;
    }

    /// <summary>
    /// Burns a 70 s candle down inside the house, then follows the shadow from spawn to kill.
    /// </summary>
    [Fact]
    public void TheCandleBurnsDownInTheHouseAndItsShadowComesToKill()
    {
        Farm();
        candleMonster candle = Candle(70f);
        shadowMonsterController shadow = InTheHouse(candle);
        // By 0.5 s the third light is out, with its smoke and sound, and the second is still lit.
        // By 3.8 s the second is out and the shadow still hidden. By 7.1 s the last light is out,
        // the shadow bed is shown and the shadow is active in its spawn states with slow particles
        // shown.
        Host.Run(0.5f);
        Assert.False(candle.candleLight3.activeSelf);
        Assert.True(candle.smokePart3.activeSelf);
        Assert.True(candle.GetComponent<AudioSource>().isPlaying);
        Assert.True(candle.candleLight2.activeSelf);
        Host.Run(3.3f);
        Assert.False(candle.candleLight2.activeSelf);
        Assert.True(candle.smokePart2.activeSelf);
        Assert.False(shadow.gameObject.activeSelf);
        Host.Run(3.3f);
        Assert.False(candle.candleLight1.activeSelf);
        Assert.True(candle.shadowBed.activeSelf);
        Assert.True(shadow.gameObject.activeSelf);
        Assert.Equal("shadowSpawn", shadow.shadowAnim.currentState);
        Assert.Equal("shadowMonsterSoundIn", shadow.shadowSound.currentState);
        Assert.True(shadow.shadowSlowParticles.activeSelf);

        // 3.5 s after the shadow comes it is not yet following, though shadowSlow4 plays. By 3.8 s
        // it follows with its box enabled, and 0.5 s later it targets the player with its sprite
        // at -0.18.
        Host.Run(3.5f);
        Assert.False(shadow.followPlayer);
        Assert.True(Slows(shadow)[3].isPlaying);
        Host.Run(0.3f);
        Assert.True(shadow.followPlayer);
        Assert.True(shadow.GetComponent<BoxCollider>().enabled);
        Host.Run(0.5f);
        Assert.Equal(player.transform.position, shadow.GetComponent<NavMeshAgent>().destination);
        Assert.Equal(-0.18f, shadow.monster.localScale.x);

        // Its touch kills with no step needed, setting isDead rather than isDeadInstantly. It also
        // sets the attack trigger, disables the box and stops the first slow particle.
        Host.Touch(shadow.GetComponent<BoxCollider>(), Body);
        AssertKilled(false);
        Assert.True(shadow.shadowAnim.IsTriggerSet("attack"));
        Assert.False(shadow.GetComponent<BoxCollider>().enabled);
        Assert.False(Slows(shadow)[0].isPlaying);
    }

    /// <summary>
    /// Lets the shadow kill, then waits for it to hide and to restore the candle and its own spawn
    /// position.
    /// </summary>
    [Fact]
    public void AfterAnAttackTheShadowHidesAndResetsItselfAndTheCandle()
    {
        Farm();
        // A 1 s candle brings the shadow out almost at once.
        candleMonster candle = Candle(1f);
        shadowMonsterController shadow = InTheHouse(candle);
        Host.Run(5f);
        // Slowed in range, the player's speed is below 5 before the shadow's touch.
        Host.Touch(SlowRange(shadow), Body);
        Host.Run(0.5f);
        Assert.True(player.speed < 5f);
        Host.Touch(shadow.GetComponent<BoxCollider>(), Body);
        // The circle shadow is still hidden 0.9 s after the kill and shows by 1.1 s in its out
        // state, along with the sound's out state and the hide trigger. Following is off and the
        // player's speed is back to 5.
        Host.Run(0.9f);
        Assert.False(shadow.circleShadowObj.activeSelf);
        Host.Run(0.2f);
        Assert.True(shadow.circleShadowObj.activeSelf);
        Assert.Equal("circleShadowOut", shadow.circleShadow.currentState);
        Assert.Equal("shadowMonsterSoundOut", shadow.shadowSound.currentState);
        Assert.True(shadow.shadowAnim.IsTriggerSet("hide"));
        Assert.False(shadow.followPlayer);
        Assert.Equal(5f, player.speed);
        Assert.True(Cursor.visible);

        // 5 s later the shadow is hidden back at (-5, 0, 3), the candle lights are lit and the
        // timer is between 95 and 100. The circle and slow particles are hidden.
        Host.Run(5f);
        Assert.False(shadow.gameObject.activeSelf);
        Assert.Equal(new Vector3(-5f, 0f, 3f), shadow.transform.position);
        Assert.True(candle.candleLight1.activeSelf);
        Assert.True(candle.candleLight3.activeSelf);
        Assert.InRange(candle.timer, 95f, 100f);
        Assert.False(shadow.circleShadowObj.activeSelf);
        Assert.False(shadow.shadowSlowParticles.activeSelf);
    }

    /// <summary>
    /// Without a touch the shadow gives up after about 30 s and rests, and the candle, still
    /// burning, calls it again.
    /// </summary>
    [Fact]
    public void UntouchedTheShadowHidesAfter30SecondsAndComesBackWithTheCandle()
    {
        Farm();
        candleMonster candle = Candle(1f);
        shadowMonsterController shadow = InTheHouse(candle);
        // The shadow is out by 0.2 s. It still follows at 29.7 s but not at 30.3 s, when its speed
        // drops to 0 and its box is disabled.
        Host.Run(0.2f);
        Assert.True(shadow.gameObject.activeSelf);
        Host.Run(29.5f, 0.1f);
        Assert.True(shadow.followPlayer);
        Host.Run(0.6f);
        Assert.False(shadow.followPlayer);
        Assert.Equal(0f, shadow.GetComponent<NavMeshAgent>().speed);
        Assert.False(shadow.GetComponent<BoxCollider>().enabled);
        // 5 s later it is hidden, with nav speed restored to 2.
        Host.Run(5f);
        Assert.False(shadow.gameObject.activeSelf);
        Assert.Equal(2f, shadow.GetComponent<NavMeshAgent>().speed);

        // The player never left the house, so the shadow is out again within 10.5 s, and 33.8 s
        // later that second chase has also ended.
        Until(() => shadow.gameObject.activeSelf, 10.5f);
        Host.Run(33.8f, 0.1f);
        Assert.False(shadow.followPlayer);
    }

    /// <summary>
    /// Leaving the house once the shadow is out: after 12 s outside the timer is still between 0
    /// and 10.
    /// </summary>
    [Fact]
    public void LeavingOnceTheShadowIsOutRefillsTheCandleWithoutCallingItAgain()
    {
        Farm();
        candleMonster candle = Candle(1f);
        InTheHouse(candle);
        Host.Run(0.2f);
        // Only the candle trigger is released; safeZone.inside stays set.
        Host.Untouch(candle.GetComponent<Collider>(), Body);
        Host.Run(12f, 0.1f);
        Assert.InRange(candle.timer, 0f, 10f);
    }

    /// <summary>
    /// A 60 s candle: the third light is already out after one step, before the player enters. The
    /// sound is stopped so the tests can see whether a later burn restarts it.
    /// </summary>
    [Fact]
    public void OutsideTheCandleRefillsRelightsAndCanSoundAgain()
    {
        Farm();
        candleMonster candle = Candle(60f);
        AudioSource sound = candle.GetComponent<AudioSource>();
        Host.Step();
        Assert.False(candle.candleLight3.activeSelf);
        sound.Stop();
        // 1.5 s outside relights the third light and hides its smoke without restarting the sound.
        Host.Run(1.5f);
        Assert.True(candle.candleLight3.activeSelf);
        Assert.False(candle.smokePart3.activeSelf);
        Assert.False(sound.isPlaying);
        // Entering the house puts the light out again within 0.5 s and plays the sound.
        InTheHouse(candle);
        Host.Run(0.5f);
        Assert.False(candle.candleLight3.activeSelf);
        Assert.True(sound.isPlaying);

        // 10 s outside fills the timer to exactly 100, its top value.
        Host.Untouch(candle.GetComponent<Collider>(), Body);
        Host.Run(10f);
        Assert.Equal(100f, candle.timer);
    }

    /// <summary>
    /// The slow-down works only while the shadow chases; the test also times the player's recovery.
    /// </summary>
    [Fact]
    public void InItsRangeTheChasingShadowSlowsThePlayerEveryFewTenthsOfASecond()
    {
        Farm();
        candleMonster candle = Candle(1f);
        shadowMonsterController shadow = InTheHouse(candle);
        Collider range = SlowRange(shadow);
        Host.Run(1f);
        // At 1 s the shadow is not yet following, so a second in range leaves the speed at 5.
        Host.Touch(range, Body);
        Host.Run(1f);
        Assert.Equal(5f, player.speed);
        Host.Untouch(range, Body);
        Host.Run(3f);

        // At 5 s the shadow is chasing. The touch starts shadowSlow1 at once; after 1 s in range
        // the speed is 3.8 and after 4 s it is 1.5, to three decimals.
        Host.Touch(range, Body);
        Assert.True(Slows(shadow)[0].isPlaying);
        Host.Run(1f);
        Assert.Equal(3.8f, player.speed, 3);
        Assert.True(player.beingSlowedDown);
        Host.Run(3f);
        Assert.Equal(1.5f, player.speed, 3);

        // Leaving the range restores speed 5 and stops the particle at once. beingSlowedDown stays
        // set for at least 1.9 s and clears by 2.1 s.
        Host.Untouch(range, Body);
        Assert.Equal(5f, player.speed);
        Assert.False(Slows(shadow)[0].isPlaying);
        Host.Run(1.9f);
        Assert.True(player.beingSlowedDown);
        Host.Run(0.2f);
        Assert.False(player.beingSlowedDown);
    }

    // ---- The scares and the ambience ----

    clownScreamer ClownScare(bool night, int probability)
    {
        // A day scare that waits 5 s before it can fire and raises probability by probAumentPerTry
        // after a miss. It rumbles for 0.5 s and destroys itself 3 s after firing; its camera
        // animator starts disabled.
        return Make<clownScreamer>("ClownScreamer", c =>
        {
            Trigger<BoxCollider>(c);
            c.lightCycle = Sky(night);
            c.timer = 5f;
            c.timeToDestroyThis = 3f;
            c.probAumentPerTry = 100;
            c.dayScreamer = true;
            c.probability = probability;
            c.clownScreamerObj = Off("ClownScreamerImage");
            c.vibrationDuration = 0.5f;
            c.leftMotorStrength = 1f;
            c.rightMotorStrength = 0.6f;
            c.impulse = Make<CinemachineImpulseSource>("ScreamImpulse");
            c.cameraAnim = Make<Animator>("CameraAnimator", a => a.enabled = false);
        });
    }

    /// <summary>
    /// One quick pass through a scare's trigger: enter and leave with no step between.
    /// </summary>
    void Enter(Component scare)
    {
        Host.Touch(scare.GetComponent<Collider>(), Body);
        Host.Untouch(scare.GetComponent<Collider>(), Body);
    }

    /// <summary>
    /// Traces a scare at probability 100 from trigger to self-destruction.
    /// </summary>
    [Fact]
    public void TheClownScareShowsTurnsTheCameraRumblesAndGoes()
    {
        Farm();
        Gamepad pad = Host.ConnectGamepad();
        clownScreamer scare = ClownScare(false, 100);
        Host.Step();
        // Entering before its 5 s timer has run does nothing.
        Enter(scare);
        Assert.False(scare.clownScreamerObj.activeSelf);
        Host.Run(5f);
        // After 5 s an entry shows the image. 0.2 s later the impulse has fired at force 1, the
        // camera animator is enabled with its rotate trigger, and the pad's high motor runs at the
        // right motor strength of 0.6.
        Enter(scare);
        Assert.True(scare.clownScreamerObj.activeSelf);
        Host.Run(0.2f);
        Assert.Equal(1f, scare.impulse.lastForce);
        Assert.True(scare.cameraAnim.enabled);
        Assert.True(scare.cameraAnim.IsTriggerSet("rotateScreamClown"));
        Assert.Equal(0.6f, pad.highFrequencyMotorSpeed);
        // The rumble ends by 0.7 s, past the 0.5 s duration, and the camera animator is disabled
        // again by 1.2 s.
        Host.Run(0.5f);
        Assert.Equal(0f, pad.highFrequencyMotorSpeed);
        Host.Run(0.5f);
        Assert.False(scare.cameraAnim.enabled);
        // By 3.1 s, past the 3 s timeToDestroyThis, the image is hidden and the component
        // destroyed; Unity's == reports a destroyed object as null.
        Host.Run(1.9f);
        Assert.False(scare.clownScreamerObj.activeSelf);
        Assert.True(scare == null);
    }

    /// <summary>
    /// With a fixed seed and probability 0, a night entry does not count for a day scare, and a
    /// miss restarts the 5 s wait.
    /// </summary>
    [Fact]
    public void TheClownScareWaitsForItsTimeOfDayAndAMissRaisesItsChance()
    {
        UnityEngine.Random.InitState(3);
        Farm();
        clownScreamer scare = ClownScare(true, 0);
        Host.Run(5.1f);
        // At night the day scare ignores the entry and probability stays 0.
        Enter(scare);
        Assert.Equal(0, scare.probability);
        scare.lightCycle.isNight = false;
        // By day the entry misses and raises probability by 100.
        Enter(scare);
        Assert.False(scare.clownScreamerObj.activeSelf);
        Assert.Equal(100, scare.probability);
        // The miss is at 5.1 s. An entry at 10.0 s still does nothing, even at probability 100,
        // and one at 10.2 s scares, 5.1 s after the miss.
        Enter(scare);
        Host.Run(4.9f);
        Enter(scare);
        Assert.False(scare.clownScreamerObj.activeSelf);
        Host.Run(0.2f);
        Enter(scare);
        Assert.True(scare.clownScreamerObj.activeSelf);
    }

    // The two scares that turn the camera hold the same parts under the same names.
    void LookAwayParts(dynamic scare, bool night, int probability)
    {
        // As in DeerParts, scare is dynamic so the same members fill on randomTimeScreamer and
        // screamerPercentageAtEnter. The virtual camera follows the player until a scare points it
        // at ScreamerFocus for timeToRecoverCam, 2 s.
        Trigger<BoxCollider>(scare);
        scare.lightCycle = Sky(night);
        scare.virtualCamera = Make<CinemachineVirtualCamera>("VirtualCamera", v => v.m_Follow = player.transform);
        scare.newFollowObj = new GameObject("ScreamerFocus").transform;
        scare.timeToRecoverCam = 2f;
        scare.source = Make<AudioSource>("ScreamerSound");
        scare.animator = Off("ScreamerAnimator");
        scare.probability = probability;
    }

    randomTimeScreamer TimedScare(int probability)
    {
        // A night scare whose 4 s countdown runs only while the player is inside; it destroys
        // itself 5 s after firing.
        return Make<randomTimeScreamer>("RandomTimeScreamer", c =>
        {
            LookAwayParts(c, true, probability);
            c.timer = 4f;
            c.timeToDestroyThis = 5f;
            c.nightScreamer = true;
            c.frame = Off("ScreamerFrame");
        });
    }

    /// <summary>
    /// A camera scare has fired when its animator object is shown, its sound plays and the virtual
    /// camera follows the focus rather than the player.
    /// </summary>
    static void AssertScared(GameObject shown, AudioSource sound, CinemachineVirtualCamera camera, Transform focus)
    {
        Assert.True(shown.activeSelf);
        Assert.True(sound.isPlaying);
        Assert.Same(focus, camera.m_Follow);
    }

    /// <summary>
    /// The player waits outside for 5 s, then stays inside. Nothing happens by 3.9 s inside and the
    /// scare fires by 4.1 s, with full rumble by 4.4 s. The camera is back on the player by 6.2 s,
    /// about 2 s after the scare, and the component is destroyed by 9.2 s.
    /// </summary>
    [Fact]
    public void TheTimedScareRollsWhileThePlayerStaysInsideAndLooksAway()
    {
        Farm();
        Gamepad pad = Host.ConnectGamepad();
        randomTimeScreamer scare = TimedScare(100);
        Host.Run(5f);
        Host.Touch(scare.GetComponent<Collider>(), Body);
        Host.Run(3.9f);
        Assert.False(scare.frame.activeSelf);
        Host.Run(0.2f);
        Assert.True(scare.frame.activeSelf);
        AssertScared(scare.animator, scare.source, scare.virtualCamera, scare.newFollowObj);
        Host.Run(0.3f);
        Assert.Equal(1f, pad.lowFrequencyMotorSpeed);
        Host.Run(1.8f);
        Assert.Same(player.transform, scare.virtualCamera.m_Follow);
        Host.Run(3f);
        Assert.True(scare == null);
    }

    /// <summary>
    /// With probability 0, the countdown holds at 4 by day, runs at night, restarts after a miss,
    /// and holds again once the player leaves.
    /// </summary>
    [Fact]
    public void TheTimedScareCountsOnlyInsideAtItsTimeAndAMissStartsOver()
    {
        UnityEngine.Random.InitState(3);
        Farm();
        randomTimeScreamer scare = TimedScare(0);
        scare.lightCycle.isNight = false;
        Host.Touch(scare.GetComponent<Collider>(), Body);
        // 5 s inside by day leaves the timer at exactly 4.
        Host.Run(5f);
        Assert.Equal(4f, scare.timer);
        scare.lightCycle.isNight = true;
        // 4.1 s at night runs the countdown out. The miss leaves probability at 0 and the frame
        // hidden, and restarts the timer to between 3.8 and 4.
        Host.Run(4.1f);
        Assert.InRange(scare.timer, 3.8f, 4f);
        Assert.Equal(0, scare.probability);
        Assert.False(scare.frame.activeSelf);
        // 1 s outside keeps it in that range, so it counts only while the player is inside.
        Host.Untouch(scare.GetComponent<Collider>(), Body);
        Host.Run(1f);
        Assert.InRange(scare.timer, 3.8f, 4f);
    }

    screamerPercentageAtEnter EntryScare(bool night, int probability)
    {
        // An entry scare for both day and night, with a 0.4 s rumble at 0.8 on both motors and
        // self-destruction 4 s after firing.
        return Make<screamerPercentageAtEnter>("ScreamerAtEnter", c =>
        {
            LookAwayParts(c, night, probability);
            c.timeToDestroyThis = 4f;
            c.probAumentPerTry = 100;
            c.vibrationDuration = 0.4f;
            c.leftMotorStrength = c.rightMotorStrength = 0.8f;
            c.dayScreamer = c.nightScreamer = true;
        });
    }

    /// <summary>
    /// By day a miss at probability 0 raises it to 100, and the next entry scares.
    /// </summary>
    [Fact]
    public void ADayEntryScareMissRaisesTheChanceAndTheNextEntryScares()
    {
        UnityEngine.Random.InitState(3);
        Farm();
        Gamepad pad = Host.ConnectGamepad();
        screamerPercentageAtEnter scare = EntryScare(false, 0);
        Host.Step();
        Enter(scare);
        Assert.False(scare.animator.activeSelf);
        Assert.Equal(100, scare.probability);
        Host.Step();
        Enter(scare);
        AssertScared(scare.animator, scare.source, scare.virtualCamera, scare.newFollowObj);
        // 0.2 s after the scare the pad rumbles at 0.8. By 2.2 s the camera follows the player
        // again and the rumble is off, and by 4.2 s the component is destroyed.
        Host.Run(0.2f);
        Assert.Equal(0.8f, pad.lowFrequencyMotorSpeed);
        Host.Run(2f);
        Assert.Same(player.transform, scare.virtualCamera.m_Follow);
        Assert.Equal(0f, pad.lowFrequencyMotorSpeed);
        Host.Run(2f);
        Assert.True(scare == null);
    }

    /// <summary>
    /// At night a miss keeps probability at 0, and a hit does not rumble at all.
    /// </summary>
    [Fact]
    public void AtNightAnEntryScareMissKeepsItsChanceAndAHitDoesNotRumble()
    {
        UnityEngine.Random.InitState(3);
        Farm();
        Gamepad pad = Host.ConnectGamepad();
        screamerPercentageAtEnter miss = EntryScare(true, 0), hit = EntryScare(true, 100);
        Host.Step();
        Enter(miss);
        Assert.False(miss.animator.activeSelf);
        Assert.Equal(0, miss.probability);
        Enter(hit);
        AssertScared(hit.animator, hit.source, hit.virtualCamera, hit.newFollowObj);
        Host.Run(0.2f);
        Assert.Equal(0f, pad.lowFrequencyMotorSpeed);
    }

    /// <summary>
    /// An ambience trigger with two day clips and one night clip, each time of day with its own
    /// pitch and volume, and a 10 s countdown.
    /// </summary>
    [Fact]
    public void TheAmbienceSoundPlaysADayOrNightClipEachTimeItsCountdownRunsOut()
    {
        Farm();
        AudioClip[] day = { Asset<AudioClip>("birds"), Asset<AudioClip>("wind") };
        randomSoundEveryTime ambience = Make<randomSoundEveryTime>("RandomSound", r =>
        {
            r.gameObject.AddComponent<AudioSource>();
            Trigger<BoxCollider>(r);
            r.lightCycle = Sky(false);
            r.dayAudioClips = day;
            r.nightAudioClips = new[] { Asset<AudioClip>("owl") };
            r.soundCD = r.timer = 10f;
            r.dayPitch = 1.2f;
            r.nightPitch = 0.7f;
            r.dayVolume = 0.5f;
            r.nightVolume = 0.9f;
        });
        AudioSource source = ambience.GetComponent<AudioSource>();
        // The player enters at 7 s. No clip plays 5.8 s later; by 6.0 s a day clip plays at pitch
        // 1.2 and volume 0.5.
        Host.Run(7f);
        Host.Touch(ambience.GetComponent<Collider>(), Body);
        Host.Run(5.8f);
        Assert.False(source.isPlaying);
        Host.Run(0.2f);
        Assert.True(source.isPlaying);
        Assert.Contains(source.clip, day);
        Assert.Equal(1.2f, source.pitch);
        Assert.Equal(0.5f, source.volume);

        // After the sound is stopped and the sky switched to night, nothing plays for 9.5 s. By
        // 9.9 s the owl clip plays at pitch 0.7 and volume 0.9.
        source.Stop();
        ambience.lightCycle.isNight = true;
        Host.Run(9.5f);
        Assert.False(source.isPlaying);
        Host.Run(0.4f);
        Assert.Equal("owl", source.clip.name);
        Assert.Equal(0.7f, source.pitch);
        Assert.Equal(0.9f, source.volume);
    }

    /// <summary>
    /// Each speakSound call plays a one-shot voice with a random pitch and volume inside the set
    /// ranges.
    /// </summary>
    [Fact]
    public void TheShrineVoiceVariesPitchAndVolumePerLine()
    {
        AudioClip[] voices = { Asset<AudioClip>("voice1"), Asset<AudioClip>("voice2"), Asset<AudioClip>("voice3") };
        shrineVoice shrine = Make<shrineVoice>("Shrine", v =>
        {
            v.gameObject.AddComponent<AudioSource>();
            v.voices = voices;
            v.pitchMin = 0.8f;
            v.pitchMax = 1.2f;
            v.volumeMin = 0.5f;
            v.volumeMax = 0.7f;
        });
        Host.Step();
        AudioSource source = shrine.GetComponent<AudioSource>();
        var pitches = new System.Collections.Generic.HashSet<float>();
        // Three calls give three one-shots from the voice list. At least two of the pitches must
        // differ, so a fixed pitch would fail.
        for (int i = 0; i < 3; i++)
        {
            shrine.speakSound();
            Assert.InRange(source.pitch, 0.8f, 1.2f);
            Assert.InRange(source.volume, 0.5f, 0.7f);
            Assert.Contains(source.lastOneShot, voices);
            pitches.Add(source.pitch);
        }
        Assert.Equal(3, source.oneShots);
        Assert.True(pitches.Count > 1);
    }

    /// <summary>
    /// The door smashes only for Enemy-tagged colliders, and after a smash it ignores enemies for
    /// 120 s.
    /// </summary>
    [Fact]
    public void TheDoorSmashesWhenAnEnemyReachesItAtMostEvery120Seconds()
    {
        Farm();
        Gamepad pad = Host.ConnectGamepad();
        doorSmash door = Make<doorSmash>("CabinDoorSmash", d =>
        {
            d.gameObject.AddComponent<AudioSource>();
            Trigger<BoxCollider>(d);
        });
        // A bare collider tagged Enemy stands for a monster reaching the door.
        Collider enemy = Make<BoxCollider>("Ghoul", c => c.tag = "Enemy");
        AudioSource smash = door.GetComponent<AudioSource>();
        Host.Step();
        // The player's body passing through does not smash the door.
        Enter(door);
        Assert.False(smash.isPlaying);

        // The enemy's touch plays the smash at once with half-strength rumble, which stops by 0.6
        // s.
        Host.Touch(door.GetComponent<Collider>(), enemy);
        Assert.True(smash.isPlaying);
        Assert.Equal(0.5f, pad.lowFrequencyMotorSpeed);
        Host.Run(0.6f);
        Assert.Equal(0f, pad.lowFrequencyMotorSpeed);

        smash.Stop();
        Host.Untouch(door.GetComponent<Collider>(), enemy);
        // 119.6 s after the smash (0.6 + 119) another touch is ignored; one 1 s later, past 120 s,
        // smashes again.
        Host.Run(119f, 0.1f);
        Host.Touch(door.GetComponent<Collider>(), enemy);
        Assert.False(smash.isPlaying);
        Host.Untouch(door.GetComponent<Collider>(), enemy);
        Host.Run(1f);
        Host.Touch(door.GetComponent<Collider>(), enemy);
        Assert.True(smash.isPlaying);
    }
}
