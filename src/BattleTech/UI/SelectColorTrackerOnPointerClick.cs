/*
 * Passes a color tracker selection, by its index, to the nearest parent
 * HorizontalScrollSelectorColor, which is looked up once and cached.
 */
using UnityEngine;

namespace BattleTech.UI {
    public class SelectColorTrackerOnPointerClick : MonoBehaviour {
        private HorizontalScrollSelectorColor _parentSelector;
        public int colorTrackerIndex;

        private HorizontalScrollSelectorColor parentSelector {
            get {
                // Unity treats a destroyed object as false here too, so a lost parent is looked up
                // again.
                if (!_parentSelector) {
                    _parentSelector = GetComponentInParent<HorizontalScrollSelectorColor>();
                }

                return _parentSelector;
            }
        }

        public void SelectOption() {
            parentSelector.SelectColorTracker(colorTrackerIndex);
        }
    }
}
