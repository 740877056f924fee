using InControl;

namespace BattleTech
{
    public partial class StaticActions
    {
        /// <summary>
        /// A new set with its fixed default bindings. The mouse scroll and axis actions stay unbound
        /// until the input stand-in names scroll-wheel and mouse-axis controls; Retreat and None have
        /// no default key.
        /// </summary>
        public static StaticActions CreateWithDefaultBindings()
        {
            var actions = new StaticActions();

            actions.Escape.AddDefaultBinding(Key.Escape);
            actions.Return.AddDefaultBinding(Key.Return);
            actions.PadEnter.AddDefaultBinding(Key.PadEnter);
            actions.MouseButton1.AddDefaultBinding(Mouse.LeftButton);
            actions.MouseButton2.AddDefaultBinding(Mouse.RightButton);
            actions.MouseButton3.AddDefaultBinding(Mouse.MiddleButton);

            // Debug keys sit on the function keys, away from the rebindable combat keys.
            actions.ToggleDebugCamera.AddDefaultBinding(Key.F9);
            actions.ToggleUI.AddDefaultBinding(Key.F10);
            actions.ToggleDebugHUD.AddDefaultBinding(Key.F11);
            actions.DebugCamSpeedUp.AddDefaultBinding(Key.LeftShift);

            actions.CommandAbility.AddDefaultBinding(Key.C);
            actions.ToggleSprint.AddDefaultBinding(Key.Z);
            actions.ToggleJump.AddDefaultBinding(Key.J);
            actions.ToggleFiringArcs.AddDefaultBinding(Key.X);

            return actions;
        }
    }
}
