/*
 * Drives the farm's four pets through the simulated host. It covers the pet hut menu that equips
 * one befriended pet at a time, befriending each stray (the frog for free, the crow for an Iris
 * coin, the bat after five presses, the opossum on its run) and what each pet does once out. Farm
 * builds the player, counters, pause menu, pets and hut and wires them together; strays and deer
 * are added beside it. Tap presses and releases across two steps, and hut buttons are clicked by
 * invoking onClick. The day clock's equippedPetID tells which pet is out: 0 none, 1 frog, 2 crow,
 * 3 bat, 4 opossum.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Controls;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Build;

public class PetTests
{
    public PetTests()
    {
        Host.Reset();
        // equippedPet is a private static on PetHutButton and would carry the last test's pet into
        // the next one, so reflection clears it before every test.
        typeof(PetHutButton).GetField("equippedPet", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    /// <summary>
    /// Each button's hutPosition. A pet equipped at the hut appears here, and the opossum's hiding
    /// spot is set 2 units off it in x and z.
    /// </summary>
    static readonly Vector3 HutSpot = new Vector3(10f, 0f, 2f);
    /// <summary>
    /// The frog's dock wait point. With the player at z -20, the frog hops here instead of toward
    /// them.
    /// </summary>
    static readonly Vector3 Dock = new Vector3(2f, 0f, -16f);

    /// <summary>
    /// SetParent with false keeps the local position, so a new child sits at its parent's origin
    /// until it is moved.
    /// </summary>
    static GameObject Child(string name, Transform parent, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    // The farm as the level holds it for the pets: the player, the coin and water counter, the day
    // clock, the pause menu, the four pets (off until equipped) and the pet hut with its menu.
    class Farm
    {
        public moneyCount money;
        public loopFrogSpawn days;
        public pauseGame pause;
        public playerController player;
        public CharacterController body;
        public Transform flyPoint, crowMark;
        public GameObject frog, crow, bat, opossum, puff, hint, heartsBat, heartsOpossum;
        public GameObject[] checks;
        public PetHutButton frogButton, crowButton, batButton, opossumButton;
        public petHut hut;
        public BoxCollider hutZone;
        AchievementTest achievements;
        Animator menu;

        /// <summary>
        /// Pets, Buttons and checks all follow the order frog, crow, bat, opossum, the same order
        /// as equippedPetID 1 to 4. Assertions compare them against four-element masks.
        /// </summary>
        public GameObject[] Pets { get { return new[] { frog, crow, bat, opossum }; } }
        public PetHutButton[] Buttons { get { return new[] { frogButton, crowButton, batButton, opossumButton }; } }

        public Farm()
        {
            // The hut and the game-over screen select buttons through EventSystem.current, so it
            // is built first.
            Make<EventSystem>("EventSystem");
            money = Make<moneyCount>("MoneyCount", m =>
            {
                m.text = Make<TextMeshProUGUI>("Coins");
                m.waterBar = Make<Slider>("WaterBar");
                m.waterEdge = new GameObject("WaterEdge");
                m.maxWater = 100f;
            });
            // The day clock keeps the day, the night and which pet is out; its clock and stray
            // spawns are another area's, so it stands still here.
            days = Make<loopFrogSpawn>("DayClock", d => d.enabled = false);
            achievements = Make<AchievementTest>("Achievements", a => a.moneyCount = money);
            pause = Make<pauseGame>("PauseGame", p =>
            {
                // All six pause sounds share one AudioSource. Shop, closet and recycler exist only
                // as references and are disabled.
                p.button1 = p.button2 = p.button3 = p.button4 = p.openPause = p.closePause = Make<AudioSource>("PauseSounds");
                p.pauseMenu = Child("PauseMenu", null, false);
                p.optionsMenu = Make<Animator>("OptionsMenu");
                p.menuFirstButton = Button("Resume").gameObject;
                p.shopManager = Make<shopManager>("Shop", s => s.enabled = false);
                p.closet = Make<closet>("Closet", c => c.enabled = false);
                p.recycler = Make<recycler>("Recycler", r => r.enabled = false);
                p.canPause = true;
            });
            player = Make<playerController>("Player", p =>
            {
                p.tag = "Player";
                body = p.gameObject.AddComponent<CharacterController>();
                p.playerSprite = Child("PlayerSprite", p.transform);
                p.animate = p.gameObject.AddComponent<Animator>();
                p.playerWalk = Asset<AnimationClip>("walk");
                p.dashParticles = Make<ParticleSystem>("Dash");
                p.staminaBar = Make<Image>("StaminaBar");
                p.stamina = p.maxStamina = 100f;
                p.speed = p.regularSpeed = 5f;
                // Speed 5, timeWaitCooldownRun 1.6 and cooldownRun 9 are the sprint settings that
                // the stamina recovery ranges are measured against.
                p.timeWaitCooldownRun = 1.6f;
                p.cooldownRun = 9f;
                p.canMove = true;
                p.pauseGame = pause;
                p.moneyCount = money;
                p.totalMoneyTMP = Make<TextMeshProUGUI>("TotalMoney");
                p.survivedTimeTMP = Make<TextMeshProUGUI>("SurvivedTime");
                p.impulse = Make<CinemachineImpulseSource>("Impulse");
                p.deadFace = Child("DeadFace", p.transform, false);
                p.panicFace = Child("PanicFace", p.transform, false);
                p.megaPanicFace = Child("MegaPanicFace", p.transform, false);
            });
            pause.playerController = player;
            // flyPoint rides on the player. The crow and bat follow it rather than the player, and
            // a house collider shifts it in local space.
            flyPoint = Child("FlyPetPoint", player.transform).transform;

            // Every pet starts inactive, and only equipping one turns it on.
            frog = Make<FrogFollow>("FrogPet", active: false, set: ff =>
            {
                ff.gameObject.AddComponent<Rigidbody>();
                ff.gameObject.AddComponent<BoxCollider>();
                ff.gameObject.AddComponent<Animator>();
                ff.player = player.transform;
                ff.dockWaitPos = Child("DockWait", null).transform;
                ff.dockWaitPos.position = Dock;
                ff.frogSpritesContainer = Child("FrogSprites", ff.transform);
                ff.shadowObject = Child("FrogShadow", null);
                ff.moneyCount = money;
            }).gameObject;
            crow = Make<BirdPet>("CrowPet", active: false, set: b =>
            {
                b.player = flyPoint;
                // The crow's first view carries its own Animator and crowFlying, whose state the
                // flight check reads. The second view is only flipped.
                b.birdSprite1 = Make<SpriteRenderer>("View_1", v => { v.gameObject.AddComponent<Animator>(); v.gameObject.AddComponent<crowFlying>(); }, b.transform);
                b.birdSprite2 = Make<SpriteRenderer>("View_2", null, b.transform);
                b.birdAnimator = b.gameObject.AddComponent<Animator>();
                b.gameObject.AddComponent<AudioSource>();
                b.gameObject.AddComponent<crowSpeakVoice>().voice = Asset<AudioClip>("caw");
                b.moneyCount = money;
                b.loopFrogSpawn = days;
                b.playerController = player;
            }).gameObject;
            // crowMark sits 1 unit above the crow. When the crow is replaced, a puff appears here.
            crowMark = Child("CrowPetParticlePos", crow.transform).transform;
            crowMark.localPosition = Vector3.up;
            bat = Make<BatFollower>("BatPet", active: false, set: b =>
            {
                b.player = flyPoint;
                b.batSpritesContainer = Child("BatSprites", b.transform);
            }).gameObject;
            opossum = Make<OpossumFollow>("OpossumPet", active: false, set: o =>
            {
                o.gameObject.AddComponent<NavMeshAgent>();
                o.player = player.transform;
                o.petHutHide = Child("HutHide", null).transform;
                o.petHutHide.position = HutSpot + new Vector3(2f, 0f, 2f);
                o.opossumSpritesContainer = Child("OpossumSprites", o.transform);
                o.animator = o.gameObject.AddComponent<Animator>();
                o.playerControllerScript = player;
            }).gameObject;

            // The menu starts hidden. The hint button is its first selection, and the four check
            // marks under it start off.
            menu = Make<Animator>("PetHutUI");
            menu.gameObject.SetActive(false);
            hint = Make<Button>("PetHint", null, menu.transform).gameObject;
            checks = new[] { "CheckFrog", "CheckCrow", "CheckBat", "CheckOpossum" }.Select(n => Child(n, menu.transform, false)).ToArray();
            heartsBat = Child("HeartsBat", null, false);
            heartsOpossum = Child("HeartsOpossum", null, false);
            puff = Child("DespawnPuff", null);
            // The buttons start hidden. Once the player is at the hut, only the buttons of pets
            // whose unlocked pref is set show.
            frogButton = PetButton("FrogButton", PetHutButton.PetTypeButton.Frog);
            crowButton = PetButton("CrowButton", PetHutButton.PetTypeButton.Crow);
            batButton = PetButton("BatButton", PetHutButton.PetTypeButton.Bat);
            opossumButton = PetButton("OpossumButton", PetHutButton.PetTypeButton.Opossum);

            // The hut's trigger box is hutZone, the range the player must be in to open the hut.
            hut = Make<petHut>("PetHut", h =>
            {
                h.gameObject.AddComponent<AudioSource>();
                hutZone = h.gameObject.AddComponent<BoxCollider>();
                hutZone.isTrigger = true;
                h.petHutUIanim = menu;
                h.petHutUI = menu.gameObject;
                h.outline = Child("HutOutline", h.transform, false);
                h.open = Asset<AudioClip>("open");
                h.close = Asset<AudioClip>("close");
                h.uiFirstButton = hint;
                h.playerController = player;
                h.frogButton = frogButton.gameObject;
                h.crowButton = crowButton.gameObject;
                h.batButton = batButton.gameObject;
                h.opossumButton = opossumButton.gameObject;
                h.pauseGame = pause;
            });
            pause.petHut = hut;
        }

        PetHutButton PetButton(string name, PetHutButton.PetTypeButton type)
        {
            // Every button holds all four pets and all four checks, because picking one pet hides
            // the others. onClick is wired to SelectPet so that Click reaches the game's handler,
            // and the button starts hidden.
            PetHutButton b = Make<PetHutButton>(name, x =>
            {
                x.gameObject.AddComponent<AudioSource>();
                x.gameObject.AddComponent<Button>().onClick.AddListener(x.SelectPet);
                x.selectedPetTypeButton = type;
                x.petFrog = frog;
                x.petCrow = crow;
                x.petBat = bat;
                x.petOpossum = opossum;
                x.checkFrog = checks[0];
                x.checkCrow = checks[1];
                x.checkBat = checks[2];
                x.checkOpossum = checks[3];
                x.firstUIbutton = hint;
                x.hearts = Make<ParticleSystem>("Hearts");
                x.petHand = Child("PetHand", null, false);
                x.heartsBat = heartsBat;
                x.heartsOpossum = heartsOpossum;
                x.player = player.transform;
                x.loopFrogSpawn = days;
                x.hutPosition = HutSpot;
                x.particleDespawnPet = puff;
                x.crowPetParticlePos = crowMark.gameObject;
                x.batPetParticlePos = Child("BatPetParticlePos", bat.transform);
                x.achievementTest = achievements;
            }, menu.transform);
            b.gameObject.SetActive(false);
            return b;
        }

        // The player walks up to the hut, opens it, picks the pet's button and walks off.
        public void Choose(PetHutButton button)
        {
            // Entering the range shows the hut, Interact opens it and the click equips or
            // unequips. Leaving the range then starts the menu closing, which later tests wait out
            // before opening again.
            Host.Touch(hutZone, body);
            Tap("Interact");
            Click(button);
            Host.Untouch(hutZone, body);
        }
    }

    // A stray, or a deer's range, as the level holds it: a trigger sphere placed where it turns up.
    static T Stray<T>(string name, Vector3 at, System.Action<T> set) where T : Component
    {
        // set runs before the object is moved. Children it adds with local positions therefore
        // travel with the object to at.
        return Make<T>(name, t =>
        {
            t.gameObject.AddComponent<SphereCollider>().isTrigger = true;
            set(t);
            t.transform.position = at;
        });
    }

    static takeFrog FrogStray(Farm f)
    {
        // The frog stray sits on the ground at (-6, 0, 4). The befriended frog appears 0.04 below
        // its sprites, and its shadow stays at the stray's spot.
        return Stray<takeFrog>("FrogTake", new Vector3(-6f, 0f, 4f), t =>
        {
            t.frogTake = t.gameObject;
            t.frogSprites = Child("FrogSprites", t.transform);
            t.frogPet = f.frog;
            t.frogMonsterNotes = Child("FrogNotes", null, false);
            t.petHutButton = f.frogButton;
            t.outlineFrog = new[] { Child("FrogOutline", t.transform, false) };
        });
    }

    static crowTake CrowStray(Farm f)
    {
        return Stray<crowTake>("CrowTake", new Vector3(8f, 3f, 8f), t =>
        {
            t.takeCrow = t.gameObject;
            t.crowPet = f.crow;
            t.petHutButton = f.crowButton;
            t.moneyCount = f.money;
            t.outlineCrow = new[] { Child("CrowOutline", t.transform, false) };
            t.crowNeeds = Make<Animator>("CrowNeeds", null, t.transform);
            t.heartsAndSound = Child("CrowHearts", t.transform, false);
            t.monsterNotesCrow = Child("CrowNotes", null, false);
            // The crow's call and fly sounds share one AudioSource on the stray.
            t.crowCall = t.crowFly = t.gameObject.AddComponent<AudioSource>();
        });
    }

    static takeBat BatStray(Farm f, float timeToHide)
    {
        // timeToHide sets how long the stray bat stays before it leaves. 30 s outlasts five
        // presses 4.1 s apart, while 17 s runs out during the chase.
        return Stray<takeBat>("BatTake", new Vector3(-4f, 2f, -6f), t =>
        {
            t.batTake = t.gameObject;
            t.batFollowPoint = Make<Animator>("BatFollowPoint", null, t.transform);
            t.batSprites = Child("BatSprites", t.batFollowPoint.transform);
            t.batPet = f.bat;
            t.batMonsterNotes = Child("BatNotes", null, false);
            t.petHutButton = f.batButton;
            t.outlineBat = new[] { Child("BatOutline", t.transform, false) };
            t.batCall = Make<AudioSource>("BatCall");
            t.batTouch = Make<AudioSource>("BatTouch");
            t.heart = Make<ParticleSystem>("BatHeart");
            t.timeToHide = timeToHide;
        });
    }

    static OpossumTake OpossumStray(Farm f)
    {
        return Stray<OpossumTake>("OpossumTake", new Vector3(-10f, 0f, 6f), t =>
        {
            t.opossumTake = t.gameObject;
            t.followPointAnim = Make<Animator>("OpossumFollowPoint", null, t.transform);
            t.opossumSprites = Child("OpossumSprites", t.followPointAnim.transform);
            t.opossumPet = f.opossum;
            t.opossumMonsterNotes = Child("OpossumNotes", null, false);
            t.petHutButton = f.opossumButton;
            t.outlines = new[] { Child("OpossumOutline", t.transform, false) };
        });
    }

    static deerDetectParticles Deer(Farm f, string name)
    {
        // Every deer sits at the world origin, and its scream and particles are separate objects.
        // loopFrogSpawn supplies the night flag and the pet that is out, and both decide whether
        // it screams.
        return Stray<deerDetectParticles>(name, Vector3.zero, d =>
        {
            d.screamParticles = Make<ParticleSystem>(name + "Scream");
            d.detectParticlesOwn = Make<ParticleSystem>(name + "Detect");
            d.scream = Make<AudioSource>(name + "Voice");
            d.loopFrogSpawn = f.days;
        });
    }

    static void Tap(string button) { Tap(() => Host.PressButton(button), () => Host.ReleaseButton(button)); }
    static void Tap(KeyCode key) { Tap(() => Host.Press(key), () => Host.Release(key)); }
    static void Tap(ButtonControl control) { Tap(() => Host.Press(control), () => Host.Release(control)); }

    /// <summary>
    /// Press, one step, release, one step. The game sees the press on one frame and the release on
    /// the next, so one Tap counts as a single press.
    /// </summary>
    static void Tap(System.Action press, System.Action release)
    {
        press();
        Host.Step();
        release();
        Host.Step();
    }

    /// <summary>
    /// Invokes onClick directly, without selecting the button and without checking that it is
    /// shown.
    /// </summary>
    static void Click(PetHutButton button) { button.GetComponent<Button>().onClick.Invoke(); }

    static GameObject Selected { get { return EventSystem.current.currentSelectedGameObject; } }

    static Vector3[] Puffs()
    {
        // Positions of every instantiated copy of the despawn puff. Unity names a copy with
        // (Clone), so the original puff object is not counted.
        return Object.FindObjectsOfType<Transform>().Where(t => t.name == "DespawnPuff(Clone)").Select(t => t.position).ToArray();
    }

    static void Near(Vector3 expected, Vector3 actual, float within = 0.001f)
    {
        // The default tolerance of 0.001 checks exact placements. Motion checks pass a looser one.
        Assert.True(Vector3.Distance(expected, actual) <= within, $"expected {expected}, got {actual}");
    }

    // A hop: the flat direction to the target at jumpForce 5, plus 5 straight up.
    static void Hopped(Vector3 from, Vector3 to, Vector3 velocity)
    {
        // For example, from HutSpot (10, 0, 2) to Dock (2, 0, -16) the flat vector is (-8, 0, -18)
        // with length about 19.70, so the expected velocity is about (-2.03, 5, -4.57).
        Vector3 flat = to - from;
        flat.y = 0f;
        Near(flat.normalized * 5f + Vector3.up * 5f, velocity, 0.01f);
    }

    /// <summary>
    /// Euler angles come back in the range 0 to 360. This maps 350 to -10, so small tilts either
    /// way can be range-checked.
    /// </summary>
    static float Signed(float angle) { return angle > 180f ? angle - 360f : angle; }

    // ---- The pet hut ----

    [Fact]
    public void TheHutShowsBefriendedPetsAndEquipsTheChosenOneAlone()
    {
        // Only the frog and the bat are unlocked, so only their buttons show once the player is in
        // range.
        PlayerPrefs.SetInt("frogUnlocked", 1);
        PlayerPrefs.SetInt("batUnlocked", 1);
        Farm f = new Farm();
        Host.Step();
        Host.Touch(f.hutZone, f.body);
        Assert.True(f.hut.outline.activeSelf);
        Assert.Equal(new[] { true, false, true, false }, f.Buttons.Select(b => b.gameObject.activeSelf));

        // Interact shows the menu, sets its open trigger and selects the hint.
        Tap("Interact");
        Assert.True(f.hut.petHutUI.activeSelf);
        Assert.True(f.hut.petHutUIanim.IsTriggerSet("open"));
        Assert.Same(f.hint, Selected);

        // Clicking frog turns on only the frog and its check, sets ID 1, places the frog at the
        // hut and hides the hint.
        Click(f.frogButton);
        Assert.Equal(new[] { true, false, false, false }, f.Pets.Select(p => p.activeSelf));
        Assert.Equal(new[] { true, false, false, false }, f.checks.Select(c => c.activeSelf));
        Assert.Equal(1, f.days.equippedPetID);
        Near(HutSpot, f.frog.transform.position);
        Assert.False(f.hint.activeSelf);

        // A step separates the clicks. The bat replaces the frog, appears at the player's position
        // and sets ID 3.
        Host.Step();
        Click(f.batButton);
        Assert.Equal(new[] { false, false, true, false }, f.Pets.Select(p => p.activeSelf));
        Assert.Equal(new[] { false, false, true, false }, f.checks.Select(c => c.activeSelf));
        Assert.Equal(3, f.days.equippedPetID);
        Near(f.player.transform.position, f.bat.transform.position);

        // Clicking the equipped pet again unequips it, leaving no pet, no check and ID 0.
        Host.Step();
        Click(f.batButton);
        Assert.All(f.Pets.Concat(f.checks), g => Assert.False(g.activeSelf));
        Assert.Equal(0, f.days.equippedPetID);

        // After 0.3 s the menu has settled, so Escape closes it with the close sound, and it is
        // hidden within 0.35 s.
        Host.Run(0.3f);
        Tap(KeyCode.Escape);
        Assert.Same(f.hut.close, f.hut.GetComponent<AudioSource>().lastOneShot);
        Host.Run(0.35f);
        Assert.False(f.hut.petHutUI.activeSelf);
    }

    [Fact]
    public void AfterARetryOnePressOnTheHutButtonEquipsThePetAgain()
    {
        PlayerPrefs.SetInt("frogUnlocked", 1);
        Farm f = null;
        // Build index 1 maps to a scene named Normal whose builder makes a new Farm on every load.
        Host.Scenes[1] = ("Normal", () => f = new Farm());
        SceneManager.LoadScene(1);
        Host.Run(0.1f);
        f.Choose(f.frogButton);
        Assert.True(f.frog.activeSelf);

        // After the reload nothing is equipped. Opening the hut and clicking frog once equips it
        // again with ID 1.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        Host.Run(0.1f);
        Assert.Equal(0, f.days.equippedPetID);
        Host.Touch(f.hutZone, f.body);
        Tap("Interact");
        Host.Step();
        Click(f.frogButton);
        Assert.True(f.frog.activeSelf);
        Assert.Equal(1, f.days.equippedPetID);
    }

    [Fact]
    public void TheHutStaysShutWhilePausedAndHoldsOffThePauseMenuWhileOpen()
    {
        Farm f = new Farm();
        Host.Step();
        Host.Touch(f.hutZone, f.body);
        // While paused, Interact at the hut does not open it, and Start unpauses.
        Tap("Start");
        Assert.True(f.pause.pauseMenu.activeSelf);
        Tap("Interact");
        Assert.False(f.hut.petHutUI.activeSelf);
        Tap("Start");
        Assert.False(f.pause.pauseMenu.activeSelf);

        // With the hut open, Start does not pause. F closes the settled menu, and afterwards Start
        // pauses again.
        Tap("Interact");
        Assert.True(f.hut.petHutUI.activeSelf);
        Tap("Start");
        Assert.False(f.pause.pauseMenu.activeSelf);
        Host.Run(0.3f);
        Tap(KeyCode.F);
        Host.Run(0.35f);
        Assert.False(f.hut.petHutUI.activeSelf);
        Tap("Start");
        Assert.True(f.pause.pauseMenu.activeSelf);
    }

    [Fact]
    public void TheMenuClosesOnlyOnceSettledAndReopensOnTheLastButton()
    {
        PlayerPrefs.SetInt("crowUnlocked", 1);
        Farm f = new Farm();
        Gamepad pad = Host.ConnectGamepad();
        Host.Step();
        Host.Touch(f.hutZone, f.body);
        // Opening with the pad and then pressing Escape and the pad's east button straight away
        // leaves the menu open, because it does not close before it settles.
        Tap(pad.buttonSouth);
        Tap(KeyCode.Escape);
        Tap(pad.buttonEast);
        Assert.True(f.hut.hutOpen);
        // The crow button is selected by hand. After the menu closes nothing is selected, and
        // opening it again selects the crow button instead of the hint.
        EventSystem.current.SetSelectedGameObject(f.crowButton.gameObject);

        Host.Run(0.3f);
        Tap(pad.buttonEast);
        Assert.False(f.hut.hutOpen);
        Host.Run(0.35f);
        Assert.False(f.hut.petHutUI.activeSelf);
        Assert.Null(Selected);

        Tap(pad.buttonSouth);
        Assert.Same(f.crowButton.gameObject, Selected);
        // Leaving the range while the menu is open hides the outline and closes the menu with the
        // close sound.
        Host.Untouch(f.hutZone, f.body);
        Assert.False(f.hut.outline.activeSelf);
        Assert.Same(f.hut.close, f.hut.GetComponent<AudioSource>().lastOneShot);
        Host.Run(0.35f);
        Assert.False(f.hut.petHutUI.activeSelf);
    }

    [Fact]
    public void BefriendingAnotherPetLeavesAPuffWhereTheOldOneWas()
    {
        PlayerPrefs.SetInt("frogUnlocked", 1);
        Farm f = new Farm();
        crowTake crow = CrowStray(f);
        OpossumTake opossum = OpossumStray(f);
        f.money.numIrisCoin = 1;
        Host.Step();
        // The frog goes out from the hut first, so it stands at HutSpot.
        f.Choose(f.frogButton);

        // Befriending the crow replaces the frog. A puff appears at HutSpot where the frog stood,
        // and by 1.6 s only the crow and its check are on.
        Host.Touch(crow.GetComponent<SphereCollider>(), f.body);
        Tap("Interact");
        Host.Run(1.6f);
        Assert.Equal(new[] { HutSpot }, Puffs());
        Assert.Equal(new[] { false, true, false, false }, f.Pets.Select(p => p.activeSelf));
        Assert.Equal(new[] { false, true, false, false }, f.checks.Select(c => c.activeSelf));

        // Befriending the opossum then leaves a second puff at crowMark, above where the crow was.
        Host.Touch(opossum.GetComponent<SphereCollider>(), f.body);
        Tap("Interact");
        Assert.Equal(new[] { HutSpot, f.crowMark.position }, Puffs());
        Assert.Equal(new[] { false, false, false, true }, f.Pets.Select(p => p.activeSelf));
    }

    // ---- The frog ----

    [Fact]
    public void BefriendingTheFrogIsFreeAndItHopsAfterThePlayer()
    {
        // With no pref and no coins, the frog stray still costs nothing.
        Farm f = new Farm();
        takeFrog stray = FrogStray(f);
        Host.Step();
        Host.Touch(stray.GetComponent<SphereCollider>(), f.body);
        Assert.True(stray.outlineFrog[0].activeSelf);

        // Interact hides the stray and equips the frog 0.04 below the stray's sprites. It also
        // saves frogUnlocked, sets ID 1 and raises maxWater from 100 to 134.
        Tap("Interact");
        Assert.False(stray.gameObject.activeSelf);
        Assert.True(f.frog.activeSelf);
        Assert.True(f.checks[0].activeSelf);
        Near(stray.frogSprites.transform.position - new Vector3(0f, 0.04f, 0f), f.frog.transform.position);
        Assert.Equal(1, PlayerPrefs.GetInt("frogUnlocked"));
        Assert.Equal(1, f.days.equippedPetID);
        Assert.Equal(134f, f.money.maxWater);

        // After 1 s the frog is hopping toward the player with its Jump trigger set, and its
        // shadow is still on the ground at the stray's spot, 0.04 up.
        Host.Run(1f);
        Hopped(f.frog.transform.position, f.player.transform.position, f.frog.GetComponent<Rigidbody>().velocity);
        Assert.True(f.frog.GetComponent<Animator>().IsTriggerSet("Jump"));
        Near(new Vector3(-6f, 0.04f, 4f), f.frog.GetComponent<FrogFollow>().shadowObject.transform.position);
    }

    [Fact]
    public void TheFrogWaitsAtTheDockAndHopsAgainOnlyAfterLandingOnSomethingBelow()
    {
        PlayerPrefs.SetInt("frogUnlocked", 1);
        Farm f = new Farm();
        Host.Step();
        f.Choose(f.frogButton);
        Rigidbody rb = f.frog.GetComponent<Rigidbody>();
        BoxCollider frogBody = f.frog.GetComponent<BoxCollider>();
        Transform sprites = f.frog.GetComponent<FrogFollow>().frogSpritesContainer.transform;
        // With the player out at z -20, the frog hops from the hut toward the dock wait point, not
        // the player, with its sprites at scale x 1.
        f.player.transform.position = new Vector3(0f, 0f, -20f);
        Host.Run(1.1f);
        Hopped(HutSpot, Dock, rb.velocity);
        Assert.Equal(1f, sprites.localScale.x);

        // Touching a branch above the frog does not start a new hop, and the velocity stays as it
        // was.
        Vector3 first = rb.velocity;
        Host.Touch(frogBody, Make<BoxCollider>("Branch", b => b.transform.position = HutSpot + Vector3.up));
        Host.Run(1.5f);
        Near(first, rb.velocity);

        // Touching ground below, with the player at (20, 0, 2), adds a hop toward the player on
        // top of the old velocity and flips the sprites to -1.
        f.player.transform.position = new Vector3(20f, 0f, 2f);
        Host.Touch(frogBody, Make<BoxCollider>("Ground", g => g.transform.position = HutSpot + Vector3.down));
        Host.Step();
        Hopped(HutSpot, f.player.transform.position, rb.velocity - first);
        Assert.Equal(-1f, sprites.localScale.x);
    }

    [Fact]
    public void ABefriendedFrogIsPutAwayByItsHutButtonTakingItsWaterBack()
    {
        // The frog is befriended from the stray, then its hut button puts it away and gives the
        // water back: maxWater goes from 134 to 100.
        Farm f = new Farm();
        takeFrog stray = FrogStray(f);
        Host.Step();
        Host.Touch(stray.GetComponent<SphereCollider>(), f.body);
        Tap("Interact");
        Host.Step();
        Assert.Equal(134f, f.money.maxWater);

        f.Choose(f.frogButton);
        Assert.False(f.frog.activeSelf);
        Assert.False(f.checks[0].activeSelf);
        Assert.Equal(0, f.days.equippedPetID);
        Assert.Equal(100f, f.money.maxWater);
    }

    [Fact]
    public void AFrogStuckFarFromThePlayerGivesASmallHopUp()
    {
        PlayerPrefs.SetInt("frogUnlocked", 1);
        Farm f = new Farm();
        Host.Step();
        f.Choose(f.frogButton);
        Rigidbody rb = f.frog.GetComponent<Rigidbody>();
        // With nothing to land on, the frog's vertical speed is the normal hop's 5 at 5.5 s and
        // has risen to 6 a second later, after the small hop up.
        Host.Run(5.5f, 0.1f);
        Assert.Equal(5f, rb.velocity.y, 3);
        Host.Run(1f, 0.1f);
        Assert.Equal(6f, rb.velocity.y, 3);
    }

    // ---- The crow ----

    [Fact]
    public void AnIrisCoinBefriendsTheCrowWhichFollowsAndPaysCoins()
    {
        Farm f = new Farm();
        crowTake stray = CrowStray(f);
        f.money.numIrisCoin = 1;
        Host.Step();
        Host.Touch(stray.GetComponent<SphereCollider>(), f.body);
        // In range, the crow's needs pop-up and outline show.
        Assert.True(stray.crowNeeds.GetBool("popUp"));
        Assert.True(stray.outlineCrow[0].activeSelf);

        // Interact spends the coin, shows the hearts and closes the pop-up. The crow appears
        // between 1.4 and 1.5 s later, with the stray hidden, crowUnlocked saved and ID 2.
        Tap("Interact");
        Assert.Equal(0, f.money.numIrisCoin);
        Assert.True(stray.heartsAndSound.activeSelf);
        Assert.False(stray.crowNeeds.GetBool("popUp"));
        Host.Run(1.4f);
        Assert.False(f.crow.activeSelf);
        Host.Run(0.1f);
        Assert.True(f.crow.activeSelf);
        Assert.False(stray.gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("crowUnlocked"));
        Assert.Equal(2, f.days.equippedPetID);

        BirdPet crow = f.crow.GetComponent<BirdPet>();
        // 2 s later the crow hovers at flyPoint plus its offset. The coin counter reads 0 at that
        // point and 1 after another 8.1 s.
        Host.Run(2f);
        Near(f.flyPoint.position + crow.offset, f.crow.transform.position, 0.1f);
        Assert.Equal("0", f.money.text.text);
        Host.Run(8.1f);
        Assert.Equal("1", f.money.text.text);
    }

    [Fact]
    public void WithoutAnIrisCoinTheCrowWaits()
    {
        Farm f = new Farm();
        crowTake stray = CrowStray(f);
        SphereCollider zone = stray.GetComponent<SphereCollider>();
        Host.Step();
        Host.Touch(zone, f.body);
        // Without a coin, Interact does nothing. Leaving the range clears the pop-up and the
        // outline.
        Tap("Interact");
        Host.Run(2f);
        Assert.False(f.crow.activeSelf);
        Assert.False(stray.heartsAndSound.activeSelf);
        Host.Untouch(zone, f.body);
        Assert.False(stray.crowNeeds.GetBool("popUp"));
        Assert.False(stray.outlineCrow[0].activeSelf);

        // With two coins, the second try befriends the crow and costs one coin.
        f.money.numIrisCoin = 2;
        Host.Touch(zone, f.body);
        Tap("Interact");
        Host.Run(1.6f);
        Assert.True(f.crow.activeSelf);
        Assert.Equal(1, f.money.numIrisCoin);
    }

    [Fact]
    public void TheCrowPaysMoreOnLaterDaysButNothingOnceThePlayerIsDead()
    {
        PlayerPrefs.SetInt("crowUnlocked", 1);
        Farm f = new Farm();
        // On day 2 the crow pays 2 in its first 10.1 s. On day 3 the next 10 s bring 4 more, 6 in
        // all. Once isDead is set, the count stays at 6.
        f.days.Day = 2;
        Host.Step();
        f.Choose(f.crowButton);
        Host.Run(10.1f, 0.1f);
        Assert.Equal(2, f.money.count);
        f.days.Day = 3;
        Host.Run(10f, 0.1f);
        Assert.Equal(6, f.money.count);
        f.player.isDead = true;
        Host.Run(10f, 0.1f);
        Assert.Equal(6, f.money.count);
    }

    [Fact]
    public void TheCrowFliesWithItsAnimationAndCawsInAVaryingVoice()
    {
        PlayerPrefs.SetInt("crowUnlocked", 1);
        Farm f = new Farm();
        Host.Step();
        f.Choose(f.crowButton);
        Host.Step();
        BirdPet crow = f.crow.GetComponent<BirdPet>();
        // Equipped, the crow's first view plays crowFly.
        Assert.Equal("crowFly", crow.birdSprite1.GetComponent<Animator>().currentState);

        // Moving the player 8 units left sets the run bool and flips both views. Within 2 s the
        // crow has caught up and run is cleared.
        f.player.transform.position = new Vector3(-8f, 0f, 0f);
        Host.Step();
        Assert.True(crow.birdAnimator.GetBool("run"));
        Assert.True(crow.birdSprite1.flipX && crow.birdSprite2.flipX);
        Host.Run(2f);
        Assert.False(crow.birdAnimator.GetBool("run"));

        crowSpeakVoice voice = f.crow.GetComponent<crowSpeakVoice>();
        AudioSource source = f.crow.GetComponent<AudioSource>();
        var pitches = new HashSet<float>();
        // Each speakSound plays the voice once, with pitch between 0.9 and 1.1 and volume between
        // 0.62 and 0.8. Over three calls the pitch must differ at least once.
        for (int i = 0; i < 3; i++)
        {
            voice.speakSound();
            Assert.InRange(source.pitch, 0.9f, 1.1f);
            Assert.InRange(source.volume, 0.62f, 0.8f);
            pitches.Add(source.pitch);
        }
        Assert.Equal(3, source.oneShots);
        Assert.Same(voice.voice, source.lastOneShot);
        Assert.True(pitches.Count > 1);
    }

    // ---- The bat ----

    [Fact]
    public void TheStrayBatTakesFivePressesThenFollowsTiltingTowardThePlayer()
    {
        Farm f = new Farm();
        takeBat stray = BatStray(f, 30f);
        SphereCollider zone = stray.GetComponent<SphereCollider>();
        Host.Step();
        // Each of the first four presses moves the stray on to its next phase, 2 to 5, without
        // befriending it. Leaving and waiting 4.1 s after each press lets it settle at its new
        // spot.
        for (int press = 1; press <= 4; press++)
        {
            Host.Touch(zone, f.body);
            Tap("Interact");
            Assert.Equal(press + 1, stray.phase);
            Assert.False(f.bat.activeSelf);
            Host.Untouch(zone, f.body);
            Host.Run(4.1f);
        }
        // The fifth press befriends the bat. The stray is hidden, the bat, hearts and check turn
        // on, batUnlocked is saved and ID becomes 3.
        Host.Touch(zone, f.body);
        Tap("Interact");
        Assert.False(stray.gameObject.activeSelf);
        Assert.True(f.bat.activeSelf && f.heartsBat.activeSelf && f.checks[2].activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("batUnlocked"));
        Assert.Equal(3, f.days.equippedPetID);

        Transform sprites = f.bat.GetComponent<BatFollower>().batSpritesContainer.transform;
        // Holding right for 2 s faces the sprites to -1 and tilts them 5 to 15 degrees. After 3 s
        // with no input the bat is at flyPoint plus its offset and level again.
        Host.SetAxis("Horizontal", 1f);
        Host.Run(2f);
        Assert.Equal(-1f, sprites.localScale.x);
        Assert.InRange(Signed(sprites.localEulerAngles.z), 5f, 15f);
        Host.SetAxis("Horizontal", 0f);
        Host.Run(3f);
        Near(f.flyPoint.position + f.bat.GetComponent<BatFollower>().offset, f.bat.transform.position, 0.1f);
        Assert.InRange(Signed(sprites.localEulerAngles.z), -1f, 1f);
    }

    [Fact]
    public void AStrayBatIgnoresPressesUntilItHasSettledAgain()
    {
        Farm f = new Farm();
        takeBat stray = BatStray(f, 30f);
        SphereCollider zone = stray.GetComponent<SphereCollider>();
        Host.Step();
        // A second press straight after the first is ignored while the stray moves. The phase
        // stays 2, the move trigger is set and the outline is hidden until the stray settles.
        Host.Touch(zone, f.body);
        Tap("Interact");
        Tap("Interact");
        Assert.Equal(2, stray.phase);
        Assert.True(stray.batFollowPoint.IsTriggerSet("move"));
        Assert.False(stray.outlineBat[0].activeSelf);

        // Settled after 4.1 s, the outline is back and the next press counts.
        Host.Run(4.1f);
        Assert.True(stray.outlineBat[0].activeSelf);
        Tap("Interact");
        Assert.Equal(3, stray.phase);
    }

    [Theory]
    [InlineData(1, false)]
    [InlineData(4, true)]
    public void WhenItsTimeRunsOutTheBatLeavesUnlessAtItsLastSpot(int presses, bool caught)
    {
        Farm f = new Farm();
        takeBat stray = BatStray(f, 17f);
        SphereCollider zone = stray.GetComponent<SphereCollider>();
        Host.Step();
        // With timeToHide 17, one press leaves the stray at phase 2 and four presses put it at
        // phase 5, its last spot.
        for (int i = 0; i < presses; i++)
        {
            Host.Touch(zone, f.body);
            Tap("Interact");
            Host.Untouch(zone, f.body);
            Host.Run(4.1f);
        }
        // Runs the clock to an absolute 17.5 s. By then the leave trigger has fired, but the stray
        // is still present.
        Host.Run(17.5f - Time.time);
        Assert.True(stray.batFollowPoint.IsTriggerSet("leave"));
        Assert.True(stray.gameObject.activeSelf);

        // At its last spot a press still catches the bat; one press in, the press misses. Either
        // way the stray is gone 3 s later, and batUnlocked is saved only for a catch.
        Host.Touch(zone, f.body);
        Tap("Interact");
        Assert.Equal(caught, f.bat.activeSelf);
        Host.Run(3f);
        Assert.False(stray.gameObject.activeSelf);
        Assert.Equal(caught ? 1 : 0, PlayerPrefs.GetInt("batUnlocked"));
    }

    [Fact]
    public void WithTheBatOutAtNightTheDeerScreamsThenRests()
    {
        PlayerPrefs.SetInt("batUnlocked", 1);
        Farm f = new Farm();
        deerDetectParticles deer = Deer(f, "Deer");
        SphereCollider range = deer.GetComponent<SphereCollider>();
        // At night with the bat out, entering the deer's range plays the scream and both particle
        // systems.
        f.days.isNight = true;
        Host.Step();
        f.Choose(f.batButton);

        Host.Touch(range, f.body);
        Assert.True(deer.scream.isPlaying);
        Assert.True(deer.screamParticles.isPlaying && deer.detectParticlesOwn.isPlaying);
        Host.Untouch(range, f.body);
        // The scream is stopped and 59 s pass in half-second steps, after which a new entry stays
        // silent. 1.1 s later, 60.1 s in all, it screams again.
        deer.scream.Stop();
        Host.Run(59f, 0.5f);
        Host.Touch(range, f.body);
        Assert.False(deer.scream.isPlaying);
        Host.Untouch(range, f.body);
        Host.Run(1.1f);
        Host.Touch(range, f.body);
        Assert.True(deer.scream.isPlaying);
    }

    [Fact]
    public void TheDeerStaysQuietByDayOrWithAnotherPetOut()
    {
        PlayerPrefs.SetInt("batUnlocked", 1);
        PlayerPrefs.SetInt("crowUnlocked", 1);
        Farm f = new Farm();
        deerDetectParticles deer = Deer(f, "Deer");
        SphereCollider range = deer.GetComponent<SphereCollider>();
        Host.Step();
        f.Choose(f.batButton);
        // By day with the bat out, the deer stays quiet.
        Host.Touch(range, f.body);
        Host.Untouch(range, f.body);
        Assert.False(deer.scream.isPlaying);

        f.days.isNight = true;
        // 0.4 s lets the hut, which began closing as the player walked off, finish before Choose
        // opens it again. At night with the crow out, the deer shows neither scream nor particles.
        Host.Run(0.4f);
        f.Choose(f.crowButton);
        Host.Touch(range, f.body);
        Assert.False(deer.scream.isPlaying);
        Assert.False(deer.detectParticlesOwn.isPlaying);
    }

    [Fact]
    public void InNightmareBothDeerLanternsShowAndRestTogether()
    {
        PlayerPrefs.SetInt("batUnlocked", 1);
        Farm f = new Farm();
        deerDetectParticles a = Deer(f, "DeerA"), b = Deer(f, "DeerB");
        // Each nightmare deer holds the other deer and the other deer's particles.
        a.isNightmare = b.isNightmare = true;
        a.deerDetectOther = b;
        b.deerDetectOther = a;
        a.detectParticlesOther = b.detectParticlesOwn;
        b.detectParticlesOther = a.detectParticlesOwn;
        f.days.isNight = true;
        Host.Step();
        f.Choose(f.batButton);

        // A's scream also starts B's detect particles, and B stays quiet on entry while A rests.
        // 60.1 s later B screams.
        Host.Touch(a.GetComponent<SphereCollider>(), f.body);
        Assert.True(a.scream.isPlaying);
        Assert.True(b.detectParticlesOwn.isPlaying);
        Host.Touch(b.GetComponent<SphereCollider>(), f.body);
        Assert.False(b.scream.isPlaying);

        Host.Untouch(b.GetComponent<SphereCollider>(), f.body);
        Host.Run(60.1f, 0.5f);
        Host.Touch(b.GetComponent<SphereCollider>(), f.body);
        Assert.True(b.scream.isPlaying);
    }

    [Fact]
    public void InsideAHouseTheFlyingPetsFollowAShiftedPoint()
    {
        PlayerPrefs.SetInt("batUnlocked", 1);
        Farm f = new Farm();
        PetFlyHouseCollider house = Make<PetFlyHouseCollider>("House", h =>
        {
            h.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            h.flyPetPoint = f.flyPoint.gameObject;
            // moveX is the local x the fly point shifts to inside the house. z moves to 1.
            h.moveX = 0.5f;
        });
        BoxCollider zone = house.GetComponent<BoxCollider>();
        Host.Step();
        f.Choose(f.batButton);

        // Entering eases the point over about half a second. After 0.25 s z is between 0.3 and
        // 0.7, and by 0.55 s the point is at (0.5, 0, 1). The bat follows it there within 2 s.
        Host.Touch(zone, f.body);
        Host.Run(0.25f);
        Assert.InRange(f.flyPoint.localPosition.z, 0.3f, 0.7f);
        Host.Run(0.3f);
        Near(new Vector3(0.5f, 0f, 1f), f.flyPoint.localPosition);
        Host.Run(2f);
        Near(f.flyPoint.position + f.bat.GetComponent<BatFollower>().offset, f.bat.transform.position, 0.1f);

        // Leaving eases the point back to the player's origin within 0.6 s.
        Host.Untouch(zone, f.body);
        Host.Run(0.6f);
        Near(Vector3.zero, f.flyPoint.localPosition);
    }

    // ---- The opossum ----

    [Fact]
    public void TheOpossumIsBefriendedOnItsRunAndFollowsOnTheNavMesh()
    {
        Farm f = new Farm();
        OpossumTake stray = OpossumStray(f);
        Host.Step();
        // Once started, the stray is playing one of its run routes.
        Assert.StartsWith("opossumRun", stray.followPointAnim.currentState);
        Host.Touch(stray.GetComponent<SphereCollider>(), f.body);
        Assert.True(stray.outlines[0].activeSelf);

        // Interact during the run befriends it. The stray is hidden, the opossum, hearts and check
        // turn on, opossumUnlocked is saved and ID becomes 4.
        Tap("Interact");
        Assert.False(stray.gameObject.activeSelf);
        Assert.True(f.opossum.activeSelf && f.heartsOpossum.activeSelf && f.checks[3].activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("opossumUnlocked"));
        Assert.Equal(4, f.days.equippedPetID);

        OpossumFollow o = f.opossum.GetComponent<OpossumFollow>();
        // After 1 s it runs toward the player with the sprite scale at 1.2. By 3 s it has stopped
        // 3 units away.
        Host.Run(1f);
        Assert.True(o.animator.GetBool("isRunning"));
        Assert.Equal(1.2f, o.opossumSpritesContainer.transform.localScale.x);
        Host.Run(2f);
        Assert.Equal(3f, Vector3.Distance(f.opossum.transform.position, f.player.transform.position), 2);
        Assert.False(o.animator.GetBool("isRunning"));
    }

    // Sprints until the bar is empty, then reads it the given time later.
    static float StaminaAfterSprint(playerController p, float seconds)
    {
        // Steps frame by frame with Run held until stamina reaches minStamina. If stamina never
        // drops, this loop does not return.
        Host.PressButton("Run");
        while (p.stamina > p.minStamina) Host.Step();
        Host.ReleaseButton("Run");
        Host.Run(seconds);
        return p.stamina;
    }

    [Fact]
    public void WhileTheOpossumIsOutSprintRecoversSoonerAndFaster()
    {
        PlayerPrefs.SetInt("opossumUnlocked", 1);
        Farm f = new Farm();
        Host.Step();
        f.Choose(f.opossumButton);
        // With the opossum out, the bar is back to 21 to 22.5 2.5 s after emptying. After 5 s of
        // rest the opossum is put away, and the same sprint then recovers only to 7.5 to 8.5.
        Assert.InRange(StaminaAfterSprint(f.player, 2.5f), 21f, 22.5f);
        Host.Run(5f);

        f.Choose(f.opossumButton);
        Assert.False(f.opossum.activeSelf);
        Assert.InRange(StaminaAfterSprint(f.player, 2.5f), 7.5f, 8.5f);
    }

    [Fact]
    public void WhileThePlayerIsHomeTheOpossumHidesAtTheHut()
    {
        PlayerPrefs.SetInt("opossumUnlocked", 1);
        Farm f = new Farm();
        Host.Step();
        f.Choose(f.opossumButton);
        OpossumFollow o = f.opossum.GetComponent<OpossumFollow>();
        Host.Step();
        // The opossum's NavMeshAgent speed matches the player's speed.
        Assert.Equal(f.player.speed, f.opossum.GetComponent<NavMeshAgent>().speed);

        // The cabin's safe zone sets this as the player goes in and clears it as they leave.
        o.playerInHome = true;
        // While playerInHome is set, the opossum reaches petHutHide within 2 s, facing 1.2. Once
        // the flag is cleared it turns to -1.2 within 0.5 s and is back 3 units from the player by
        // 3.5 s.
        Host.Run(2f);
        Near(o.petHutHide.position, f.opossum.transform.position);
        Assert.Equal(1.2f, o.opossumSpritesContainer.transform.localScale.x);

        o.playerInHome = false;
        Host.Run(0.5f);
        Assert.Equal(-1.2f, o.opossumSpritesContainer.transform.localScale.x);
        Host.Run(3f);
        Assert.Equal(3f, Vector3.Distance(f.opossum.transform.position, f.player.transform.position), 2);
    }

    [Fact]
    public void EachOpossumRunEndsWithTheStrayLeaving()
    {
        // Seconds from the start of each route until the stray leaves. A route missing from this
        // table throws on lookup.
        var ends = new Dictionary<string, float>
        {
            ["opossumRun1"] = 31.6f, ["opossumRun2"] = 35.4f, ["opossumRun3"] = 30.4f, ["opossumRun4"] = 33.8f, ["opossumRun5"] = 31.8f,
        };
        // A fixed seed makes the route picks repeat from run to run.
        Random.InitState(7);
        Farm f = new Farm();
        OpossumTake stray = OpossumStray(f);
        var seen = new HashSet<string>();
        // Each pass reads the route and checks that the stray is still there 0.2 s before that
        // route's end and gone 0.1 s after. It then switches the stray back on, and the next route
        // is read. Within 30 passes all five routes must be seen.
        for (int i = 0; i < 30 && seen.Count < 5; i++)
        {
            string route = stray.followPointAnim.currentState;
            seen.Add(route);
            Host.Run(ends[route] - 0.2f, 0.1f);
            Assert.True(stray.gameObject.activeSelf);
            Host.Run(0.3f, 0.1f);
            Assert.False(stray.gameObject.activeSelf);
            stray.gameObject.SetActive(true);
        }
        Assert.Equal(5, seen.Count);
    }
}
