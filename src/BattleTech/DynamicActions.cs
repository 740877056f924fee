/*
 * Defines the rebindable combat input set on InControl's PlayerActionSet: camera pan, rotate and
 * zoom, nine ability slots and several command actions. The constructor creates every action and
 * groups the directional ones into axis actions. CreateWithDefaultBindings then attaches keyboard
 * and gamepad defaults and sets the rules used while the player captures a new binding.
 * CreateWithSavedBindings starts from those defaults and applies a binding string stored in
 * PlayerPrefs.
 */
using System;
using System.Text;
using UnityEngine;
using InControl;

namespace BattleTech
{
	public class DynamicActions : PlayerActionSet
	{
		public PlayerAction CameraPanForward;
		public PlayerAction CameraPanBack;
		public PlayerAction CameraPanLeft;
		public PlayerAction CameraPanRight;
		public PlayerTwoAxisAction CameraPan;
		public PlayerAction CameraPanUp;
		public PlayerAction CameraPanDown;

		public PlayerAction CameraRotateLeft;
		public PlayerAction CameraRotateRight;
		public PlayerAction CameraRotateUp;
		public PlayerAction CameraRotateDown;
		public PlayerTwoAxisAction CameraRotate;

		public PlayerAction CameraZoomIn;
		public PlayerAction CameraZoomOut;
		public PlayerOneAxisAction CameraZoom;

		/// <summary>
		/// Fixed at nine slots, which the constructor fills as "Ability 1" to "Ability 9" and the
		/// defaults bind to number keys 1 to 9.
		/// </summary>
		public PlayerAction[] Abilities = new PlayerAction[9];

		public PlayerAction DoneWithMech;
		public PlayerAction ReserveAll;
        public PlayerAction SelectNext;
		public PlayerAction SelectPrevious;

		public PlayerAction FaceTaget;
		public PlayerAction NextMeleeTarget;
        public PlayerAction ToggleCallouts;
        public PlayerAction ToggleChat;

		public PlayerAction FFCurrentMove;

        public DynamicActions()
		{
			// These names identify each action when bindings are saved and loaded, and the
			// key-bind screen also shows them as row labels.
			CameraPanForward = CreatePlayerAction("Camera Pan Forward");
			CameraPanBack = CreatePlayerAction("Camera Pan Back");
			CameraPanLeft = CreatePlayerAction("Camera Pan Left");
			CameraPanRight = CreatePlayerAction("Camera Pan Right");
			// Argument order is negative X, positive X, negative Y, positive Y, so left and back
			// read as negative and right and forward as positive.
			CameraPan = CreateTwoAxisPlayerAction(CameraPanLeft, CameraPanRight, CameraPanBack, CameraPanForward);
			CameraPanUp = CreatePlayerAction("Camera Pan Up");
			CameraPanDown = CreatePlayerAction("Camera Pan Down");

            CameraRotateRight = CreatePlayerAction("Camera Rotate Right");
		    CameraRotateLeft = CreatePlayerAction("Camera Rotate Left");
			CameraRotateUp = CreatePlayerAction("Camera Rotate Up");
			CameraRotateDown = CreatePlayerAction("Camera Rotate Down");
			// Same order: left and down are negative, right and up are positive.
			CameraRotate = CreateTwoAxisPlayerAction(CameraRotateLeft, CameraRotateRight, CameraRotateDown, CameraRotateUp);

			CameraZoomIn = CreatePlayerAction("Camera Zoom In");
			CameraZoomOut =	CreatePlayerAction("Camera Zoom Out");
			// Zoom out drives the negative end of the axis and zoom in the positive end.
			CameraZoom = CreateOneAxisPlayerAction(CameraZoomOut, CameraZoomIn);

			Abilities[0] = CreatePlayerAction("Ability 1");
			Abilities[1] =CreatePlayerAction("Ability 2");
			Abilities[2] =CreatePlayerAction("Ability 3");
			Abilities[3] =CreatePlayerAction("Ability 4");
			Abilities[4] =CreatePlayerAction("Ability 5");
			Abilities[5] =CreatePlayerAction("Ability 6");
			Abilities[6] =CreatePlayerAction("Ability 7");
			Abilities[7] =CreatePlayerAction("Ability 8");
			Abilities[8] =CreatePlayerAction("Ability 9");

			DoneWithMech = CreatePlayerAction("Pass Action");
            ReserveAll = CreatePlayerAction("Reserve All");
			SelectNext = CreatePlayerAction("Select Next");
			SelectPrevious = CreatePlayerAction("Select Prev");
			FaceTaget =	CreatePlayerAction("Face Target");

			NextMeleeTarget	= CreatePlayerAction("Next Melee Target");
            ToggleCallouts = CreatePlayerAction("Toggle Callouts");
            ToggleChat = CreatePlayerAction("Toggle Chat");

			FFCurrentMove	= CreatePlayerAction("Fast-Forward (Combat)");
		}

