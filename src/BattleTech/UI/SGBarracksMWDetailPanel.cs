/*
 * Hosts a selected pilot's detail view in the barracks: a dossier card, an advancement panel for
 * spending skills and a service panel, with toggles switching between the advancement and service
 * sections. curPilot is the pilot on display, and edits from the advancement panel come back
 * through OnPilotAdvanced as tempPilot. The reset and confirm buttons are enabled only while
 * tempPilot's skills differ from curPilot's. Initialize must run before SetPilot, and SetBarracks
 * before any confirm, dismiss or customize action, since those call back into the barracks widget.
 */
using System;
using BattleTech.Portraits;
using DG.Tweening;
using ZENVORIA;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_SIM_mwDetails-Widget")]
    public class SGBarracksMWDetailPanel : UIModule
    {
        [SerializeField]
        private SGBarracksDossierPanel dossier;
        [SerializeField]
        private SGBarracksAdvancementPanel advancement;
        [SerializeField]
        private SGBarracksServicePanel servicePanel;

        [SerializeField] 
        private HBSDOTweenButton advancementReset;
        [SerializeField] 
        private HBSDOTweenButton advancementConfirm;

        [SerializeField] 
        private HBSDOTweenToggle advancementSectionButton;
        [SerializeField] 
        private HBSDOTweenToggle biographySectionButton;
        [SerializeField] 
        private GameObject advancementSectionGO;
        [SerializeField] 
        private GameObject serviceSectionGO;

        [SerializeField]
        private HBSDOTweenButton customizeButton;

        /// <summary>
        /// curPilot is the committed pilot; tempPilot stays null until an advancement edit arrives
        /// and is cleared again on reset, confirm or a new SetPilot.
        /// </summary>
        private Pilot curPilot;
        private Pilot tempPilot;

        private SimGameState simState;
        private SGBarracksWidget barracks;

        /// <summary>
        /// Listeners are removed before adding so repeated initialization doesn't stack handlers.
        /// </summary>
        public void Initialize(SimGameState state)
        {
            simState = state;
            advancement.Initialize(state, OnPilotAdvanced);
            advancementReset.OnClicked.RemoveAllListeners();
            advancementReset.OnClicked.AddListener(OnPilotReset);
            advancementConfirm.OnClicked.RemoveAllListeners();
            advancementConfirm.OnClicked.AddListener(OnPilotConfirmed);

            servicePanel.Initialize(state);

            advancementSectionButton.OnClicked.RemoveAllListeners();
            advancementSectionButton.OnClicked.AddListener(this.OnSkillsSectionClicked);
            biographySectionButton.OnClicked.RemoveAllListeners();
            biographySectionButton.OnClicked.AddListener(this.OnServiceSectionClicked);
        }

        public void SetBarracks(SGBarracksWidget widget)
        {
            this.barracks = widget;
        }

        public void SetPilot(Pilot p)
        {
            this.curPilot = p;
            this.tempPilot = null;
            DisplayPilot(this.curPilot);
        }

        public void DisplayPilot(Pilot p)
        {
            // Every pilot but the commander, matched by GUID, can be dismissed. The skills toggle
            // is then forced on, so each newly shown pilot opens on the advancement section.
            dossier.SetPilot(p, this, p.GUID != simState.Commander.GUID, false);
            servicePanel.SetPilot(p);
            advancement.SetPilot(p, true);
            CheckButtons();
            advancementSectionButton.ForceRadioSetSelection();
            OnSkillsSectionClicked();
        }

        private void OnPilotAdvanced(Pilot p)
        {
            tempPilot = p;
            CheckButtons();
        }

        private void CheckButtons()
        {
            // Both buttons use the same test: an edit exists and its skills don't match curPilot.
            advancementReset.SetState((tempPilot != null && !advancement.DoPilotSkillsMatch(curPilot, tempPilot)) ? ButtonState.Enabled : ButtonState.Disabled, true);
            advancementConfirm.SetState((tempPilot != null && !advancement.DoPilotSkillsMatch(curPilot, tempPilot)) ? ButtonState.Enabled : ButtonState.Disabled, true);
        }

        /// <summary>
        /// Clearing tempPilot and rerunning SetPilot redraws every sub-panel from the unchanged
        /// curPilot, discarding pending edits.
        /// </summary>
        private void OnPilotReset()
        {
            tempPilot = null;
            SetPilot(curPilot);
        }

        public bool IsCurPilotModified()
        {
            return this.advancement.IsCurPilotModified();
        }

        private void OnPilotConfirmed()
        {
            // Primary skill upgrades are permanent, so they get a second confirmation popup; other
            // changes apply at once.
            if (advancement.PendingPrimarySkillUpgrades())
            {
                GenericPopupBuilder.Create("Complete Training?", "Confirming this Ability selection is permanent. You may only have two Primary Abilities and one Specialist Ability, and MechWarriors cannot be retrained.")
                    .AddButton("Cancel", null, true, null)
                    .AddFader(ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FadeToHalfBlack, 0f, true)
                    .CancelOnEscape()
                    .AddButton("Confirm", OnPilotConfirmAccepted, true, null)
                    .AddFader(ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PopupBackfill, 0f, true)
                    .Render();
            }
            else
            {
                OnPilotConfirmAccepted();
            }
        }

        /// <summary>
        /// The advancement panel closes before the upgrade is applied. The barracks is then reset
        /// around the upgraded pilot, and tempPilot is cleared last because both calls use it.
        /// </summary>
        private void OnPilotConfirmAccepted()
        {
            advancement.Close();
            simState.UpgradePilot(tempPilot);
            barracks.Reset(tempPilot);
            tempPilot = null;
        }

        public void OnDismissPiot()
        {
            // After dismissal the barracks is reset with null rather than a pilot.
            simState.DismissPilot(curPilot);
            barracks.Reset(null);
        }

        public void OnSkillsSectionClicked()
        {
            advancementSectionGO.SetActive(true);
            serviceSectionGO.SetActive(false);
            advancement.RefeshDelayed();
        }

        public void OnServiceSectionClicked()
        {
            advancementSectionGO.SetActive(false);
            serviceSectionGO.SetActive(true);
            servicePanel.RefeshDelayed();
        }

        public void Close()
        {
            advancement.Close();
        }

        public void PlayPilotChosenVO(Pilot p)
        {
            this.dossier.PlayPilotSelectionVO(p);
        }

        /// <summary>
        /// Passes whether curPilot isn't the commander to the popup. Rendered portraits go straight
        /// to the dossier card, and when the popup returns to its pool the panel and barracks are
        /// refreshed with curPilot.
        /// </summary>
        public void CustomizePilot()
        {
            SGBarracksMWCustomizationPopup custMWPopup = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<SGBarracksMWCustomizationPopup>("", true);
            custMWPopup.LoadPilot(this.curPilot, this.curPilot.GUID != this.simState.Commander.GUID);
            custMWPopup.SetRenderedPortraitCallback(new Action<RenderedPortraitResult>(this.dossier.UpdatePortrait));
            custMWPopup.AddOnPooledAction(delegate()
            {
                this.DisplayPilot(this.curPilot);
                this.barracks.Reset(this.curPilot);
            });
        }
    }
}
