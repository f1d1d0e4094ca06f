/*
 * Tests for scene-effect components, checking scrolling, waves, jitter, falling leaves, grass
 * pushes, timed hiding, gamepad rumble, facing and sprite draw order. Each test builds objects
 * with Make and Asset, then moves the clock with Host.Run or Host.Step and fakes collisions with
 * Host.Touch and Host.Untouch. Most expected values come from the settings in the helpers, so
 * changing a helper's numbers means changing the matching asserts. Host keeps state between calls,
 * so the constructor resets it before every test.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.Rendering;
using UnityEngine.UI;
using Xunit;
using static Build;

public class EffectTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so this reset runs before every test.
    /// </summary>
    public EffectTests() { Host.Reset(); }

    /// <summary>
    /// Builds a capsule collider at (x, 0, z). It is tagged Player unless a tag is given, so other
    /// tags can check that effects ignore non-players.
    /// </summary>
    static Collider Body(string name, float x = 0f, float z = 0f, string tag = "Player")
    {
        return Make<CapsuleCollider>(name, c => { c.tag = tag; c.transform.position = new Vector3(x, 0f, z); });
    }

    /// <summary>
    /// Adds the trigger BoxCollider before calling set, so the set callback and the test can use
    /// the collider.
    /// </summary>
    static T Trigger<T>(Action<T> set = null) where T : MonoBehaviour
    {
        return Make<T>(typeof(T).Name, c =>
        {
            c.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            set?.Invoke(c);
        });
    }

    // ---- Moving details ----

    static WaveGen Sea()
    {
        return Make<WaveGen>("Sea", w =>
        {
            w.gameObject.AddComponent<MeshFilter>().mesh.vertices = new[] { new Vector3(0f, 3f, 0f), new Vector3(1f, 3f, 2f) };
            w.amplitud = 2f;
            w.velocidad = 0.5f;
        });
    }

    /// <summary>
    /// Repeats the height formula the tests expect from WaveGen for one vertex at x and time t;
    /// frecuencia keeps WaveGen's default because no helper sets it.
    /// </summary>
    static float Wave(WaveGen w, float x, float t) { return Mathf.Sin((x + t * w.velocidad) * w.frecuencia) * w.amplitud; }

    /// <summary>
    /// First fall at firstFall seconds, then each fall lasts fall seconds and each rest lasts rest
    /// seconds. The min and max fields are set equal so the timing has no random spread.
    /// </summary>
    static leafParticles Tree(float firstFall, float rest, float fall)
    {
        return Make<leafParticles>("Tree", l =>
        {
            l.particles = Make<ParticleSystem>("Leaves");
            l.leafCD = firstFall;
            l.minCD = l.maxCD = rest;
            l.partsDurationMin = l.partsDurationMax = fall;
        });
    }

    static grassPush Bush(Transform player)
    {
        return Trigger<grassPush>(g =>
        {
            g.gameObject.AddComponent<AudioSource>();
            g.animator = g.gameObject.AddComponent<Animator>();
            g.player = player;
            g.newSize = new Vector3(2f, 1f, 2f);
            g.originalSize = new Vector3(1f, 1f, 1f);
            g.sounds = new[] { Asset<AudioClip>("rustle") };
        });
    }

    static autoDestroy Timed(string name, bool hide, bool destroy)
    {
        return Make<autoDestroy>(name, a => { a.destroyTime = 1f; a.setActive = hide; a.destroy = destroy; });
    }

    /// <summary>
    /// Runs every effect together for 0.8 s. For example, the river offset is (0.5, -0.25) × 0.8 =
    /// (0.4, -0.2) and the bubbles offset is 0.5 × 0.8 = 0.4.
    /// </summary>
    [Fact]
    public void TheScenesDetailsMoveWithTimeAndThePlayer()
    {
        Collider player = Body("Player", -1f);
        matScroll river = Make<matScroll>("River", m => { m.gameObject.AddComponent<MeshRenderer>(); m.ScrollX = 0.5f; m.ScrollY = -0.25f; });
        uvRectDisplace bubbles = Make<uvRectDisplace>("Bubbles", u => { u.gameObject.AddComponent<RawImage>(); u.speed = 0.5f; });
        WaveGen sea = Sea();
        vibrate lamp = Make<vibrate>("Lamp", v => v.transform.position = new Vector3(1f, 2f, 3f));
        leafParticles tree = Tree(0.5f, 2f, 1f);
        lineRenderer rope = Make<lineRenderer>("Rope", l =>
        {
            l.line = l.gameObject.AddComponent<LineRenderer>();
            // Gives every public Transform field its own new object, so the rope has no null ends.
            foreach (FieldInfo f in typeof(lineRenderer).GetFields().Where(f => f.FieldType == typeof(Transform)))
                f.SetValue(l, new GameObject(f.Name).transform);
        });
        grassPush bush = Bush(player.transform);
        sawSound saw = Make<sawSound>("Saw", s => { s.source = s.gameObject.AddComponent<AudioSource>(); s.parts = Make<ParticleSystem>("Sparks"); });
        autoDestroy splash = Timed("Splash", true, false), smoke = Timed("Smoke", false, true);
        TriggerVibration rumble = Trigger<TriggerVibration>();
        Gamepad pad = Host.ConnectGamepad();

        Host.Run(0.8f);
        Assert.Equal(new Vector2(0.4f, -0.2f), river.GetComponent<Renderer>().material.mainTextureOffset);
        Assert.Equal(0.4f, bubbles.GetComponent<RawImage>().uvRect.y, 4);
        // Only vertex 1 is checked here; its x of 1 is what goes into Wave.
        Assert.Equal(Wave(sea, 1f, 0.8f), sea.GetComponent<MeshFilter>().mesh.vertices[1].y, 4);
        Vector3 shifted = lamp.transform.position;
        Host.Step();
        Assert.NotEqual(shifted, lamp.transform.position);
        // The first fall starts at 0.5 s, so the leaves are playing at 0.8 s.
        Assert.True(tree.particles.isPlaying);

        rope.pos6.position = new Vector3(6f, 1f, 0f);
        Host.Step();
        Assert.Equal(8, rope.line.positionCount);
        // Moving pos6 must show up at index 5 of the 8 line points in the very next step.
        Assert.Equal(rope.pos6.position, rope.line.GetPosition(5));

        Host.Touch(player, bush.GetComponent<Collider>());
        // The player is at x = -1, left of the bush at 0, so the bush is pushed right.
        Assert.True(bush.animator.IsTriggerSet("pushRight"));
        Assert.Equal(bush.newSize, bush.GetComponent<BoxCollider>().size);
        Assert.Same(bush.sounds[0], bush.GetComponent<AudioSource>().lastOneShot);

        saw.sawerSound();
        Assert.True(saw.source.isPlaying && saw.parts.isPlaying);

        Host.Touch(player, rumble.GetComponent<Collider>());
        Assert.Equal(0.5f, pad.lowFrequencyMotorSpeed);
        // The rumble started at 0.8 s. It is still on 0.45 s later and off 0.55 s later, so it
        // lasts about half a second.
        Host.Run(0.45f);
        Assert.Equal(0.5f, pad.lowFrequencyMotorSpeed);
        Host.Run(0.1f);
        Assert.Equal(0f, pad.lowFrequencyMotorSpeed);
        // With a destroyTime of 1 s, splash has been hidden rather than destroyed. The == null
        // check passes for smoke because Unity's overloaded equality treats destroyed objects as
        // null.
        Assert.False(splash.gameObject.activeSelf);
        Assert.True(smoke == null);
    }

    [Fact]
    public void ScrollingFollowsTheClockAndWavesAreRebuiltFromTheStartingMesh()
    {
        matScroll river = Make<matScroll>("River", m => { m.gameObject.AddComponent<MeshRenderer>(); m.ScrollY = 1f; });
        uvRectDisplace bubbles = Make<uvRectDisplace>("Bubbles", u => { u.gameObject.AddComponent<RawImage>(); u.speed = 0.5f; });
        WaveGen sea = Sea();
        // Both runs last 1 s but take different second arguments. The asserts expect the same
        // totals either way, for example a bubbles offset of 0.5 × 2 s = 1.
        Host.Run(1f, 0.1f);
        Host.Run(1f, 0.02f);
        Assert.Equal(1f, bubbles.GetComponent<RawImage>().uvRect.y, 3);
        Mesh mesh = sea.GetComponent<MeshFilter>().mesh;
        // The sea's start heights are 3, but the expected y is just Wave at t = 2. Heights must
        // come from the starting mesh each frame, not build on the last frame's heights.
        Assert.Equal(new Vector3(0f, Wave(sea, 0f, 2f), 0f), mesh.vertices[0]);
        Assert.Equal(new Vector3(1f, Wave(sea, 1f, 2f), 2f), mesh.vertices[1]);
        Assert.Equal(Time.frameCount, mesh.normalsRecalculated);

        // While time is paused, the river's offset keeps going to 1 × 3 s = 2, but the bubbles and
        // the sea stay at their 2 s values.
        Time.timeScale = 0f;
        Host.Run(1f);
        Assert.Equal(2f, river.GetComponent<Renderer>().material.mainTextureOffset.y, 3);
        Assert.Equal(1f, bubbles.GetComponent<RawImage>().uvRect.y, 3);
        Assert.Equal(Wave(sea, 1f, 2f), mesh.vertices[1].y, 4);
    }

    [Fact]
    public void AJitterStaysWithinItsNoiseAroundTheStart()
    {
        vibrate lamp = Make<vibrate>("Lamp", v => { v.transform.position = new Vector3(1f, 2f, 3f); v.magnitude = 0.4f; v.yMultiplier = 0.5f; v.speed = 3f; });
        float widest = 0f;
        for (int i = 0; i < 300; i++)
        {
            Host.Step();
            Vector3 d = lamp.transform.position - new Vector3(1f, 2f, 3f);
            // With magnitude 0.4 and yMultiplier 0.5, y must stay within ±0.2, z within ±0.4, and
            // x must not move.
            Assert.Equal(0f, d.x);
            Assert.InRange(d.y, -0.2f, 0.2f);
            Assert.InRange(d.z, -0.4f, 0.4f);
            widest = Mathf.Max(widest, d.magnitude);
        }
        // Makes sure the lamp really moves, so a lamp that never moved could not pass the range
        // checks.
        Assert.True(widest > 0.05f);
    }

    [Fact]
    public void LeavesFallForTheirTimeThenRestBeforeTheNextFall()
    {
        leafParticles tree = Tree(0.5f, 2f, 1f);
        // The times are absolute, and each Run moves forward from the current Time.time. A fall
        // runs from 0.5 to 1.5 s, then a 2 s rest leads to the next fall at 3.5 s.
        foreach (var (at, falling) in new[] { (0.45f, false), (0.55f, true), (1.45f, true), (1.55f, false), (3.45f, false), (3.55f, true) })
        {
            Host.Run(at - Time.time);
            Assert.Equal(falling, tree.particles.isPlaying);
        }
    }

    [Fact]
    public void GrassBendsAwayFromThePlayersSideAndSpringsBackWhenLeft()
    {
        Collider player = Body("Player", 3f);
        grassPush bush = Bush(player.transform);
        Collider hare = Body("Hare", -3f, 0f, "Animal");
        Host.Step();
        Host.Touch(hare, bush.GetComponent<Collider>());
        // A collider tagged Animal must not push the bush or play a sound.
        Assert.False(bush.animator.IsTriggerSet("pushLeft") || bush.animator.IsTriggerSet("pushRight"));
        Assert.Equal(0, bush.GetComponent<AudioSource>().oneShots);

        Host.Touch(player, bush.GetComponent<Collider>());
        // The player is at x = 3, right of the bush, so the bush is pushed left.
        Assert.True(bush.animator.IsTriggerSet("pushLeft"));
        Assert.False(bush.animator.IsTriggerSet("pushRight"));
        Assert.InRange(bush.GetComponent<AudioSource>().pitch, 0.7f, 1.3f);
        Host.Untouch(hare, bush.GetComponent<Collider>());
        // When the hare leaves, the enlarged size stays; only the player leaving brings back
        // originalSize.
        Assert.Equal(bush.newSize, bush.GetComponent<BoxCollider>().size);
        Host.Untouch(player, bush.GetComponent<Collider>());
        Assert.Equal(bush.originalSize, bush.GetComponent<BoxCollider>().size);
    }

    [Fact]
    public void TimedObjectsHideInPreferenceToDestroyingAndActAgainOnEachEnable()
    {
        autoDestroy both = Timed("Both", true, true), neither = Timed("Neither", false, false);
        Host.Run(0.9f);
        Assert.True(both.gameObject.activeSelf);
        Host.Run(0.2f);
        Assert.False(both.gameObject.activeSelf);
        // Both flags are set: the object is hidden, and the != null check shows it was not
        // destroyed.
        Assert.True(both != null);

        both.gameObject.SetActive(true);
        // Turning the object on again starts a new one-second timer.
        Host.Run(1.1f);
        Assert.False(both.gameObject.activeSelf);
        Assert.True(neither != null && neither.gameObject.activeSelf);
    }

    [Fact]
    public void ARumbleNeedsThePlayerAndAPadAndARepeatRunsItsFullTime()
    {
        TriggerVibration rumble = Trigger<TriggerVibration>();
        Collider player = Body("Player"), hare = Body("Hare", 0f, 0f, "Animal");
        // No gamepad is connected yet, so this touch must do nothing and must not throw.
        Host.Touch(player, rumble.GetComponent<Collider>());
        Host.Untouch(player, rumble.GetComponent<Collider>());
        Gamepad pad = Host.ConnectGamepad();
        Host.Touch(hare, rumble.GetComponent<Collider>());
        Assert.Equal(0f, pad.highFrequencyMotorSpeed);

        Host.Touch(player, rumble.GetComponent<Collider>());
        Host.Run(0.3f);
        Host.Untouch(player, rumble.GetComponent<Collider>());
        // The second touch comes 0.3 s in, and the rumble is still on 0.55 s after the first
        // touch. Then it stops about 0.55 s after the second touch, so the timer restarted.
        Host.Touch(player, rumble.GetComponent<Collider>());
        Host.Run(0.25f);
        Assert.Equal(0.5f, pad.highFrequencyMotorSpeed);
        Host.Run(0.3f);
        Assert.Equal(0f, pad.highFrequencyMotorSpeed);
    }

    // ---- Facing and draw order ----

    static Camera MainCamera(Vector3 position)
    {
        return Make<Camera>("Main Camera", c => { c.tag = "MainCamera"; c.transform.position = position; });
    }

    static SortingGroupController Sorted(float z, bool offset)
    {
        return Make<SortingGroupController>("Sorted", s =>
        {
            // The starting sortingOrder of 7 shows whether the controller changed the order at
            // all.
            s.gameObject.AddComponent<SortingGroup>().sortingOrder = 7;
            s.transform.position = new Vector3(0f, 0f, z);
            s.addOffset = offset;
            s.offSet = 10f;
        });
    }

    static changeLayerOrder Layers(Transform player, bool delayed)
    {
        return Make<changeLayerOrder>("Wendigo", l =>
        {
            l.player = player;
            l.enemy = l.transform;
            l.delayed = delayed;
            // The two children start at 30 and 31, so a lowered order shows up as 10 and 11.
            Make<SpriteRenderer>("Body", s => s.sortingOrder = 30, l.transform);
            Make<SpriteRenderer>("Head", s => s.sortingOrder = 31, l.transform);
        });
    }

    /// <summary>
    /// Returns the child sprite orders in GetComponentsInChildren order, body first, then head.
    /// </summary>
    static int[] Orders(Component c) { return c.GetComponentsInChildren<SpriteRenderer>().Select(s => s.sortingOrder).ToArray(); }

    [Fact]
    public void SpritesFaceThePlayerAndTheCameraAndDrawByDepth()
    {
        Transform player = Body("Player", 2f, 1f).transform;
        Camera cam = MainCamera(new Vector3(0f, 0f, -10f));
        cam.transform.rotation = Quaternion.Euler(20f, 30f, 0f);
        Transform crow = new GameObject("Crow").transform;
        Make<flipOnX>("Flip", f => { f.jugador = player; f.otroGameObject = crow; });
        keepXscale sign = Make<keepXscale>("Sign", k => k.transform.localScale = new Vector3(2f, 1f, 1f));
        lookAtCam tree = Make<lookAtCam>("Billboard", l => l.cam = cam.gameObject);
        LookAtObject eye = Make<LookAtObject>("Eye", l => l.transformPos = player);
        SortingGroupController stump = Sorted(-7.5f, false);
        ChangeOrderInLayer fence = Make<ChangeOrderInLayer>("Fence", c => { c.gameObject.AddComponent<SpriteRenderer>(); c.lowLayer = 1; c.highLayer = 5; });
        changeLayerOrder wendigo = Layers(player, false);
        wendigo.transform.position = new Vector3(0f, 0f, 3f);
        Host.Step();

        // The player is at x = 2, so the crow's x scale becomes -1.
        Assert.Equal(-1f, crow.localScale.x);
        sign.transform.localScale = new Vector3(5f, 3f, 1f);
        Host.Step();
        // keepXscale puts x back to 2 but keeps the new y of 3.
        Assert.Equal(new Vector3(2f, 3f, 1f), sign.transform.localScale);
        Assert.Equal(cam.transform.rotation, tree.transform.rotation);
        // The eye is at the origin, so its forward must point along the player's position.
        Assert.Equal(player.position.normalized, eye.transform.forward);
        // The stump is at z = -7.5 and the camera at -10, so the gap is 2.5. The expected order is
        // -2.5 × 100 = -250.
        Assert.Equal(-250, stump.GetComponent<SortingGroup>().sortingOrder);
        Assert.Equal(5, fence.GetComponent<SpriteRenderer>().sortingOrder);
        // The player at z = 1 is nearer the camera than the wendigo at z = 3, so the orders drop
        // by 20.
        Assert.Equal(new[] { 10, 11 }, Orders(wendigo));

        player.position = new Vector3(-2f, 0f, -1f);
        Host.Step();
        Assert.Equal(1f, crow.localScale.x);
        // The player moved to z = -1, in front of the fence at 0, so the fence now takes lowLayer.
        Assert.Equal(1, fence.GetComponent<SpriteRenderer>().sortingOrder);
    }

    [Fact]
    public void FlippingKeepsTheLastFacingWhenLevelAndTheOtherAxes()
    {
        Transform player = Body("Player", 2f).transform;
        Transform crow = new GameObject("Crow").transform;
        crow.localScale = new Vector3(3f, 0.5f, 0.25f);
        Make<flipOnX>("Flip", f => { f.jugador = player; f.otroGameObject = crow; });
        Host.Step();
        // The x scale's size is set to 1 with a sign, and y and z stay as they were.
        Assert.Equal(new Vector3(-1f, 0.5f, 0.25f), crow.localScale);
        player.position = Vector3.zero;
        Host.Step();
        // When the player is level with the crow, the last facing stays.
        Assert.Equal(-1f, crow.localScale.x);
    }

    [Fact]
    public void SortingAddsTheOffsetAfterScalingAndNeedsACameraAtStartAndAGroup()
    {
        SortingGroupController lone = Sorted(2f, false);
        Host.Step();
        // No camera existed when it started, so the order stays 7 even after a camera is added
        // later.
        Assert.Equal(7, lone.GetComponent<SortingGroup>().sortingOrder);

        MainCamera(new Vector3(0f, 0f, -10f));
        SortingGroupController shifted = Sorted(-7.5f, true);
        // This controller has no SortingGroup, and the step must still run without throwing.
        Make<SortingGroupController>("Ungrouped");
        Host.Step();
        // The offset of 10 is added after the depth scaling: -250 + 10 = -240.
        Assert.Equal(-240, shifted.GetComponent<SortingGroup>().sortingOrder);
        Assert.Equal(7, lone.GetComponent<SortingGroup>().sortingOrder);
    }

    [Fact]
    public void TheOrderSwitchPointMovesWithTheOffsetAndNeedsAPlayer()
    {
        ChangeOrderInLayer fence = Make<ChangeOrderInLayer>("Fence", c => { c.gameObject.AddComponent<SpriteRenderer>(); c.offset = 1f; c.lowLayer = 1; c.highLayer = 5; });
        // With no player in the scene, the fence throws on its first step.
        Assert.Throws<NullReferenceException>(() => Host.Step());

        Host.Reset();
        Transform player = Body("Player", 0f, 0.9f).transform;
        fence = Make<ChangeOrderInLayer>("Fence", c => { c.gameObject.AddComponent<SpriteRenderer>(); c.offset = 1f; c.lowLayer = 1; c.highLayer = 5; });
        Host.Step();
        // With offset 1, the switch point is at z = 1: a player at 0.9 gets lowLayer and one at
        // 1.1 gets highLayer.
        Assert.Equal(1, fence.GetComponent<SpriteRenderer>().sortingOrder);
        player.position = new Vector3(0f, 0f, 1.1f);
        Host.Step();
        Assert.Equal(5, fence.GetComponent<SpriteRenderer>().sortingOrder);
    }

    [Fact]
    public void TheLayerShiftIsAppliedOncePerCrossingAndCanWait()
    {
        Transform player = Body("Player", 0f, -1f).transform;
        changeLayerOrder now = Layers(player, false), later = Layers(player, true);
        // Many frames run, yet the orders stay at 10 and 11. The shift is applied once, not again
        // every frame.
        Host.Run(0.3f);
        Assert.Equal(new[] { 10, 11 }, Orders(now));
        Assert.Equal(new[] { 30, 31 }, Orders(later));
        // The delayed copy applies its shift at some point between 0.3 s and 0.4 s.
        Host.Run(0.1f);
        Assert.Equal(new[] { 10, 11 }, Orders(later));

        // Once the player crosses behind the wendigos, both go back to 30 and 31 within 0.5 s.
        player.position = new Vector3(0f, 0f, 1f);
        Host.Run(0.5f);
        Assert.Equal(new[] { 30, 31 }, Orders(now));
        Assert.Equal(new[] { 30, 31 }, Orders(later));
    }
}
