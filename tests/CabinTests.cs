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
    public CabinTests() { Host.Reset(); }

    // An object of the scene that is not in play yet (a monster not spawned, a pet not befriended),
    // or another area's script that these jobs only read or write.
    static T Idle<T>(string name, Action<T> set = null) where T : Component
    {
        var go = new GameObject(name);
        go.SetActive(false);
        T c = go.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }

    static GameObject Obj(string name, bool active = false)
    {
        var go = new GameObject(name);
        go.SetActive(active);
        return go;
    }

    // A script on an object with a trigger collider, as the level's zones are.
    static T Zone<T>(string name, Action<T> set = null) where T : Component
    {
        return Make<T>(name, z => { z.gameObject.AddComponent<BoxCollider>().isTrigger = true; set?.Invoke(z); });
    }

    static void Enter(Component zone, Component who) { Host.Touch(zone.GetComponent<Collider>(), who.GetComponent<Collider>()); }
    static void Leave(Component zone, Component who) { Host.Untouch(zone.GetComponent<Collider>(), who.GetComponent<Collider>()); }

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

    static void Tap(string button)
    {
        Host.PressButton(button);
        Host.Step();
        Host.ReleaseButton(button);
        Host.Step();
    }

    static void Tap(KeyCode key)
    {
        Host.Press(key);
        Host.Step();
        Host.Release(key);
        Host.Step();
    }

    static void Tap(ButtonControl control)
    {
        Host.Press(control);
        Host.Step();
        Host.Release(control);
        Host.Step();
    }

    // ---- Cabin door ----

    class Door
    {
        public cabinDoor outside;
        public cabinDoorInterior inside;
        public CabinDoorMiddle middle;
        public Animator anim;
        public AudioSource source;
    }

    static Door CabinDoor()
    {
        var d = new Door { anim = Make<Animator>("Door"), source = Make<AudioSource>("DoorSound") };
        AudioClip open = Asset<AudioClip>("open"), close = Asset<AudioClip>("close");
        d.inside = Zone<cabinDoorInterior>("InsideTrigger", i => { i.door = d.anim; i.source = d.source; i.openDoorSfx = open; i.closeDoorSfx = close; });
        d.outside = Zone<cabinDoor>("OutsideTrigger", o =>
        {
            o.door = d.anim; o.source = d.source; o.openDoorSfx = open; o.closeDoorSfx = close;
            o.doorSmash = Asset<AudioClip>("smash");
            o.interiorTrigger = d.inside.gameObject;
        });
        d.inside.exteriorTrigger = d.outside.gameObject;
        d.middle = Zone<CabinDoorMiddle>("MiddleTrigger", m => { m.interior = d.inside.gameObject; m.exterior = d.outside.gameObject; });
        return d;
    }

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
        public Piece(string name) { anim = Make<Animator>(name + "Anim"); obj = Make<MeshRenderer>(name, r => r.material = opaque).gameObject; }
        public string Shown { get { return obj.GetComponent<MeshRenderer>().material.name; } }
    }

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

    // ---- Lantern and oil ----

    // Adds a script to an object of the scene the way Make does: set up inactive, then activated.
    static T Add<T>(GameObject go, Action<T> set) where T : Component
    {
        go.SetActive(false);
        T c = go.AddComponent<T>();
        set(c);
        go.SetActive(true);
        return c;
    }

    // The player carries the lantern; the oil bar drains while it is held.
    static (lantern lamp, oilBar oil) Lantern(playerController p, float oil, bool unequipped)
    {
        GameObject manager = Obj("OilManager");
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

    static string Sprite(lantern l) { return l.lanternImg.GetComponent<SpriteRenderer>().sprite?.name; }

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
        Assert.False(lamp.lanternUnequipped);
        Assert.False(p.animate.GetBool("lanternEquipped"));
    }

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
        Assert.InRange(oil.oilAmount, -0.6f, -0.1f);
    }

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

    static lightCycle Cycle()
    {
        return Make<lightCycle>("LightCycle", l =>
        {
            l.sun = Make<Animator>("Sun");
            (l.color1, l.color2) = (Day, Night);
            l.clownController = Idle<clownController>("ClownController");
        });
    }

    static soulController Spawner(lightCycle cycle, float day, float night, int souls)
    {
        soulController spawner = null;
        spawner = Make<soulController>("SoulSystem", c =>
        {
            (c.countdownTime, c.timeToStart, c.activationProbDay, c.activationProbNight) = (10f, 5f, day, night);
            c.lightCycle = cycle;
            c.souls = Enumerable.Range(0, souls).Select(i => Soul(c, "Soul" + i).gameObject).ToArray();
        });
        return spawner;
    }

    // A soul as the level holds it: inactive until spawned, with its scare range on its own object
    // and the take range on a child.
    static SoulMovement Soul(soulController spawner, string name = "Soul")
    {
        Transform escape = Make<Transform>(name + "Escape");
        escape.position = new Vector3(20f, 0f, 0f);
        SoulMovement soul = Idle<SoulMovement>(name, s =>
        {
            s.gameObject.AddComponent<NavMeshAgent>();
            s.gameObject.AddComponent<AudioSource>();
            s.gameObject.AddComponent<SphereCollider>().isTrigger = true;
            s.waypoints = new[] { new Vector3(0f, 0f, 5f), new Vector3(0f, 0f, -5f) }.Select(v => { Transform t = Make<Transform>("Waypoint"); t.position = v; return t; }).ToArray();
            s.waypointEscape = escape;
            s.movementInterval = 5f;
            (s.faceWander, s.faceScare, s.armsDown, s.armsUp) = (Obj("FaceWander"), Obj("FaceScare"), Obj("ArmsDown"), Obj("ArmsUp"));
            (s.soulSinger, s.soulScream) = (Asset<AudioClip>("sing"), Asset<AudioClip>("scream"));
            s.soulController = spawner;
        });
        return soul;
    }

    static int Out(soulController c) { return c.souls.Count(x => x.activeSelf); }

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

        Host.Run(5.1f, 0.1f);
        Vector3 first = agent.destination;
        Assert.Contains(soul.waypoints, w => w.position == first);
        Host.Run(5.2f, 0.1f);
        Assert.NotEqual(first, agent.destination);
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

    static takeSoul TakeRange(SoulMovement soul, oilBar oil, lantern lamp, GameObject challenge)
    {
        return Make<takeSoul>("TakeRange", t =>
        {
            t.gameObject.AddComponent<SphereCollider>().isTrigger = true;
            t.handIcon = Obj("HandIcon");
            t.soul = soul.gameObject;
            t.destroyParticles = Obj("SoulBurst", true);
            t.challenge = challenge;
            t.soulController = soul.soulController;
            (t.oilBar, t.lantern, t.oilEdge) = (oil, lamp, oil.oilEdge);
            t.oilBarAnim = Make<Animator>("OilBarAnim");
        }, soul.transform);
    }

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
        playerController p = Player();
        var (lamp, bar) = Lantern(p, oil, unequipped);
        SoulMovement soul = Soul(Idle<soulController>("SoulSystem", c => c.currentActiveSouls = 1));
        challengeProgress challenge = Challenge(challengeShown);
        takeSoul take = TakeRange(soul, bar, lamp, challenge.gameObject);
        soul.gameObject.SetActive(true);
        return (p, lamp, bar, soul, take, challenge);
    }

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
        Make<EventSystem>("EventSystem");
        return Make<NoteManager>("Journal", m =>
        {
            m.noteObjects = Enumerable.Range(1, notes).Select(i => Obj("Note" + i, true)).ToList();
            m.notesUnlocked = new List<bool>(new bool[notes]);
            (m.nextButton, m.previousButton, m.midButton) = (Button("Next"), Button("Previous"), Button("CloseJournal").gameObject);
            (m.turnPageSound, m.turnPageSFX) = (Make<AudioSource>("PageSound"), Asset<AudioClip>("page"));
        });
    }

    static string Page(NoteManager m) { return m.noteObjects.Single(n => n.activeSelf).name; }

    static monsterNotes CreatureJournal(playerController p, pauseGame pause)
    {
        return Zone<monsterNotes>("MonsterNote", n =>
        {
            n.gameObject.AddComponent<AudioSource>();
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
            g.button1 = g.button2 = g.button3 = g.button4 = Make<AudioSource>("UiClick");
            (g.openPause, g.closePause) = (Make<AudioSource>("OpenPause"), Make<AudioSource>("ClosePause"));
            g.pauseMenu = Obj("PauseMenu");
            g.optionsMenu = Make<Animator>("OptionsMenu");
            (g.shopManager, g.closet, g.recycler) = (Idle<shopManager>("Shop"), Idle<closet>("Closet"), Idle<recycler>("Recycler"));
            g.playerController = p;
            p.pauseGame = g;
            g.menuFirstButton = Button("Resume").gameObject;
            g.canPause = true;
        });
    }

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

    [Fact]
    public void AnUnlockerOutsideTheJournalUnlocksNothingButStillSpawnsTheMonsterNote()
    {
        PlayerPrefs.SetString("NotesUnlocked", "0100");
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
        Assert.False(new Steamworks.Data.Achievement("ACHIEVEMENT_8").State);
        Host.Run(0.2f, 0.1f);
        Assert.True(new Steamworks.Data.Achievement("ACHIEVEMENT_8").State);
    }

    [Fact]
    public void TheJournalSkipsLockedNotesAndDisablesNextAndPreviousAtTheEnds()
    {
        PlayerPrefs.SetString("NotesUnlocked", "01101");
        NoteManager journal = Journal(5);
        Host.Step();
        Assert.Equal("11101", PlayerPrefs.GetString("NotesUnlocked"));
        Assert.Equal("Note1", Page(journal));
        Assert.False(journal.previousButton.interactable);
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
        Tap("Interact");
        Assert.False(n.note.activeSelf || n.outline.activeSelf);
        Assert.True(n.noteUI.activeSelf);
        Assert.False(n.GetComponent<BoxCollider>().enabled);
        Assert.Equal("take", n.source.lastOneShot.name);

        Host.Run(1f);
        Tap("Interact");
        Assert.Equal(1, n.source.oneShots);
        Host.Run(1.6f);
        Assert.True(n.fButton.activeSelf);
        Tap(Pad().buttonSouth);
        Assert.Equal("hide", n.source.lastOneShot.name);
        Assert.Equal("noteUIExit", n.noteAnim.currentState);
        Assert.False(n.fButton.activeSelf);
        Tap("Interact");
        Assert.Equal(2, n.source.oneShots);
        Host.Run(2.9f);
        Assert.True(n != null);
        Host.Run(0.2f);
        Assert.True(n == null);
    }

    [Fact]
    public void TheCreatureJournalOpensWithInteractInRangeAndClosesWithF()
    {
        PlayerPrefs.SetInt("MonsterNoteSpawned", 1);
        Make<EventSystem>("EventSystem");
        playerController p = Player();
        monsterNotes book = CreatureJournal(p, Pause(p));
        Host.Step();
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

    [Fact]
    public void TheCreatureJournalClosesWithEastEscapeOrLeavingButNeverOpensWhilePausedOrOutOfRange()
    {
        PlayerPrefs.SetInt("MonsterNoteSpawned", 1);
        Make<EventSystem>("EventSystem");
        playerController p = Player();
        monsterNotes book = CreatureJournal(p, Pause(p));
        Gamepad pad = Pad();
        Host.Step();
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
}
