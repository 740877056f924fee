/*
 * Turns a click into a selection: the nearest parent HorizontalScrollSelector, found once and
 * cached, is told which GameObject was chosen.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace BattleTech.UI {
    public class SelectOptionOnPointerClick : MonoBehaviour {
        private HorizontalScrollSelector _parentSelector;

        private HorizontalScrollSelector parentSelector {
            get {
                if (!_parentSelector) {
                    _parentSelector = GetComponentInParent<HorizontalScrollSelector>();
                }

                return _parentSelector;
            }
        }

        /// <summary>
        /// The event data is ignored; the chosen option is always this GameObject.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData) {
            SelectOption();
        }

        public void SelectOption() {
            parentSelector.SelectOption(gameObject);
        }
    }
}
