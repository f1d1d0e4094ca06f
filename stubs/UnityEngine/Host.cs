// Not Unity API: the host's part of the engine stand-in, used by the example and the tests alone (frames, input, overlaps, the scene build list).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        class Overlap
        {
            internal Collider a, b;
            internal bool inside;
        }

        static readonly List<Overlap> overlaps = new List<Overlap>();

        // The build list: index to a scene's name and the action that builds it.
        public static readonly Dictionary<int, (string Name, Action Build)> Scenes = new Dictionary<int, (string, Action)>();

        public static void Reset()
        {
            Engine.Reset();
            overlaps.Clear();
            Scenes.Clear();
            SceneManager.Reset();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Reset();
            Application.Reset();
            QualitySettings.Reset();
            AudioListener.Reset();
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
            RenderSettings.ambientLight = Color.white;
            Gamepad.current = null;
            EventSystems.EventSystem.current = null;
            Steamworks.SteamClient.Reset();
        }

        // One frame in Unity's order; a requested scene change takes effect at its end.
        public static void Step(float seconds = 1f / 60f)
        {
            Time.Advance(seconds);
            Engine.Frame();
            SceneManager.Apply();
        }

        // Steps frames until that much unscaled time has passed.
        public static void Run(float seconds, float step = 1f / 60f)
        {
            float end = Time.unscaledTime + seconds - step * 0.001f;
            while (Time.unscaledTime < end) Step(step);
        }

        public static void Press(KeyCode key) { Input.Press(key.ToString()); }
        public static void Release(KeyCode key) { Input.Release(key.ToString()); }
        public static void PressButton(string name) { Input.Press("button:" + name); }
        public static void ReleaseButton(string name) { Input.Release("button:" + name); }
        public static void SetAxis(string name, float value) { Input.SetAxis(name, value); }
        public static void Press(InputSystem.Controls.ButtonControl control) { Input.Press(control.id); }
        public static void Release(InputSystem.Controls.ButtonControl control) { Input.Release(control.id); }
        public static void SetStick(InputSystem.Controls.StickControl stick, Vector2 value) { stick.value = value; }

        public static Gamepad ConnectGamepad()
        {
            if (Gamepad.current == null) Gamepad.current = new Gamepad();
            return Gamepad.current;
        }

        // Begins an overlap: where either collider is a trigger both sides get OnTriggerEnter, else OnCollisionEnter.
        public static void Touch(Collider a, Collider b)
        {
            var o = new Overlap { a = a, b = b };
            overlaps.Add(o);
            if (Live(o)) { o.inside = true; Send(o, "Enter"); }
        }

        public static void Untouch(Collider a, Collider b)
        {
            foreach (Overlap o in overlaps.Where(x => (x.a == a && x.b == b) || (x.a == b && x.b == a)).ToList())
            {
                overlaps.Remove(o);
                if (o.inside && Live(o)) Send(o, "Exit");
            }
        }

        static bool Live(Overlap o)
        {
            return o.a != null && o.b != null && o.a.enabled && o.b.enabled
                && o.a.gameObject.activeInHierarchy && o.b.gameObject.activeInHierarchy;
        }

        // The physics step: Stay for overlaps that go on, Enter for those that have come back.
        internal static void Physics()
        {
            overlaps.RemoveAll(o => ReferenceEquals(o.a, null) || ReferenceEquals(o.b, null) || o.a.destroyed || o.b.destroyed);
            foreach (Overlap o in overlaps.ToList())
            {
                if (!overlaps.Contains(o)) continue;
                bool live = Live(o);
                if (live && o.inside) Send(o, "Stay");
                else if (live) { o.inside = true; Send(o, "Enter"); }
                else o.inside = false;
            }
        }

        static void Send(Overlap o, string phase)
        {
            if (o.a.isTrigger || o.b.isTrigger)
            {
                Deliver(o.a, "OnTrigger" + phase, o.b);
                Deliver(o.b, "OnTrigger" + phase, o.a);
                return;
            }
            Vector3 point = (o.a.bounds.center + o.b.bounds.center) * 0.5f;
            Deliver(o.a, "OnCollision" + phase, new Collision { collider = o.b, contacts = new[] { new ContactPoint { point = point, thisCollider = o.a, otherCollider = o.b } } });
            Deliver(o.b, "OnCollision" + phase, new Collision { collider = o.a, contacts = new[] { new ContactPoint { point = point, thisCollider = o.b, otherCollider = o.a } } });
        }

        // Unity sends these messages to disabled scripts too, on the collider's object and its rigidbody's.
        static void Deliver(Collider target, string message, object arg)
        {
            var receivers = new List<GameObject> { target.gameObject };
            Rigidbody rb = target.attachedRigidbody;
            if (rb != null && rb.gameObject != target.gameObject) receivers.Add(rb.gameObject);
            foreach (GameObject go in receivers)
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                    if (!mb.destroyed && go.activeInHierarchy) Engine.Call(mb, message, arg);
        }
    }
}
