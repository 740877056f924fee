/*
 * Plain data holder for one popup button: its label, press action, whether pressing closes the
 * popup, and a hotkey.
 */
using System;
using InControl;

namespace BattleTech.UI {
    public class GenericPopupButtonSettings {
        public string Content { get; set; }
        public Action OnPress { get; set; }
        public bool CloseOnPress { get; set; }
        public PlayerAction HotKey { get; set; }
    }
}
