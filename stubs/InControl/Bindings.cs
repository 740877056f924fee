// Stand-in for the input library's binding sources (namespace InControl): only the members that src calls. Bindings are kept for real;
// a key or mouse button binding is held as the engine's Input says (its mouse buttons are always up); a game pad is not here, so its bindings stay at rest.
using System;
using System.Collections.Generic;
using System.Linq;

namespace InControl
{
    public enum BindingSourceType
    {
        None,
        DeviceBindingSource,
        KeyBindingSource,
        MouseBindingSource,
    }

    public enum BindingSourceRejectionType
    {
        None,
        DuplicateBindingOnAction,
        DuplicateBindingOnActionSet,
    }

    public abstract class BindingSource : IEquatable<BindingSource>
    {
        public abstract string Name { get; }
        public abstract string DeviceName { get; }
        public abstract BindingSourceType BindingSourceType { get; }

        /// <summary>Keys and buttons the listener never takes (none here).</summary>
        public virtual bool IsReserved => false;

        /// <summary>Type letter and data, as kept in a saved binding string.</summary>
        internal abstract string Code { get; }

        /// <summary>Held at that part of this frame (see HeldAt); a device that is not here never is.</summary>
        internal virtual bool IsHeld(FramePart part) => false;

        /// <summary>
        /// A key or button at that part of the frame, from what the engine's Input says of it in this frame: held in it (gone
        /// down and up within it included), gone down, come up.
        /// </summary>
        internal static bool HeldAt(FramePart part, bool held, bool down, bool up) =>
            part == FramePart.Start ? (held || up) && !down : part == FramePart.During ? held : held && !up;

        public bool Equals(BindingSource other) { return (object)other != null && other.BindingSourceType == BindingSourceType && other.Code == Code; }
        public override bool Equals(object other) { return Equals(other as BindingSource); }
        public override int GetHashCode() { return Code.GetHashCode(); }
        public override string ToString() { return Name; }

        public static bool operator ==(BindingSource a, BindingSource b) { return (object)a == null ? (object)b == null : a.Equals(b); }
        public static bool operator !=(BindingSource a, BindingSource b) { return !(a == b); }

        internal static BindingSource Parse(string code)
        {
            if (string.IsNullOrEmpty(code) || code.Length < 3 || code[1] != ':') return null;
            var data = code.Substring(2);
            switch (code[0])
            {
                case 'K':
                    var keys = new List<Key>();
                    foreach (var part in data.Split('+'))
                    {
                        Key key;
                        if (!Enum.TryParse(part, out key)) return null;
                        keys.Add(key);
                    }
                    return new KeyBindingSource(keys.ToArray());
                case 'M':
                    Mouse mouse;
                    return Enum.TryParse(data, out mouse) ? new MouseBindingSource(mouse) : null;
                case 'D':
                    InputControlType control;
                    return Enum.TryParse(data, out control) ? new DeviceBindingSource(control) : null;
            }
            return null;
        }
    }

    public class KeyBindingSource : BindingSource
    {
        public KeyCombo Control { get; }

        public KeyBindingSource(KeyCombo keyCombo) { Control = keyCombo; }
        public KeyBindingSource(params Key[] keys) : this(new KeyCombo(keys)) { }

        public override string Name => Control.ToString();
        public override string DeviceName => "Keyboard";
        public override BindingSourceType BindingSourceType => BindingSourceType.KeyBindingSource;
        internal override string Code => "K:" + string.Join("+", Control.Keys.Select(k => k.ToString()).ToArray());

        /// <summary>All the combo's keys held.</summary>
        internal override bool IsHeld(FramePart part) => Control.Keys.Length > 0 && Control.Keys.All(k => KeyInfo.Is(k, code =>
            HeldAt(part, UnityEngine.Input.GetKey(code), UnityEngine.Input.GetKeyDown(code), UnityEngine.Input.GetKeyUp(code))));
    }

    public class MouseBindingSource : BindingSource
    {
        public Mouse Control { get; }

        public MouseBindingSource(Mouse mouseControl) { Control = mouseControl; }

        public override string Name => Control.ToString();
        public override string DeviceName => "Mouse";
        public override BindingSourceType BindingSourceType => BindingSourceType.MouseBindingSource;
        internal override string Code => "M:" + Control;

        internal override bool IsHeld(FramePart part)
        {
            int button = (int)Control - 1;
            return button >= 0 && HeldAt(part, UnityEngine.Input.GetMouseButton(button), UnityEngine.Input.GetMouseButtonDown(button), UnityEngine.Input.GetMouseButtonUp(button));
        }
    }

    public class DeviceBindingSource : BindingSource
    {
        public InputControlType Control { get; }

        public DeviceBindingSource(InputControlType control) { Control = control; }

        public override string Name => Control.ToString();
        public override string DeviceName => "Controller";
        public override BindingSourceType BindingSourceType => BindingSourceType.DeviceBindingSource;
        internal override string Code => "D:" + Control;
    }

    /// <summary>A key together with the modifier keys held with it.</summary>
    public struct KeyCombo
    {
        readonly Key[] keys;

        public KeyCombo(params Key[] keys) { this.keys = keys ?? new Key[0]; }

        internal Key[] Keys => keys ?? new Key[0];

        public int IncludeCount => Keys.Length;

        public Key GetInclude(int index) { return Keys[index]; }

        public override string ToString() { return string.Join(" ", Keys.Select(k => KeyInfo.KeyList[(int)k].Name).ToArray()); }
    }

    public class BindingListenOptions
    {
        public bool IncludeControllers = true;
        public bool IncludeModifiersAsFirstClassKeys;
        public bool UnsetDuplicateBindingsOnSet;
        public uint MaxAllowedBindings;
        public Func<PlayerAction, BindingSource, bool> OnBindingFound;
        public Action<PlayerAction, BindingSource> OnBindingAdded;
        public Action<PlayerAction, BindingSource, BindingSourceRejectionType> OnBindingRejected;
    }
}
