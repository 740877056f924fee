// Stand-in for the input library's player actions and action sets (namespace InControl): only the members that src calls.
// Bindings are kept, changed, saved and loaded for real; an action that listens for a binding takes the key that goes down on the
// keyboard (the engine's Input, read by InControlManager each frame). Actions themselves read released and 0.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;

namespace InControl
{
    public class OneAxisInputControl
    {
        public float Value => 0f;
        public float RawValue => 0f;
        public bool IsPressed => false;
        public bool WasPressed => false;
        public bool WasReleased => false;
        public bool WasRepeated => false;
        public bool HasChanged => false;
    }

    public class PlayerOneAxisAction : OneAxisInputControl
    {
        internal PlayerOneAxisAction() { }
    }

    public class PlayerTwoAxisAction
    {
        public float X => 0f;
        public float Y => 0f;
        public bool InvertYAxis { get; set; }

        internal PlayerTwoAxisAction() { }
    }

    public class PlayerAction : OneAxisInputControl
    {
        readonly List<BindingSource> bindings = new List<BindingSource>();
        readonly List<BindingSource> defaultBindings = new List<BindingSource>();

        public string Name { get; }
        public PlayerActionSet Owner { get; }
        public ReadOnlyCollection<BindingSource> Bindings { get; }

        public bool IsListeningForBinding { get; private set; }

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
            return new PlayerOneAxisAction();
        }

        protected PlayerTwoAxisAction CreateTwoAxisPlayerAction(PlayerAction negativeXAction, PlayerAction positiveXAction, PlayerAction negativeYAction, PlayerAction positiveYAction)
        {
            return new PlayerTwoAxisAction();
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