		public static DynamicActions CreateWithDefaultBindings()
		{
			var actions = new DynamicActions();

			// Tab and the right bracket both select next; an action may carry several default
			// bindings, from keyboard and gamepad alike.
			actions.SelectNext.AddDefaultBinding(Key.Tab);
			actions.SelectNext.AddDefaultBinding(Key.RightBracket);
			actions.SelectPrevious.AddDefaultBinding(Key.LeftBracket);
			actions.CameraPanForward.AddDefaultBinding(Key.W);
            actions.CameraPanBack.AddDefaultBinding(Key.S);
            actions.CameraPanLeft.AddDefaultBinding(Key.A);
            actions.CameraPanRight.AddDefaultBinding(Key.D);
            actions.CameraPanForward.AddDefaultBinding(Key.UpArrow);
            actions.CameraPanBack.AddDefaultBinding(Key.DownArrow);
            actions.CameraPanLeft.AddDefaultBinding(Key.LeftArrow);
            actions.CameraPanRight.AddDefaultBinding(Key.RightArrow);
			actions.CameraRotateRight.AddDefaultBinding(Key.Q);
			actions.CameraRotateLeft.AddDefaultBinding(Key.E);
			actions.CameraRotateUp.AddDefaultBinding(Key.PageUp);
			actions.CameraRotateDown.AddDefaultBinding(Key.PageDown);
			// The right stick's vertical is inverted here: pushing the stick down rotates the
			// camera up, and pushing it up rotates it down.
			actions.CameraRotateUp.AddDefaultBinding(InputControlType.RightStickDown);
            actions.CameraRotateDown.AddDefaultBinding(InputControlType.RightStickUp);
            actions.CameraZoomIn.AddDefaultBinding(Key.R);
            actions.CameraZoomOut.AddDefaultBinding(Key.F);

			actions.CameraPanForward.AddDefaultBinding(InputControlType.LeftStickUp);
			actions.CameraPanBack.AddDefaultBinding(InputControlType.LeftStickDown);
			actions.CameraPanLeft.AddDefaultBinding(InputControlType.LeftStickLeft);
			actions.CameraPanRight.AddDefaultBinding(InputControlType.LeftStickRight);
            actions.CameraPanUp.AddDefaultBinding(InputControlType.RightTrigger);
            actions.CameraPanDown.AddDefaultBinding(InputControlType.LeftTrigger);

            actions.CameraRotateRight.AddDefaultBinding(InputControlType.RightStickRight);
            actions.CameraRotateLeft.AddDefaultBinding(InputControlType.RightStickLeft);

			actions.Abilities[0].AddDefaultBinding(Key.Key1);
			actions.Abilities[1].AddDefaultBinding(Key.Key2);
			actions.Abilities[2].AddDefaultBinding(Key.Key3);
			actions.Abilities[3].AddDefaultBinding(Key.Key4);
			actions.Abilities[4].AddDefaultBinding(Key.Key5);
			actions.Abilities[5].AddDefaultBinding(Key.Key6);
			actions.Abilities[6].AddDefaultBinding(Key.Key7);
			actions.Abilities[7].AddDefaultBinding(Key.Key8);
			actions.Abilities[8].AddDefaultBinding(Key.Key9);

			actions.DoneWithMech.AddDefaultBinding(Key.Minus);
            actions.ReserveAll.AddDefaultBinding(Key.End);
			actions.NextMeleeTarget.AddDefaultBinding(Key.V);
            actions.ToggleCallouts.AddDefaultBinding(Key.LeftAlt);
            actions.ToggleChat.AddDefaultBinding(Key.T);

			actions.FFCurrentMove.AddDefaultBinding(Key.Space);

			// Capture rules for rebinding: an action holds at most three bindings, and a newly set
			// binding is removed from any other action in this set that had it, so a captured
			// input ends up on one action only.
			actions.ListenOptions.MaxAllowedBindings = 3;
			actions.ListenOptions.UnsetDuplicateBindingsOnSet = true;
			
			// Modifier keys such as Alt or Shift can be captured as bindings on their own, not
			// only as part of a combo.
			actions.ListenOptions.IncludeModifiersAsFirstClassKeys = true;
			// Controller input is ignored while listening, so players rebind only with keyboard
			// and mouse, and the gamepad defaults above stay as set.
			actions.ListenOptions.IncludeControllers = false;

			// Runs for each input captured while listening; returning false rejects it, and
			// returning true lets InControl apply it.
			actions.ListenOptions.OnBindingFound = (action, binding) =>
			{
				// Escape, Return, Delete, AltGr, the Command keys, keypad Enter and the three
				// mouse buttons are compared by value against fresh binding sources. Any of them
				// ends the capture with no binding added, so these inputs can never be assigned
				// here.
				if (binding == new KeyBindingSource(Key.Escape) ||
					binding == new KeyBindingSource(Key.Return) ||
					binding == new KeyBindingSource(Key.Delete) ||
					binding == new KeyBindingSource(Key.AltGr) ||
					binding == new KeyBindingSource(Key.Command) ||
					binding == new KeyBindingSource(Key.LeftCommand) ||
					binding == new KeyBindingSource(Key.RightCommand) ||
					binding == new KeyBindingSource(Key.PadEnter) ||
					binding == new MouseBindingSource(Mouse.LeftButton) ||	// Mouse Press
					binding == new MouseBindingSource(Mouse.RightButton) ||	// Mouse Press
					binding == new MouseBindingSource(Mouse.MiddleButton))	// Mouse Press
				{
					action.StopListeningForBinding();
					return false;
				}

				return true;
			};

			// The added and rejected handlers only log; they use += so they add to any handlers
			// already present.
			actions.ListenOptions.OnBindingAdded += (action, binding) =>
			{
				Debug.Log("Binding added... " + binding.DeviceName + ": " + binding.Name);
			};

			actions.ListenOptions.OnBindingRejected += (action, binding, reason) =>
			{
				Debug.Log("Binding rejected... " + reason);
			};

			return actions;
		}

		/// <summary>
		/// Starts from the full default set, capture rules included, then applies the string stored
		/// under the PlayerPrefs key "CombatBindings" when that key exists. Without the key, the
		/// defaults are returned unchanged.
		/// </summary>
		public static DynamicActions CreateWithSavedBindings()
		{
			var actions = CreateWithDefaultBindings();

			var rawKeybindings = string.Empty;

			if (PlayerPrefs.HasKey("CombatBindings"))
			{
				rawKeybindings = PlayerPrefs.GetString("CombatBindings",null);
				actions.Load(rawKeybindings);

			}
			
			return actions;
		}
	}
}
