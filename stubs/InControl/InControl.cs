// Plain stand-in for InControl (input actions and devices): an action answers from its key and mouse bindings through the engine's
// Input stand-in, beside a caller's own press (IsPressed/WasPressed/WasReleased set); controller bindings are kept and read no device.
using System.Collections.Generic;
using UnityEngine;

namespace InControl
{
    public enum Key
    {
        None,
        A,
        C,
        D,
        E,
        Q,
        R,
        W,
        Key1,
        Key2,
        Key3,
        Key4,
        Space,
        Alt
    }

    public enum Mouse
    {
        None,
        LeftButton,
        RightButton
    }

    public enum InputControlType
    {
        None,
        LeftStickLeft,
        LeftStickRight,
        RightStickButton,
        DPadUp,
        DPadDown,
        DPadLeft,
        DPadRight,
        LeftTrigger,
        RightTrigger,
        LeftBumper,
        RightBumper,
        Action1,
        Action2,
        Action3,
        Action4
    }

    public enum InputDeviceClass
    {
        Unknown,
        Keyboard,
        Mouse,
        Controller
    }

    public abstract class BindingSource
    {
    }

    public class KeyBindingSource : BindingSource
    {
        public readonly Key Key;

        public KeyBindingSource(Key key)
        {
            Key = key;
        }
    }

    public class MouseBindingSource : BindingSource
    {
        public readonly Mouse Control;

        public MouseBindingSource(Mouse control)
        {
            Control = control;
        }
    }

    public class DeviceBindingSource : BindingSource
    {
        public readonly InputControlType Control;

        public DeviceBindingSource(InputControlType control)
        {
            Control = control;
        }
    }

    public class PlayerAction
    {
        private readonly List<BindingSource> _bindings = new List<BindingSource>();

        public PlayerAction(string name)
        {
            Name = name;
        }

        public string Name { get; }

        private bool _isPressed;
        private bool _wasPressed;
        private bool _wasReleased;

        /// <summary>
        /// These are read-only in InControl. Here a value that is set stays until it is set false,
        /// so a set press keeps reporting on later frames.
        /// </summary>
        public bool IsPressed { get => _isPressed || Bound(Input.GetKey, Input.GetMouseButton); set => _isPressed = value; }
        public bool WasPressed { get => _wasPressed || Bound(Input.GetKeyDown, Input.GetMouseButtonDown); set => _wasPressed = value; }
        public bool WasReleased { get => _wasReleased || Bound(Input.GetKeyUp, Input.GetMouseButtonUp); set => _wasReleased = value; }

        public void AddDefaultBinding(Key key) => AddBinding(new KeyBindingSource(key));

        public void AddDefaultBinding(Mouse control) => AddBinding(new MouseBindingSource(control));

        public bool AddBinding(BindingSource binding)
        {
            // Contains compares by reference here, so a second new binding for the same key is
            // added. InControl compares bindings by value and refuses it.
            if (binding == null || _bindings.Contains(binding))
                return false;
            _bindings.Add(binding);
            return true;
        }

        // Whether a key binding answers the key query or a mouse binding the button query (left 0, right 1).
        private bool Bound(System.Func<KeyCode, bool> key, System.Func<int, bool> button)
        {
            foreach (BindingSource binding in _bindings)
            {
                if (binding is KeyBindingSource k && Answers(k.Key, key))
                    return true;
                if (binding is MouseBindingSource m && m.Control != Mouse.None && button(m.Control == Mouse.LeftButton ? 0 : 1))
                    return true;
            }
            return false;
        }

        // A key through the engine's key codes: Key1-4 the number row, Alt either Alt, the rest the key of the same name.
        private static bool Answers(Key key, System.Func<KeyCode, bool> query) => key switch
        {
            Key.None => false,
            >= Key.Key1 and <= Key.Key4 => query(KeyCode.Alpha1 + (key - Key.Key1)),
            Key.Alt => query(KeyCode.LeftAlt) || query(KeyCode.RightAlt),
            _ => query((KeyCode)System.Enum.Parse(typeof(KeyCode), key.ToString()))
        };

        public static implicit operator bool(PlayerAction action) => action != null && action.IsPressed;
    }

    public abstract class PlayerActionSet
    {
        private readonly List<PlayerAction> _actions = new List<PlayerAction>();

        public InputDeviceClass LastDeviceClass { get; set; } = InputDeviceClass.Keyboard;

        protected PlayerAction CreatePlayerAction(string name)
        {
            var action = new PlayerAction(name);
            _actions.Add(action);
            return action;
        }
    }

    public class TwoAxisInputControl
    {
        public Vector2 Vector { get; set; }
    }

    public class InputDevice
    {
        public TwoAxisInputControl RightStick { get; } = new TwoAxisInputControl();
    }

    public static class InputManager
    {
        /// <summary>
        /// This is one fixed device, and its RightStick stays zero unless code sets Vector.
        /// InControl returns the device last used and reads its stick.
        /// </summary>
        public static InputDevice ActiveDevice { get; } = new InputDevice();
    }

    // Marks a type to be kept by the linker (a marker).
    public sealed class PreserveAttribute : System.Attribute
    {
    }
}
