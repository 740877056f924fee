/*
 * A color picker that recolors a fixed row of swatch slots, already present in the content
 * scroller, around the selection instead of scrolling. Init runs once, from Start or from a
 * caller; it turns off scrolling, hooks OnValueChanged and makes each slot clickable. AddOptions
 * stores the color list and selects index 0. On each selection change, every slot is painted with
 * the color offset from the selection by that slot's distance from the middle slot, so the
 * selected color sits in the centre.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using BattleTech.Rendering.MechCustomization;

namespace BattleTech.UI
{
    public class HorizontalScrollSelectorColor : HorizontalScrollSelector
    {
        public string optionContentPath = "Panel";
        public GameObject optionPrototype;

        private Transform[] contentArray;

        private ColorSwatch[] colors;
        private UIColorRefTracker[] colorTrackers;

        private Color ColorFromColorSwatch(ColorSwatch option)
        {
            // Swatches tagged as natural or dyed hair are scaled by 0.65, and multiplying a Color
            // by a float scales alpha too.
            return option.paintLayer.paintColor * ((option.swatchTags.Contains("hair_natural") || option.swatchTags.Contains("hair_dyed")) ? 0.65f : 1f);
        }

        protected void SetColor(int index, ColorSwatch option)
        {
            UIColorRefTracker t = colorTrackers[index];
            t.colorRef.color = ColorFromColorSwatch(option);
            Debug.Log("Setting color tracker " + index + " to color " + t.colorRef.color);
            t.RefreshUIColors();
            // Metallic uses the unscaled paint alpha.
            t.SetMetallic(option.paintLayer.paintMetallic, option.paintLayer.paintColor.a, option.swatchTags);
        }

        public void AddOptions(ColorSwatch[] options)
        {
            this.colors = options;
            // OnValueChanged fires only if Init has already hooked it.
            SelectOption(0);
        }

        void Start()
        {
            Init();
        }

        private bool initialized = false;
        public void Init()
        {
            // The guard stops Start and an earlier explicit call from adding the hook and
            // components twice.
            if (initialized)
                return;

            scrollText = false;
            onValueChanged += OnValueChanged;

            colorTrackers = new UIColorRefTracker[contentScroller.childCount];

            for (int i = 0; i < contentScroller.childCount; ++i)
            {
                // Each slot's first child holds its UIColorRefTracker.
                Transform t = contentScroller.GetChild(i).GetChild(0);
                colorTrackers[i] = t.GetComponent<UIColorRefTracker>();
                SelectColorTrackerOnPointerClick selectOnClick = t.gameObject.AddComponent<SelectColorTrackerOnPointerClick>();
                selectOnClick.colorTrackerIndex = i; 
                // Adds a button whose click forwards to the slot's click component, which stores
                // the slot index.
                t.gameObject.AddComponent<ZENVORIAButton>().OnClicked.AddListener(() => {
                    selectOnClick.SelectOption();
                });
            }

            initialized = true;
        }

        private void OnValueChanged()
        {
            Debug.Log("selectionIdx = " + selectionIdx);
            for (int i = 0; i < colorTrackers.Length; ++i)
            {
                SetColor(i, colors[ColorIndexFromColorTrackerIndex(i)]);
            }
        }

        private int ColorIndexFromColorTrackerIndex(int i)
        {
            // for example, if we have 5 color trackers (so indexes 0-4), the halfway point is 2.
            // if we are at i = 3, our desired color index should be selectionIdx + 1

            int half = colorTrackers.Length / 2;

            // Example: with 5 trackers and 10 colors at selection 0, tracker 0 gets -2, which
            // wraps to 8, and tracker 4 gets 2.
            int underlyingColorIdx = selectionIdx + (i - half);

            // One length is added to negative indices before the modulo, which also wraps values
            // past the end.
            if (underlyingColorIdx < 0)
                underlyingColorIdx += colors.Length;

            underlyingColorIdx = underlyingColorIdx % colors.Length;

            Debug.Log("Returning color index " + underlyingColorIdx + " from color tracker index " + i);

            return underlyingColorIdx;
        }

        public void SelectOption(ColorSwatch option)
        {
            for (int i = 0; i < colors.Length; ++i)
            {
                // Every match assigns the selection, so with duplicates the last match wins.
                if (colors[i] == option)
                {
                    selectionIdx = i;
                }
            }
        }

        public void SelectColorTracker(int i)
        {
            // Clicking a slot selects the color it shows, and that color then moves to the centre
            // slot.
            selectionIdx = ColorIndexFromColorTrackerIndex(i);
        }

        public override void ClearOptions()
        {
            colors = null;
        }

        protected override int GetOptionCount()
        {
            // Wrap-around in the base class uses the color count, not the slot count.
            return colors.Length;
        }
    }
}
