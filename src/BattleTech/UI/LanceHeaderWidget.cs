/*
 * Drives the top and bottom bars of the lance configuration screen in two modes, simulation game
 * and skirmish, chosen from LC.IsSimGame in SetData. OnEnable hides all four bars and disables
 * confirm and both back buttons. SetData then shows the bars for the active mode, enables the back
 * buttons and fills contract details. RefreshLanceInfo sets the ready text, the lance value
 * against its cap, the confirm state and, in the simulation game, the tonnage rating.
 * SetBriefingScreenData fills only the type, biome and difficulty. Update watches the name field,
 * and nameFocused stays true until one frame after editing ends.
 */
using ZENVORIA;
using BattleTech.Data;
using BattleTech.Framework;
using BattleTech.UI.TMProWrapper;
using SVGImporter;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
    public class LanceHeaderWidget : MonoBehaviour
    {
        [SerializeField]
        private GameObject TopBarSim;
        [SerializeField]
        private GameObject TopBarSkirmish;
        [SerializeField]
        private GameObject BottomBarSim;
        [SerializeField]
        private GameObject BottomBarSkirmish;

        [SerializeField]
        private BattleTech.UI.Tooltips.ZENVORIATooltip BiomeTooltip;
        [SerializeField]
        private BattleTech.UI.Tooltips.ZENVORIATooltip ConTypeTooltip;

        [SerializeField]
        private SVGImage simContractTypeIcon;
        [SerializeField]
        private LocalizableText simContractType;
        [SerializeField]
        private SVGImage simContractBiomeIcon;
        [SerializeField]
        private LocalizableText simContractBiome;
        [SerializeField]
        private SGDifficultyIndicatorWidget simContractDifficulty;
        [SerializeField]
        private GameObject disabledBackButtonCover;

        [SerializeField]
        private LocalizableText simReadyLanceText;
        [SerializeField]
        private LocalizableText simUnreadyLanceText;
        [SerializeField]
        private UIColorRefTracker simReadyLanceTextColor;
        [SerializeField]
        private LocalizableText simLanceTonnageText;
        [SerializeField]
        private SGDifficultyIndicatorWidget lanceRatingWidget;

        [SerializeField]
        private Image skirmishLanceIcon;
        [SerializeField]
        private ZENVORIA_InputField skirmishLanceNameInput;
        [SerializeField]
        private HBSDOTweenToggle skirmishLanceRenameToggleObj;
        [SerializeField]
        private LocalizableText skirmishLanceValueText;
        [SerializeField]
        private UIColorRefTracker skirmishLanceValueColor;

        [SerializeField]
        private HBSDOTweenButton confirmBtnObj;
        [SerializeField]
        private HBSDOTweenButton skirmishBackBtnObj;
        [SerializeField]
        private HBSDOTweenButton simBackBtnObj;
        [SerializeField]
        private GameObject dropTonnageElement;
        [SerializeField]
        private LocalizableText dropTonnageText;
        [SerializeField]
        private GameObject ConsecutiveDropObj;
        /// <summary>
        /// The owning configurator panel. It supplies sim, dataManager, IsSimGame and the lance
        /// values read in RefreshLanceInfo.
        /// </summary>
        [SerializeField]
        private LanceConfiguratorPanel LC;

        private bool isSimgame;
        private Contract activeContract;
        /// <summary>
        /// Tonnage limits from the contract override. A negative value means that limit is absent,
        /// and only nonnegative limits are displayed.
        /// </summary>
        private float lanceMinTonnage;
        private float lanceMaxTonnage;
        /// <summary>
        /// Set by Update once the name input gains focus, and cleared one frame after editing ends.
        /// HandleEnterKeypress returns it.
        /// </summary>
        private bool nameFocused;
        public string LanceName
        {
            get
            {
                return this.skirmishLanceNameInput.text;
            }
            set
            {
                this.skirmishLanceNameInput.SetText(value);
            }
        }
        public int MaxLanceNameChars
        {
            get
            {
                return this.skirmishLanceNameInput.characterLimit;
            }
        }

        /// <summary>
        /// True when the sim back button is unwired or is in the disabled state.
        /// </summary>
        public bool SimBackButtonDisabled
        {
            get
            {
                return this.simBackBtnObj == null || this.simBackBtnObj.State == ButtonState.Disabled;
            }
        }

        private void OnEnable()
        {
            this.TopBarSim.SetActive(false);
            this.TopBarSkirmish.SetActive(false);
            this.BottomBarSim.SetActive(false);
            this.BottomBarSkirmish.SetActive(false);
            this.confirmBtnObj.SetState(ButtonState.Disabled, true);
            this.simBackBtnObj.SetState(ButtonState.Disabled, true);
            this.skirmishBackBtnObj.SetState(ButtonState.Disabled, true);
        }

        /// <summary>
        /// With a contract, writes the type, biome and difficulty. With null, it shows "---" and
        /// difficulty 0. Unlike SetData, it leaves bars, buttons and tonnage untouched.
        /// </summary>
        public void SetBriefingScreenData(Contract contract, BattleTech.Data.DataManager dataManager)
        {
            if (contract != null)
            {
                if ((bool)this.ConTypeTooltip)
                {
                    // The def id is "ContractType" plus "Priority" or the type name, looked up in
                    // the game's DataManager. When no def exists, the tooltip keeps its previous
                    // data.
                    string result = null;
                    if (contract.IsPriorityContract)
                        result = "Priority";
                    else
                        result = contract.Override.ContractTypeValue.Name;;
                    string id = string.Format("ContractType{0}", result);
                    id.Replace(" ", null);
                    if (!string.IsNullOrEmpty(id) && UnityGameInstance.BattleTechGame.DataManager.Exists(BattleTechResourceType.BaseDescriptionDef, id))
                    {
                        BaseDescriptionDef baseDescription = UnityGameInstance.BattleTechGame.DataManager.BaseDescriptionDefs.Get(id);
                        this.ConTypeTooltip.SetDefaultStateData(BattleTech.UI.Tooltips.TooltipUtilities.GetStateDataFromObject(baseDescription));
                    }
                }
                // Skirmish contracts are labelled Arena with difficulty 0 and skip the
                // simulation-only name and icon lookups.
                if (contract.ContractTypeValue.IsSkirmish)
                {
                    this.simContractType.SetText(Localize.Strings.T("Arena"));
                    this.simContractDifficulty.SetDifficulty(0);
                }
                else
                {
                    string name;
						bool isRestorationContract = contract.Override.contractDisplayStyle == ContractDisplayStyle.BaseCampaignRestoration;
					bool isBaseRepositionContract = contract.Override.contractDisplayStyle == ContractDisplayStyle.BaseCampaignStory;
					// A matching entry in the simulation's ContractTypeDescriptions wins. Failing
					// that, story, restoration or base-campaign display styles show the fixed
					// "PriorityMission" text. Otherwise the type's FriendlyName is used.
					if (LC.sim.ContractTypeDescriptions.ContainsKey(contract.Override.ContractTypeValue.ID))
                    {
                        name = LC.sim.ContractTypeDescriptions[contract.Override.ContractTypeValue.ID].Name;
                    }
                    else if ((isBaseRepositionContract || isRestorationContract || contract.ContractTypeValue.IsStoryOrRestoration))
                    {
                        name = "PriorityMission";
                    }
                    else
                    {
                        name = contract.ContractTypeValue.FriendlyName;
                    }
                    this.simContractType.SetText(name);
                    LC.Sim.GetContractTypeIcon(contract, asset => this.simContractTypeIcon.vectorGraphics = asset);
                    // This beautified biome name is only a fallback; the def lookup below
                    // overwrites it when a def exists.
                    this.simContractBiome.SetText(Utilities.BeautifyName(contract.ContractBiome.ToString()));
                    this.simContractDifficulty.SetDifficulty(contract.Override.GetUIDifficulty());
                }
                // This runs for skirmish contracts too, so an Arena contract still gets biome
                // text, icon and tooltip.
                BaseDescriptionDef baseDef = LC.dataManager.GetBaseDescriptionDef(contract.ContractBiome);
                if (baseDef != null)
                {
                    this.simContractBiome.SetText(baseDef.Name);
                    LC.sim.RequestItem<SVGAsset>(baseDef.Icon, asset => this.simContractBiomeIcon.vectorGraphics = asset, BattleTechResourceType.SVGAsset);
                    BattleTech.UI.Tooltips.ZENVORIATooltipStateData stateData = new BattleTech.UI.Tooltips.ZENVORIATooltipStateData();
                    stateData.SetObject(baseDef);
                    this.BiomeTooltip.SetDefaultStateData(stateData);
                }
                else
                {
                    this.simContractBiome.SetText(Utilities.BeautifyName(contract.ContractBiome.ToString()));
                }
            }
            else
            {
                this.simContractDifficulty.SetDifficulty(0);
                this.simContractBiome.SetText("---");
                this.simContractType.SetText("---");
            }
        }

        /// <summary>
        /// Shows the bars for the current mode and enables both back buttons and the rename toggle.
        /// It hides the consecutive-drop marker before deciding whether to show it again. The
        /// contract is kept in activeContract, which OnContractDetailsClicked checks.
        /// </summary>
        public void SetData(Contract contract)
        {
            this.isSimgame = LC.IsSimGame;
            this.activeContract = contract;
            this.TopBarSim.SetActive(this.isSimgame);
            this.TopBarSkirmish.SetActive(!this.isSimgame);
            this.BottomBarSim.SetActive(this.isSimgame);
            this.BottomBarSkirmish.SetActive(!this.isSimgame);
            this.simBackBtnObj.SetState(ButtonState.Enabled, false);
            this.skirmishBackBtnObj.SetState(ButtonState.Enabled, false);
            this.skirmishLanceRenameToggleObj.SetState(ButtonState.Enabled, false);
            this.ConsecutiveDropObj.SetActive(false);
            if (this.activeContract != null)
            {
                if ((bool)this.ConTypeTooltip)
                {
                    string result = null;
                    if (contract.IsPriorityContract)
                        result = "Priority";
                    else
                        result = contract.Override.ContractTypeValue.Name;
                    string id = string.Format("ContractType{0}", result);
                    id.Replace(" ", null);
                    if (!string.IsNullOrEmpty(id) && UnityGameInstance.BattleTechGame.DataManager.Exists(BattleTechResourceType.BaseDescriptionDef, id))
                    {
                        BaseDescriptionDef baseDescription = UnityGameInstance.BattleTechGame.DataManager.BaseDescriptionDefs.Get(id);
                        this.ConTypeTooltip.SetDefaultStateData(BattleTech.UI.Tooltips.TooltipUtilities.GetStateDataFromObject(baseDescription));
                    }
                }
                // Unlike SetBriefingScreenData, the type text here comes from
                // GetContractTypeString, and a missing biome def shows "---".
                string contractTypeString = contract.GetContractTypeString(LC.sim);
                simContractType.SetText("{0}", contractTypeString);
                LC.Sim.GetContractTypeIcon(this.activeContract, asset => this.simContractTypeIcon.vectorGraphics = asset);
                this.simContractDifficulty.SetDifficulty(contract.Override.GetUIDifficulty());
                BaseDescriptionDef baseDef = LC.dataManager.GetBaseDescriptionDef(contract.ContractBiome);
                if (baseDef != null)
                {
                    this.simContractBiome.SetText(baseDef.Name);
                    LC.sim.RequestItem<SVGAsset>(baseDef.Icon, asset => this.simContractBiomeIcon.vectorGraphics = asset, BattleTechResourceType.SVGAsset);
                    BattleTech.UI.Tooltips.ZENVORIATooltipStateData stateData = new BattleTech.UI.Tooltips.ZENVORIATooltipStateData();
                    stateData.SetObject(baseDef);
                    this.BiomeTooltip.SetDefaultStateData(stateData);
                }
                else
                {
                    this.simContractBiome.SetText("---");
                }
                this.lanceMinTonnage = contract.Override.lanceMinTonnage;
                this.lanceMaxTonnage = contract.Override.lanceMaxTonnage;
                // The element shows when either limit is nonnegative. For example, min 100 and max
                // 200 give "100 - 200 Tons"; min 100 and max -1 give "Minimum 100 Tons"; both
                // negative hide it.
                if (this.dropTonnageElement != null && this.dropTonnageText != null)
                {
                    this.dropTonnageElement.SetActive(this.lanceMinTonnage >= 0.0 || this.lanceMaxTonnage >= 0.0);
                    if (this.lanceMinTonnage >= 0.0 && this.lanceMaxTonnage >= 0.0)
                        this.dropTonnageText.SetText("{0} - {1} Tons", this.lanceMinTonnage, this.lanceMaxTonnage);
                    else if (this.lanceMinTonnage >= 0.0)
                        this.dropTonnageText.SetText("Minimum {0} Tons", this.lanceMinTonnage);
                    else if (this.lanceMaxTonnage >= 0.0)
                        this.dropTonnageText.SetText("Maximum {0} Tons", this.lanceMaxTonnage);
                }
                // disableCancelButton raises a cover over the back button, while the button's own
                // state stays enabled from above.
                this.disabledBackButtonCover.SetActive(contract.Override.disableCancelButton);
                // The consecutive-drop marker appears only in the simulation game, during an
                // active flashpoint, for a flashpoint contract that the simulation reports as
                // forced.
                if (this.isSimgame && (LC.sim.ActiveFlashpoint != null && this.activeContract.IsFlashpointContract))
                {
                    if (this.LC.sim.IsSelectedContractForced)
                    {
                        this.ConsecutiveDropObj.SetActive(true);
                    }
                }
            }
            else
            {
                this.simContractDifficulty.SetDifficulty(0);
                this.simContractBiome.SetText("---");
                this.simContractType.SetText("---");
                if (this.dropTonnageElement != null)
                    this.dropTonnageElement.SetActive(false);
            }
            // The heraldry comes from the player's mercenary unit in the simulation game,
            // otherwise from the active session's multiplayer heraldry. With neither, icon stays
            // empty and the lance icon ends up hidden.
            string icon = "";
            if (LC.IsSimGame)
                icon = LC.sim.Player1sMercUnitHeraldryDef.textureLogoID;
            else if (UnityGameInstance.BattleTechGame.ProfileManager.ActiveSession != null && UnityGameInstance.BattleTechGame.ProfileManager.ActiveSession.MultiplayerHeraldry != null)
                icon = UnityGameInstance.BattleTechGame.ProfileManager.ActiveSession.MultiplayerHeraldry.textureLogoID;
            this.SetHeraldryIcon(icon);
        }

        /// <summary>
        /// Hides the icon first and re-enables it only after a sprite is found in the sprite cache
        /// and assigned. Returns whether that happened.
        /// </summary>
        private bool SetHeraldryIcon(string icon)
        {
            this.skirmishLanceIcon.enabled = false;
            if (string.IsNullOrEmpty(icon))
                return false;
            Sprite sprite = UnityGameInstance.BattleTechGame.DataManager.SpriteCache.GetSprite(icon);
            if (sprite != null && this.skirmishLanceIcon != null)
                this.skirmishLanceIcon.sprite = sprite;
            else
                return false;
            this.skirmishLanceIcon.enabled = true;
            return true;
        }

        public void RefreshLanceInfo(bool lanceValid, Localize.Text errorText, List<MechDef> mechs)
        {
            this.skirmishLanceRenameToggleObj.SetState(ButtonState.Enabled, false);
            // A valid lance shows "Lance Ready" in white; otherwise "Unready:" in red is followed
            // by errorText.
            if (lanceValid)
            {
                this.simReadyLanceText.SetText("Lance Ready");
                this.simUnreadyLanceText.SetText("");
            }
            else
            {
                this.simReadyLanceText.SetText("Unready:");
                this.simUnreadyLanceText.SetText(errorText);
            }
            this.simReadyLanceTextColor.SetUIColor(lanceValid ? UIColor.White : UIColor.Red);
            int maxLanceValue = this.LC.maxLanceValue;
            Localize.Text capText = new Localize.Text();
            Localize.Text sizeNameText = new Localize.Text();
            // The first default lance size that fits, in list order, sets the cap text. With no
            // cap (maxLanceValue below 0), the first size whose MaxCBills is at least the current
            // value supplies the label and replaces maxLanceValue for coloring. For example, a
            // current value of 5,000,000 against sizes of 4,000,000 then 6,000,000 picks the
            // 6,000,000 size.
            foreach (LanceSizeDef lanceSizeDef in MultiplayerMenuOptions.LanceSizeDefDefaultDefinitions)
            {
                if (this.LC.maxLanceValue < 0)
                {
                    if (this.LC.currentLanceValue <= lanceSizeDef.MaxCBills)
                    {
                        maxLanceValue = lanceSizeDef.MaxCBills;
                        capText = UIHelpers.GetMoneyString(lanceSizeDef.MaxCBills);
                        sizeNameText = new Localize.Text(" ({0})", lanceSizeDef.Name);
                        break;
                    }
                }
                else if (this.LC.maxLanceValue <= lanceSizeDef.MaxCBills)
                {
                    if (lanceSizeDef.MaxCBills < 99999999)
                        capText = UIHelpers.GetMoneyString(lanceSizeDef.MaxCBills);
                    sizeNameText = new Localize.Text(" ({0})", lanceSizeDef.Name);
                    break;
                }
            }
            this.skirmishLanceValueText.SetText("{0} / {1}{2}", this.LC.currentLanceValueText, capText, sizeNameText);
            // Red when the current value exceeds the cap. With no cap and no fitting size,
            // maxLanceValue stays negative, so any nonnegative value shows red.
            this.skirmishLanceValueColor.SetUIColor(this.LC.currentLanceValue > maxLanceValue ? UIColor.Red : UIColor.Green);
            // Skirmish always enables confirm; the simulation game enables it only for a valid
            // lance.
            this.confirmBtnObj.SetState(lanceValid || !this.LC.IsSimGame ? ButtonState.Enabled : ButtonState.Disabled, false);
            if (this.LC.IsSimGame)
            {
                float avgMechWeight = 0.0f;
                // The rating computed from the mechs feeds lanceRatingWidget, which
                // GetDifficultyDifference reads. The average mech weight, truncated to whole tons,
                // becomes the tonnage text.
                int ratingFromMechs = SimGameBattleSimulator.GetLanceTonnageRating(this.LC.sim, mechs, out avgMechWeight);
                this.lanceRatingWidget.SetDifficulty(ratingFromMechs);
                this.simLanceTonnageText.SetText("{0} TONS", (int)avgMechWeight);
            }
        }

        /// <summary>
        /// Disables confirm and both back buttons. SetData re-enables the back buttons, and
        /// RefreshLanceInfo sets confirm again.
        /// </summary>
        public void DisableNavigationButtons()
        {
            this.confirmBtnObj.SetState(ButtonState.Disabled, true);
            this.simBackBtnObj.SetState(ButtonState.Disabled, true);
            this.skirmishBackBtnObj.SetState(ButtonState.Disabled, true);
        }

        /// <summary>
        /// Ignored until SetData has received a non-null contract.
        /// </summary>
        public void OnContractDetailsClicked()
        {
            if (this.activeContract == null)
                return;
            LC.ShowContractDetails(true);
        }

        /// <summary>
        /// Focuses the name input and marks the rename toggle selected; OnNameInputEndEdit returns
        /// the toggle to enabled.
        /// </summary>
        public void OnRenameClicked()
        {
            this.skirmishLanceNameInput.Select();
            this.skirmishLanceRenameToggleObj.SetState(ButtonState.Selected, false);
        }

        public void OnNameInputEndEdit(string str)
        {
            this.skirmishLanceRenameToggleObj.SetState(ButtonState.Enabled, false);
        }

        /// <summary>
        /// Contract difficulty minus lance rating, for example 5 - 3 = 2. Both values are whatever
        /// the widgets' last SetDifficulty calls stored.
        /// </summary>
        public int GetDifficultyDifference()
        {
            return this.simContractDifficulty.Difficulty - this.lanceRatingWidget.Difficulty;
        }

        public bool HandleEnterKeypress()
        {
            return this.nameFocused;
        }

        /// <summary>
        /// Polls focus every frame. On the first frame the name input is focused, it sets
        /// nameFocused and adds DoneEditingName to onEndEdit. Later frames return early until the
        /// flag is cleared, so the listener is added only once per edit.
        /// </summary>
        private void Update()
        {
            if (this.nameFocused || !this.skirmishLanceNameInput.isFocused)
                return;
            this.nameFocused = true;
            this.skirmishLanceNameInput.onEndEdit.AddListener(new UnityEngine.Events.UnityAction<string>(this.DoneEditingName));
        }

        private void DoneEditingName(string s)
        {
            this.StartCoroutine(this.OnNameFieldFocusLost());
        }

        /// <summary>
        /// Waits one frame before clearing nameFocused, so HandleEnterKeypress still returns true
        /// in the frame where editing ended. It then removes the listener added in Update.
        /// </summary>
        private IEnumerator OnNameFieldFocusLost()
        {
            yield return null;
            this.nameFocused = false;
            this.skirmishLanceNameInput.onEndEdit.RemoveListener(new UnityEngine.Events.UnityAction<string>(this.DoneEditingName));
        }

        /// <summary>
        /// Removes the edit listener in case the widget is destroyed mid-edit, and drops the lance
        /// icon sprite reference.
        /// </summary>
        private void OnDestroy()
        {
            this.skirmishLanceNameInput.onEndEdit.RemoveListener(new UnityEngine.Events.UnityAction<string>(this.DoneEditingName));
            this.skirmishLanceIcon.sprite = null;
        }
    }
}
