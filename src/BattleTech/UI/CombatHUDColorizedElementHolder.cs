/*
 * Sets one color on every UI graphic in GraphicsToColorize, overwriting each graphic's previous
 * color.
 */
using UnityEngine;

namespace BattleTech.UI {
    public class CombatHUDColorizedElementHolder : MonoBehaviour {

        public void Colorize(Color color) {
            for(int i = 0; i<GraphicsToColorize.Length; i++) {
                GraphicsToColorize[i].color = color;
            }
        }
        /// <summary>
        /// Starts empty, so Colorize is a no-op.
        /// </summary>
        public UnityEngine.UI.Graphic[] GraphicsToColorize = new UnityEngine.UI.Graphic[0];
    }
}
