/*
 * Drives the cabin level's scripts through whole scenarios: each test builds the objects it needs
 * with the Build helpers and the factories here, wires them as the level holds them, then feeds
 * frames, trigger contacts and input through Host and asserts on animator parameters, one-shot
 * sounds, active flags, saved prefs and timers. Host is shared static state, so it is reset before
 * every test, and some tests reset it again midway to build a second, separate scene. Most timings
 * are checked from both sides, with one assert just before a script's delay runs out and one just
 * after.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Controls;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;
using Xunit;
using static Build;

public class CabinTests
{
    /// <summary>
    /// xUnit builds a new instance for every test case, so this reset runs before each one and no
    /// clock, pref or object carries over.
    /// </summary>
    public CabinTests() { Host.Reset(); }

    // An object of the scene that is not in play yet (a monster not spawned, a pet not befriended),
    // or another area's script that these jobs only read or write.
    static T Idle<T>(string name, Action<T> set = null) where T : Component { return Make(name, set, null, false); }

    /// <summary>
    /// Unlike Build.Off, this can also make an active object; no component is added either way.
    /// </summary>
    static GameObject Obj(string name, bool active = false)
    {
        var go = new GameObject(name);
        go.SetActive(active);
        return go;
    }

    // A script on an object with a trigger collider, as the level's zones are.
    static T Zone<T>(string name, Action<T> set = null) where T : Component
    {
        // The trigger collider is added before the caller's set-up runs, so the caller can already
        // reach it with GetComponent, as CreatureJournal does to disable it.
        return Make<T>(name, z => { z.gameObject.AddComponent<BoxCollider>().isTrigger = true; set?.Invoke(z); });
    }

    /// <summary>
    /// Both sides need a Collider on their own object: the zone has the one Zone added, and the
    /// player has his CharacterController, which Unity counts as a Collider.
    /// </summary>
    static void Enter(Component zone, Component who) { Host.Touch(zone.GetComponent<Collider>(), who.GetComponent<Collider>()); }
    static void Leave(Component zone, Component who) { Host.Untouch(zone.GetComponent<Collider>(), who.GetComponent<Collider>()); }

    /// <summary>
    /// Builds the player as the scene holds him: tagged Player, stamina full at 100, speed at the
    /// regular 5, able to move, with the money counter and the three faces switched off. Passing
    /// false keeps the script from running, as the wake-up scene needs until it hands over control.
    /// </summary>
    static playerController Player(bool enabled = true)
    {
        return Make<playerController>("Player", p =>
        {
            p.tag = "Player";
            p.gameObject.AddComponent<CharacterController>();
            p.animate = Make<Animator>("PlayerAnim");
            p.playerWalk = Asset<AnimationClip>("walk");
            p.playerSprite = Obj("PlayerSprite", true);
            p.staminaBar = Make<Image>("Stamina");
            p.dashParticles = Make<ParticleSystem>("Dash");
            p.stamina = p.maxStamina = 100f;
            p.speed = p.regularSpeed = 5f;
            p.canMove = true;
            p.moneyCount = Idle<moneyCount>("Money");
            p.totalMoneyTMP = Make<TextMeshProUGUI>("TotalMoney");
            p.survivedTimeTMP = Make<TextMeshProUGUI>("SurvivedTime");
            p.deadFace = Obj("DeadFace");
            p.panicFace = Obj("PanicFace");
            p.megaPanicFace = Obj("MegaPanicFace");
            p.impulse = Make<CinemachineImpulseSource>("Impulse");
            p.enabled = enabled;
        });
    }

    static Gamepad Pad() { return Host.ConnectGamepad(); }

    // A press held for one frame, then let go for one.
    static void Tap(Action press, Action release)
    {
        // The step after the press lets scripts see the button go down, and the step after the
        // release lets them see it come up, so two Taps in a row count as two separate presses.
        press();
        Host.Step();
        release();
        Host.Step();
    }

    static void Tap(string button) { Tap(() => Host.PressButton(button), () => Host.ReleaseButton(button)); }
    static void Tap(KeyCode key) { Tap(() => Host.Press(key), () => Host.Release(key)); }
    static void Tap(ButtonControl control) { Tap(() => Host.Press(control), () => Host.Release(control)); }

    // ---- Cabin door ----

    class Door
    {
        public cabinDoor outside;
        public cabinDoorInterior inside;
        public CabinDoorMiddle middle;
        public Animator anim;
        public AudioSource source;
    }

    /// <summary>
    /// Builds the three door triggers around one animator and one audio source. The inside trigger
    /// is built first so the outside one can be given its object, and the link back is set
    /// afterwards; the middle trigger holds both.
    /// </summary>
    static Door CabinDoor()
    {
        var d = new Door { anim = Make<Animator>("Door"), source = Make<AudioSource>("DoorSound") };
        AudioClip open = Asset<AudioClip>("open"), close = Asset<AudioClip>("close");
        d.inside = Zone<cabinDoorInterior>("InsideTrigger", i => { i.door = d.anim; i.source = d.source; i.openDoorSfx = open; i.closeDoorSfx = close; });
        d.outside = Zone<cabinDoor>("OutsideTrigger", o =>
        {
            o.door = d.anim; o.source = d.source; o.openDoorSfx = open; o.closeDoorSfx = close;
            // Only the outside trigger has the smash clip; the clown test expects it when a
            // Clown-tagged collider comes in.
            o.doorSmash = Asset<AudioClip>("smash");
            o.interiorTrigger = d.inside.gameObject;
        });
        d.inside.exteriorTrigger = d.outside.gameObject;
        d.middle = Zone<CabinDoorMiddle>("MiddleTrigger", m => { m.interior = d.inside.gameObject; m.exterior = d.outside.gameObject; });
        return d;
    }

    /// <summary>
    /// Walking in from outside: the outside trigger opens the door with one open sound. While the
    /// player stands in the middle trigger, reaching the inside trigger neither opens nor closes it
    /// again, so only one sound has played. Leaving the middle and inside triggers fires both close
    /// triggers, plays the close sound and marks both sides closed, and within 0.2 s both animator
    /// triggers are clear again.
    /// </summary>
    [Fact]
    public void TheDoorOpensForThePlayerAndClosesBehindUnlessHeStandsInTheMiddle()
    {
        Door d = CabinDoor();
        playerController p = Player();
        Host.Step();

        Enter(d.outside, p);
        Assert.True(d.anim.IsTriggerSet("OpenFromOutside"));
        Assert.Equal("open", d.source.lastOneShot.name);
        Assert.False(d.inside.closed);

        Enter(d.middle, p);
        Host.Step();
        Leave(d.outside, p);
        Enter(d.inside, p);
        Assert.False(d.anim.IsTriggerSet("CloseFromInside"));
        Assert.False(d.anim.IsTriggerSet("OpenFromInside"));
        Assert.Equal(1, d.source.oneShots);

        Leave(d.middle, p);
        Leave(d.inside, p);
        Assert.True(d.anim.IsTriggerSet("CloseFromInside") && d.anim.IsTriggerSet("CloseFromOutside"));
        Assert.Equal("close", d.source.lastOneShot.name);
        Assert.True(d.outside.closed && d.inside.closed);
        Host.Run(0.2f);
        Assert.False(d.anim.IsTriggerSet("CloseFromInside") || d.anim.IsTriggerSet("CloseFromOutside"));
    }

    /// <summary>
    /// A Clown-tagged collider smashes the door open from outside, and the door stays open after
    /// the clown leaves. The player then passing through the outside trigger leaves the inside side
    /// closed. Entering from inside opens with OpenFromInside and reopens the outside side; leaving
    /// closes from outside, both sides end closed, and the triggers clear within 0.2 s.
    /// </summary>
    [Fact]
    public void AClownSmashesTheDoorOpenAndTheInsideTriggerOpensFromInside()
    {
        Door d = CabinDoor();
        playerController p = Player();
        BoxCollider clown = Make<BoxCollider>("Clown", c => c.tag = "Clown");
        Host.Step();

        Enter(d.outside, clown);
        Assert.True(d.anim.IsTriggerSet("OpenFromOutside"));
        Assert.Equal("smash", d.source.lastOneShot.name);
        Leave(d.outside, clown);
        Assert.False(d.outside.closed);
        Enter(d.outside, p);
        Leave(d.outside, p);
        Assert.True(d.inside.closed);
        Host.Run(0.2f);
        Assert.False(d.anim.IsTriggerSet("OpenFromOutside"));

        Enter(d.inside, p);
        Assert.True(d.anim.IsTriggerSet("OpenFromInside"));
        Assert.False(d.outside.closed);
        Leave(d.inside, p);
        Assert.True(d.anim.IsTriggerSet("CloseFromOutside"));
        Assert.True(d.outside.closed && d.inside.closed);
        Host.Run(0.2f);
        Assert.False(d.anim.IsTriggerSet("OpenFromInside") || d.anim.IsTriggerSet("CloseFromOutside"));
    }

    // ---- Inside the cabin ----

    // A wall, roof or door piece with its animator, its opaque and fade materials.
    class Piece
    {
        public GameObject obj;
        public Animator anim;
        public Material opaque = Asset<Material>("opaque"), fade = Asset<Material>("fade");
        /// <summary>
        /// The renderer starts on the opaque material, so Shown reads opaque until a script swaps
        /// in the fade one.
        /// </summary>
        public Piece(string name) { anim = Make<Animator>(name + "Anim"); obj = Make<MeshRenderer>(name, r => r.material = opaque).gameObject; }
        /// <summary>
        /// Reads the material's asset name, which is why the two materials are named opaque and
        /// fade.
        /// </summary>
        public string Shown { get { return obj.GetComponent<MeshRenderer>().material.name; } }
    }

    /// <summary>
    /// Both the ground-floor house zone and the upper zone fade their pieces while the player is
    /// inside. The roof object, animator and materials are shared by both zones, and roof2 is
    /// handed over only as the second roof object, so its own animator is never given to a zone and
    /// its bool is not checked. The fireplace bool follows the player at once; the door still shows
    /// fade 0.2 s after leaving, and every piece is opaque by 0.35 s.
    /// </summary>
    [Fact]
    public void TheCabinFadesWhileThePlayerIsInsideAndTurnsOpaqueAfterLeaving()
    {
        Piece front = new Piece("Front"), roof = new Piece("Roof"), roof2 = new Piece("Roof2"), door = new Piece("Door");
        Animator fire = Make<Animator>("Fireplace");
        houseLevel2 house = Zone<houseLevel2>("House", h =>
        {
            h.fireplaceAnim = fire;
            (h.cabinFront, h.cabinFrontAnim, h.cabinFrontOpaque, h.cabinFrontFade) = (front.obj, front.anim, front.opaque, front.fade);
            (h.cabinRoof, h.cabinRoofAnim, h.cabinRoofOpaque, h.cabinRoofFade) = (roof.obj, roof.anim, roof.opaque, roof.fade);
            (h.cabinDoor, h.cabinDoorAnim, h.cabinDoorOpaque, h.cabinDoorFade) = (door.obj, door.anim, door.opaque, door.fade);
        });
        Piece upFront = new Piece("UpFront"), upDoor = new Piece("UpDoor");
        UpzoneHouse up = Zone<UpzoneHouse>("UpHouse", h =>
        {
            (h.cabinFront, h.cabinFrontAnim, h.cabinFrontOpaque, h.cabinFrontFade) = (upFront.obj, upFront.anim, upFront.opaque, upFront.fade);
            (h.cabinRoof1, h.cabinRoof2, h.cabinRoofAnim, h.cabinRoofOpaque, h.cabinRoofFade) = (roof.obj, roof2.obj, roof.anim, roof.opaque, roof.fade);
            (h.cabinDoor, h.cabinDoorAnim, h.cabinDoorOpaque, h.cabinDoorFade) = (upDoor.obj, upDoor.anim, upDoor.opaque, upDoor.fade);
        });
        playerController p = Player();

        Enter(house, p);
        Enter(up, p);
        Host.Step();
        foreach (Piece x in new[] { front, roof, roof2, door, upFront, upDoor })
        {
            Assert.Equal("fade", x.Shown);
            if (x != roof2) Assert.True(x.anim.GetBool("inside"));
        }
        Assert.True(fire.GetBool("Inside"));

        Leave(house, p);
        Leave(up, p);
        Assert.False(fire.GetBool("Inside"));
        Assert.False(front.anim.GetBool("inside") || upDoor.anim.GetBool("inside"));
        Host.Run(0.2f);
        Assert.Equal("fade", door.Shown);
        Host.Run(0.15f);
        foreach (Piece x in new[] { front, roof, roof2, door, upFront, upDoor }) Assert.Equal("opaque", x.Shown);
    }

    class Home
    {
        public safeZone zone;
        public enemyController ghoul;
        public wendigoController deer;
        public albinoWendigoController albino;
        public OpossumFollow opossum;
        public Piece front = new Piece("Front"), roof = new Piece("Roof"), door = new Piece("Door");
    }

    /// <summary>
    /// Builds the safe zone with the ghoul and both deer already set to chase, and the opossum, all
    /// switched off as before they are spawned, so a test can see whether the zone stops and
    /// restarts their chase. clownNote is left null where no clown note is needed.
    /// </summary>
    static Home SafeZone(bool nightmare, Animator clownNote = null)
    {
        var h = new Home
        {
            ghoul = Idle<enemyController>("Ghoul", e => e.followPlayer = true),
            deer = Idle<wendigoController>("Deer", w => w.followPlayer = true),
            albino = Idle<albinoWendigoController>("Albino", w => w.followPlayer = true),
            opossum = Idle<OpossumFollow>("Opossum"),
        };
        h.zone = Zone<safeZone>("SafeZone", z =>
        {
            z.fireplaceAnim = Make<Animator>("Fireplace");
            (z.enemy, z.wendigo, z.albinoWendigo, z.isNightmare) = (h.ghoul.gameObject, h.deer.gameObject, h.albino.gameObject, nightmare);
            (z.cabinFront, z.cabinFrontAnim, z.cabinFrontOpaque, z.cabinFrontFade) = (h.front.obj, h.front.anim, h.front.opaque, h.front.fade);
            (z.cabinRoof, z.cabinRoofAnim, z.cabinRoofOpaque, z.cabinRoofFade) = (h.roof.obj, h.roof.anim, h.roof.opaque, h.roof.fade);
            (z.cabinDoor, z.cabinDoorAnim, z.cabinDoorOpaque, z.cabinDoorFade) = (h.door.obj, h.door.anim, h.door.opaque, h.door.fade);
            z.opossumFollow = h.opossum;
            z.clownNoteAnim = clownNote;
        });
        return h;
    }

    /// <summary>
    /// Inside the safe zone the ghoul and deer stop following, the opossum and the zone both record
    /// the player, the fireplace lights and the cabin fades, and the clown note's outside bool is
    /// false. The pet door trigger switches its blocker off and sets the pets to crow speed 3.3,
    /// frog distance 1.8 and bat speed 2.8. Leaving restores the chase, sets outside true, turns
    /// the blocker back on and puts the pets back to 2.5, 3.2 and 2; the cabin is opaque again
    /// within 0.4 s.
    /// </summary>
    [Fact]
    public void TheSafeZoneHoldsOffTheMonstersAndThePetDoorLetsThePetsCloser()
    {
        Animator clownNote = Make<Animator>("ClownNote");
        Home h = SafeZone(false, clownNote);
        GameObject blocker = Obj("PetDoorBlocker", true);
        BirdPet crow = Idle<BirdPet>("CrowPet");
        FrogFollow frog = Idle<FrogFollow>("FrogPet");
        BatFollower bat = Idle<BatFollower>("BatPet");
        petDoorBlocker pets = Zone<petDoorBlocker>("PetDoor", b => { b.doorBlocker = blocker; b.crowPet = crow.gameObject; b.frogPet = frog.gameObject; b.batPet = bat.gameObject; });
        playerController p = Player();

        Enter(h.zone, p);
        Enter(pets, p);
        Host.Step();
        Assert.False(h.ghoul.followPlayer || h.deer.followPlayer);
        Assert.True(h.opossum.playerInHome && h.zone.inside);
        Assert.True(h.zone.fireplaceAnim.GetBool("Inside"));
        Assert.Equal("fade", h.roof.Shown);
        Assert.False(clownNote.GetBool("outside"));
        Assert.False(blocker.activeSelf);
        Assert.Equal((3.3f, 1.8f, 2.8f), (crow.followSpeed, frog.followDistance, bat.followSpeed));

        Leave(h.zone, p);
        Leave(pets, p);
        Assert.True(h.ghoul.followPlayer && h.deer.followPlayer);
        Assert.False(h.opossum.playerInHome || h.zone.inside || h.zone.fireplaceAnim.GetBool("Inside"));
        Assert.True(clownNote.GetBool("outside"));
        Assert.True(blocker.activeSelf);
        Assert.Equal((2.5f, 3.2f, 2f), (crow.followSpeed, frog.followDistance, bat.followSpeed));
        Host.Run(0.4f);
        Assert.Equal("opaque", h.front.Shown);
    }

    /// <summary>
    /// Only in nightmare mode does entering stop the albino deer, and leaving does not set it back,
    /// while the ghoul resumes either way. The clown note here is switched off with outside already
    /// true, and that bool is expected to be true after leaving.
    /// </summary>
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void OnlyTheNightmareZoneStopsTheAlbinoDeerAndLeavingNeverRestartsIt(bool nightmare)
    {
        Animator clownNote = Make<Animator>("ClownNote");
        clownNote.gameObject.SetActive(false);
        clownNote.SetBool("outside", true);
        Home h = SafeZone(nightmare, clownNote);
        playerController p = Player();

        Enter(h.zone, p);
        Assert.Equal(!nightmare, h.albino.followPlayer);
        Leave(h.zone, p);
        Assert.Equal(!nightmare, h.albino.followPlayer);
        Assert.True(h.ghoul.followPlayer);
        Assert.True(clownNote.GetBool("outside"));
    }

    /// <summary>
    /// The cabin waits more than 0.1 s after an exit before turning opaque. Re-entering within that
    /// time keeps it faded through the next 0.4 s, and only the following exit turns it opaque
    /// within 0.4 s.
    /// </summary>
    [Fact]
    public void ReenteringTheSafeZoneWithin03sKeepsTheCabinFaded()
    {
        Home h = SafeZone(false);
        playerController p = Player();
        Enter(h.zone, p);
        Leave(h.zone, p);
        Host.Run(0.1f);
        Enter(h.zone, p);
        Host.Run(0.4f);
        Assert.Equal("fade", h.roof.Shown);
        Leave(h.zone, p);
        Host.Run(0.4f);
        Assert.Equal("opaque", h.roof.Shown);
    }

    // ---- Lantern and oil ----

    // Adds a script to an object of the scene the way Make does: set up inactive, then activated.
    static T Add<T>(GameObject go, Action<T> set) where T : Component
    {
        // Adding the script to a switched-off object keeps Unity from calling its Awake and
        // OnEnable until activation, by which time set has filled in every field.
        go.SetActive(false);
        T c = go.AddComponent<T>();
        set(c);
        go.SetActive(true);
        return c;
    }

    // The player carries the lantern; the oil bar drains while it is held.
    static (lantern lamp, oilBar oil) Lantern(playerController p, float oil, bool unequipped)
    {
        // Created switched off; Add activates it only once its oil bar is set up.
        GameObject manager = Obj("OilManager");
        // The lantern goes on the player's own object. unequipped sets both the flag and the
        // light's starting intensity, 0 instead of the on value 2.
        lantern lamp = Add<lantern>(p.gameObject, l =>
        {
            l.lanternUnequipped = unequipped;
            l.lanternLight = Make<Light>("LanternLight", x => x.intensity = unequipped ? 0f : 2f);
            (l.intensityOff, l.intensityOn, l.switchTime) = (0f, 2f, 0.5f);
            l.player = p.animate;
            l.oilManager = manager;
            l.lanternImg = Make<SpriteRenderer>("LanternImg").gameObject;
            l.lanternLightImg = Obj("LanternLightImg", true);
            (l.lanternOn, l.lanternOff) = (Asset<Sprite>("lanternOn"), Asset<Sprite>("lanternOff"));
            (l.lanternEquipSFX, l.lanternUnequipSFX, l.lanternLightOnSFX) = (Asset<AudioClip>("equip"), Asset<AudioClip>("unequip"), Asset<AudioClip>("lightOn"));
            (l.lanternSFX, l.lanternLightOn, l.lanternEmptyOil) = (Make<AudioSource>("LanternSfx"), Make<AudioSource>("LightOnSfx"), Make<AudioSource>("EmptySfx"));
            l.playerController = p;
        });
        oilBar bar = Add<oilBar>(manager, o =>
        {
            (o.oilAmount, o.maxOil, o.wastePerSecond) = (oil, 100f, 1f);
            o.oilSlider = Make<Slider>("OilSlider");
            o.player = p.gameObject;
            o.oilEdge = Obj("OilEdge", true);
            o.buttonOil = Make<Button>("OilButton", b => b.gameObject.AddComponent<mouseOver>());
        });
        return (lamp, bar);
    }

    /// <summary>
    /// Yields null rather than throwing while the renderer has no sprite.
    /// </summary>
    static string Sprite(lantern l) { return l.lanternImg.GetComponent<SpriteRenderer>().sprite?.name; }

    /// <summary>
    /// Unequipped with 50 oil, nothing drains in the first second. One tap equips the lantern,
    /// plays the equip and light-on sounds and brings the light from 0 to somewhere between 0.5 and
    /// 1.5 at 0.2 s and to the full 2 by 0.6 s. A second tap unequips it, darkens the light within
    /// 0.6 s and stops the drain.
    /// </summary>
    [Fact]
    public void TheLanternButtonEquipsAndUnequipsItAndFadesItsLightWhileOilDrains()
    {
        playerController p = Player();
        var (lamp, oil) = Lantern(p, 50f, true);
        Host.Run(1f);
        Assert.Equal(50f, oil.oilAmount);

        Tap("Lantern");
        Assert.True(p.animate.GetBool("lanternEquipped"));
        Assert.Equal("equip", lamp.lanternSFX.lastOneShot.name);
        Assert.Equal("lightOn", lamp.lanternLightOn.lastOneShot.name);
        Host.Run(0.2f);
        Assert.InRange(lamp.lanternLight.intensity, 0.5f, 1.5f);
        Host.Run(0.4f);
        Assert.Equal(2f, lamp.lanternLight.intensity);
        Host.Run(10f, 0.1f);
        // From 50, the 0.6 s of fading in and the 10 s after drain about 10.6 at 1 per second,
        // leaving about 39.4, which is inside the range and shows on the slider as 0.4.
        Assert.InRange(oil.oilAmount, 38.5f, 40f);
        Assert.Equal(0.4f, oil.oilSlider.value, 1);

        Tap("Lantern");
        Assert.False(p.animate.GetBool("lanternEquipped"));
        Assert.Equal("unequip", lamp.lanternSFX.lastOneShot.name);
        Host.Run(0.6f);
        Assert.Equal(0f, lamp.lanternLight.intensity);
        float left = oil.oilAmount;
        Host.Run(5f, 0.1f);
        Assert.Equal(left, oil.oilAmount);
    }

    /// <summary>
    /// The pad's north button toggles on release rather than press: held down for a step, the
    /// lantern is still off, and once let go it is equipped. Setting isDead unequips it on the next
    /// frame, and after that neither the Lantern button nor the north button equips it again.
    /// </summary>
    [Fact]
    public void ThePadsNorthButtonTogglesTheLanternTooButNothingDoesOnceThePlayerIsDead()
    {
        playerController p = Player();
        var (lamp, _) = Lantern(p, 50f, true);
        Gamepad pad = Pad();
        Host.Step();
        Host.Press(pad.buttonNorth);
        Host.Step();
        Assert.False(p.animate.GetBool("lanternEquipped"));
        Host.Release(pad.buttonNorth);
        Host.Step();
        Assert.True(p.animate.GetBool("lanternEquipped"));

        p.isDead = true;
        Host.Step();
        Assert.False(p.animate.GetBool("lanternEquipped"));
        Tap("Lantern");
        Tap(pad.buttonNorth);
        // The flag itself is left false after death; only the animator's lanternEquipped bool is
        // expected off.
        Assert.False(lamp.lanternUnequipped);
        Assert.False(p.animate.GetBool("lanternEquipped"));
    }

    /// <summary>
    /// Equipped with 1 oil, the bar is not empty at 0.5 s but is by 1.5 s: the lantern shows its
    /// off sprite, hides the light image and the oil edge, plays the empty sound, and its light
    /// reaches 0 within 0.6 s. Unequipping and re-equipping neither relights it nor plays the
    /// light-on sound.
    /// </summary>
    [Fact]
    public void AtNoOilTheLanternGoesDarkShowsEmptyAndStaysDarkWhenReequipped()
    {
        playerController p = Player();
        var (lamp, oil) = Lantern(p, 1f, false);
        Host.Run(0.5f);
        Assert.False(oil.empty);
        Host.Run(1f);
        Assert.True(oil.empty && lamp.emptyOil);
        Assert.Equal("lanternOff", Sprite(lamp));
        Assert.False(lamp.lanternLightImg.activeSelf || oil.oilEdge.activeSelf);
        Assert.True(lamp.lanternEmptyOil.isPlaying);
        Host.Run(0.6f);
        Assert.Equal(0f, lamp.lanternLight.intensity);

        Tap("Lantern");
        Tap("Lantern");
        Host.Run(1f);
        Assert.Equal(0f, lamp.lanternLight.intensity);
        Assert.Equal(0, lamp.lanternLightOn.oneShots);
        Host.Run(10f, 0.5f);
        // After about fourteen seconds equipped from 1 oil, the oil is expected only just below
        // zero rather than near -13, so the drain stops soon after the bar runs empty.
        Assert.InRange(oil.oilAmount, -0.6f, -0.1f);
    }

    /// <summary>
    /// oilBarRefill adds 50, so 80 becomes 130 and is cut back to 100. oilBarRefillSoul adds 60: 30
    /// becomes 90, and 40.5 becomes 100.5, which is kept because the cut applies only above 101.
    /// </summary>
    [Fact]
    public void RefillsAddFiftyOrSixtyAndOnlyPastAHundredAndOneIsTheOilCutToAHundred()
    {
        playerController p = Player();
        var (_, oil) = Lantern(p, 80f, true);
        Host.Step();
        oil.oilBarRefill();
        Host.Step();
        Assert.Equal(100f, oil.oilAmount);

        oil.oilAmount = 30f;
        oil.oilBarRefillSoul();
        Host.Step();
        Assert.Equal(90f, oil.oilAmount);
        oil.oilAmount = 40.5f;
        oil.oilBarRefillSoul();
        Host.Step();
        Assert.Equal(100.5f, oil.oilAmount);
    }

    // ---- Souls ----

    static readonly Color Day = Color.white, Night = new Color(0.1f, 0.1f, 0.3f);

    /// <summary>
    /// The clown controller is built switched off; the day-night test sets and reads its
    /// clownCalled flag.
    /// </summary>
    static lightCycle Cycle()
    {
        return Make<lightCycle>("LightCycle", l =>
        {
            l.sun = Make<Animator>("Sun");
            (l.color1, l.color2) = (Day, Night);
            l.clownController = Idle<clownController>("ClownController");
        });
    }

    /// <summary>
    /// Countdown 10 s and start delay 5 s; the tests pass 100 or 0 as the day and night chances to
    /// force or rule out a spawn.
    /// </summary>
    static soulController Spawner(lightCycle cycle, float day, float night, int souls)
    {
        soulController spawner = null;
        spawner = Make<soulController>("SoulSystem", c =>
        {
            (c.countdownTime, c.timeToStart, c.activationProbDay, c.activationProbNight) = (10f, 5f, day, night);
            c.lightCycle = cycle;
            // Every soul is built inside the spawner's set-up and given c, the spawner being
            // built, so each points back to it before the spawner starts.
            c.souls = Enumerable.Range(0, souls).Select(i => Soul(c, "Soul" + i).gameObject).ToArray();
        });
        return spawner;
    }

    // A soul as the level holds it: inactive until spawned, with its scare range on its own object
    // and the take range on a child.
    static SoulMovement Soul(soulController spawner, string name = "Soul")
    {
        // The escape point is 20 units along x; a freshly spawned soul is expected to appear
        // there.
        Transform escape = Make<Transform>(name + "Escape");
        escape.position = new Vector3(20f, 0f, 0f);
        SoulMovement soul = Idle<SoulMovement>(name, s =>
        {
            s.gameObject.AddComponent<NavMeshAgent>();
            s.gameObject.AddComponent<AudioSource>();
            s.gameObject.AddComponent<SphereCollider>().isTrigger = true;
            // Two waypoints 10 apart on the z axis; the wander test checks that every target is
            // one of them.
            s.waypoints = new[] { new Vector3(0f, 0f, 5f), new Vector3(0f, 0f, -5f) }.Select(v => { Transform t = Make<Transform>("Waypoint"); t.position = v; return t; }).ToArray();
            s.waypointEscape = escape;
            // A new target every 5 s, which is why the wander test samples every 5.1 s.
            s.movementInterval = 5f;
            (s.faceWander, s.faceScare, s.armsDown, s.armsUp) = (Obj("FaceWander"), Obj("FaceScare"), Obj("ArmsDown"), Obj("ArmsUp"));
            (s.soulSinger, s.soulScream) = (Asset<AudioClip>("sing"), Asset<AudioClip>("scream"));
            s.soulController = spawner;
        });
        return soul;
    }

    /// <summary>
    /// A soul counts as out while its object is active.
    /// </summary>
    static int Out(soulController c) { return c.souls.Count(x => x.activeSelf); }

    /// <summary>
    /// With the day chance at 100, the first soul comes between 14 and 15.5 s, matching the 5 s
    /// start delay plus the 10 s countdown, and the second about 10 s later. No third comes while
    /// two are out, even over a minute. Scaring one away leaves one out, and a second is back
    /// within 13 s.
    /// </summary>
    [Fact]
    public void WhileFewerThanTwoSoulsAreOutTheSpawnerCountsDownAndSendsOne()
    {
        soulController spawner = Spawner(Cycle(), 100f, 0f, 3);
        Host.Run(14f, 0.1f);
        Assert.Equal(0, Out(spawner));
        Host.Run(1.5f, 0.1f);
        Assert.Equal(1, Out(spawner));
        Assert.Equal(1, spawner.currentActiveSouls);
        Host.Run(10f, 0.1f);
        Assert.Equal(2, Out(spawner));

        Host.Run(60f, 0.5f);
        Assert.Equal(2, Out(spawner));
        SoulMovement scared = spawner.souls.First(x => x.activeSelf).GetComponent<SoulMovement>();
        playerController p = Player();
        Enter(scared, p);
        Leave(scared, p);
        Host.Run(5f, 0.1f);
        Assert.Equal(1, Out(spawner));
        Host.Run(8f, 0.1f);
        Assert.Equal(2, Out(spawner));
    }

    /// <summary>
    /// With day chance 0 and night chance 100, nothing spawns through 476 s; night has fallen by
    /// 478 s, and a soul is out within the next 10 s.
    /// </summary>
    [Fact]
    public void TheSpawnerRollsTheNightChanceOnceTheNightHasFallen()
    {
        lightCycle cycle = Cycle();
        soulController spawner = Spawner(cycle, 0f, 100f, 2);
        cycle.goNight();
        Host.Run(476f, 0.5f);
        Assert.Equal(0, Out(spawner));
        Host.Run(2f, 0.5f);
        Assert.True(cycle.isNight);
        Host.Run(10f, 0.5f);
        Assert.Equal(1, Out(spawner));
    }

    /// <summary>
    /// A lone soul spawns at its escape point singing, at speed 2, then keeps choosing between its
    /// two waypoints while facing with positive x scale. When the player touches its scare range it
    /// shows the scared face and raised arms, stops the song for a scream, speeds up to 13, flips
    /// to negative x scale within 0.1 s, and within 3 s more disappears, lowering the spawner's
    /// count from 1 to 0.
    /// </summary>
    [Fact]
    public void ASoulWandersBetweenWaypointsThenFleesFromThePlayerAndVanishesAtItsEscapePoint()
    {
        soulController spawner = Idle<soulController>("SoulSystem", c => c.currentActiveSouls = 1);
        SoulMovement soul = Soul(spawner);
        playerController p = Player();
        soul.gameObject.SetActive(true);
        NavMeshAgent agent = soul.GetComponent<NavMeshAgent>();
        AudioSource song = soul.GetComponent<AudioSource>();
        Assert.Equal(new Vector3(20f, 0f, 0f), soul.transform.position);
        Assert.True(song.isPlaying && song.clip.name == "sing");
        Assert.Equal(2f, agent.speed);

        var targets = new List<Vector3>();
        for (int i = 0; i < 6; i++)
        {
            Host.Run(5.1f, 0.1f);
            targets.Add(agent.destination);
        }
        Assert.All(targets, t => Assert.Contains(soul.waypoints, w => w.position == t));
        // Each target differs from the one before, so with two waypoints the soul alternates
        // between them.
        Assert.All(targets.Skip(1).Zip(targets), pair => Assert.NotEqual(pair.First, pair.Second));
        Assert.True(soul.transform.localScale.x > 0f);

        Enter(soul, p);
        Assert.True(soul.isScared && soul.faceScare.activeSelf && soul.armsUp.activeSelf);
        Assert.False(soul.faceWander.activeSelf || song.isPlaying);
        Assert.Equal("scream", song.lastOneShot.name);
        Assert.Equal(13f, agent.speed);
        Host.Run(0.1f);
        Assert.True(soul.transform.localScale.x < 0f);
        Host.Run(3f, 0.1f);
        Assert.False(soul.gameObject.activeSelf);
        Assert.Equal(0, spawner.currentActiveSouls);
    }

    /// <summary>
    /// Built as a child of the soul, the last argument to Make, with its own trigger sphere for the
    /// take range and the soul's spawner, the oil bar with its edge and the lantern.
    /// </summary>
    static takeSoul TakeRange(SoulMovement soul, oilBar oil, lantern lamp, GameObject challenge)
    {
        return Make<takeSoul>("TakeRange", t =>
        {
            t.gameObject.AddComponent<SphereCollider>().isTrigger = true;
            t.handIcon = Obj("HandIcon");
            t.soul = soul.gameObject;
            // The burst object is active here; the take test later finds SoulBurst(Clone), a copy
            // made from it.
            t.destroyParticles = Obj("SoulBurst", true);
            t.challenge = challenge;
            t.soulController = soul.soulController;
            (t.oilBar, t.lantern, t.oilEdge) = (oil, lamp, oil.oilEdge);
            t.oilBarAnim = Make<Animator>("OilBarAnim");
        }, soul.transform);
    }

    /// <summary>
    /// Built active so its set-up runs, then switched off when shown is false, as for a hidden
    /// challenge panel.
    /// </summary>
    static challengeProgress Challenge(bool shown)
    {
        challengeProgress c = Make<challengeProgress>("SoulChallenge", x =>
        {
            x.progressText1 = Make<TextMeshProUGUI>("Progress1");
            x.progressText2 = Make<TextMeshProUGUI>("Progress2");
            x.contChall = Obj("ChallengeBox", true);
        });
        c.gameObject.SetActive(shown);
        return c;
    }

    // A spawned soul beside the player who carries the lantern.
    static (playerController, lantern, oilBar, SoulMovement, takeSoul, challengeProgress) SoulToTake(float oil, bool unequipped, bool challengeShown)
    {
        // The spawner stays idle with one soul counted, so a taken soul shows as the count
        // dropping to 0.
        playerController p = Player();
        var (lamp, bar) = Lantern(p, oil, unequipped);
        SoulMovement soul = Soul(Idle<soulController>("SoulSystem", c => c.currentActiveSouls = 1));
        challengeProgress challenge = Challenge(challengeShown);
        takeSoul take = TakeRange(soul, bar, lamp, challenge.gameObject);
        // The soul is switched on last, once its take range already hangs under it.
        soul.gameObject.SetActive(true);
        return (p, lamp, bar, soul, take, challenge);
    }

    /// <summary>
    /// With no oil the lantern is dark. In the take range the hand icon shows; Interact is pressed,
    /// released and pressed again without a step between, and after the next step the soul counts
    /// as taken: challenge text 1/10 -, spawner count 0, the bar's jump trigger set and the icon
    /// hidden. Oil sits just under 60, 0 plus 60 less a frame's drain. The soul goes within 0.05 s,
    /// a burst copy appears, and the lantern relights to the full 2 within 0.6 s.
    /// </summary>
    [Fact]
    public void InteractBesideASoulTakesItForSixtyOilRelightsTheLanternAndAdvancesTheChallenge()
    {
        var (p, lamp, oil, soul, take, challenge) = SoulToTake(0f, false, true);
        Host.Run(1f);
        Assert.Equal(0f, lamp.lanternLight.intensity);

        Enter(take, p);
        Host.Step();
        Assert.True(take.handIcon.activeSelf);
        Host.PressButton("Interact");
        Host.Step();
        Host.ReleaseButton("Interact");
        Host.PressButton("Interact");
        Host.Step();
        Assert.Equal("1/10 -", challenge.progressText1.text);
        Assert.Equal(0, soul.soulController.currentActiveSouls);
        Assert.InRange(oil.oilAmount, 59.8f, 60f);
        Assert.True(take.oilBarAnim.IsTriggerSet("jump"));
        Assert.False(take.handIcon.activeSelf);
        Host.Run(0.05f);
        Assert.False(soul.gameObject.activeSelf);
        Assert.NotNull(GameObject.Find("SoulBurst(Clone)"));
        Assert.True(oil.oilEdge.activeSelf && lamp.lanternLightImg.activeSelf);
        Assert.Equal("lanternOn", Sprite(lamp));
        Host.Run(0.6f);
        Assert.Equal(2f, lamp.lanternLight.intensity);
    }

    /// <summary>
    /// Walking in and out before pressing takes nothing. A press already held when the player walks
    /// in does not take the soul even 0.5 s later. A fresh tap of the south button then takes it:
    /// 30 + 60 = 90 oil, with nothing drained since the lantern is unequipped, and a hidden
    /// challenge's progress stays 0.
    /// </summary>
    [Fact]
    public void ASoulIsTakenOnlyInRangeByAFreshPressAndAHiddenChallengeIsLeftAlone()
    {
        var (p, _, oil, soul, take, challenge) = SoulToTake(30f, true, false);
        Gamepad pad = Pad();
        Host.Step();

        Enter(take, p);
        Leave(take, p);
        Tap("Interact");
        Assert.True(soul.gameObject.activeSelf);
        Assert.Equal(30f, oil.oilAmount);

        Host.PressButton("Interact");
        Host.Step();
        Enter(take, p);
        Host.Run(0.5f);
        Assert.True(soul.gameObject.activeSelf);
        Host.ReleaseButton("Interact");

        Tap(pad.buttonSouth);
        Host.Run(0.1f);
        Assert.False(soul.gameObject.activeSelf);
        Assert.Equal(90f, oil.oilAmount);
        Assert.Equal(0, challenge.currentProgress);
    }

    // ---- Notes ----

    static NoteManager Journal(int notes)
    {
        // The journal selects its buttons through EventSystem.current, so one has to exist before
        // it starts.
        Make<EventSystem>("EventSystem");
        return Make<NoteManager>("Journal", m =>
        {
            // Every page starts active; the journal is expected to leave exactly one shown.
            m.noteObjects = Enumerable.Range(1, notes).Select(i => Obj("Note" + i, true)).ToList();
            // One flag per note, all false; the saved NotesUnlocked string and the journal's own
            // start-up decide the real state.
            m.notesUnlocked = new List<bool>(new bool[notes]);
            (m.nextButton, m.previousButton, m.midButton) = (Button("Next"), Button("Previous"), Button("CloseJournal").gameObject);
            (m.turnPageSound, m.turnPageSFX) = (Make<AudioSource>("PageSound"), Asset<AudioClip>("page"));
        });
    }

    /// <summary>
    /// Single throws unless exactly one page is active, so every use also checks that the journal
    /// shows one page at a time.
    /// </summary>
    static string Page(NoteManager m) { return m.noteObjects.Single(n => n.activeSelf).name; }

    static monsterNotes CreatureJournal(playerController p, pauseGame pause)
    {
        return Zone<monsterNotes>("MonsterNote", n =>
        {
            n.gameObject.AddComponent<AudioSource>();
            // Disabled, with the book object off, as before the monster note is spawned; spawning
            // is expected to turn both on.
            n.GetComponent<BoxCollider>().enabled = false;
            n.monsterNoteUIanim = Make<Animator>("MonsterNoteUI");
            n.monsterNoteUI = n.monsterNoteUIanim.gameObject;
            n.monsterNoteUI.SetActive(false);
            n.outline = Obj("MonsterNoteOutline");
            (n.open, n.close) = (Asset<AudioClip>("open"), Asset<AudioClip>("close"));
            n.uiFirstButton = Button("FirstCreature").gameObject;
            n.playerController = p;
            n.noteObject = Obj("MonsterNoteBook");
            n.pauseGame = pause;
        });
    }

    /// <summary>
    /// noteIndexToUnlock counts from 1 as the tests read it: index 3 sets the third character of
    /// NotesUnlocked, giving 1010 from 1000.
    /// </summary>
    static NoteUnlocker Unlocker(NoteManager journal, monsterNotes book, int index)
    {
        return Zone<NoteUnlocker>("Unlocker" + index, u =>
        {
            (u.noteManager, u.noteIndexToUnlock) = (journal, index);
            (u.monsterNoteObj, u.monsterNoteTrigger) = (book.noteObject, book.gameObject);
        });
    }

    static pauseGame Pause(playerController p)
    {
        return Make<pauseGame>("Pause", g =>
        {
            // All four click sounds share one AudioSource.
            g.button1 = g.button2 = g.button3 = g.button4 = Make<AudioSource>("UiClick");
            (g.openPause, g.closePause) = (Make<AudioSource>("OpenPause"), Make<AudioSource>("ClosePause"));
            g.pauseMenu = Obj("PauseMenu");
            g.optionsMenu = Make<Animator>("OptionsMenu");
            (g.shopManager, g.closet, g.recycler) = (Idle<shopManager>("Shop"), Idle<closet>("Closet"), Idle<recycler>("Recycler"));
            g.playerController = p;
            // The player is given his pause menu here, before the pause script is activated;
            // canPause starts true so Start can pause.
            p.pauseGame = g;
            g.menuFirstButton = Button("Resume").gameObject;
            g.canPause = true;
        });
    }

    /// <summary>
    /// With nothing saved and four notes, start-up saves 1000 and leaves Next disabled. Walking
    /// into unlocker 3 saves 1010, switches the unlocker off, spawns the monster note with its
    /// collider on, saves MonsterNoteSpawned as 1 and enables Next, which then goes from note 1
    /// straight to note 3.
    /// </summary>
    [Fact]
    public void WalkingIntoAnUnlockerUnlocksItsNoteSavesItAndSpawnsTheMonsterNote()
    {
        playerController p = Player();
        NoteManager journal = Journal(4);
        monsterNotes book = CreatureJournal(p, Pause(p));
        NoteUnlocker unlocker = Unlocker(journal, book, 3);
        Host.Step();
        Assert.Equal("1000", PlayerPrefs.GetString("NotesUnlocked"));
        Assert.False(journal.nextButton.interactable);

        Enter(unlocker, p);
        Assert.Equal("1010", PlayerPrefs.GetString("NotesUnlocked"));
        Assert.False(unlocker.gameObject.activeSelf);
        Assert.True(book.noteObject.activeSelf && book.GetComponent<BoxCollider>().enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("MonsterNoteSpawned"));
        Assert.True(journal.nextButton.interactable);
        journal.nextButton.onClick.Invoke();
        Assert.Equal("Note3", Page(journal));
    }

    /// <summary>
    /// Saved 0100 loads as the first two notes unlocked. An unlocker for note 5 of 4 stays active
    /// and saves nothing new, yet still spawns the monster note. The deer unlocker for note 4 saves
    /// 1101 and grants ACHIEVEMENT_8 between 3.9 and 4.1 s later.
    /// </summary>
    [Fact]
    public void AnUnlockerOutsideTheJournalUnlocksNothingButStillSpawnsTheMonsterNote()
    {
        PlayerPrefs.SetString("NotesUnlocked", "0100");
        // The achievement checks below go through SteamClient, which is initialised here first.
        Steamworks.SteamClient.Init(1);
        playerController p = Player();
        NoteManager journal = Journal(4);
        monsterNotes book = CreatureJournal(p, Pause(p));
        NoteUnlocker outside = Unlocker(journal, book, 5);
        NoteUnlocker deer = Unlocker(journal, book, 4);
        deer.isWendeergo = true;
        deer.achievementTest = Make<AchievementTest>("Achievements", a => a.moneyCount = Idle<moneyCount>("Money"));
        Host.Step();
        Assert.Equal(new[] { true, true, false, false }, journal.notesUnlocked);

        Enter(outside, p);
        Assert.True(outside.gameObject.activeSelf);
        Assert.Equal("1100", PlayerPrefs.GetString("NotesUnlocked"));
        Assert.True(book.noteObject.activeSelf);

        Enter(deer, p);
        Assert.Equal("1101", PlayerPrefs.GetString("NotesUnlocked"));
        Host.Run(3.9f, 0.1f);
        // The achievement is read through a new handle by its ID, unset at 3.9 s and set by 4.1 s.
        Assert.False(new Steamworks.Data.Achievement("ACHIEVEMENT_8").State);
        Host.Run(0.2f, 0.1f);
        Assert.True(new Steamworks.Data.Achievement("ACHIEVEMENT_8").State);
    }

    /// <summary>
    /// Saved 01101 loads with the first note set as well and is saved back as 11101. The journal
    /// opens on note 1 with Previous disabled and the close button selected. Next goes 2, 3, then
    /// skips the locked note 4 to 5, where it stays and is disabled; Previous from 5 skips 4 again
    /// and lands on 3, with both buttons enabled.
    /// </summary>
    [Fact]
    public void TheJournalSkipsLockedNotesAndDisablesNextAndPreviousAtTheEnds()
    {
        PlayerPrefs.SetString("NotesUnlocked", "01101");
        NoteManager journal = Journal(5);
        Host.Step();
        Assert.Equal("11101", PlayerPrefs.GetString("NotesUnlocked"));
        Assert.Equal("Note1", Page(journal));
        Assert.False(journal.previousButton.interactable);
        // Assert.Same compares references, so the close button's own object has to be the selected
        // one.
        Assert.Same(journal.midButton, EventSystem.current.currentSelectedGameObject);

        journal.previousButton.onClick.Invoke();
        Assert.Equal("Note1", Page(journal));
        var pages = new List<string>();
        for (int i = 0; i < 4; i++) { journal.nextButton.onClick.Invoke(); pages.Add(Page(journal)); }
        Assert.Equal(new[] { "Note2", "Note3", "Note5", "Note5" }, pages);
        Assert.False(journal.nextButton.interactable);
        Assert.True(journal.previousButton.interactable);
        journal.previousButton.onClick.Invoke();
        Assert.Equal("Note3", Page(journal));
        Assert.True(journal.nextButton.interactable && journal.previousButton.interactable);
    }

    /// <summary>
    /// The world note is active, while its outline, on-screen page and F prompt start off.
    /// </summary>
    static takeNote PickUpNote()
    {
        return Zone<takeNote>("PickUpNote", n =>
        {
            n.note = Obj("WorldNote", true);
            (n.outline, n.noteUI, n.fButton) = (Obj("NoteOutline"), Obj("NoteUI"), Obj("PressF"));
            n.noteAnim = Make<Animator>("NoteUIAnim");
            (n.source, n.take, n.hide) = (Make<AudioSource>("NoteSound"), Asset<AudioClip>("take"), Asset<AudioClip>("hide"));
        });
    }

    /// <summary>
    /// Interact out of range does nothing. In range the outline shows, and a south tap picks the
    /// note up: world note and outline hidden, page shown, collider off, take sound. Interact 1 s
    /// later is ignored; after 1.6 s more the F prompt shows, and Interact closes the page with the
    /// hide sound and the noteUIExit state. Later presses play nothing.
    /// </summary>
    [Fact]
    public void APickedUpNoteShowsOnScreenAndASecondInteractAfterTheDelayClosesItForGood()
    {
        takeNote n = PickUpNote();
        playerController p = Player();
        Tap("Interact");
        Assert.True(n.note.activeSelf);

        Enter(n, p);
        Host.Step();
        Assert.True(n.outline.activeSelf);
        Tap(Pad().buttonSouth);
        Assert.False(n.note.activeSelf || n.outline.activeSelf);
        Assert.True(n.noteUI.activeSelf);
        Assert.False(n.GetComponent<BoxCollider>().enabled);
        Assert.Equal("take", n.source.lastOneShot.name);

        Host.Run(1f);
        Tap("Interact");
        Assert.Equal(1, n.source.oneShots);
        Host.Run(1.6f);
        Assert.True(n.fButton.activeSelf);
        Tap("Interact");
        Assert.Equal("hide", n.source.lastOneShot.name);
        Assert.Equal("noteUIExit", n.noteAnim.currentState);
        Assert.False(n.fButton.activeSelf);
        Tap("Interact");
        Tap(Pad().buttonSouth);
        Assert.Equal(2, n.source.oneShots);
        Host.Run(2.9f);
        // Unity's == treats a destroyed object as null, so these two asserts place the destroy
        // between 2.9 and 3.1 s after the last taps.
        Assert.True(n != null);
        Host.Run(0.2f);
        Assert.True(n == null);
    }

    // The creature journal once its note has been spawned in an earlier visit.
    static monsterNotes SpawnedCreatureJournal(out playerController p)
    {
        // With the monster note saved as spawned, the journal is expected to show its book and
        // enable its trigger at start-up without any unlocker.
        PlayerPrefs.SetInt("MonsterNoteSpawned", 1);
        Make<EventSystem>("EventSystem");
        p = Player();
        monsterNotes book = CreatureJournal(p, Pause(p));
        Host.Step();
        return book;
    }

    /// <summary>
    /// Interact in range opens the journal: UI on, open trigger, open sound at pitch 1.08, first
    /// creature button selected, pausing blocked, the player's pauseDelay set and the cursor shown.
    /// After 0.4 s, pressing F closes it with the close sound at pitch 0.88 and hides the cursor;
    /// 0.35 s later the UI is off, pauseDelay is cleared, pausing is allowed again and nothing is
    /// selected.
    /// </summary>
    [Fact]
    public void TheCreatureJournalOpensWithInteractInRangeAndClosesWithF()
    {
        monsterNotes book = SpawnedCreatureJournal(out playerController p);
        Assert.True(book.noteObject.activeSelf && book.GetComponent<BoxCollider>().enabled);

        Enter(book, p);
        Assert.True(book.outline.activeSelf);
        Tap("Interact");
        Assert.True(book.notesOpen && book.monsterNoteUI.activeSelf);
        Assert.True(book.monsterNoteUIanim.IsTriggerSet("open"));
        AudioSource sound = book.GetComponent<AudioSource>();
        Assert.Equal(("open", 1.08f), (sound.lastOneShot.name, sound.pitch));
        Assert.Same(book.uiFirstButton, EventSystem.current.currentSelectedGameObject);
        Assert.False(book.pauseGame.canPause);
        Assert.True(p.pauseDelay && Cursor.visible);

        Host.Run(0.4f);
        Host.Press(KeyCode.F);
        Host.Step();
        Assert.False(book.notesOpen);
        Assert.True(book.monsterNoteUIanim.IsTriggerSet("close"));
        Assert.Equal(("close", 0.88f), (sound.lastOneShot.name, sound.pitch));
        Assert.False(Cursor.visible);
        Host.Run(0.35f);
        Assert.False(book.monsterNoteUI.activeSelf || p.pauseDelay);
        Assert.True(book.pauseGame.canPause);
        Assert.Null(EventSystem.current.currentSelectedGameObject);
    }

    /// <summary>
    /// Interact out of range opens nothing. Each closing input, pad east and Escape, is ignored
    /// right after opening and works 0.4 s later. Leaving the range closes the journal and hides
    /// the outline, with the UI off 0.4 s on. While Start has the game paused, Interact in range
    /// does not open it.
    /// </summary>
    [Fact]
    public void TheCreatureJournalClosesWithEastEscapeOrLeavingButNeverOpensWhilePausedOrOutOfRange()
    {
        monsterNotes book = SpawnedCreatureJournal(out playerController p);
        Gamepad pad = Pad();
        Tap("Interact");
        Assert.False(book.notesOpen);

        Enter(book, p);
        // A press within the 0.3 s cooldown of opening leaves the journal open.
        foreach (Action close in new Action[] { () => Tap(pad.buttonEast), () => Tap(KeyCode.Escape) })
        {
            Tap(pad.buttonSouth);
            close();
            Assert.True(book.notesOpen);
            Host.Run(0.4f);
            close();
            Assert.False(book.notesOpen);
            Host.Run(0.4f);
        }
        Tap("Interact");
        Leave(book, p);
        Assert.False(book.notesOpen || book.outline.activeSelf);
        Host.Run(0.4f);
        Assert.False(book.monsterNoteUI.activeSelf);

        Enter(book, p);
        Tap("Start");
        Assert.True(book.pauseGame.isPaused);
        Tap("Interact");
        Assert.False(book.notesOpen);
    }

    // ---- Wake-up and tutorial ----

    static GameObject[] Lines(string name, int count)
    {
        // Every line starts off, so Line reads -1 until a script shows one.
        return Enumerable.Range(0, count).Select(i => Obj(name + i)).ToArray();
    }

    /// <summary>
    /// Index of the first active line, or -1 when none is. Null entries are skipped so lines
    /// destroyed by a skipped wake-up do not break the lookup.
    /// </summary>
    static int Line(GameObject[] lines) { return Array.FindIndex(lines, l => l != null && l.activeSelf); }

    // The crow's tutorial, off until the start trigger turns it on.
    static tutorialEvent CrowTutorial(CinemachineVirtualCamera cam)
    {
        // The crow's view and its flight parent are handed over so tests can check the camera
        // switch and the reparenting; the crow's collider starts active and the stick to pick up
        // starts off.
        return Make<tutorialEvent>("CrowTutorial", t =>
        {
            t.gameObject.AddComponent<SphereCollider>().isTrigger = true;
            t.gameObject.AddComponent<AudioSource>();
            (t.imgBox, t.textBox, t.tutoText) = (Obj("TutoImgBox"), Obj("TutoTextBox"), Lines("TutoText", 5));
            (t.crowAnim, t.crowFrameAnim, t.stickAnim) = (Make<Animator>("TutoCrow"), Make<Animator>("TutoCrowFrame"), Make<Animator>("Stick"));
            (t.vCam, t.newFollow) = (cam, Make<Transform>("CrowView"));
            t.crowObj = t.crowAnim.gameObject;
            t.newParent = Obj("CrowFlight", true);
            (t.getableStick, t.crowCol) = (Obj("GetableStick"), Obj("CrowCollider", true));
            // Disabled after set-up, so the tutorial starts only when something enables it.
            t.enabled = false;
        });
    }

    static CinemachineVirtualCamera Camera(playerController p)
    {
        return Make<CinemachineVirtualCamera>("VCam", c =>
        {
            c.m_Follow = p.transform;
            // Added disabled; the wake-up is expected to enable it once it hands over control.
            c.gameObject.AddComponent<CameraRotationScript>().enabled = false;
        });
    }

    static wakeUpEvent WakeUp(bool nightmare)
    {
        // The player and, below, the pause script start disabled, so neither moves nor pauses
        // until the wake-up hands control over.
        playerController p = Player(false);
        CinemachineVirtualCamera cam = Camera(p);
        pauseGame pause = Pause(p);
        pause.enabled = false;
        Image black = Make<Image>("BlackScreen");
        black.gameObject.SetActive(false);
        // A profile holding only a Vignette, read back through settings[0].
        var profile = new PostProcessProfile();
        profile.settings.Add(new Vignette());
        return Make<wakeUpEvent>("WakeUp", w =>
        {
            (w.pauseGame, w.player, w.vCam, w.vcamRotationScript) = (pause, p.gameObject, cam, cam.gameObject);
            (w.crowAnim, w.crowFrameAnim) = (Make<Animator>("Crow"), Make<Animator>("CrowFrame"));
            w.crowObj = w.crowAnim.gameObject;
            w.source = Make<AudioSource>("WakeUpSound");
            (w.crowInBed, w.getUp, w.crowFly) = (Asset<AudioClip>("crowInBed"), Asset<AudioClip>("getUp"), Asset<AudioClip>("crowFly"));
            w.newFollow = Make<Transform>("Bed");
            (w.blackScreen, w.blackScreenObj) = (black, black.gameObject);
            w.firstSeedsAnim = Make<Animator>("FirstSeeds");
            w.firstSeeds = w.firstSeedsAnim.gameObject;
            w.firstSeeds.SetActive(false);
            (w.imgBox, w.textBox, w.pressFbutton, w.crowText) = (Obj("ImgBox"), Obj("TextBox"), Obj("PressF"), Lines("CrowText", 4));
            (w.uiBars, w.uiCoins, w.uiHotBar, w.moveTuto, w.skipTutoText) = (Obj("Bars"), Obj("Coins"), Obj("HotBar"), Obj("MoveTuto"), Obj("SkipTuto"));
            w.tutorialEvent = CrowTutorial(cam);
            w.tutorialEventNightmare = Make<tutorialEventNightmare>("ShrineTutorial", t => t.gameObject.AddComponent<SphereCollider>().isTrigger = true);
            w.tutorialEventNightmare.enabled = false;
            w.shrineChallenges = Obj("ShrineChallenges");
            w.isNightmare = nightmare;
            w.postProcessVolume = Make<PostProcessVolume>("PostProcess", v => v.profile = profile);
        });
    }

    static void Interact() { Tap("Interact"); }

    /// <summary>
    /// The first crow line shows with a black screen and crowInBed, and an early Interact is
    /// ignored. By 6 s the second line is up and Interact reaches phase 2: lines cleared, camera on
    /// the bed at 345° pitch, getUp played. After 3.1 s the screen is half faded and the third line
    /// spoken; Interact is ignored until the F prompt shows. Phase 3 shows line four, the prompt
    /// returns after about 4 s and the black screen is destroyed. Phase 4 drops the seeds and flies
    /// the crow, and 4.1 to 4.3 s later control passes to the player.
    /// </summary>
    [Fact]
    public void TheWakeUpRunsItsStagesOnInteractAndHandsControlToThePlayer()
    {
        wakeUpEvent w = WakeUp(false);
        playerController p = w.player.GetComponent<playerController>();
        Image black = w.blackScreen;
        Host.Run(0.1f);
        Assert.Equal(0, Line(w.crowText));
        Assert.Equal(1f, black.canvasRenderer.GetAlpha());
        Assert.Equal("crowInBed", w.source.lastOneShot.name);
        // The normal mode's vignette; the nightmare wake-up is expected to use 0.4.
        Assert.Equal(0.324f, ((Vignette)w.postProcessVolume.profile.settings[0]).intensity.value);
        Interact();
        Assert.Equal(0, w.phaseNum);

        Host.Run(6f);
        Assert.True(w.crowText[1].activeSelf);
        Interact();
        Assert.Equal(2, w.phaseNum);
        Assert.Equal(-1, Line(w.crowText));
        Assert.Same(w.newFollow, w.vCam.m_Follow);
        Assert.Equal(345f, w.vCam.transform.eulerAngles.x, 1);
        Assert.Equal("getUp", w.source.lastOneShot.name);
        Host.Run(3.1f);
        Assert.InRange(black.canvasRenderer.GetAlpha(), 0.3f, 0.7f);
        Assert.Equal(2, Line(w.crowText));
        Assert.True(w.crowAnim.GetBool("speaking") && w.textBox.activeSelf);
        Interact();
        Assert.Equal(2, w.phaseNum);
        Host.Run(2.7f);
        Assert.True(w.pressFbutton.activeSelf);
        Assert.False(w.crowAnim.GetBool("speaking"));
        Assert.Equal(0f, black.canvasRenderer.GetAlpha());

        Interact();
        Assert.Equal(3, w.phaseNum);
        Assert.Equal(3, Line(w.crowText));
        Host.Run(3.8f);
        Assert.False(w.pressFbutton.activeSelf);
        Host.Run(0.2f);
        Assert.True(w.pressFbutton.activeSelf);
        Assert.True(black == null);

        Interact();
        Assert.Equal(4, w.phaseNum);
        Assert.True(w.firstSeeds.activeSelf && w.crowAnim.GetBool("drop"));
        Assert.False(w.textBox.activeSelf);
        Assert.Equal("crowFly", w.source.lastOneShot.name);
        Host.Run(4.1f);
        Assert.False(p.enabled || w.pauseGame.enabled);
        Host.Run(0.2f);
        Assert.True(p.enabled && w.pauseGame.enabled && w.vCam.GetComponent<CameraRotationScript>().enabled);
        Assert.True(w.uiBars.activeSelf && w.uiCoins.activeSelf && w.uiHotBar.activeSelf && w.moveTuto.activeSelf);
        Assert.Same(p.transform, w.vCam.m_Follow);
        // A finished run saves this flag so a later normal wake-up can be skipped with Start.
        Assert.Equal(1, PlayerPrefs.GetInt("canSkipTutorial1"));
        Host.Run(3f);
        Assert.True(w.crowObj == null);
    }

    /// <summary>
    /// With its own mode's skip flag saved, Start right after start-up skips everything: prompt
    /// hidden, player enabled, seeds shown with animation speed 30, the UI up, the crow and its
    /// lines destroyed. Nightmare also shows the shrine challenges and switches off the shrine
    /// tutorial and its collider; normal marks the crow tutorial skipped. Pausing returns 0.8 s
    /// later, and Interact afterwards leaves the wake-up at phase 0 without pausing.
    /// </summary>
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void APlayerWhoFinishedItBeforeSkipsTheWakeUpWithStart(bool nightmare)
    {
        PlayerPrefs.SetInt(nightmare ? "canSkipTutorial2" : "canSkipTutorial1", 1);
        wakeUpEvent w = WakeUp(nightmare);
        Host.Step();
        Assert.True(w.skipTutoText.activeSelf);
        Assert.Equal(nightmare ? 0.4f : 0.324f, ((Vignette)w.postProcessVolume.profile.settings[0]).intensity.value);

        Tap("Start");
        Assert.False(w.skipTutoText.activeSelf);
        Assert.True(w.player.GetComponent<playerController>().enabled);
        Assert.True(w.firstSeeds.activeSelf);
        Assert.Equal(30f, w.firstSeedsAnim.speed);
        Assert.True(w.uiBars.activeSelf && w.moveTuto.activeSelf);
        Assert.True(w.crowObj == null && w.crowText[1] == null);
        Assert.Equal(nightmare, w.shrineChallenges.activeSelf);
        Assert.Equal(!nightmare, w.tutorialEvent.skipTuto);
        Assert.Equal(nightmare, !w.tutorialEventNightmare.enabled && !w.tutorialEventNightmare.GetComponent<SphereCollider>().enabled);
        Assert.False(w.pauseGame.enabled);
        Host.Run(0.8f);
        Assert.True(w.pauseGame.enabled);

        Host.Run(6f);
        Interact();
        Assert.Equal(0, w.phaseNum);
        Assert.False(w.pauseGame.isPaused);
    }

    /// <summary>
    /// A normal-mode flag does not let Start skip the nightmare wake-up. Once Interact has moved a
    /// normal wake-up to phase 2, the skip prompt is gone and Start no longer skips: the player
    /// stays disabled and the crow stays.
    /// </summary>
    [Fact]
    public void StartSkipsOnlyWithTheFlagOfItsOwnModeAndNotOnceTheWakeUpHasBegun()
    {
        PlayerPrefs.SetInt("canSkipTutorial1", 1);
        wakeUpEvent w = WakeUp(true);
        Host.Step();
        Tap("Start");
        Assert.False(w.skipTutoText.activeSelf || w.firstSeeds.activeSelf);
        // Starts a second, separate scene in the same test; the saved flag went with the first
        // scene, which is why it is set again.
        Host.Reset();

        PlayerPrefs.SetInt("canSkipTutorial1", 1);
        w = WakeUp(false);
        Host.Run(6.1f);
        Interact();
        Assert.False(w.skipTutoText.activeSelf);
        Tap("Start");
        Assert.False(w.player.GetComponent<playerController>().enabled);
        Assert.True(w.crowObj != null);
        Assert.Equal(2, w.phaseNum);
    }

    // Plays the tutorial to a time after it was turned on and reads which line is shown.
    static void LinesAt(tutorialEvent t, params (float time, int line)[] timeline)
    {
        foreach (var (time, line) in timeline)
        {
            // Times are read against Time.time, so a timeline's entries must rise; each runs up to
            // its time in 0.5 s steps.
            Host.Run(time - Time.time, 0.5f);
            Assert.Equal(line, Line(t.tutoText));
        }
    }

    /// <summary>
    /// Enabled and then touched after 1 s, the crow switches its trigger off, takes the camera to
    /// its view and speaks; the camera is back on the player within 2.6 s and the crow silent 3.6 s
    /// after that. After the last line the crow is moved under its flight parent within 8 s, the
    /// stick and crow destroy bools are set and a sound plays; 1.6 s later the stick can be picked
    /// up and the crow's collider is gone.
    /// </summary>
    [Fact]
    public void TheCrowsTutorialLinesFollowTheirTimersAndTheCrowLeavesAStick()
    {
        playerController p = Player();
        CinemachineVirtualCamera cam = Camera(p);
        tutorialEvent t = CrowTutorial(cam);
        t.enabled = true;
        Host.Step();
        Host.Run(1f);
        Enter(t, p);
        Assert.False(t.GetComponent<SphereCollider>().enabled);
        Assert.Same(t.newFollow, cam.m_Follow);
        Assert.True(t.crowAnim.GetBool("speaking") && t.imgBox.activeSelf);
        Host.Run(2.6f);
        Assert.Same(p.transform, cam.m_Follow);
        Host.Run(3.6f);
        Assert.False(t.crowAnim.GetBool("speaking"));

        // Most entries sample just before a line starts, just after, and about 10 s later when it
        // has gone; the first line is already shown at 10 s and gone by 12.5 s.
        LinesAt(t, (10f, 0), (12.5f, -1), (26.5f, -1), (27.5f, 1), (37.5f, -1), (54.5f, -1), (55.5f, 2), (65.5f, -1),
            (84.5f, -1), (85.5f, 3), (95.5f, -1), (151.5f, -1), (152.5f, 4));
        Assert.True(t.crowAnim.GetBool("speaking"));
        Assert.False(t.getableStick.activeSelf);
        Host.Run(8f, 0.5f);
        Assert.Same(t.newParent.transform, t.crowObj.transform.parent);
        Assert.True(t.stickAnim.GetBool("destroy") && t.crowAnim.GetBool("destroy"));
        Assert.True(t.GetComponent<AudioSource>().isPlaying);
        Host.Run(1.6f, 0.5f);
        Assert.True(t.getableStick.activeSelf);
        Assert.False(t.crowCol.activeSelf);
        LinesAt(t, (165f, -1));
    }

    /// <summary>
    /// Enabled but never touched, the crow starts its first line on its own between 29.5 and 31 s,
    /// switches its trigger off and leaves the camera on the player; the second line follows
    /// between 45 and 57.5 s. With skipTuto set, touching it shows no line through 155 s and keeps
    /// the trigger on, yet the crow still leaves and drops the stick.
    /// </summary>
    [Fact]
    public void WithoutTheTriggerTheFirstLineComesAt30sAndASkippedTutorialOnlyLeaves()
    {
        playerController p = Player();
        CinemachineVirtualCamera cam = Camera(p);
        tutorialEvent t = CrowTutorial(cam);
        t.enabled = true;
        LinesAt(t, (29.5f, -1), (31f, 0));
        Assert.False(t.GetComponent<SphereCollider>().enabled);
        Assert.Same(p.transform, cam.m_Follow);
        LinesAt(t, (45f, -1), (57.5f, 1));
        // Here a second scene is built for the skipped tutorial.
        Host.Reset();

        p = Player();
        t = CrowTutorial(Camera(p));
        t.skipTuto = true;
        t.enabled = true;
        Enter(t, p);
        LinesAt(t, (35f, -1), (155f, -1));
        Assert.True(t.GetComponent<SphereCollider>().enabled);
        Host.Run(8f, 0.5f);
        Assert.True(t.crowAnim.GetBool("destroy"));
        Host.Run(2f, 0.5f);
        Assert.True(t.getableStick.activeSelf);
    }

    static moveTutorial MoveHint(playerController p)
    {
        return Make<moveTutorial>("MoveTutorial", m =>
        {
            // The hint watches the player's CharacterController for movement; timeToActive and
            // stopSpeakingTime are the 3 s and 2 s that the tests bracket.
            m.playerController = p.GetComponent<CharacterController>();
            (m.timeToActive, m.stopSpeakingTime) = (3f, 2f);
            (m.textTuto, m.textBox, m.crowImg) = (Obj("MoveText"), Obj("MoveTextBox"), Obj("MoveCrow"));
            (m.crowFrameAnim, m.crowAnim) = (Make<Animator>("MoveCrowFrame"), Make<Animator>("MoveCrowAnim"));
        });
    }

    /// <summary>
    /// The hint shows between 2.9 and 3.1 s, with the crow speaking for 2 s. Any horizontal input
    /// hides all three hint objects on the next frame, and the script is destroyed a frame later.
    /// </summary>
    [Fact]
    public void TheMoveHintShowsAfterItsTimeAndGoesAsSoonAsThePlayerMoves()
    {
        playerController p = Player();
        moveTutorial m = MoveHint(p);
        Host.Run(2.9f);
        Assert.False(m.textTuto.activeSelf);
        Host.Run(0.2f);
        Assert.True(m.textTuto.activeSelf && m.textBox.activeSelf && m.crowImg.activeSelf);
        Assert.True(m.crowAnim.GetBool("speaking"));
        Host.Run(2f);
        Assert.False(m.crowAnim.GetBool("speaking"));

        Host.SetAxis("Horizontal", 1f);
        Host.Step();
        Assert.False(m.textTuto.activeSelf || m.textBox.activeSelf || m.crowImg.activeSelf);
        Host.Step();
        Assert.True(m == null);
    }

    /// <summary>
    /// Moving while the hint is up does not hide it at once: with the move begun at 3.1 s, the hint
    /// is still shown 3.4 s later and gone by 3.6 s, together with the script. In the second scene
    /// the player moves before 3 s, the script is destroyed within 0.1 s and the hint never shows.
    /// </summary>
    [Fact]
    public void MovingWhileTheCrowSpeaksClosesTheHint35sLaterAndMovingFirstMeansItNeverShows()
    {
        moveTutorial m = MoveHint(Player());
        GameObject text = m.textTuto;
        Host.Run(3.1f);
        Host.SetAxis("Horizontal", 1f);
        Host.Run(0.5f);
        Host.SetAxis("Horizontal", 0f);
        Host.Run(2.9f);
        Assert.True(text.activeSelf);
        Host.Run(0.2f);
        Assert.True(m == null);
        Assert.False(text.activeSelf);

        Host.Reset();
        m = MoveHint(Player());
        text = m.textTuto;
        Host.SetAxis("Vertical", -1f);
        Host.Run(0.1f);
        Assert.True(m == null);
        Host.Run(4f);
        Assert.False(text.activeSelf);
    }

    /// <summary>
    /// At 0.1 s per letter the label holds H right after activation and gains one character per
    /// delay: the full stop lands by 0.25 s, then a pause holds Hi. past 1.3 s before the space.
    /// The opening bold tag arrives whole together with G, and the closing tag together with the
    /// final !.
    /// </summary>
    [Fact]
    public void TextTypesOneCharacterAtATimePausingAfterPunctuationAndWritingTagsWhole()
    {
        TextMeshProUGUI label = Make<TextMeshProUGUI>("CrowLine", x => x.text = "Hi. <b>Go</b>!");
        Make<textDisplay>("Typer", x => { x.textMeshPro = label; x.letterDelay = 0.1f; });
        Assert.Equal("H", label.text);
        var seen = new List<string>();
        foreach (float t in new[] { 0.15f, 0.25f, 1.3f, 1.45f, 1.55f, 1.65f, 1.75f, 3f })
        {
            // Each sample runs to an absolute time in 0.01 s steps, fine enough to land between
            // letters 0.1 s apart.
            Host.Run(t - Time.time, 0.01f);
            seen.Add(label.text);
        }
        Assert.Equal(new[] { "Hi", "Hi.", "Hi.", "Hi. ", "Hi. <b>G", "Hi. <b>Go", "Hi. <b>Go</b>!", "Hi. <b>Go</b>!" }, seen);
    }

    // ---- Run start, day and night ----

    static enemyController Ghoul(playerController p)
    {
        // Switched off, with no waypoints, so only the start trigger's spawn brings it in.
        return Idle<enemyController>("Ghoul", e =>
        {
            e.gameObject.AddComponent<NavMeshAgent>();
            (e.player, e.monster, e.waypoints) = (p.transform, e.transform, new GameObject[0]);
        });
    }

    static wendigoController Deer(playerController p, lightCycle cycle)
    {
        // The deer and wendigo forms are the same transform here; the fence starts whole, with its
        // broken parts off.
        return Idle<wendigoController>("Deer", w =>
        {
            w.gameObject.AddComponent<NavMeshAgent>();
            w.gameObject.AddComponent<SphereCollider>().isTrigger = true;
            (w.player, w.lightCycle, w.deer, w.wendigo) = (p.transform, cycle, w.transform, w.transform);
            (w.animDeer, w.deerWalkSound, w.waypoint2) = (Make<Animator>("DeerAnim"), Make<AudioSource>("DeerSteps"), Obj("DeerWaypoint", true));
            (w.fence, w.brokenFence, w.breakPart) = (Obj("Fence", true), Obj("BrokenFence"), Obj("FenceBits"));
            (w.defaultRadius, w.nightRadius, w.timeToIdle, w.timeToWalk) = (4f, 2f, 5f, 5f);
        });
    }

    static candleMonster Candle()
    {
        // Disabled with timer 100, so it starts only when the start trigger enables it.
        return Make<candleMonster>("Candle", c =>
        {
            c.gameObject.AddComponent<AudioSource>();
            (c.candleLight1, c.candleLight2, c.candleLight3) = (Obj("Candle1", true), Obj("Candle2", true), Obj("Candle3", true));
            (c.smokePart1, c.smokePart2, c.smokePart3) = (Obj("Smoke1"), Obj("Smoke2"), Obj("Smoke3"));
            c.timer = 100f;
            c.enabled = false;
        });
    }

    static startGameEvent StartTrigger(playerController p, lightCycle cycle, bool nightmare)
    {
        CinemachineVirtualCamera cam = Camera(p);
        return Zone<startGameEvent>("StartTrigger", e =>
        {
            e.startTrigger = e.gameObject;
            e.tutorialEvent = CrowTutorial(cam).gameObject;
            // A disabled nightmare tutorial on the crow tutorial's own object, so one can see
            // which of the two the trigger enables.
            e.tutorialEvent.AddComponent<tutorialEventNightmare>().enabled = false;
            (e.tensionSound, e.monsterLeave) = (Make<AudioSource>("Tension"), Make<AudioSource>("MonsterLeave"));
            e.monster = Ghoul(p).gameObject;
            (e.waypoint1, e.waypoint2) = (Make<Animator>("GhoulWaypoint1"), Make<Animator>("GhoulWaypoint2"));
            (e.playerController, e.lightCycle) = (p, cycle);
            e.wendigo = Deer(p, cycle).gameObject;
            e.candleEvent = Candle().gameObject;
            (e.randomSound1, e.petLoop) = (Obj("RandomSound"), Obj("PetLoop"));
            (e.monsterTimeSpawn, e.deerTimeToSpawn) = (20f, 60f);
            e.isNightmare = nightmare;
            (e.albino, e.soulSystem, e.genCoinOnly) = (Idle<albinoWendigoController>("Albino").gameObject, Idle<soulController>("Souls").gameObject, Obj("CoinGenerator"));
        });
    }

    /// <summary>
    /// Entering starts the player's clock, disables the trigger, starts the pet loop and random
    /// sound, sends the sun toward night and enables the crow tutorial and the candle, but none of
    /// the nightmare pieces. Tension starts between 19.5 and 20.5 s, matching monsterTimeSpawn 20;
    /// the ghoul appears by 29.5 s, is sent home between 46.5 and 55.5 s with both waypoint leave
    /// bools, and the deer arrives with the leave sound by 63.5 s.
    /// </summary>
    [Fact]
    public void EnteringTheStartTriggerStartsTheClockAndTheNightAndLaterBringsTheGhoulAndTheDeer()
    {
        playerController p = Player();
        lightCycle cycle = Cycle();
        startGameEvent e = StartTrigger(p, cycle, false);
        Host.Step();

        Enter(e, p);
        Assert.True(p.timeIsRunning);
        Assert.False(e.GetComponent<BoxCollider>().enabled);
        Assert.True(e.petLoop.activeSelf && e.randomSound1.activeSelf);
        Assert.Equal("sunGoNight", cycle.sun.currentState);
        Assert.True(e.tutorialEvent.GetComponent<tutorialEvent>().enabled);
        Assert.False(e.tutorialEvent.GetComponent<tutorialEventNightmare>().enabled);
        Assert.True(e.candleEvent.GetComponent<candleMonster>().enabled);
        Assert.False(e.albino.activeSelf || e.soulSystem.activeSelf || e.genCoinOnly.activeSelf);

        Host.Run(19.5f, 0.5f);
        Assert.False(e.tensionSound.isPlaying);
        Host.Run(1f, 0.5f);
        Assert.True(e.tensionSound.isPlaying);
        Assert.False(e.monster.activeSelf);
        Host.Run(9f, 0.5f);
        Assert.True(e.monster.activeSelf);
        Assert.False(e.monster.GetComponent<enemyController>().goHome);
        Host.Run(17f, 0.5f);
        Assert.False(e.waypoint1.GetBool("leave"));
        Host.Run(9f, 0.5f);
        Assert.True(e.monster.GetComponent<enemyController>().goHome);
        Assert.True(e.waypoint1.GetBool("leave") && e.waypoint2.GetBool("leave"));
        Assert.False(e.wendigo.activeSelf);
        Host.Run(8f, 0.5f);
        Assert.True(e.monsterLeave.isPlaying);
        Assert.True(e.wendigo.activeSelf);
        Assert.True(p.timeAlive > 60f);
    }

    /// <summary>
    /// In nightmare mode the trigger also switches on the albino deer, the soul system and the coin
    /// generator, and enables the shrine tutorial instead of the crow's.
    /// </summary>
    [Fact]
    public void TheNightmareStartAlsoBringsTheAlbinoDeerTheSoulsAndTheCoins()
    {
        playerController p = Player();
        startGameEvent e = StartTrigger(p, Cycle(), true);
        Enter(e, p);
        Assert.True(e.albino.activeSelf && e.soulSystem.activeSelf && e.genCoinOnly.activeSelf);
        Assert.True(e.tutorialEvent.GetComponent<tutorialEventNightmare>().enabled);
        Assert.False(e.tutorialEvent.GetComponent<tutorialEvent>().enabled);
        Assert.True(e.candleEvent.GetComponent<candleMonster>().enabled && e.petLoop.activeSelf);
    }

    /// <summary>
    /// With volume 0.5 saved, the audio manager sets the listener to 0.5. After goNight the light
    /// is still day at 469 s, changing by 473 s and fully night with isNight set by 476 s, when the
    /// night ambiences play at 0.45 and 0.12 and the day one is silent. The sun heads back to day
    /// by 718.5 s and the light is day by 725.5 s, while isNight and clownCalled stay set until
    /// 730.5 s, when the day ambience is back at 1. The next night falls between 1200.5 and 1208.5
    /// s.
    /// </summary>
    [Fact]
    public void TheDayTurnsToNightAfter470sHoldsIt240sThenComesBackAndTheAmbienceFollows()
    {
        PlayerPrefs.SetFloat("volumeAudio", 0.5f);
        lightCycle cycle = Cycle();
        cycle.clownController.clownCalled = true;
        AudioManager audio = Make<AudioManager>("AudioManager", a =>
        {
            a.lightCycle = cycle;
            (a.dayAmbience, a.nightAmbience, a.nightAmbience2) = (Make<AudioSource>("Day"), Make<AudioSource>("Night"), Make<AudioSource>("Night2"));
        });
        Host.Step();
        Assert.Equal(0.5f, AudioListener.volume);
        cycle.goNight();

        Host.Run(469f, 1f);
        Assert.Equal(Day, RenderSettings.ambientLight);
        Host.Run(4f, 1f);
        Assert.NotEqual(Day, RenderSettings.ambientLight);
        Assert.False(cycle.isNight);
        Host.Run(3f, 1f);
        Assert.Equal(Night, RenderSettings.ambientLight);
        Assert.True(cycle.isNight);
        Host.Run(2.5f, 0.1f);
        Assert.Equal((0f, 0.45f, 0.12f), (audio.dayAmbience.volume, audio.nightAmbience.volume, audio.nightAmbience2.volume));

        Host.Run(237f, 1f);
        Assert.Equal(Night, RenderSettings.ambientLight);
        Host.Run(3f, 1f);
        Assert.Equal("sunGoDay", cycle.sun.currentState);
        Host.Run(7f, 1f);
        Assert.Equal(Day, RenderSettings.ambientLight);
        Assert.True(cycle.isNight && cycle.clownController.clownCalled);
        Assert.Equal(0f, audio.dayAmbience.volume);
        Host.Run(5f, 0.1f);
        Assert.False(cycle.isNight || cycle.clownController.clownCalled);
        Assert.Equal("sunGoNight", cycle.sun.currentState);
        Assert.Equal((1f, 0f, 0f), (audio.dayAmbience.volume, audio.nightAmbience.volume, audio.nightAmbience2.volume));
        Host.Run(470f, 1f);
        Assert.False(cycle.isNight);
        Host.Run(8f, 1f);
        Assert.True(cycle.isNight);
    }

    /// <summary>
    /// lightCycle_2 runs its own timings: night falls between 475 and 477 s after the trigger, the
    /// sun heads back with day light by 724 s while isNight stays set, and by 728 s isNight is
    /// cleared and the sun sent toward night again.
    /// </summary>
    [Fact]
    public void TheSecondLevelsStartTriggerStartsTheClockAndItsOwnCycle()
    {
        playerController p = Player();
        lightCycle_2 cycle = Make<lightCycle_2>("LightCycle2", l => { l.sun = Make<Animator>("Sun"); (l.color1, l.color2) = (Day, Night); });
        startGameEvent2 e = Zone<startGameEvent2>("StartTrigger2", x => (x.playerController, x.lightCycle_2) = (p, cycle));
        Enter(e, p);
        Assert.True(p.timeIsRunning);
        Assert.False(e.GetComponent<BoxCollider>().enabled);
        Assert.Equal("sunGoNight", cycle.sun.currentState);

        Host.Run(475f, 1f);
        Assert.False(cycle.isNight);
        Host.Run(2f, 1f);
        Assert.True(cycle.isNight);
        Assert.Equal(Night, RenderSettings.ambientLight);
        Host.Run(247f, 1f);
        Assert.Equal(("sunGoDay", Day), (cycle.sun.currentState, RenderSettings.ambientLight));
        Assert.True(cycle.isNight);
        Host.Run(4f, 1f);
        Assert.False(cycle.isNight);
        Assert.Equal("sunGoNight", cycle.sun.currentState);
    }

    // ---- Days and strays ----

    static loopFrogSpawn StrayLoop(bool nightmare, int pet = 0)
    {
        // Starts in daytime with every stray and pet-taking script switched off; pet is the
        // equipped pet's ID, and the tests use 1 for the frog and 2 for the crow.
        return Make<loopFrogSpawn>("StrayLoop", l =>
        {
            (l.takeFrog, l.crowTakeScript) = (Idle<takeFrog>("TakeFrog"), Idle<crowTake>("CrowTake"));
            (l.takeBat, l.takeOpossum) = (Idle<takeBat>("TakeBat"), Idle<OpossumTake>("TakeOpossum"));
            (l.frogTake, l.crowTake, l.batTake, l.opossumTake) = (Obj("FrogStray"), Obj("CrowStray"), Obj("BatStray"), Obj("OpossumStray"));
            (l.isDay, l.isNightmare, l.equippedPetID) = (true, nightmare, pet);
            l.darkFrame = Make<Animator>("DarkFrame");
        });
    }

    static loopFrogSpawn[] StrayLoops(int count, bool nightmare)
    {
        return Enumerable.Range(0, count).Select(i => StrayLoop(nightmare)).ToArray();
    }

    /// <summary>
    /// Counts the loops whose chosen stray object is active.
    /// </summary>
    static int Shown(IEnumerable<loopFrogSpawn> loops, Func<loopFrogSpawn, GameObject> stray) { return loops.Count(l => stray(l).activeSelf); }

    /// <summary>
    /// Night falls between 475 and 477 s and sets Day to 1; dawn between 725 and 728 s makes it day
    /// 2, and by 1454 s it is day 3. The normal level never raises the dark frame.
    /// </summary>
    [Fact]
    public void DayAndNightAlternateAndTheDayCountRisesAtDawn()
    {
        loopFrogSpawn loop = StrayLoop(false);
        Host.Run(475f, 1f);
        Assert.True(loop.isDay);
        Host.Run(2f, 1f);
        Assert.True(loop.isNight && !loop.isDay);
        Assert.Equal(1, loop.Day);
        Host.Run(248f, 1f);
        Assert.True(loop.isNight);
        Host.Run(3f, 1f);
        Assert.True(loop.isDay);
        Assert.Equal(2, loop.Day);
        Host.Run(726f, 2f);
        Assert.Equal(3, loop.Day);
        Assert.False(loop.darkFrame.GetBool("enter"));
    }

    /// <summary>
    /// Seeded so every run rolls the same. Across 100 loops no frog shows by 318 s and 35 to 65 do
    /// by 383 s; no crow shows during the first day, 60 to 90 do by 800 s, after the second dawn at
    /// about 728 s, and every loop has one by 1530 s. No bat or opossum ever shows.
    /// </summary>
    [Fact]
    public void TheNormalLevelRollsAFrogEachDayAndACrowFromTheSecondDayOn()
    {
        UnityEngine.Random.InitState(6);
        loopFrogSpawn[] loops = StrayLoops(100, false);
        Host.Run(318f, 5f);
        Assert.Equal(0, Shown(loops, l => l.frogTake));
        Host.Run(65f, 5f);
        Assert.InRange(Shown(loops, l => l.frogTake), 35, 65);
        Assert.Equal(0, Shown(loops, l => l.crowTake));
        Host.Run(800f - Time.time, 5f);
        Assert.InRange(Shown(loops, l => l.crowTake), 60, 90);
        Host.Run(1530f - Time.time, 5f);
        Assert.Equal(100, Shown(loops, l => l.crowTake));
        Assert.Equal(0, Shown(loops, l => l.batTake) + Shown(loops, l => l.opossumTake));
    }

    /// <summary>
    /// Seeded again, the nightmare level shows an opossum in 1 to 15 of 100 loops by 345 s, no bat
    /// before 480 s, a bat in 80 to 99 loops at 505 s just after nightfall and in all of them by
    /// 1235 s, with the opossum then in 50 to 85; frogs and crows never show.
    /// </summary>
    [Fact]
    public void TheNightmareLevelRollsABatAtNightfallAndARareOpossum()
    {
        UnityEngine.Random.InitState(6);
        loopFrogSpawn[] loops = StrayLoops(100, true);
        Host.Run(345f, 5f);
        Assert.InRange(Shown(loops, l => l.opossumTake), 1, 15);
        Host.Run(480f - Time.time, 5f);
        Assert.Equal(0, Shown(loops, l => l.batTake));
        Host.Run(505f - Time.time, 5f);
        Assert.InRange(Shown(loops, l => l.batTake), 80, 99);
        Host.Run(1235f - Time.time, 5f);
        Assert.Equal(100, Shown(loops, l => l.batTake));
        Assert.InRange(Shown(loops, l => l.opossumTake), 50, 85);
        Assert.Equal(0, Shown(loops, l => l.frogTake) + Shown(loops, l => l.crowTake));
    }

    /// <summary>
    /// Loops with the crow equipped and the frog already befriended show neither stray by 1530 s,
    /// while free loops show all ten crows and at least one frog. Equipping the frog in the free
    /// loops hides every frog stray within 1.1 s and leaves the crows.
    /// </summary>
    [Fact]
    public void AStrayOfTheEquippedPetsKindIsHiddenAndABefriendedOneIsNoLongerRolled()
    {
        loopFrogSpawn[] free = StrayLoops(10, false);
        loopFrogSpawn[] crowOwners = Enumerable.Range(0, 10).Select(i => StrayLoop(false, 2)).ToArray();
        foreach (loopFrogSpawn l in crowOwners) l.takeFrog.used = true;
        Host.Run(1530f, 5f);
        Assert.Equal(10, Shown(free, l => l.crowTake));
        Assert.InRange(Shown(free, l => l.frogTake), 1, 10);
        Assert.Equal(0, Shown(crowOwners, l => l.crowTake) + Shown(crowOwners, l => l.frogTake));

        foreach (loopFrogSpawn l in free) l.equippedPetID = 1;
        Host.Run(1.1f, 0.1f);
        Assert.Equal(0, Shown(free, l => l.frogTake));
        Assert.Equal(10, Shown(free, l => l.crowTake));
    }

    /// <summary>
    /// The nightmare dark frame stays off through day 3's daylight at 1926 s, comes on with the
    /// third night by 1930 s, and is off again by 2180 s, when Day reads 4.
    /// </summary>
    [Fact]
    public void TheDarkFrameComesOnTheThirdNightmareNightAndLeavesAtDawn()
    {
        loopFrogSpawn loop = StrayLoop(true);
        Host.Run(1926f, 2f);
        Assert.Equal(3, loop.Day);
        Assert.False(loop.darkFrame.GetBool("enter"));
        Host.Run(4f, 2f);
        Assert.True(loop.isNight && loop.darkFrame.GetBool("enter"));
        Host.Run(250f, 2f);
        Assert.Equal(4, loop.Day);
        Assert.False(loop.darkFrame.GetBool("enter"));
    }

    // ---- One-shot triggers ----

    [Fact]
    public void OneShotTriggersRevealTheirObjectOnTheFirstPlayerContactOnly()
    {
        playerController p = Player();
        BoxCollider clown = Make<BoxCollider>("Clown", c => c.tag = "Clown");
        getRidFirst first = Zone<getRidFirst>("RevealText", g => g.text = Obj("Hint"));
        activeOneObj once = Zone<activeOneObj>("RevealObject", a => a.obj = Obj("Sign"));
        GameObject sign = once.obj;

        Enter(first, clown);
        Enter(once, clown);
        Assert.False(first.text.activeSelf || sign.activeSelf);
        Enter(first, p);
        Enter(once, p);
        Assert.True(first.text.activeSelf && sign.activeSelf);
        Assert.False(first.gameObject.activeSelf);
        Host.Run(0.05f);
        Assert.True(once != null);
        Host.Run(0.1f);
        Assert.True(once == null);
        Assert.True(sign.activeSelf);
    }

    static timerActivate TimerSwitch(GameObject timer, bool check)
    {
        return Make<timerActivate>(check ? "TimerCheck" : "TimerToggle", t =>
        {
            // The toggle variant gets a Toggle set off before activation; the check variant has
            // none.
            if (!check) t.gameObject.AddComponent<Toggle>().isOn = false;
            (t.objectToActivate, t.isCheck) = (timer, check);
        });
    }

    /// <summary>
    /// With nothing saved, the toggle switch neither writes the key nor hides the timer at start.
    /// Each change of isOn saves 1 or 0, and turning it off hides the timer. A check switch hides
    /// its level timer while the saved value is 0 and shows it once it is 1. A new toggle switch
    /// reads the saved 1 and comes up on, while its timer is expected to stay off.
    /// </summary>
    [Fact]
    public void TheTimerToggleSavesItsStateAndTheLevelShowsTheTimerFromIt()
    {
        GameObject timer = Obj("Timer", true);
        Toggle toggle = TimerSwitch(timer, false).GetComponent<Toggle>();
        Host.Step();
        Assert.False(PlayerPrefs.HasKey("timerIsActived"));
        Assert.True(timer.activeSelf);
        toggle.isOn = true;
        Assert.Equal(1, PlayerPrefs.GetInt("timerIsActived"));
        toggle.isOn = false;
        Assert.Equal(0, PlayerPrefs.GetInt("timerIsActived"));
        Assert.False(timer.activeSelf);

        TimerSwitch(timer = Obj("LevelTimer", true), true);
        Host.Step();
        Assert.False(timer.activeSelf);
        PlayerPrefs.SetInt("timerIsActived", 1);
        TimerSwitch(timer = Obj("LevelTimer"), true);
        Host.Step();
        Assert.True(timer.activeSelf);
        toggle = TimerSwitch(timer = Obj("MenuTimer"), false).GetComponent<Toggle>();
        Host.Step();
        Assert.True(toggle.isOn);
        Assert.False(timer.activeSelf);
    }
}
