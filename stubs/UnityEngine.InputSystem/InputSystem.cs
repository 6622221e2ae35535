// Stand-in for the Unity engine: the Input System package's devices; only the native mouse exists, it reads no hardware and keeps the values set on it.
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public abstract class InputControl<TValue> where TValue : struct
    {
        internal TValue Value;

        public TValue ReadValue() => Value;
    }

    namespace Controls
    {
        public class Vector2Control : InputControl<Vector2>
        {
        }
    }

    public class InputDevice
    {
        public bool native { get; internal set; }
        public bool added { get; internal set; }
        public bool enabled { get; internal set; } = true;
    }

    public class Mouse : InputDevice
    {
        public Controls.Vector2Control position { get; } = new Controls.Vector2Control();

        public void WarpCursorPosition(Vector2 position) => this.position.Value = position;
    }

    public class Gamepad : InputDevice
    {
        // No gamepad is connected.
        public static Gamepad current => null;

        public void SetMotorSpeeds(float lowFrequency, float highFrequency)
        {
        }
    }

    public static class InputSystem
    {
        private static readonly List<InputDevice> Devices = new List<InputDevice> { new Mouse { native = true, added = true } };

        public static IReadOnlyList<InputDevice> devices => Devices;

        // Raised once a frame by the engine's frame loop, before Update, where the input system updates.
        public static event Action onAfterUpdate;

        internal static void RaiseAfterUpdate() => onAfterUpdate?.Invoke();

        public static InputDevice AddDevice(string layout)
        {
            var device = new Mouse();
            AddDevice(device);
            return device;
        }

        public static void AddDevice(InputDevice device)
        {
            if (!Devices.Contains(device))
                Devices.Add(device);
            device.added = true;
        }

        public static void DisableDevice(InputDevice device)
        {
            device.enabled = false;
        }
    }

    namespace LowLevel
    {
        public static class InputState
        {
            public static double currentTime => Time.realtimeSinceStartup;

            public static void Change<TValue>(InputControl<TValue> control, TValue state) where TValue : struct => control.Value = state;
        }
    }
}
