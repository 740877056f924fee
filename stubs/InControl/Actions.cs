// Stand-in for the input library's player actions and action sets (namespace InControl): only the members that src calls.
// Bindings are kept, changed, saved and loaded for real; an action that listens for a binding takes the key that goes down on the
// keyboard (the engine's Input, read by InControlManager each frame). An action reads its bindings from the engine's Input when
// asked: pressed (value 1) while one of them is held (a key combo: all its keys), while its set is enabled; a game pad's binding
// stays at rest. A one-axis action is its positive action less its negative one, a two-axis action two of those. Nothing repeats.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;

namespace InControl
{
    /// <summary>When in the frame a control is read: as it stood at the frame's start, within it, or at its end.</summary>
    internal enum FramePart { Start, During, End }

    public class OneAxisInputControl
    {
        /// <summary>The value at that part of this frame (a key that went down and came up within the frame is held During it).</summary>
        internal virtual float ValueAt(FramePart part) => 0f;

        public float Value => ValueAt(FramePart.During);
        public float RawValue => Value;
        public bool IsPressed => Value != 0f;
        public bool WasPressed => IsPressed && ValueAt(FramePart.Start) == 0f;
        public bool WasReleased => (IsPressed || ValueAt(FramePart.Start) != 0f) && ValueAt(FramePart.End) == 0f;
        public bool WasRepeated => false;
        public bool HasChanged => ValueAt(FramePart.Start) != Value || Value != ValueAt(FramePart.End);
    }

    public class PlayerOneAxisAction : OneAxisInputControl
    {
        readonly PlayerAction negative, positive;

        internal PlayerOneAxisAction(PlayerAction negative, PlayerAction positive) { this.negative = negative; this.positive = positive; }

        internal override float ValueAt(FramePart part) => positive.ValueAt(part) - negative.ValueAt(part);
    }

    public class PlayerTwoAxisAction
    {
        readonly PlayerOneAxisAction x, y;

        public float X => x.Value;
        public float Y => InvertYAxis ? -y.Value : y.Value;
        public bool InvertYAxis { get; set; }

        internal PlayerTwoAxisAction(PlayerOneAxisAction x, PlayerOneAxisAction y) { this.x = x; this.y = y; }
    }

    public class PlayerAction : OneAxisInputControl
    {
        readonly List<BindingSource> bindings = new List<BindingSource>();
        readonly List<BindingSource> defaultBindings = new List<BindingSource>();

        public string Name { get; }
        public PlayerActionSet Owner { get; }
        public ReadOnlyCollection<BindingSource> Bindings { get; }

        public bool IsListeningForBinding { get; private set; }

        internal override float ValueAt(FramePart part) => Owner.Enabled && bindings.Any(b => b.IsHeld(part)) ? 1f : 0f;

        internal static readonly List<PlayerAction> Listening = new List<PlayerAction>();
        Func<BindingSource, BindingSource, bool> onBindingFound;
        BindingSource replacing;

        internal PlayerAction(string name, PlayerActionSet owner)
        {
            Name = name;
            Owner = owner;
            Bindings = bindings.AsReadOnly();
        }

        public void AddDefaultBinding(BindingSource binding)
        {
            if (binding == null || defaultBindings.Contains(binding)) return;
            defaultBindings.Add(binding);
            AddBinding(binding);
        }

        public void AddDefaultBinding(params Key[] keys) { AddDefaultBinding(new KeyBindingSource(keys)); }
        public void AddDefaultBinding(Mouse control) { AddDefaultBinding(new MouseBindingSource(control)); }
        public void AddDefaultBinding(InputControlType control) { AddDefaultBinding(new DeviceBindingSource(control)); }

        /// <summary>False when the action already has it.</summary>
        public bool AddBinding(BindingSource binding)
        {
            if (binding == null || bindings.Contains(binding)) return false;
            bindings.Add(binding);
            return true;
        }

        public void RemoveBinding(BindingSource binding) { bindings.Remove(binding); }

        /// <summary>Puts replaceWithBinding where findBinding was; false when findBinding is not bound here.</summary>
        public bool ReplaceBinding(BindingSource findBinding, BindingSource replaceWithBinding)
        {
            int index = bindings.IndexOf(findBinding);
            if (index < 0 || replaceWithBinding == null) return false;
            if (bindings.Contains(replaceWithBinding)) bindings.RemoveAt(index);
            else bindings[index] = replaceWithBinding;
            return true;
        }

        public bool HasBinding(BindingSource binding) { return bindings.Contains(binding); }

