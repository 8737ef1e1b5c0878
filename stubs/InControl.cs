// Stand-in for the InControl gamepad plug-in: the connected pads, their buttons, left stick and
// rumble. The start and the tests press and release buttons and set sticks; a change takes effect
// from the next frame on.
using System.Collections.Generic;

namespace InControl
{
    public static class InputManager
    {
        public static readonly List<InputDevice> Devices = new List<InputDevice>();

        /// <summary>Connects n pads, keeping the ones already there.</summary>
        public static void Connect(int n)
        {
            while (Devices.Count > n) Devices.RemoveAt(Devices.Count - 1);
            while (Devices.Count < n) Devices.Add(new InputDevice());
        }

        internal static void BeginFrame()
        {
            foreach (InputDevice d in Devices) d.BeginFrame();
        }
    }

    public class InputDevice
    {
        public readonly InputControl Action1 = new InputControl(), Action2 = new InputControl(),
            Action3 = new InputControl(), Action4 = new InputControl();
        float stickX, stickY, nextX, nextY;
        public float LeftStickX { get { return stickX; } }
        public float LeftStickY { get { return stickY; } }
        /// <summary>The last rumble asked for on the left motor.</summary>
        public float LeftMotor { get; private set; }

        public void Vibrate(float leftMotor, float rightMotor)
        {
            LeftMotor = leftMotor;
        }

        /// <summary>Sets the left stick from the next frame on.</summary>
        public void SetStick(float x, float y)
        {
            nextX = x;
            nextY = y;
        }

        /// <summary>A, B, X or Y.</summary>
        public InputControl Button(string name)
        {
            switch (name.ToUpperInvariant())
            {
                case "A": return Action1;
                case "B": return Action2;
                case "X": return Action3;
                case "Y": return Action4;
                default: return null;
            }
        }

        internal void BeginFrame()
        {
            stickX = nextX;
            stickY = nextY;
            Action1.BeginFrame();
            Action2.BeginFrame();
            Action3.BeginFrame();
            Action4.BeginFrame();
        }
    }

    public class InputControl
    {
        bool next;
        public bool IsPressed { get; private set; }
        /// <summary>True on the frame the state changed.</summary>
        public bool HasChanged { get; private set; }

        /// <summary>Holds or lets go from the next frame on.</summary>
        public void Set(bool pressed) { next = pressed; }

        internal void BeginFrame()
        {
            HasChanged = next != IsPressed;
            IsPressed = next;
        }

        public static implicit operator bool(InputControl control) { return control.IsPressed; }
    }
}
