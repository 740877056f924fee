/*
 * Fills a MechWarrior dossier card from a Pilot and the current SimGameState: portrait, away or
 * morale status, names, health pips, salary, specialization, veteran and ronin icons, primary
 * abilities and their tooltips. SGBarracksMWDetailPanel calls SetPilot and passes itself as the
 * owner. The dismiss button then opens a confirmation popup, and on confirm it hands the dismissal
 * back to that owner through OnDismissPiot. Tooltip data comes from string IDs built here and
 * looked up as BaseDescriptionDefs in the game's DataManager. PlayVO keeps one static flag, shared
 * by all instances, so consecutive pilot voice lines alternate between the dark and light dialog
 * switches.
 */
using System;
using System.Collections.Generic;
using BattleTech.Portraits;
using BattleTech.UI.TMProWrapper;
using BattleTech.UI.Tooltips;
using DG.Tweening;
using ZENVORIA;
using Localize;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using SVGImporter;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_SIM_mwDossier")]
    public class SGBarracksDossierPanel : UIModule
    {
        [SerializeField]
        private Image portrait;
        [SerializeField]
        private SVGImage editIcon;

        [SerializeField]
        private GameObject injureBackground;
        [SerializeField]
        private GameObject timeoutBackground;
        [SerializeField]
        private GameObject highSpiritBackground;
        [SerializeField]
        private GameObject lowSpiritBackground;
        [SerializeField]
        private GameObject goneBackground;

        [SerializeField]
        private LocalizableText injuredText;
        [SerializeField]
        private LocalizableText timeoutText;
        [SerializeField]
        private LocalizableText highSpiritText;
        [SerializeField]
        private LocalizableText lowSpiritText;
        [SerializeField]
        private LocalizableText goneText;

        [SerializeField]
        private LocalizableText callsign;
        [SerializeField]
        private LocalizableText firstName;
        [SerializeField]
        private LocalizableText lastName;

        /// <summary>
        /// One pip per health point; SetPilot shows the first Health entries and hides the rest.
        /// </summary>
        [SerializeField]
        private List<GameObject> healthList;
        [SerializeField]
        private LocalizableText healthText;

        [SerializeField]
        private LocalizableText expenditureLevel;
        [SerializeField]
        private LocalizableText salary;

        [SerializeField]
        private HBSDOTweenButton dismissButton;

        [SerializeField]
        private GameObject specializationGroup;
        [SerializeField]
        private LocalizableText specializationText;

        /// <summary>
        /// Parallel by index to abilityFrames; SetPilot indexes abilityFrames with every index of
        /// abilities, so it needs at least as many frames as icons.
        /// </summary>
        [SerializeField]
        private List<SVGImage> abilities;
        [SerializeField]
        private List<GameObject> abilityFrames;

        [SerializeField]
        private SVGImage veteranIcon;

        [SerializeField]
        private SVGImage roninIcon;

        [SerializeField]
        private HBSDOTweenButton customizeButton;
        /// <summary>
        /// Owner panel stored by SetPilot; ConfirmDismiss calls back into it, so SetPilot must run
        /// before the dismiss button is used.
        /// </summary>
        private SGBarracksMWDetailPanel details;

        /// <summary>
        /// The three single tooltip references and each AbilityReferences entry are null-checked
        /// before use, so the prefab may leave them unassigned.
        /// </summary>
        [Header("TooltipReferences")]
        [SerializeField]
        ZENVORIATooltip VeteranReference;
        [SerializeField]
        ZENVORIATooltip TypeReference;
        [SerializeField]
        ZENVORIATooltip SpecializationReference;
        [SerializeField]
        List<ZENVORIATooltip> AbilityReferences;

        public void SetCustomizeButtonEnabled(bool isCustomizable)
        {
            this.customizeButton.SetState(isCustomizable ? ButtonState.Enabled : ButtonState.Disabled, false);
        }

        /// <summary>
        /// Rebuilds every part of the card for p; isThumb picks the thumbnail portrait over the
        /// full one, and isDissmissable shows or hides the dismiss button.
        /// </summary>
        public void SetPilot(Pilot p, SGBarracksMWDetailPanel details, bool isDissmissable, bool isThumb)
        {
            this.details = details;

            SimGameState simState = UnityGameInstance.BattleTechGame.Simulation;
            // SetPilot runs again each time a pilot is shown, so listeners are cleared first;
            // otherwise every call would add another handler and one click would open several
            // popups.
            this.dismissButton.OnClicked.RemoveAllListeners();
            this.dismissButton.OnClicked.AddListener(this.OnDismissClick);

            this.SetCustomizeButtonEnabled(p.pilotDef.IsCustomizable);

            this.portrait.sprite = isThumb ? p.GetPortraitSpriteThumb() : p.GetPortraitSprite();
            this.editIcon.gameObject.SetActive(false);

            // Injury wins over timeout: a pilot with Injuries 2 and TimeoutRemaining 3 gets only
            // the injured background. Only the chosen status's label is stored in
            // timeoutLocalizedText and filled in further down.
            AwayStatus awayStatus = AwayStatus.None;
            LocalizableText timeoutLocalizedText = null;
            if (p.Injuries > 0)
            {
                awayStatus = AwayStatus.Injury;
                timeoutLocalizedText = this.injuredText;
            }
            else if (p.pilotDef.TimeoutRemaining > 0)
            {
                awayStatus = AwayStatus.Timeout;
                timeoutLocalizedText = this.timeoutText;
            }
            this.injureBackground.SetActive(awayStatus == AwayStatus.Injury);
            this.timeoutBackground.SetActive(awayStatus == AwayStatus.Timeout);
            this.goneBackground.SetActive(awayStatus == AwayStatus.Gone);
            // Both morale backgrounds are reset so a reused card doesn't keep the previous pilot's
            // morale badge.
            this.highSpiritBackground.SetActive(false);
            this.lowSpiritBackground.SetActive(false);

            // Morale shows only when the pilot isn't away, and high is checked first, so a pilot
            // carrying both tags shows only high; the number is the remaining length of that
            // temporary tag.
            if (awayStatus == AwayStatus.None)
            {
                if (p.pilotDef.PilotTags.Contains("pilot_morale_high"))
                {
                    this.highSpiritBackground.SetActive(true);
                    this.highSpiritText.SetText(simState.GetTemporaryTagLength(p, "pilot_morale_high").ToString());
                }
                else if (p.pilotDef.PilotTags.Contains("pilot_morale_low"))
                {
                    this.lowSpiritBackground.SetActive(true);
                    this.lowSpiritText.SetText(simState.GetTemporaryTagLength(p, "pilot_morale_low").ToString());
                }
            }

            if (timeoutLocalizedText != null)
            {
                // One remaining-time lookup fills whichever of the injured or timeout labels was
                // chosen above.
                timeoutLocalizedText.SetText(simState.GetPilotTimeoutTimeRemaining(p).ToString());
            }

            // Names are shown exactly as stored, so auto-localization is turned off before setting
            // them.
            this.callsign.SetAutoLocalize(false);
            this.firstName.SetAutoLocalize(false);
            this.lastName.SetAutoLocalize(false);

            this.callsign.SetText(p.Callsign);
            this.firstName.SetText(p.pilotDef.Description.FirstName);
            this.lastName.SetText(p.pilotDef.Description.LastName);

            int currentHealth = p.Health;
            this.healthText.SetText(currentHealth.ToString());
            // With Health 3 and five pips, indices 0 to 2 are shown and 3 to 4 hidden.
            for (int i = 0; i < this.healthList.Count; i++)
            {
                this.healthList[i].SetActive(i < currentHealth);
            }

            this.expenditureLevel.SetText("({0})", simState.ExpenditureLevel.ToString());
            this.salary.SetText(simState.GetMechWarriorSalary(p.pilotDef));

            this.dismissButton.gameObject.SetActive(isDissmissable);

            // The group shows only when the primary stat string is non-empty; the tooltip ID is
            // built from the full expertise string, so an expertise S looks up TypeMechWarriorS.
            bool isPrimarySpecialized = !string.IsNullOrEmpty(simState.GetPrimaryPilotStatString(p));
            specializationGroup.SetActive(isPrimarySpecialized);
            if (isPrimarySpecialized)
            {
                string statString = simState.GetPilotFullExpertise(p);
                this.specializationText.SetText(statString);

                if (SpecializationReference != null)
                {
                    string specID = "TypeMechWarrior" + statString;
                    if (!(string.IsNullOrEmpty(specID) || !UnityGameInstance.BattleTechGame.DataManager.BaseDescriptionDefs.Exists(specID)))
                    {
                        BaseDescriptionDef desc = UnityGameInstance.BattleTechGame.DataManager.BaseDescriptionDefs.Get(specID);
                        SpecializationReference.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(desc));
                    }
                    else
                    {
                        // A missing def logs the ID and clears the tooltip so no earlier pilot's
                        // specialization lingers.
                        Debug.Log("Could not find " + specID + " in DataManager");
                        SpecializationReference.ClearObjects();
                    }
                }
            }
            else if (SpecializationReference != null)
            {
                // Not specialized: cleared for the same reason, so a reused card shows no stale
                // specialization.
                SpecializationReference.ClearObjects();
            }

            SVGAsset veteranAsset = simState.GetPilotVeteranIcon(p);
            // A null icon hides the veteran image entirely.
            veteranIcon.gameObject.SetActive(veteranAsset != null);
            veteranIcon.vectorGraphics = veteranAsset;

            if (VeteranReference != null)
            {
                // The rank is reduced by one before building the ID: rank 2 looks up
                // RankMechWarrior1. If no def exists, the tooltip keeps whatever data it already
                // had.
                int rankIndex = simState.GetPilotRank(p) - 1;
                string rankID = "RankMechWarrior" + rankIndex;
                if (!string.IsNullOrEmpty(rankID) && UnityGameInstance.BattleTechGame.DataManager.BaseDescriptionDefs.Exists(rankID))
                {
                    BaseDescriptionDef desc = UnityGameInstance.BattleTechGame.DataManager.BaseDescriptionDefs.Get(rankID);
                    VeteranReference.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(desc));
                }
            }

            SVGAsset roninAsset = simState.GetPilotRoninIcon(p);
            roninIcon.gameObject.SetActive(roninAsset != null);
            roninIcon.vectorGraphics = roninAsset;

            SetTooltipData(p);

            // Slot i shows primary ability i. With two abilities and three slots, slots 0 and 1
            // get icons, frames and tooltips, and slot 2 only has its frame hidden, its icon left
            // unchanged.
            List<AbilityDef> primaryAbilityDefs = SimGameState.GetPrimaryPilotAbilities(p.pilotDef);
            for (int i = 0; i < abilities.Count; i++)
            {
                if (i < primaryAbilityDefs.Count)
                {
                    abilities[i].vectorGraphics = primaryAbilityDefs[i].AbilityIcon;
                    abilityFrames[i].SetActive(true);

                    // The tooltip list may be shorter than the slots; extra slots simply get no
                    // tooltip.
                    if (i < AbilityReferences.Count && AbilityReferences[i] != null)
                    {
                        AbilityReferences[i].SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(primaryAbilityDefs[i].Description));
                    }
                }
                else
                {
                    abilityFrames[i].SetActive(false);
                }
            }
        }

        /// <summary>
        /// Used as the customization popup's rendered-portrait callback; builds a sprite covering
        /// the whole medium texture with a centered pivot.
        /// </summary>
        internal void UpdatePortrait(RenderedPortraitResult renderResult)
        {
            Texture2D renderedTex = renderResult[PortraitManager.PortraitSizes.MEDIUM];
            this.portrait.sprite = Sprite.Create(renderedTex, new Rect(0f, 0f, renderedTex.width, renderedTex.height), new Vector2(0.5f, 0.5f));
        }

        /// <summary>
        /// Picks one type ID by priority: vanguard, then ronin, then the commander, compared by
        /// reference. Any other pilot returns early and leaves TypeReference unchanged.
        /// </summary>
        public void SetTooltipData(Pilot pilot)
        {
            if (TypeReference != null)
            {
                string specID = null;
                if (pilot.pilotDef.IsVanguard)
                {
                    specID = "UnitMechWarriorKSBacker";
                }
                else if (pilot.pilotDef.IsRonin)
                {
                    specID = "UnitMechWarriorSpecial";
                }
                else if (pilot == UnityGameInstance.BattleTechGame.Simulation.Commander)
                {
                    specID = "UnitMechWarriorCommander";
                }
                else
                {
                    return;
                }

                if (!string.IsNullOrEmpty(specID) && UnityGameInstance.BattleTechGame.DataManager.BaseDescriptionDefs.Exists(specID))
                {
                    BaseDescriptionDef desc = UnityGameInstance.BattleTechGame.DataManager.BaseDescriptionDefs.Get(specID);
                    TypeReference.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(desc));
                }
            }
        }

        /// <summary>
        /// Because of the &amp;&amp; short-circuit, PlayVO isn't called at all for the player
        /// character; for other pilots a voice that fails to play is logged with the pilot's ID.
        /// </summary>
        public void PlayPilotSelectionVO(Pilot p)
        {
            string pilotVoice = p.pilotDef.Voice;
            if (!p.IsPlayerCharacter && !PlayVO(pilotVoice))
            {
                var logger = ZENVORIA.Logging.Logger.GetLogger("ErrorLog.Pilot", ZENVORIA.Logging.LogLevel.Warning);
                logger.LogError("PlayPilotSelectionVO for " + p.pilotDef.Description.Id + " had an invalid pilotVoice string: " + p.pilotDef.Voice);
            }
        }

        /// <summary>
        /// Shared by every dossier panel and flipped after each played line.
        /// </summary>
        static bool lastVOWasLight = false;
        /// <summary>
        /// Stops any playing pilot line, then parses voice as a character-type switch name, and
        /// only on success sets the switches and posts the play event. Returns whether a line
        /// started; null, empty or unparseable voices return false.
        /// </summary>
        public static bool PlayVO(string voice)
        {
            bool voicedPlayed = false;
            if (!string.IsNullOrEmpty(voice))
            {
                WwiseManager.PostEvent<AudioEventList_vo>(AudioEventList_vo.vo_stop_pilots, WwiseManager.GlobalAudioObject, null, null);

                if (!string.IsNullOrEmpty(voice))
                {
                    AudioSwitch_dialog_character_type_pilots typeValue = AudioSwitch_dialog_character_type_pilots.f_pro01;
                    voicedPlayed = Utilities.EnumTryParse<AudioSwitch_dialog_character_type_pilots>(voice, out typeValue);
                    if (voicedPlayed)
                    {
                        WwiseManager.SetSwitch<AudioSwitch_dialog_character_type_pilots>(typeValue, WwiseManager.GlobalAudioObject);
                        WwiseManager.SetSwitch<AudioSwitch_dialog_lines_pilots>(AudioSwitch_dialog_lines_pilots.chosen, WwiseManager.GlobalAudioObject);

                        // First call: the flag is false, so light is set and the flag becomes
                        // true, making the next call use dark.
                        if (lastVOWasLight)
                        {
                            WwiseManager.SetSwitch<AudioSwitch_dialog_dark_light>(AudioSwitch_dialog_dark_light.dark, WwiseManager.GlobalAudioObject);
                        }
                        else
                        {
                            WwiseManager.SetSwitch<AudioSwitch_dialog_dark_light>(AudioSwitch_dialog_dark_light.light, WwiseManager.GlobalAudioObject);
                        }
                        lastVOWasLight = !lastVOWasLight;

                        WwiseManager.PostEvent<AudioEventList_vo>(AudioEventList_vo.vo_play_pilots, WwiseManager.GlobalAudioObject, null, null);
                    }
                }
            }
            return voicedPlayed;
        }

        /// <summary>
        /// The question uses the callsign label's current text, that is, the pilot last passed to
        /// SetPilot. Only Confirm leads to ConfirmDismiss; Cancel and Escape just close the popup.
        /// </summary>
        private void OnDismissClick()
        {
            GenericPopupBuilder popupBuilder = GenericPopupBuilder.Create("Dismiss", Strings.T("Are you sure you wish to dismiss MechWarrior {0}?", new NonLocalizableText(this.callsign.text)));
            popupBuilder.AddButton("Cancel", null, true, null);
            popupBuilder.AddButton("Confirm", new System.Action(this.ConfirmDismiss), true, null);
            popupBuilder.CancelOnEscape();
            popupBuilder.AddFader(ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PopupBackfill, 0f, true);
            popupBuilder.Render();
        }

        private void ConfirmDismiss()
        {
            this.details.OnDismissPiot();
        }

        private enum AwayStatus
        {
            None,
            Injury,
            Timeout,
            Gone
        }
    }
}
