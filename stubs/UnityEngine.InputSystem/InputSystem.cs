// Stand-in for the Input System package: Gamepad (null until the host connects one), Keyboard and Mouse, whose controls read the host's presses.
using UnityEngine.InputSystem.Controls;

namespace UnityEngine.InputSystem
{
    public class InputDevice { }

    public class Gamepad : InputDevice
    {
        public static Gamepad current { get; internal set; }
        public ButtonControl buttonSouth { get; } = new ButtonControl("Gamepad/buttonSouth");
        public ButtonControl buttonEast { get; } = new ButtonControl("Gamepad/buttonEast");
        public ButtonControl buttonWest { get; } = new ButtonControl("Gamepad/buttonWest");
        public ButtonControl buttonNorth { get; } = new ButtonControl("Gamepad/buttonNorth");
        public ButtonControl startButton { get; } = new ButtonControl("Gamepad/start");
        public ButtonControl selectButton { get; } = new ButtonControl("Gamepad/select");
        public StickControl leftStick { get; } = new StickControl();
        public StickControl rightStick { get; } = new StickControl();
        public float lowFrequencyMotorSpeed { get; private set; }
        public float highFrequencyMotorSpeed { get; private set; }

        public void SetMotorSpeeds(float lowFrequency, float highFrequency)
        {
            lowFrequencyMotorSpeed = lowFrequency;
            highFrequencyMotorSpeed = highFrequency;
        }
    }

    public class Keyboard : InputDevice
    {
        /// <summary>
        /// Never null here, and the same holds for Mouse.current; in the Input System both are null
        /// while no such device is present.
        /// </summary>
        public static Keyboard current { get; } = new Keyboard();
        public KeyControl spaceKey { get; } = new KeyControl(KeyCode.Space);
        public KeyControl escapeKey { get; } = new KeyControl(KeyCode.Escape);
    }

    public class Mouse : InputDevice
    {
        public static Mouse current { get; } = new Mouse();
        public ButtonControl leftButton { get; } = new ButtonControl(KeyCode.Mouse0.ToString());
        public ButtonControl rightButton { get; } = new ButtonControl(KeyCode.Mouse1.ToString());
    }
}

namespace UnityEngine.InputSystem.Controls
{
    public class ButtonControl
    {
        internal readonly string id;
        internal ButtonControl(string id) { this.id = id; }
        public bool isPressed { get { return Input.Held(id); } }
        public bool wasPressedThisFrame { get { return Input.Down(id); } }
        public bool wasReleasedThisFrame { get { return Input.Up(id); } }
        public float ReadValue() { return isPressed ? 1f : 0f; }
    }

    // A keyboard key reads the same key the old input manager reads.
    public class KeyControl : ButtonControl
    {
        internal KeyControl(KeyCode key) : base(key.ToString()) { }
    }

    public class AxisControl
    {
        internal float value;
        public float ReadValue() { return value; }
    }

    public class StickControl
    {
        public AxisControl x { get; } = new AxisControl();
        public AxisControl y { get; } = new AxisControl();

        internal Vector2 value
        {
            get { return new Vector2(x.value, y.value); }
            set { x.value = value.x; y.value = value.y; }
        }

        /// <summary>
        /// Returns the stored value unchanged, whereas the Input System's gamepad sticks apply a
        /// deadzone by default.
        /// </summary>
        public Vector2 ReadValue() { return value; }
    }
}