        /// <summary>This action's own binding equal to the given one, or null.</summary>
        public BindingSource FindBinding(BindingSource binding)
        {
            int index = bindings.IndexOf(binding);
            return index < 0 ? null : bindings[index];
        }

        internal void ClearBindings() { bindings.Clear(); }

        /// <summary>Waits for a key to bind, added to the action's bindings (see ListenForBindingReplacing).</summary>
        public void ListenForBinding(Func<BindingSource, BindingSource, bool> onBindingFound = null) { ListenForBindingReplacing(null, onBindingFound); }

        /// <summary>
        /// Waits for a key to bind in place of the given binding (or added, with none). The key found is handed to
        /// onBindingFound with the binding it would replace: false rejects it, true (or no callback) takes it and stops listening.
        /// </summary>
        public void ListenForBindingReplacing(BindingSource binding, Func<BindingSource, BindingSource, bool> onBindingFound = null)
        {
            if (Owner != null)
                foreach (var other in Owner.Actions) other.StopListeningForBinding();
            this.onBindingFound = onBindingFound;
            replacing = binding;
            IsListeningForBinding = true;
            Listening.Add(this);
        }

        public void StopListeningForBinding()
        {
            IsListeningForBinding = false;
            Listening.Remove(this);
        }

        /// <summary>A frame's check of the keyboard while listening: the first key that went down in it is the binding found.</summary>
        internal void Listen()
        {
            var key = KeyInfo.KeyList.FirstOrDefault(k => KeyInfo.IsDown(k.Key)).Key;
            if (key == Key.None) return;
            var found = new KeyBindingSource(key);
            if (onBindingFound != null && !onBindingFound(found, replacing)) return;
            if (replacing == null || !ReplaceBinding(replacing, found)) AddBinding(found);
            StopListeningForBinding();
        }
    }

    public abstract class PlayerActionSet
    {
        readonly List<PlayerAction> actions = new List<PlayerAction>();

        public ReadOnlyCollection<PlayerAction> Actions { get; }
        public BindingListenOptions ListenOptions { get; set; } = new BindingListenOptions();
        public bool Enabled { get; set; } = true;

        protected PlayerActionSet() { Actions = actions.AsReadOnly(); }

        /// <summary>The action of that name, or null.</summary>
        public PlayerAction this[string actionName] => actions.FirstOrDefault(a => a.Name == actionName);

        /// <summary>Names must be unique within the set: they key the saved bindings.</summary>
        protected PlayerAction CreatePlayerAction(string name)
        {
            if (actions.Any(a => a.Name == name)) throw new InvalidOperationException("Action '" + name + "' already exists in this set.");
            var action = new PlayerAction(name, this);
            actions.Add(action);
            return action;
        }

        protected PlayerOneAxisAction CreateOneAxisPlayerAction(PlayerAction negativeAction, PlayerAction positiveAction)
        {
            return new PlayerOneAxisAction(negativeAction, positiveAction);
        }

        protected PlayerTwoAxisAction CreateTwoAxisPlayerAction(PlayerAction negativeXAction, PlayerAction positiveXAction, PlayerAction negativeYAction, PlayerAction positiveYAction)
        {
            return new PlayerTwoAxisAction(new PlayerOneAxisAction(negativeXAction, positiveXAction), new PlayerOneAxisAction(negativeYAction, positiveYAction));
        }

        /// <summary>The first action of this set bound to the source, or null.</summary>
        public PlayerAction FindActionBoundTo(BindingSource binding)
        {
            return actions.FirstOrDefault(a => a.HasBinding(binding));
        }

        /// <summary>Every action's bindings, one line per action: its name, then each binding, tab-separated.</summary>
        public string Save()
        {
            var sb = new StringBuilder();
            foreach (var action in actions)
            {
                sb.Append(action.Name);
                foreach (var binding in action.Bindings) sb.Append('\t').Append(binding.Code);
                sb.Append('\n');
            }
            return sb.ToString();
        }

        /// <summary>Reads what Save wrote: each named action gets the listed bindings; unknown names and bindings are skipped.</summary>
        public void Load(string data)
        {
            if (string.IsNullOrEmpty(data)) return;
            foreach (var line in data.Split('\n'))
            {
                var parts = line.TrimEnd('\r').Split('\t');
                var action = actions.FirstOrDefault(a => a.Name == parts[0]);
                if (action == null) continue;
                action.ClearBindings();
                for (int i = 1; i < parts.Length; i++) action.AddBinding(BindingSource.Parse(parts[i]));
            }
        }
    }
}
