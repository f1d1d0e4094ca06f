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
    public MonsterTests() { Host.Reset(); }

    playerController player;
    GameObject gameOver, retry;

    // An object the level holds inactive until a script shows it.
    static GameObject Off(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    static T Hidden<T>(string name, Action<T> set) where T : Component
    {
        T c = Off(name).AddComponent<T>();
        set(c);
        return c;
    }

    static T Trigger<T>(Component owner, bool enabled = true) where T : Collider
    {
        T c = owner.gameObject.AddComponent<T>();
        c.isTrigger = true;
        c.enabled = enabled;
        return c;
    }

    static void Until(Func<bool> done, float max)
    {
        for (float t = 0f; t < max && !done(); t += 0.1f) Host.Step(0.1f);
        Assert.True(done());
    }

    static GameObject Selected { get { return EventSystem.current.currentSelectedGameObject; } }
    Collider Body { get { return player.GetComponent<CharacterController>(); } }

    // The farm: the player out in the open at x, the game over panel with its Retry button.
    void Farm(float x = 0f)
    {
        Make<EventSystem>("EventSystem");
        gameOver = Off("GameOverPanel");
        retry = Button("Retry").gameObject;
        player = Make<playerController>("Player", p =>
        {
            p.tag = "Player";
            p.transform.position = new Vector3(x, 0f, 0f);
            p.gameObject.AddComponent<CharacterController>();
            p.playerSprite = new GameObject("PlayerSprite");
            p.animate = Make<Animator>("PlayerAnimator");
            p.playerWalk = Asset<AnimationClip>("walk");
            p.staminaBar = Make<Image>("StaminaBar");
            p.stamina = p.maxStamina = 100f;
            p.speed = p.regularSpeed = 5f;
            p.canMove = p.timeIsRunning = true;
            p.moneyCount = Make<moneyCount>("Money", m => { m.text = Make<TextMeshProUGUI>("Coins"); m.waterBar = Make<Slider>("Water"); m.maxWater = 100f; });
            p.totalMoneyTMP = Make<TextMeshProUGUI>("TotalMoney");
            p.survivedTimeTMP = Make<TextMeshProUGUI>("SurvivedTime");
            p.impulse = Make<CinemachineImpulseSource>("PlayerImpulse");
            p.dashParticles = Make<ParticleSystem>("Dash");
            p.deadFace = Off("DeadFace");
            p.panicFace = Off("PanicFace");
            p.megaPanicFace = Off("MegaPanicFace");
            p.timerMinutes = new GameObject("TimerMinutes");
            p.timerHours = Off("TimerHours");
        });
    }

    static lightCycle Sky(bool night) { return Make<lightCycle>("LightCycle", l => l.isNight = night); }

    void AssertKilled(bool instantly)
    {
        Assert.Equal(instantly, player.isDeadInstantly);
        Assert.Equal(!instantly, player.isDead);
        Assert.True(gameOver.activeSelf);
        Assert.Same(retry, Selected);
    }

    // ---- The ghoul ----

    loop1 Ghoul(bool nightmare = false, clownController clowns = null)
    {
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
            l.waypoint1Position.transform.position = new Vector3(-20f, 0f, 0f);
            l.clownController = clowns ?? Make<clownController>("ClownController", c => c.lightCycle = Sky(false));
            l.clownNote = Off("ClownNote");
            l.minTime = l.maxTime = 10f;
            l.leaveMinTime = l.leaveMaxTime = 30f;
            l.isNightmare = nightmare;
        });
        loop.enemy = Hidden<enemyController>("Ghoul", e =>
        {
            e.tag = "Enemy";
            e.gameObject.AddComponent<NavMeshAgent>().speed = 3f;
            Trigger<BoxCollider>(e);
            e.attackSource = Make<AudioSource>("GhoulAttack");
            e.attackFailSource = Make<AudioSource>("GhoulAttackFail");
            e.waypoint1 = wp1;
            e.waypoint2 = wp2;
            e.waypoints = new[] { wp1.gameObject, wp2.gameObject };
            e.player = player.transform;
            e.followPlayer = true;
            e.loop1 = loop;
            e.loop1Item = loop.gameObject;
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

    [Fact]
    public void TheGhoulComesChasesGoesHomeAndComesAgain()
    {
        Farm();
        loop1 loop = Ghoul();
        enemyController ghoul = loop.enemy.GetComponent<enemyController>();
        loop.StartLoop1();
        Assert.Equal("enemySpawnPoint", loop.waypoint1.currentState);

        Host.Run(9.9f);
        Assert.False(loop.monsterComing.isPlaying);
        Host.Run(0.2f);
        Assert.True(loop.monsterComing.isPlaying);
        Assert.True(loop.ghoulAttacking);
        Host.Run(8.3f);
        Assert.False(loop.enemy.activeSelf);
        Host.Run(4.6f);
        Assert.True(loop.enemy.activeSelf);
        Assert.Equal("enemyWaypoint1", loop.waypoint1.currentState);
        Assert.InRange(ghoul.transform.position.x, -19.9f, -6f);
        Assert.Equal(player.transform.position, ghoul.GetComponent<NavMeshAgent>().destination);

        Host.Run(30f);
        Assert.True(ghoul.goHome);
        Assert.False(loop.ghoulAttacking);
        Assert.True(loop.waypoint2.GetBool("leave"));
        Assert.True(loop.clownNote.activeSelf);
        // The leave animation carries the waypoints out past the edge of the map.
        loop.waypoint1.transform.position = loop.waypoint2.transform.position = new Vector3(70f, 0f, 0f);
        Host.Run(6f);
        Assert.True(loop.monsterLeave.isPlaying);
        Until(() => !loop.enemy.activeSelf, 60f);
        Assert.False(ghoul.goHome);
        Assert.False(loop.waypoint1.GetBool("leave"));
        Assert.Equal("enemySpawnPoint", loop.waypoint1.currentState);

        // Back on the map the waypoints wait for the next visit, and the player is in the cabin.
        loop.waypoint1.transform.position = loop.waypoint2.transform.position = new Vector3(-30f, 0f, 5f);
        ghoul.followPlayer = false;
        Until(() => loop.enemy.activeSelf, 24f);
        Host.Run(1f);
        Assert.InRange(ghoul.transform.position.x, -23f, -22f);
    }

    static enemyController Visit(loop1 loop)
    {
        loop.StartLoop1();
        Until(() => loop.enemy.activeSelf, 24f);
        return loop.enemy.GetComponent<enemyController>();
    }

    [Fact]
    public void TouchingTheFollowingGhoulKillsAtOnceAndItWandersOff()
    {
        Farm();
        Gamepad pad = Host.ConnectGamepad();
        enemyController ghoul = Visit(Ghoul());
        Host.Touch(ghoul.GetComponent<Collider>(), Body);
        Assert.True(ghoul.body.IsTriggerSet("attack"));
        Host.Run(0.35f);
        Assert.False(gameOver.activeSelf);
        Host.Run(0.1f);
        AssertKilled(true);
        Assert.True(ghoul.attackSource.isPlaying);
        Host.Run(0.1f);
        Assert.Equal(1f, pad.lowFrequencyMotorSpeed);
        Assert.True(player.deadFace.activeSelf);
        Host.Run(0.45f);
        Assert.Equal(0f, pad.lowFrequencyMotorSpeed);

        Host.Run(2f);
        Assert.True(ghoul.followPlayer);
        Host.Run(0.25f);
        Assert.False(ghoul.followPlayer);
        Assert.True(ghoul.goHome);
        Assert.True(ghoul.body.GetBool("Move"));
        Assert.True(Cursor.visible);
    }

    [Fact]
    public void AnAttackOnThePlayerInTheCabinFailsAndTheNextOneCounts()
    {
        Farm();
        enemyController ghoul = Visit(Ghoul());
        ghoul.followPlayer = false;
        Host.Touch(ghoul.GetComponent<Collider>(), Body);
        Host.Run(0.5f);
        Assert.True(ghoul.attackFailSource.isPlaying);
        Assert.False(player.isDeadInstantly);
        Assert.False(gameOver.activeSelf);

        Host.Untouch(ghoul.GetComponent<Collider>(), Body);
        ghoul.followPlayer = true;
        Host.Touch(ghoul.GetComponent<Collider>(), Body);
        Host.Run(0.5f);
        AssertKilled(true);
    }

    [Fact]
    public void AClownOnTheMapPutsTheVisitOff33Seconds()
    {
        Farm();
        clownController clowns = Make<clownController>("ClownController", c => c.lightCycle = Sky(false));
        clowns.clownOnMap = true;
        loop1 loop = Ghoul(false, clowns);
        loop.StartLoop1();
        Host.Run(10.1f);
        Assert.True(loop.ghoulAttacking);
        Host.Run(32.8f);
        Assert.False(loop.monsterComing.isPlaying);
        Host.Run(0.2f);
        Assert.True(loop.monsterComing.isPlaying);
        Until(() => loop.enemy.activeSelf, 13.1f);
    }

    [Fact]
    public void InNightmareEachOfTheFirstTenVisitsIsFaster()
    {
        Farm();
        loop1 loop = Ghoul(true);
        NavMeshAgent agent = loop.enemy.GetComponent<NavMeshAgent>();
        enemyController ghoul = Visit(loop);
        for (int visit = 1; visit <= 11; visit++)
        {
            Until(() => loop.enemy.activeSelf, 24f);
            Assert.Equal("enemyWaypoint1", loop.waypoint1.currentState);
            Assert.Equal(3f + 0.02f * Math.Min(visit, 10), agent.speed, 3);
            Assert.True(ghoul.body.GetBool("clickerHead"));
            // Out past the edge it hides, and loop1 schedules the next visit.
            ghoul.transform.position = new Vector3(61f, 0f, 0f);
            Host.Step();
            Assert.Equal("enemySpawnPointNightmare", loop.waypoint1.currentState);
        }
    }

    [Fact]
    public void TheChasingGhoulFacesItsWayAndHidesPastTheLeftEdgeToo()
    {
        Farm(70f);
        loop1 loop = Ghoul();
        enemyController ghoul = Visit(loop);
        Host.Run(0.1f);
        Assert.Equal(-0.2f, ghoul.monster.localScale.x);
        player.transform.position = new Vector3(-70f, 0f, 0f);
        Host.Run(0.1f);
        Assert.Equal(0.2f, ghoul.monster.localScale.x);
        Until(() => !loop.enemy.activeSelf, 30f);
        Assert.InRange(ghoul.transform.position.x, -61f, -60f);
        Assert.Equal("enemySpawnPoint", loop.waypoint1.currentState);
    }

    // ---- The deer and the wendigo ----

    faceChanger Faces(Transform parent)
    {
        faceChanger f = Hidden<faceChanger>("FaceChanger", c =>
        {
            Trigger<SphereCollider>(c).radius = 5f;
            c.transform.localScale = new Vector3(2f, 2f, 2f);
            c.panicFace = player.panicFace;
            c.megaPanicFace = player.megaPanicFace;
            c.player = player.transform;
            c.playerController = player;
        });
        f.transform.SetParent(parent, false);
        return f;
    }

    static GameObject Part(string name, Transform parent, bool shown)
    {
        var go = new GameObject(name);
        go.SetActive(shown);
        go.transform.SetParent(parent, false);
        return go;
    }

    wendigoController Deer(bool night = false, bool opossum = false)
    {
        lightCycle sky = Sky(night);
        GameObject waypoint = new GameObject("DeerWaypoint2");
        waypoint.transform.position = new Vector3(30f, 0f, 0f);
        GameObject pet = new GameObject("OpossumPet");
        pet.SetActive(opossum);
        return Make<wendigoController>("Deer", w =>
        {
            w.transform.position = new Vector3(10f, 0f, 0f);
            w.gameObject.AddComponent<NavMeshAgent>().speed = 2f;
            Trigger<SphereCollider>(w);
            Trigger<BoxCollider>(w, false);
            w.player = player.transform;
            w.animDeer = Make<Animator>("DeerAnimator");
            w.animWendigo = Make<Animator>("WendigoAnimator");
            w.waypoint2 = waypoint;
            w.deerEntity = Part("DeerEntity", w.transform, true);
            w.wendigoEntity = Part("WendigoEntity", w.transform, false);
            w.deer = w.deerEntity.transform;
            w.wendigo = w.wendigoEntity.transform;
            w.deerSpeed = 2f;
            w.wendigoSpeed = 6f;
            w.playerController = player.gameObject;
            w.gameOverPanel = gameOver;
            w.runStepsSound = Off("RunSteps");
            w.roarSound = Off("Roar");
            w.chaseSound = Off("ChaseMusic");
            w.eatSound = Off("Eat");
            w.biteSound = Make<AudioSource>("Bite");
            w.deerWalkSound = Make<AudioSource>("DeerWalk");
            w.timeToIdle = 20f;
            w.timeToWalk = 4f;
            w.lightCycle = sky;
            w.defaultRadius = 6f;
            w.nightRadius = 2f;
            w.retryFirstButton = retry;
            w.opossumPet = pet;
            w.faceChanger = Faces(w.wendigoEntity.transform).gameObject;
            w.panicFace = player.panicFace;
            w.megaPanicFace = player.megaPanicFace;
            w.fence = new GameObject("Fence");
            w.brokenFence = Off("BrokenFence");
            w.breakPart = Off("BreakPart");
        });
    }

    [Fact]
    public void TheDeerTurnsIntoTheWendigoAndKillsTheFollowedPlayer()
    {
        Farm();
        Gamepad pad = Host.ConnectGamepad();
        wendigoController deer = Deer();
        deer.followPlayer = true;
        NavMeshAgent agent = deer.GetComponent<NavMeshAgent>();
        Host.Run(1f);
        Assert.Equal(8f, deer.transform.position.x, 1);

        Host.Touch(deer.GetComponent<SphereCollider>(), Body);
        Host.Step();
        Assert.True(deer.animDeer.IsTriggerSet("transform"));
        Assert.Equal(0f, agent.speed);
        Assert.True(deer.roarSound.activeSelf);
        Host.Run(0.55f);
        Assert.True(deer.wendigoEntity.activeSelf);
        Assert.False(deer.deerEntity.activeSelf);
        Assert.True(deer.faceChanger.activeSelf);
        Assert.False(deer.GetComponent<SphereCollider>().enabled);
        Assert.Equal(1f, pad.lowFrequencyMotorSpeed);
        Host.Run(0.9f);
        Assert.True(deer.canKill);
        Assert.Equal(6f, agent.speed);
        Assert.True(deer.chaseSound.activeSelf);

        Host.Touch(deer.GetComponent<BoxCollider>(), Body);
        Host.Step();
        Assert.True(deer.animWendigo.IsTriggerSet("attack"));
        Assert.True(deer.biteSound.isPlaying);
        Host.Run(0.45f);
        AssertKilled(true);
        Assert.True(Cursor.visible);
        Assert.True(deer.eatSound.activeSelf);
        Assert.True(deer.animWendigo.GetBool("eat"));
        Host.Run(7f);
        Assert.True(deer.wendigoEntity.activeSelf);
    }

    [Fact]
    public void AfterSixSecondsTheWendigoTurnsBackAndRestsFiveSeconds()
    {
        Farm();
        wendigoController deer = Deer();
        NavMeshAgent agent = deer.GetComponent<NavMeshAgent>();
        Host.Touch(deer.GetComponent<SphereCollider>(), Body);
        Host.Step();
        Host.Run(1.5f);
        Host.Touch(deer.GetComponent<BoxCollider>(), Body);
        Host.Step();
        Host.Untouch(deer.GetComponent<BoxCollider>(), Body);
        Assert.True(deer.alreadyAttack);
        Host.Run(0.45f);
        Assert.False(deer.alreadyAttack);
        Assert.False(gameOver.activeSelf);

        Host.Run(5.5f);
        Assert.False(deer.canKill);
        Assert.Equal(0.4f, agent.speed);
        Assert.False(deer.GetComponent<BoxCollider>().enabled);
        Assert.True(deer.animWendigo.IsTriggerSet("untransform"));
        Assert.False(deer.faceChanger.activeSelf);
        Assert.False(deer.roarSound.activeSelf);
        Host.Run(0.8f);
        Assert.True(deer.deerEntity.activeSelf);
        Assert.False(deer.wendigoEntity.activeSelf);
        Assert.Equal(2f, agent.speed);

        Host.Run(4.4f);
        Assert.False(deer.GetComponent<SphereCollider>().enabled);
        Assert.True(deer.chaseSound.activeSelf);
        Host.Run(0.8f);
        Assert.False(deer.chaseSound.activeSelf);
        Host.Run(0.5f);
        Assert.True(deer.wendigoEntity.activeSelf);
    }

    [Fact]
    public void TheDeerWalksToItsWaypointIdlesAndBreaksTheFence()
    {
        Farm();
        wendigoController deer = Deer();
        NavMeshAgent agent = deer.GetComponent<NavMeshAgent>();
        Host.Run(7.2f);
        Assert.True(deer.fence.activeSelf);
        Host.Run(0.2f);
        Assert.False(deer.fence.activeSelf);
        Assert.True(deer.brokenFence.activeSelf);
        Assert.True(deer.breakPart.activeSelf);
        Assert.Equal(30f, agent.destination.x);
        Assert.Equal(-0.2f, deer.deer.localScale.x);

        Host.Run(12.4f);
        Assert.Equal(2f, agent.speed);
        Host.Run(0.3f);
        Assert.Equal(0f, agent.speed);
        Assert.True(deer.animDeer.GetBool("idle"));
        Assert.False(deer.deerWalkSound.isPlaying);
        Host.Run(3.7f);
        Assert.Equal(0f, agent.speed);
        Host.Run(0.3f);
        Assert.Equal(2f, agent.speed);
        Assert.False(deer.animDeer.GetBool("idle"));
        Assert.True(deer.deerWalkSound.isPlaying);
    }

    [Fact]
    public void TheSenseShrinksAtNightAndTheOpossumMakesTheWendigoFaster()
    {
        Farm();
        wendigoController deer = Deer(true, true);
        Host.Step();
        Assert.Equal(3f, deer.GetComponent<SphereCollider>().radius);
        deer.lightCycle.isNight = false;
        Host.Step();
        Assert.Equal(6f, deer.GetComponent<SphereCollider>().radius);

        Host.Touch(deer.GetComponent<SphereCollider>(), Body);
        Host.Run(1.5f);
        Assert.Equal(6.94f, deer.GetComponent<NavMeshAgent>().speed, 3);
    }

    [Fact]
    public void TheFacesShowPanicInTheSphereAndMegaPanicWithinHalf()
    {
        Farm();
        Transform wendigo = new GameObject("Wendigo").transform;
        wendigo.position = new Vector3(10f, 0f, 0f);
        faceChanger faces = Faces(wendigo);
        faces.gameObject.SetActive(true);
        Host.Touch(faces.GetComponent<Collider>(), Body);
        Host.Run(0.1f);
        Assert.True(player.panicFace.activeSelf);
        Assert.False(player.megaPanicFace.activeSelf);

        player.transform.position = new Vector3(6f, 0f, 0f);
        Host.Step();
        Assert.False(player.panicFace.activeSelf);
        Assert.True(player.megaPanicFace.activeSelf);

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
        GameObject waypoint = new GameObject("AlbinoWaypoint2");
        waypoint.transform.position = new Vector3(-30f, 0f, 0f);
        return Make<albinoWendigoController>("Albino", w =>
        {
            w.transform.position = new Vector3(10f, 0f, 0f);
            w.gameObject.AddComponent<NavMeshAgent>().speed = 2f;
            Trigger<SphereCollider>(w);
            Trigger<BoxCollider>(w, false);
            w.player = player.transform;
            w.animDeer = Make<Animator>("AlbinoDeerAnimator");
            w.animWendigo = Make<Animator>("AlbinoWendigoAnimator");
            w.waypointAlbino = waypoint.AddComponent<Animator>();
            w.waypoint2 = waypoint;
            w.deerEntity = Part("AlbinoDeer", w.transform, true);
            w.wendigoEntity = Part("AlbinoWendigo", w.transform, false);
            w.deer = w.deerEntity.transform;
            w.wendigo = w.wendigoEntity.transform;
            w.deerSpeed = 2f;
            w.wendigoSpeed = 7f;
            w.playerController = player.gameObject;
            w.gameOverPanel = gameOver;
            w.runStepsSound = Off("AlbinoRunSteps");
            w.roarSound = Off("AlbinoRoar");
            w.chaseSound = Off("AlbinoChase");
            w.eatSound = Off("AlbinoEat");
            w.biteSound = Make<AudioSource>("AlbinoBite");
            w.deerWalkSound = Make<AudioSource>("AlbinoWalk");
            w.timeToIdle = 20f;
            w.timeToWalk = 4f;
            w.lightCycle = Sky(true);
            w.defaultRadius = 6f;
            w.nightRadius = 2f;
            w.retryFirstButton = retry;
            w.opossumPet = Off("OpossumPet");
            w.faceChanger = Faces(w.wendigoEntity.transform).gameObject;
            w.panicFace = player.panicFace;
            w.megaPanicFace = player.megaPanicFace;
        });
    }

    [Fact]
    public void TheAlbinoFollowsOnlyWhileItIsTheWendigo()
    {
        Farm();
        albinoWendigoController albino = Albino();
        NavMeshAgent agent = albino.GetComponent<NavMeshAgent>();
        Host.Step();
        Assert.InRange(albino.waypointAlbino.speed, 0.5f, 1.5f);
        Assert.Equal(1.5f, albino.animDeer.speed);
        Assert.Equal(-30f, agent.destination.x);
        Assert.Equal(3f, albino.GetComponent<SphereCollider>().radius);

        Host.Touch(albino.GetComponent<SphereCollider>(), Body);
        Host.Run(0.5f);
        Assert.True(albino.followPlayer);
        Assert.True(albino.wendigoEntity.activeSelf);
        Host.Run(1f);
        Assert.Equal(7f, agent.speed);
        Assert.Equal(player.transform.position, agent.destination);
        Host.Run(6f);
        Assert.False(albino.followPlayer);
        Host.Run(0.5f);
        Assert.Equal(-30f, agent.destination.x);
        Assert.True(albino.deerEntity.activeSelf);
    }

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
        clownsHintNotes h = clown.gameObject.AddComponent<clownsHintNotes>();
        h.enabled = false;
        h.player = player.transform;
        h.leftParticleSystem = Make<ParticleSystem>("LeftNotes", null, clown.transform);
        h.rightParticleSystem = Make<ParticleSystem>("RightNotes", null, clown.transform);
        return h;
    }

    clownController Clowns(loop1 ghoul = null)
    {
        Animator musicBox = Make<Animator>("MusicBox");
        GameObject playerBalloon = Off("PlayerBalloon");
        clownController cc = Make<clownController>("ClownController", c =>
        {
            c.gameObject.AddComponent<Animator>();
            c.lightCycle = Sky(true);
            c.loop1 = ghoul ?? Make<loop1>("Loop1");
            c.balloonClown = Off("BalloonClownBody");
        });
        cc.clown = Hidden<clown1>("BalloonClown", c =>
        {
            c.transform.position = new Vector3(20f, 0f, 0f);
            c.gameObject.AddComponent<AudioSource>();
            Trigger<BoxCollider>(c, false);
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
            c.surface = Make<NavMeshSurface>("NavMeshSurface");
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

    void HoldInteractAt(Collider clown)
    {
        Host.Touch(clown, Body);
        Host.Step();
        Host.PressButton("Interact");
        Host.Step();
        Host.ReleaseButton("Interact");
    }

    clown1 TakeTheBalloon(clownController clowns)
    {
        clown1 first = clowns.clown.GetComponent<clown1>();
        Until(() => first.gameObject.activeSelf, 90f);
        Host.Run(5.6f);
        HoldInteractAt(first.GetComponent<BoxCollider>());
        return first;
    }

    [Fact]
    public void TheBalloonGoesFromTheFirstClownToTheSecond()
    {
        Farm();
        clownController clowns = Clowns();
        clown2 second = clowns.clownie.GetComponent<clown2>();
        clown1 first = TakeTheBalloon(clowns);
        Assert.True(clowns.balloonClown.activeSelf);
        Assert.Equal(0f, clowns.anim.speed);
        Assert.True(first.playerBalloon.activeSelf);
        Assert.False(first.balloon.activeSelf);
        Assert.True(clowns.haveBalloon);
        Assert.Equal("clownMusicBoxFade", first.musicBox.currentState);
        Host.Run(4.3f);
        Assert.False(first.gameObject.activeSelf);
        Assert.False(clowns.clownOnMap);
        Assert.Equal(1f, clowns.anim.speed);

        Until(() => second.gameObject.activeSelf, 100f);
        Assert.True(clowns.clownOnMap);
        Host.Run(2.1f);
        HoldInteractAt(second.GetComponent<BoxCollider>());
        Assert.True(second.balloon.activeSelf);
        Assert.False(second.playerBalloon.activeSelf);
        Assert.False(clowns.haveBalloon);
        Assert.True(second.anim.IsTriggerSet("exit"));
        Host.Run(10.1f);
        Assert.False(second.gameObject.activeSelf);
        Assert.True(second.clownieCry.activeSelf);
        Assert.False(clowns.clownOnMap);
        Assert.Equal("idle", second.musicBox.currentState);
    }

    [Fact]
    public void TheClownsWaitWhileTheGhoulAttacks()
    {
        Farm();
        loop1 ghoul = Make<loop1>("Loop1");
        ghoul.ghoulAttacking = true;
        clownController clowns = Clowns(ghoul);
        Host.Run(74.5f, 0.1f);
        Assert.False(clowns.clown.activeSelf);
        Until(() => clowns.clown.activeSelf, 40f);
        Host.Run(98.9f, 0.1f);
        Assert.False(clowns.clownie.activeSelf);
        Until(() => clowns.clownie.activeSelf, 25.3f);
    }

    [Fact]
    public void TheFirstClownLeavesWithTheBalloonWhenItsTimeRunsOut()
    {
        Farm();
        clownController clowns = Clowns();
        clown1 first = clowns.clown.GetComponent<clown1>();
        Until(() => first.gameObject.activeSelf, 90f);
        Assert.True(first.clownsHintNotes.enabled);
        Host.Run(39.9f);
        Assert.True(first.balloon.activeSelf);
        Host.Run(0.2f);
        Assert.False(first.balloon.activeSelf);
        Assert.True(first.leaveWithBalloonSound.activeSelf);
        Assert.True(first.anim.IsTriggerSet("exit"));
        Assert.False(first.clownsHintNotes.enabled);
        Assert.Equal(0f, first.leftParticleSystem.emission.rateOverTime.constant);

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
        Until(() => second.gameObject.activeSelf, 190f);
        Host.Run(2.1f);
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
        Host.Run(60.1f, 0.1f);
        Assert.True(second.killerMode);
        Assert.True(second.anim.IsTriggerSet("killer"));
        Assert.True(second.clownieGetMad.activeSelf);
        Assert.False(second.clownsHintNotes.enabled);
        Host.Run(1.1f);
        Assert.False(second.needsObj.activeSelf);
        Assert.True(second.cabinDoorCollider.activeSelf);
        Host.Run(2.4f);
        Assert.False(second.cabinDoorCollider.activeSelf);
        Assert.Equal(1, second.surface.builds);
        Assert.True(second.clownieRunSound.isPlaying);
        Host.Run(1f);
        Assert.InRange(second.transform.position.x, -10f, -7f);

        Host.Touch(second.GetComponent<BoxCollider>(), Body);
        Host.Step();
        Assert.True(player.isDead);
        Assert.True(second.anim.IsTriggerSet("attack"));
        Host.Run(0.35f);
        AssertKilled(false);
        Assert.True(Cursor.visible);
        Assert.False(second.playerBalloon.activeSelf);
        Assert.Equal(1f, pad.lowFrequencyMotorSpeed);
        Assert.Equal(holdingTheBalloon, second.balloonPopFx.activeSelf);
        Assert.Equal(holdingTheBalloon, second.clownieAttackBalloon.activeSelf);
        Assert.Equal(!holdingTheBalloon, second.clownieAttackNoBalloon.activeSelf);
    }

    [Fact]
    public void TheHintNotesShowTheSideOfTheClownAndNoneNearIt()
    {
        Farm();
        clown1 first = Clowns().clown.GetComponent<clown1>();
        Until(() => first.gameObject.activeSelf, 90f);
        Host.Step();
        Assert.True(first.leftParticleSystem.isPlaying);
        Assert.False(first.rightParticleSystem.isPlaying);
        player.transform.position = new Vector3(30f, 0f, 0f);
        Host.Step();
        Assert.False(first.leftParticleSystem.isPlaying);
        Assert.True(first.rightParticleSystem.isPlaying);
        Assert.Equal(1f, first.rightParticleSystem.emission.rateOverTime.constant);
        player.transform.position = new Vector3(24f, 0f, 0f);
        Host.Step();
        Assert.False(first.rightParticleSystem.isPlaying);
        Assert.Equal(0f, first.rightParticleSystem.emission.rateOverTime.constant);
    }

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
        Host.SetAxis("Horizontal", 0.04f);
        Host.Run(0.1f);
        Assert.False(balloon.anim.GetBool("movingLeft"));
        Assert.False(balloon.anim.GetBool("movingRight"));
    }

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
}
