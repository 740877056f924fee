/*
 * One row in the save slot list, showing a save's name, date, time of day and length in days, with
 * overlays that block or explain loading. SetData runs the checks in a fixed order: newer build,
 * reject list, missing content packs, missing mods. The first match decides which overlay shows,
 * and a save that passes all of them shows none. With test tools enabled, blocked rows put version
 * and build details on the overlay's tooltip, while loadable rows put them on a tooltip on the row
 * itself. Load and delete requests go to the enclosing load screen.
 */
using System;
using BattleTech.Save;
using BattleTech.Save.SaveGameStructure;
using BattleTech.UI.Tooltips;
using BattleTech.UI.TMProWrapper;
using ZENVORIA;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
    public class SGSaveGameListViewItem : ZENVORIAAlphaListViewItem
    {
        [SerializeField] protected List<GameObject> backgroundFills = new List<GameObject>();

        //The Text is inherited from ZENVORIAAlphaListViewItem
        [SerializeField] LocalizableText saveNameText { get { return Text; } }
        [SerializeField] private Image cloudIcon;
        [SerializeField] private Image saveIcon;
        [SerializeField] private LocalizableText dateText;
        [SerializeField] private LocalizableText timeText;
        [SerializeField] private LocalizableText durationText;

        [SerializeField] private ZENVORIAButton deleteButton;

        /// <summary>
        /// Set by SetData. LoadMe, Delete, DisplayMissingModUI and SetDebugSaveInfo all read it.
        /// </summary>
        private SlotModel slot;

        /// <summary>
        /// Optional in the prefab: SetData checks it for null before toggling it.
        /// </summary>
        [SerializeField] GameObject permanentSaveOverlay;
        /// <summary>
        /// The gameObject containing the UI that signifies this save is invalid due to the Product Version and Build Number not allowing it to be loaded.
        /// </summary>
        [SerializeField] GameObject versionNotSupportedOverlay;
        /// <summary>
        /// The text that displays the reason this save is invalid
        /// </summary>
        [SerializeField] LocalizableText versionNotSupportedOverlayText;

        /// <summary>
        /// The UI that appears for missing/unloaded mods
        /// </summary>
        [SerializeField] GameObject modsNotInstalledOverlay;



        private SGLoadSavedGameScreen _screen;

      
        const string missingModTitle = "Mods are Missing or not Enabled";

        /// <summary>
        /// Found in the parent hierarchy on first use and cached for Delete. LoadMe instead looks
        /// up the screen each time.
        /// </summary>
        private SGLoadSavedGameScreen screen
        {
            get
            {
                if (!_screen)
                {
                    _screen = GetComponentInParent<SGLoadSavedGameScreen>();
                }

                return _screen;
            }
        }

        public void LoadMe()
        {
            var parent = GetComponentInParent<SGLoadSavedGameScreen>();
            parent.BeginLoad(slot);
        }

        public void SetData(SlotModel slot)
        {
            this.slot = slot;
            saveNameText.SetAutoLocalize(false);
            saveNameText.SetText(slot.GetDisplayText());

            dateText.SetText(slot.SaveTime.ToLocalTime().ToString(Localize.Date.shortPattern));
            timeText.SetText(TimeOfDayString(slot.SaveTime.ToLocalTime().TimeOfDay));

            // Duration is turned into a string before being put into the "{0} days" pattern.
            durationText.SetText("{0} days", slot.Duration.ToString());
            transform.localScale = Vector3.one;

            // Checking if save version is newer than current build
            if (slot.WasCreatedOnNewerBuild())
            {
                // Passing null removes any debug tooltip from the row, because the overlay's own
                // tooltip gets the debug details instead.
                if (DebugBridge.TestToolsEnabled)
                    DebugSaveInfo(null);

                string productVersion = slot.ProductVersion;
                // The version that made the save is put into the localized "Requires Version"
                // text.
                string tooltip = Localize.Strings.T("Requires Version {0}", productVersion);
                SetVersionNotSupportedText(slot, tooltip);

                modsNotInstalledOverlay.SetActive(false);
            }
            // Checking if save version is on our reject list
            else if (slot.IsOnRejectList())
            {
                if (DebugBridge.TestToolsEnabled)
                    DebugSaveInfo(null);

                string tooltip = "INCOMPATIBLE";
                SetVersionNotSupportedText(slot, tooltip);

                modsNotInstalledOverlay.SetActive(false);
            }
            // Checking if this save requires a content pack (e.g. BSDLC1)
            else if (!slot.OwnsAllRequiredContentPacks())
            {
                if (DebugBridge.TestToolsEnabled)
                    DebugSaveInfo(null);

                // Joins the pack names with ", ". For example ["A", "B"] becomes "A, B", and the
                // joined string is then localized as one piece.
                List<string> requiredContentPacks = slot.RequiredContentPacks();
                int packsNumber = requiredContentPacks.Count;
                StringBuilder buffer = new StringBuilder();

                for (int i = 0; i < packsNumber; i++)
                {
                    string pack = requiredContentPacks[i];
                    buffer.Append(pack);

                    if (i + 1 < packsNumber)
                        buffer.Append(", ");
                }

                string tooltip = string.Format(Localize.Strings.T("Requires Content Pack(s): {0}"),
                    Localize.Strings.T(buffer.ToString()));
                SetVersionNotSupportedText(slot, tooltip);

                modsNotInstalledOverlay.SetActive(false);
            }
            // Checking if this save requires mods (i.e. Our Version string is modified)
            else if (!slot.AreRequiredModsInstalled())
            {
                // This branch reads the row's slot field, so the mods overlay is shown, while the
                // version overlay is hidden by passing null.
                SetModsMissingOverlay();
                SetVersionNotSupportedText(null, string.Empty);
            }
            // Most of our saves will be here
            else
            {
                SetVersionNotSupportedText(null, string.Empty);
                modsNotInstalledOverlay.SetActive(false);

                // Only loadable saves get the debug tooltip on the row itself.
                if (DebugBridge.TestToolsEnabled)
                    DebugSaveInfo(slot);
            }

            if (permanentSaveOverlay != null)
                permanentSaveOverlay.SetActive(slot.IsPermanentSave);
        }

        private string TimeOfDayString(TimeSpan time)
        {
            StringBuilder buffer = new StringBuilder();

            // Each part is padded to two digits. For example, 9 h 5 min 3 s gives "09:05:03".
            buffer.Append(string.Format("{0:D2}", time.Hours));
            buffer.Append(":");
            buffer.Append(string.Format("{0:D2}", time.Minutes));
            buffer.Append(":");
            buffer.Append(string.Format("{0:D2}", time.Seconds));

            return buffer.ToString();
        }

        public void Delete()
        {
            screen.DeleteSave(slot);
        }

        /// <summary>
        /// Sets the UI texts for the version not supported overlay
        /// </summary>
        /// <param name="slot">The save slot that contains the version number</param>
        private void SetVersionNotSupportedText(SlotModel slot, string text)
        {
            // Without the text component nothing is changed, not even the overlay's visibility.
            if (versionNotSupportedOverlayText == null)
            {
                Debug.LogError($"Version Not Supported overlay is missing in SaveGameListViewItem and should be here.");
                return;
            }

            // A null slot means no version problem, so the overlay is hidden and the text is left
            // unchanged.
            if (slot == null)
            {
                versionNotSupportedOverlay.SetActive(false);
                return;
            }

            versionNotSupportedOverlay.SetActive(true);
            versionNotSupportedOverlayText.SetText(text);

            // SetDebugSaveInfo reads the row's slot field, not this parameter. If the overlay has
            // no ZENVORIATooltip, nothing is set.
            if(DebugBridge.TestToolsEnabled)
            {
                ZENVORIATooltip tooltip = versionNotSupportedOverlay.GetComponent<ZENVORIATooltip>();
                SetDebugSaveInfo(tooltip);
            }
        }

        // Called when clicking on the mods required overlay. Mods are either missing or not enabled(and therefore not loaded)
        // This function will construct a popup with what mods needs to be added/enabled
        public void DisplayMissingModUI()
        {
            // Lists each missing mod on its own line with a leading dash. For example, mods A and
            // B give "-A\n-B\n" after the header. A null list shows no popup.
            List<string> modList = slot.GetMissingModIDs();
            if (modList == null)
                return;

            string warningText = "The following Mods are needed:\n\n";

            foreach (var mod in modList)
            {
                string modText = $"-{mod}\n";
                warningText += modText;
            }

            // Popup: Mods are Needed
            var popup = GenericPopupBuilder.Create(missingModTitle, warningText);
         
            popup.Render();
        }

        private void SetModsMissingOverlay()
        {
            if (modsNotInstalledOverlay == null)
            {
                Debug.LogError($"Mods Missing overlay is missing in SaveGameListViewItem and should be here.");
                return;
            }

            // The slot field is checked here, not a parameter, so SetData always has a slot set
            // before this runs.
            if (slot == null)
            {
                modsNotInstalledOverlay.SetActive(false);
                return;
            }

            modsNotInstalledOverlay.SetActive(true);
        }

        /// <summary>
        /// With a null slot, any existing row tooltip is destroyed. With a slot, a tooltip is added
        /// if needed and then filled.
        /// </summary>
        private void DebugSaveInfo(SlotModel slot)
        {
            // Getting current ZENVORIATooltip (or adding one if it does not exist)
            ZENVORIATooltip tooltip = gameObject.GetComponent<ZENVORIATooltip>();
            if(tooltip == null)
            {
                if (slot != null)
                    tooltip = gameObject.AddComponent<ZENVORIATooltip>();
                else
                    return;
            }
            else if(slot == null)
            {
                GameObject.Destroy(tooltip);
                return;
            }

            SetDebugSaveInfo(tooltip);
        }

        private void SetDebugSaveInfo(ZENVORIATooltip tooltip)
        {
            if (tooltip == null)
                return;

            // Older saves may lack a product version, a build number or a content pack list, so
            // readable placeholders take their place.
            string productVersion = string.IsNullOrEmpty(slot.ProductVersion) ? "OLD SAVE - PRODUCT VERSION NOT INCLUDED" : slot.ProductVersion;
            string buildNumber = string.IsNullOrEmpty(slot.BuildNumber) ? "OLD SAVE - BUILD NUMBER NOT INCLUDED" : slot.BuildNumber;

            List<string> requiredContentPacks = slot.RequiredContentPacks();
            Localize.Text contentPacksString = new Localize.Text();
            contentPacksString.AppendLine("Required Content Packs:");

            if (requiredContentPacks == null)
            {
                contentPacksString.AppendLine("OLD SAVE - REQUIRED CONTENT PACKS NOT INCLUDED");
            }
            else
            {
                foreach (var pack in requiredContentPacks)
                {
                    contentPacksString.Append("\t");
                    contentPacksString.AppendLine(pack);
                }
            }

            string title = slot.GetDisplayText();
            // The tooltip body has four parts in order: file ID, product version, build number and
            // the content pack block.
            string info = string.Format("{0}\n{1}\n{2}\n{3}", slot.FileID, productVersion, buildNumber, contentPacksString);

            // The debug text is wrapped in a description def because the tooltip's state data
            // takes an object to display.
            BaseDescriptionDef def = new BaseDescriptionDef(null, title, info, null);
            ZENVORIATooltipStateData stateData = new ZENVORIATooltipStateData();
            stateData.SetObject(def);

            tooltip.SetDefaultStateData(stateData);
        }
    }
}
