/*
 * Adds keyboard shortcuts for the DebugConsole on the same GameObject: on release of the backquote
 * key, Ctrl cycles the console mode and Alt toggles its visibility.
 */
using UnityEngine;

namespace ZENVORIA.DebugConsole
{
    public class DebugConsoleHelper : MonoBehaviour
    {
        private DebugConsole console;

        private void Awake()
        {
            // The component disables itself when no DebugConsole is found, so LateUpdate never
            // runs against a null console.
            if (console == null)
            {
                console = GetComponent<DebugConsole>();
            }
            if (console == null)
            {
                Debug.LogError("This only makes sense when used with DebugConsole, see that class for more information.");
                enabled = false;
            }
        }

        private void LateUpdate()
        {
            if (!Input.GetKeyUp(KeyCode.BackQuote))
            {
                return;
            }

            bool controlHeld = Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl);
            // Command counts as Ctrl only in the macOS player, not in the editor.
            if (!controlHeld && Application.platform == RuntimePlatform.OSXPlayer)
            {
                controlHeld = Input.GetKey(KeyCode.LeftCommand) || Input.GetKey(KeyCode.RightCommand);
            }

            // Ctrl is checked first, so Ctrl+Alt+backquote cycles the mode and does not toggle
            // visibility. A backquote with neither modifier does nothing.
            if (controlHeld)
            {
                console.CycleMode();
                return;
            }

            if (Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt))
            {
                console.ToggleVisible();
            }
        }
    }
}
