/*
 * Holds the game's one shared pair of InControl action sets, the rebindable combat actions and the
 * fixed ones, and moves the rebindable set's bindings to and from the cloud settings string.
 * Loading reads that string into the current set, and saving writes the set's serialized form
 * back. Comparing the two strings tells whether edits are still pending.
 */
using InControl;

namespace BattleTech
{
    public class BTInput
    {
		public DynamicActions DynamicActions;
		public StaticActions  StaticActions;

        /// <summary>
        /// Built once, eagerly, by the static initializer; the private constructor blocks other
        /// instances.
        /// </summary>
        private static readonly BTInput _instance = new BTInput();

		public static BTInput Instance { get { return _instance; } }

        //created only on instance creation
        private BTInput()
        {
			if(DynamicActions == null) DynamicActions = DynamicActions.CreateWithDefaultBindings();
			StaticActions = StaticActions.CreateWithDefaultBindings();
		}

        public string currentActionBindingData
        {
            get
            {
                return DynamicActions.Save();
            }
        }

        public void LoadDefaultBindings() { DynamicActions = DynamicActions.CreateWithDefaultBindings(); StaticActions = StaticActions.CreateWithDefaultBindings(); }

        public void LoadSavedBindings()
        {
            var settings = Save.ActiveOrDefaultSettings.CloudSettings;
            string rawKeybindData = settings.keybindData;

            var temp = DynamicActions.CreateWithDefaultBindings();
            if(!string.IsNullOrEmpty(rawKeybindData))
            {
                DynamicActions.Load(rawKeybindData);
            }
            else
            {
                // With nothing stored yet, the current bindings are written out so that later
                // comparisons have a baseline.
                SaveBindings();
            }
        }

        public void SaveBindings()
        {
            var settings = Save.ActiveOrDefaultSettings.CloudSettings;
            settings.keybindData = currentActionBindingData;
        }

        public bool HasUnsavedBindings()
        {
            var settings = Save.ActiveOrDefaultSettings.CloudSettings;
            return settings.keybindData != currentActionBindingData;
        }
    }
}
