/*
 * Edits an existing pilot's names, pronoun, portrait and, optionally, voice in a popup, and writes
 * the edits back to the pilot's definition on save. OnAddedToHierarchy hooks the name panel's
 * blank and not-blank callbacks, which keep validNames and the save button in step.
 * LoadTextSelectorOptions builds the voice map that LoadPilot, PlayVO, IsDirty and Save all read
 * through GetVoiceId. LoadPilot must run before IsDirty or Save, since both read the stored pilot.
 * Saving renders a new medium portrait and hands it to the callback set with
 * SetRenderedPortraitCallback.
 */
using System;
using System.Collections.Generic;
using BattleTech.Portraits;
using BattleTech.UI.TMProWrapper;
using ZENVORIA;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_mechWarriorCustomizationPopup")]
    public class SGBarracksMWCustomizationPopup : SGCharacterCreationPortraitCustomization
    {
        [SerializeField, Header("POPUP SPECIFIC")]
        private SGCharacterCreationNamePanel namePanel;
        [SerializeField]
        private HorizontalScrollSelectorText voiceSelector;
        [SerializeField]
        private GameObject voiceSelectorPanelObject;
        [SerializeField]
        private ZENVORIAButton saveButton;

        public Pilot pilot { get; private set; }

        /// <summary>
        /// Optional receiver for the portrait rendered in Save; while it is null, nothing is
        /// notified.
        /// </summary>
        private System.Action<RenderedPortraitResult> renderCb;
        /// <summary>
        /// Set only by the name panel's callbacks; Save does nothing while it is false.
        /// </summary>
        private bool validNames;
        /// <summary>
        /// Maps each voice option string to its index in the non-binary option list, so selector
        /// indices and voice ids convert both ways. Example: options A, B, C give A→0, B→1, C→2,
        /// and selector index 1 reads back as B.
        /// </summary>
        private Dictionary<string, int> voiceIdMap = new Dictionary<string, int>();

        public void SetRenderedPortraitCallback(System.Action<RenderedPortraitResult> callback)
        {
            this.renderCb = callback;
        }

        public override void OnAddedToHierarchy()
        {
            base.OnAddedToHierarchy();

            // Blank and non-blank name events drive validNames and the save button; they are
            // assigned before LoadOptions, so any event raised while loading already reaches them.
            this.namePanel.OnNameIsBlank = new System.Action(this.InvalidNameAction);
            this.namePanel.OnNameIsNotBlank = new System.Action(this.ValidNamesAction);
            this.namePanel.LoadOptions();
        }

        protected override void LoadTextSelectorOptions()
        {
            base.LoadTextSelectorOptions();

            SimGameState simulation = LazySingletonBehavior<UnityGameInstance>.Instance.Game.Simulation;

            var genderedOptionsList = simulation.DataManager.GenderedOptionsListDefs.Get(simulation.Constants.Pilot.PilotVoices);

            // The map is filled only while the selector has no options, and only the non-binary
            // list supplies it. Dictionary.Add throws on a key already present, so the option list
            // must hold no repeated strings.
            if (voiceSelector.options.Count == 0)
            {
                List<string> options = genderedOptionsList.GetAllOptionsForGender(Gender.NonBinary);
                for (int i = 0; i < options.Count; i++)
                {
                    voiceIdMap.Add(options[i], i);
                }

                // The selector gets one placeholder per option; its selectionIdx is turned back
                // into a voice id through GetVoiceId.
                voiceSelector.SetPlaceholderOptions(genderedOptionsList.GetAllOptionsForGender(Gender.NonBinary).Count);
            }
        }

        protected override void AddCallbacks()
        {
            // Both outcomes of the portrait editor pool the popup; a completed customization first
            // marks the portrait settings as custom.
            dem.AddSubscriber(MessageCenterMessageType.CharacterPortraitCustomizationCancelled, msg => this.Pool(false));
            dem.AddSubscriber(MessageCenterMessageType.CharacterPortraitCustomized, msg =>
            {
                this.portraitSettings.BecomeCustom();
                this.Pool(false);
            });
        }

        /// <summary>
        /// Copies the pilot's current values into the controls. When useVoice is false, the voice
        /// panel is hidden, and IsDirty and Save then skip the voice entirely. When it is true, the
        /// pilot's voice must be a key in voiceIdMap, or the indexer throws KeyNotFoundException.
        /// </summary>
        public void LoadPilot(Pilot pilot, bool useVoice)
        {
            this.pilot = pilot;
            voiceSelectorPanelObject.SetActive(useVoice);

            if (useVoice)
            {
                int voiceIdx = voiceIdMap[pilot.pilotDef.Voice];
                voiceSelector.SelectOption(voiceIdx);
            }
            namePanel.firstName.SetText(pilot.pilotDef.Description.FirstName);
            namePanel.lastName.SetText(pilot.pilotDef.Description.LastName);
            namePanel.callsign.SetText(pilot.pilotDef.Description.Callsign);
            // Pronoun index: Male gives 0, Female gives 1, and any other gender gives 2.
            namePanel.pronounSelector.Select((pilot.pilotDef.Description.Gender == Gender.Male) ? 0 : ((pilot.pilotDef.Description.Gender == Gender.Female) ? 1 : 2));
            LoadPortraitSettings(pilot.pilotDef.PortraitSettings);
            // Runs after all three names and the portrait are set, so it works on the loaded
            // values.
            namePanel.OnInputFieldsUpdated();
        }

        public void PlayVO()
        {
            SGBarracksDossierPanel.PlayVO(GetVoiceId(voiceSelector.selectionIdx));
        }

        /// <summary>
        /// Reverse lookup by a linear scan over the map; an index with no entry yields the literal
        /// string NOT FOUND.
        /// </summary>
        private string GetVoiceId(int voiceIdx)
        {
            foreach (var item in voiceIdMap)
            {
                if (item.Value == voiceIdx)
                {
                    return item.Key;
                }
            }

            return "NOT FOUND";
        }

        /// <summary>
        /// True when any name field, the chosen gender or the portrait settings differ from the
        /// pilot definition. The voice is compared only while its panel is active, so a hidden
        /// panel never makes the popup dirty.
        /// </summary>
        protected override bool IsDirty() => namePanel.firstName.text != pilot.pilotDef.Description.FirstName || namePanel.lastName.text != pilot.pilotDef.Description.LastName || namePanel.callsign.text != pilot.pilotDef.Description.Callsign || namePanel.gender != pilot.pilotDef.Description.Gender || !portraitSettings.Equals(pilot.pilotDef.PortraitSettings) || voiceSelectorPanelObject.activeSelf && GetVoiceId(voiceSelector.selectionIdx) != pilot.pilotDef.Voice;

        public override void Save()
        {
            // Invalid names block the whole save, matching the disabled save button.
            if (!this.validNames)
            {
                return;
            }
            // Read before the setters below overwrite the callsign; after them, the comparison
            // would always be equal.
            bool callsignChanged = false;
            if (pilot.pilotDef.Description.Callsign != namePanel.callsign.text)
            {
                callsignChanged = true;
            }
            this.pilot.pilotDef.Description.SetFirstName(this.namePanel.firstName.text);
            this.pilot.pilotDef.Description.SetLastName(this.namePanel.lastName.text);
            this.pilot.pilotDef.Description.SetCallsign(this.namePanel.callsign.text);
            // The pilot's name is set to the callsign, not to the first and last names.
            this.pilot.pilotDef.Description.SetName(this.namePanel.callsign.text);
            this.pilot.pilotDef.Description.SetGender(this.namePanel.gender);
            // The voice is written only when the panel was shown for this pilot; otherwise the
            // stored voice is left untouched.
            if (voiceSelectorPanelObject.activeSelf)
            {
                string newVoiceId = GetVoiceId(voiceSelector.selectionIdx);
                pilot.pilotDef.SetVoice(newVoiceId);
            }
            this.pilot.pilotDef.PortraitSettings = this.portraitSettings.Copy();
            // Runs after every description field is set, so it works on the new values.
            this.pilot.pilotDef.Description.InlineInterpolate(LazySingletonBehavior<UnityGameInstance>.Instance.Game.Simulation.Context);
            // Renders only the medium size. The callback stores the result in the portrait manager
            // under the portrait description's id, then passes it to renderCb when one is set.
            LazySingletonBehavior<UnityGameInstance>.Instance.Game.Simulation.DataManager.PortraitManager.GeneratePortraitTexture(portraitSettings, result =>
            {
                this.pilot.pilotDef.Dispose();
                LazySingletonBehavior<UnityGameInstance>.Instance.Game.Simulation.DataManager.PortraitManager[portraitSettings.Description.Id] = result;
                if (this.renderCb != null)
                {
                    this.renderCb(result);
                }
            }, null, new PortraitManager.PortraitSizes[] { PortraitManager.PortraitSizes.MEDIUM });
            base.Save();
            // Uses the flag captured before the update, so the timeline is refreshed only when the
            // callsign actually changed.
            if (callsignChanged)
            {
                LazySingletonBehavior<UnityGameInstance>.Instance.Game.Simulation.RoomManager.RefreshTimeline();
            }
        }

        public void InvalidNameAction()
        {
            this.saveButton.SetState(ButtonState.Disabled);
            this.validNames = false;
        }

        public void ValidNamesAction()
        {
            // Saving stays disabled while the default portrait shows, yet validNames still becomes
            // true, so the portrait does not block Save itself.
            if (!this.portraitRenderPanel.showingDefaultPortrait)
            {
                this.saveButton.SetState(ButtonState.Enabled);
            }
            this.validNames = true;
        }
    }
}
