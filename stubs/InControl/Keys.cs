// Stand-in for the input library's key, mouse and controller enums and key names (namespace InControl): only what src uses.
using System;
using System.Linq;

namespace InControl
{
    /// <summary>Keyboard keys; values run from 0 without gaps, so KeyInfo.KeyList is indexed by them.</summary>
    public enum Key
    {
        None,
        Shift,
        Alt,
        Command,
        Control,
        LeftShift,
        LeftAlt,
        LeftCommand,
        LeftControl,
        RightShift,
        RightAlt,
        RightCommand,
        RightControl,
        AltGr,
        Escape,
        F1,
        F2,
        F3,
        F4,
        F5,
        F6,
        F7,
        F8,
        F9,
        F10,
        F11,
        F12,
        Key0,
        Key1,
        Key2,
        Key3,
        Key4,
        Key5,
        Key6,
        Key7,
        Key8,
        Key9,
        A,
        B,
        C,
        D,
        E,
        F,
        G,
        H,
        I,
        J,
        K,
        L,
        M,
        N,
        O,
        P,
        Q,
        R,
        S,
        T,
        U,
        V,
        W,
        X,
        Y,
        Z,
        Backquote,
        Minus,
        Equals,
        Backspace,
        Tab,
        LeftBracket,
        RightBracket,
        Backslash,
        Semicolon,
        Quote,
        Return,
        Comma,
        Period,
        Slash,
        Space,
        CapsLock,
        Insert,
        Delete,
        Home,
        End,
        PageUp,
        PageDown,
        LeftArrow,
        UpArrow,
        RightArrow,
        DownArrow,
        Pad0,
        Pad1,
        Pad2,
        Pad3,
        Pad4,
        Pad5,
        Pad6,
        Pad7,
        Pad8,
        Pad9,
        Numlock,
        PadDivide,
        PadMultiply,
        PadMinus,
        PadPlus,
        PadEnter,
        PadPeriod,
    }

    public enum Mouse
    {
        None,
        LeftButton,
        RightButton,
        MiddleButton,
    }

    public enum InputControlType
    {
        None,
        LeftStickUp,
        LeftStickDown,
        LeftStickLeft,
        LeftStickRight,
        RightStickUp,
        RightStickDown,
        RightStickLeft,
        RightStickRight,
        LeftTrigger,
        RightTrigger,
    }

    public struct KeyInfo
    {
        public readonly Key Key;
        public readonly string Name;

        KeyInfo(Key key, string name) { Key = key; Name = name; }

        /// <summary>One entry per Key, at the index of its value.</summary>
        public static readonly KeyInfo[] KeyList = ((Key[])Enum.GetValues(typeof(Key))).OrderBy(k => (int)k).Select(k => new KeyInfo(k, NameOf(k))).ToArray();

        /// <summary>The key went down on the keyboard in this frame (the generic modifiers, either side's key, never do).</summary>
        internal static bool IsDown(Key key) => Is(key, UnityEngine.Input.GetKeyDown);

        /// <summary>What read says of the key's key code on the engine's keyboard; false for a key without one (the generic modifiers).</summary>
        internal static bool Is(Key key, Func<UnityEngine.KeyCode, bool> read)
        {
            var name = key.ToString();
            if (name.Length == 4 && name.StartsWith("Key")) name = "Alpha" + name.Substring(3);
            else if (name.StartsWith("Pad")) name = "Keypad" + name.Substring(3);
            else if (key == Key.Backquote) name = "BackQuote";
            UnityEngine.KeyCode code;
            return key != Key.None && Enum.TryParse(name, out code) && read(code);
        }

        static string NameOf(Key key)
        {
            var s = key.ToString();
            if (s.Length == 4 && s.StartsWith("Key")) return s.Substring(3);
            if (s.Length == 4 && s.StartsWith("Pad")) return "Num " + s.Substring(3);
            return s;
        }
    }
}
