/*
 * Defines a fixed set of input actions for InControl. The constructor creates each named button
 * action, then joins pairs of them into single axes for mouse scroll and mouse X and Y. The
 * constructor attaches no bindings to any action.
 */
using InControl;
using UnityEngine;

namespace BattleTech
{
    public partial class StaticActions : PlayerActionSet
    {
        public PlayerAction None;
        public PlayerAction Escape;
        public PlayerAction Return;
        public PlayerAction PadEnter;
        public PlayerAction MouseButton1;
        public PlayerAction MouseButton2;
        public PlayerAction MouseButton3;
        public PlayerAction MouseScrollPositive;
        public PlayerAction MouseScrollNegative;
        /// <summary>
        /// Reads MouseScrollNegative and MouseScrollPositive together as one signed value.
        /// </summary>
        public PlayerOneAxisAction MouseScroll;
        public PlayerAction MousePositiveX;
        public PlayerAction MousePositiveY;
        public PlayerAction MouseNegativeX;
        public PlayerAction MouseNegativeY;
        public PlayerOneAxisAction MouseX;
        public PlayerOneAxisAction MouseY;
        public PlayerAction ToggleDebugCamera;
        public PlayerAction ToggleUI;
        public PlayerAction ToggleDebugHUD;
        public PlayerAction DebugCamSpeedUp;
        public PlayerAction CommandAbility;

        public PlayerAction ToggleSprint;
        public PlayerAction ToggleJump;
        public PlayerAction Retreat;
        public PlayerAction ToggleFiringArcs;

        /// <summary>
        /// Each axis is built from two actions, so both of its side actions must be created before
        /// the axis call that uses them.
        /// </summary>
        public StaticActions()
        {
            // The string passed in, not the field name, identifies the action within the set, and
            // each name must be unique there.
            this.None = base.CreatePlayerAction("None");
            this.Escape = base.CreatePlayerAction("Escape");
            this.Return = base.CreatePlayerAction("Return");
            this.PadEnter = base.CreatePlayerAction("PadEnter");
            this.MouseButton1 = base.CreatePlayerAction("Mouse Button 1");
            this.MouseButton2 = base.CreatePlayerAction("Mouse Button 2");
            this.MouseButton3 = base.CreatePlayerAction("Mouse Button 3");
            this.MouseScrollPositive = base.CreatePlayerAction("MouseScrollPositive");
            this.MouseScrollNegative = base.CreatePlayerAction("MouseScrollNegative");
            // The negative side is passed first and the positive side second, so swapping the
            // arguments would invert the scroll direction.
            this.MouseScroll = base.CreateOneAxisPlayerAction(this.MouseScrollNegative, this.MouseScrollPositive);
            this.MousePositiveX = base.CreatePlayerAction("Mouse Positive X");
            this.MousePositiveY = base.CreatePlayerAction("Mouse Positive Y");
            this.MouseNegativeX = base.CreatePlayerAction("Mouse Negative X");
            this.MouseNegativeY = base.CreatePlayerAction("Mouse Negative Y");
            // X and Y each combine their own negative and positive mouse actions, made on the
            // lines just above.
            this.MouseX = base.CreateOneAxisPlayerAction(this.MouseNegativeX, this.MousePositiveX);
            this.MouseY = base.CreateOneAxisPlayerAction(this.MouseNegativeY, this.MousePositiveY);
            this.ToggleDebugCamera = base.CreatePlayerAction("Toggle Debug Camera");
            this.ToggleUI = base.CreatePlayerAction("Toggle UI");
            this.ToggleDebugHUD = base.CreatePlayerAction("Toggle Debug HUD");
            this.DebugCamSpeedUp = base.CreatePlayerAction("Debug Camera Speed Up");
            this.CommandAbility = base.CreatePlayerAction("Command Ability");

            // These four are plain button actions created in the same way as the earlier ones,
            // with no axis pairing.
            this.ToggleSprint = base.CreatePlayerAction("Toggle Sprint");
            this.ToggleJump = base.CreatePlayerAction("Toggle Jump");
            this.Retreat = base.CreatePlayerAction("Retreat");
            this.ToggleFiringArcs = base.CreatePlayerAction("Toggle Firing Arcs");
        }
    }
}
