/*
 * Lets the user pick three heraldry colours (primary, secondary, accent) from three horizontal
 * scroll selectors, each filled with the same sorted list of "Heraldry"-tagged swatches loaded
 * from Resources. SetData stores the requested swatch ids and a change callback, then starts a
 * coroutine that unhooks and clears the selectors, defaults the selected swatches to the first
 * entry, waits half a second and then calls LoadColorOptions. LoadColorOptions fills the
 * selectors, selects the swatches whose names match the stored ids, rehooks the change handler and
 * runs RefreshSelectedColors once. Each selector's selection index is read as an index into the
 * matching static swatch array, so the options must keep the array's order.
 */
using System.Collections;
using BattleTech.Rendering.MechCustomization;
using UnityEngine;
using UnityEngine.Events;

namespace BattleTech.UI
{
    public class HeraldryColorPickerWidget : MonoBehaviour
    {
        [SerializeField] HorizontalScrollSelectorColor primaryColorPicker;
        [SerializeField] HorizontalScrollSelectorColor secondaryColorPicker;
        [SerializeField] HorizontalScrollSelectorColor accentColorPicker;

        public ColorSwatch selectedPrimaryColor;
        public ColorSwatch selectedSecondaryColor;
        public ColorSwatch selectedAccentColor;

        public string selectedPrimaryColorId;
        public string selectedSecondaryColorId;
        public string selectedAccentColorId;

        /// <summary>
        /// Static caches shared by every instance, filled lazily by the getters below; each holds
        /// its own array even though all three are built the same way.
        /// </summary>
        static ColorSwatch[] _primarySwatches;
        static ColorSwatch[] _secondarySwatches;
        static ColorSwatch[] _accentSwatches;

        UnityAction OnColorChangedCB;

        public static ColorSwatch[] primarySwatches
        {
            get {
                if (_primarySwatches == null)
                {
                    // The field briefly holds the raw load and is then replaced by the filtered,
                    // sorted array. An empty filter result is cached as an empty array and not
                    // retried, and ResetColorOptions reads element 0, so at least one tagged
                    // swatch must exist.
                    _primarySwatches = Resources.LoadAll<ColorSwatch>("Swatches");
                    var list = Portraits.PortraitSettings.SwatchesWithTag("Heraldry", _primarySwatches);
                    list.Sort();
                    _primarySwatches = list.ToArray();
                }
                return _primarySwatches;
            }
        }
        public static ColorSwatch[] secondarySwatches
        {
            get {
                if (_secondarySwatches == null)
                {
                    _secondarySwatches = Resources.LoadAll<ColorSwatch>("Swatches");
                    var list = Portraits.PortraitSettings.SwatchesWithTag("Heraldry", _secondarySwatches);
                    list.Sort();
                    _secondarySwatches = list.ToArray();
                }
                return _secondarySwatches;
            }
        }
        public static ColorSwatch[] accentSwatches
        {
            get {
                if (_accentSwatches == null)
                {
                    _accentSwatches = Resources.LoadAll<ColorSwatch>("Swatches");
                    var list = Portraits.PortraitSettings.SwatchesWithTag("Heraldry", _accentSwatches);
                    list.Sort();
                    _accentSwatches = list.ToArray();
                }
                return _accentSwatches;
            }
        }

        public void SetData(string selectedPrimaryColorId, string selectedSecondaryColorId, string selectedAccentColorId, UnityAction OnColorChanged)
        {
            this.selectedPrimaryColorId = selectedPrimaryColorId;
            this.selectedSecondaryColorId = selectedSecondaryColorId;
            this.selectedAccentColorId = selectedAccentColorId;

            OnColorChangedCB = OnColorChanged;

            // The ids and callback must be stored before the coroutine starts, because
            // LoadColorOptions reads them only after the delay.
            StartCoroutine(ResetColorOptions(LoadColorOptions));
        }

        IEnumerator ResetColorOptions(UnityAction onComplete = null)
        {
            // A new UnityAction for the same method compares equal to the one added earlier, so
            // this detaches it; without this, repeated SetData calls would stack handlers and fire
            // the callback several times per change.
            primaryColorPicker.onValueChanged -= new UnityAction(RefreshSelectedColors);
            secondaryColorPicker.onValueChanged -= new UnityAction(RefreshSelectedColors);
            accentColorPicker.onValueChanged -= new UnityAction(RefreshSelectedColors);

            primaryColorPicker.ClearOptions();
            secondaryColorPicker.ClearOptions();
            accentColorPicker.ClearOptions();

            selectedPrimaryColor = primarySwatches[0];
            selectedSecondaryColor = secondarySwatches[0];
            selectedAccentColor = accentSwatches[0];

            // During this half-second window the swatch fields hold element 0 while the id fields
            // already hold the requested ids.
            yield return new WaitForSeconds(0.5f);

            if (onComplete != null)
            {
                onComplete();
            }
        }

        void LoadColorOptions()
        {
            primaryColorPicker.AddOptions(primarySwatches);
            secondaryColorPicker.AddOptions(secondarySwatches);
            accentColorPicker.AddOptions(accentSwatches);

            // Selection happens before the handlers are rehooked, so these selections cannot reach
            // RefreshSelectedColors through the event; the explicit call below syncs the fields
            // and fires the callback exactly once.
            ResetSelectedColors(selectedPrimaryColorId, selectedSecondaryColorId, selectedAccentColorId);

            primaryColorPicker.onValueChanged += new UnityAction(RefreshSelectedColors);
            secondaryColorPicker.onValueChanged += new UnityAction(RefreshSelectedColors);
            accentColorPicker.onValueChanged += new UnityAction(RefreshSelectedColors);

            RefreshSelectedColors();
        }

        /// <summary>
        /// Matches by swatch asset name and takes the first match; if an id is null or matches
        /// nothing, that selector keeps its current selection.
        /// </summary>
        public void ResetSelectedColors(string primaryColorId, string secondaryColorId, string accentColorId)
        {
            for (int i = 0; i < primarySwatches.Length; i++)
            {
                if (primarySwatches[i].name == primaryColorId)
                {
                    primaryColorPicker.SelectOption(primarySwatches[i]);
                    break;
                }
            }

            for (int i = 0; i < secondarySwatches.Length; i++)
            {
                if (secondarySwatches[i].name == secondaryColorId)
                {
                    secondaryColorPicker.SelectOption(secondarySwatches[i]);
                    break;
                }
            }

            for (int i = 0; i < accentSwatches.Length; i++)
            {
                if (accentSwatches[i].name == accentColorId)
                {
                    accentColorPicker.SelectOption(accentSwatches[i]);
                    break;
                }
            }
        }

        /// <summary>
        /// Example: primaryColorPicker.selectionIdx 2 sets selectedPrimaryColor to
        /// primarySwatches[2] and selectedPrimaryColorId to that swatch's name, so the id fields
        /// always follow the selectors rather than the ids passed to SetData.
        /// </summary>
        void RefreshSelectedColors()
        {
            selectedPrimaryColor = primarySwatches[primaryColorPicker.selectionIdx];
            selectedSecondaryColor = secondarySwatches[secondaryColorPicker.selectionIdx];
            selectedAccentColor = accentSwatches[accentColorPicker.selectionIdx];

            selectedPrimaryColorId = selectedPrimaryColor.name;
            selectedSecondaryColorId = selectedSecondaryColor.name;
            selectedAccentColorId = selectedAccentColor.name;

            if (OnColorChangedCB != null) OnColorChangedCB();
        }

        public void OnPooled()
        {
        }
    }
}
