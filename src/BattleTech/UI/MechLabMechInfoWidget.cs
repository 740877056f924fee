/*
 * Drives the mech lab's summary panel for the mech being edited: its name field, chassis details,
 * hardpoint counts, tonnage, C-Bill figures and a set of alert icons. Init must run first, because
 * every other method reads the active mech, its inventory and its eight location widgets through
 * the stored MechLabPanel. SetData fills the fixed text for the active mech, hides every alert and
 * calls RefreshInfo(true). RefreshInfo recomputes hardpoints, tonnage and value, and with true it
 * also makes the current value the baseline for deltas. Later RefreshInfo calls with the default
 * false keep that baseline, so the delta shows the change since the mech was loaded.
 */
using BattleTech.UI.Tooltips;
using BattleTech.UI.TMProWrapper;
using ZENVORIA;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Localize;

namespace BattleTech.UI
{
    public class MechLabMechInfoWidget : MonoBehaviour
    {
        [SerializeField]
        public HBSDOTweenToggle mechNicknameBtnToggleObj;

        [SerializeField]
        private TMProWrapper.ZENVORIA_InputField mechNickname;

        [SerializeField]
        private TMProWrapper.LocalizableText mechDetails;

        [SerializeField]
        private TMProWrapper.LocalizableText mechStockRole;

        [SerializeField]
        private MechUnitElementWidget mechIcon;

        [SerializeField]
        private ZENVORIATooltip stockRoleTooltip;

        [SerializeField]
        private TMProWrapper.LocalizableText totalTonnage;

        [SerializeField]
        private UIColorRefTracker totalTonnageColor;

        [SerializeField]
        private TMProWrapper.LocalizableText remainingTonnage;

        [SerializeField]
        private UIColorRefTracker remainingTonnageColor;

        /// <summary>
        /// Slots are used by fixed index in GetTotalHardpoints: 0 ballistic, 1 energy, 2 missile, 3
        /// support, 4 jump jets. The array therefore needs at least five elements.
        /// </summary>
        [SerializeField]
        private MechLabHardpointElement[] hardpoints;

        [SerializeField]
        private GameObject genericAlert;

        [SerializeField]
        private GameObject overweightAlert;

        [SerializeField]
        private GameObject underweightAlert;

        [SerializeField]
        private GameObject missingWeaponAlert;

        [SerializeField]
        private GameObject noAmmoAlert;

        [SerializeField]
        private GameObject unneededAmmoAlert;

        [SerializeField]
        private GameObject inventoryAlert;

        [SerializeField]
        private GameObject damagedAlert;

        [SerializeField]
        private GameObject destroyedAlert;

        [SerializeField]
        private TMProWrapper.LocalizableText cBillLabel;

        [SerializeField]
        private TMProWrapper.LocalizableText cBillValue;

        [SerializeField]
        private TMProWrapper.LocalizableText cBillDelta;

        private MechLabPanel mechLab;

        /// <summary>
        /// Returns the input field's live text rather than a stored copy, so it reflects unfinished
        /// edits.
        /// </summary>
        public string nickName
        {
            get
            {
                return this.mechNickname.text;
            }
        }

        /// <summary>
        /// Public values that are rewritten on every RefreshInfo. They hold only the result of the
        /// last refresh and are not updated as the mech changes.
        /// </summary>
        [HideInInspector]
        public float currentTonnage;

        [HideInInspector]
        public float currentCBillValue;

        [HideInInspector]
        public float currentCBillDelta;

        /// <summary>
        /// Baseline for currentCBillDelta. It is set only when CalculateCBillValue runs with
        /// resetOriginalValues true, which SetData does through RefreshInfo(true).
        /// </summary>
        [HideInInspector]
        public float originalCBillValue;

        [HideInInspector]
        public int totalBallisticHardpoints;

        [HideInInspector]
        public int totalEnergyHardpoints;

        [HideInInspector]
        public int totalMissileHardpoints;

        [HideInInspector]
        public int totalSmallHardpoints;

        [HideInInspector]
        public int totalJumpjets;

        /// <summary>
        /// Must run before SetData, RefreshInfo or ShowStockInfo, since they dereference mechLab
        /// without a null check.
        /// </summary>
        public void Init(MechLabPanel mechLab)
        {
            this.mechLab = mechLab;
        }

        /// <summary>
        /// The mech shown is read from mechLab.activeMechDef. When that is null, every field gets
        /// placeholder text and the icon gets an empty, zero-ton light entry.
        /// </summary>
        public void SetData(MechDef mechDef)
        {
            if (mechLab.activeMechDef != null)
            {
                this.mechNickname.SetText(this.mechLab.activeMechDef.Description.Name);
                string variant = this.mechLab.activeMechDef.Chassis.VariantName;
                this.mechDetails.SetText("{0} - {1} - {2}",
                    this.mechLab.activeMechDef.Chassis.Description.Name,
                    variant,
                    this.mechLab.activeMechDef.Chassis.weightClass.ToString());
                this.mechStockRole.SetText(this.mechLab.activeMechDef.Chassis.StockRole);
                // Add Yang's Thoughts Tooltip
                if (stockRoleTooltip != null)
                {
                    // The tooltip is built from the chassis's own text field and keyed by chassis
                    // ID, so each chassis gets a distinct description. The null check lets a
                    // prefab omit the tooltip.
                    BaseDescriptionDef yangsThoughts = new BaseDescriptionDef(string.Format("YangsThoughts{0}", mechLab.activeMechDef.ChassisID), "Yang's Thoughts", mechLab.activeMechDef.Chassis.YangsThoughts, "");
                    this.stockRoleTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(yangsThoughts));
                }
                this.mechIcon.SetData(this.mechLab.activeMechDef.Description.Icon, (int)this.mechLab.activeMechDef.Chassis.Tonnage,
                    this.mechLab.activeMechDef.Chassis.weightClass, false, this.mechLab.activeMechDef.IsDamaged);
            }
            else
            {
                this.mechNickname.SetText("No 'Mech Selected");
                this.mechDetails.SetText("{0} - {1} - {2}", "---", "---", "---");
                this.mechStockRole.SetText("");

                this.mechIcon.SetData("", 0, WeightClass.LIGHT, false, false);
            }

            // The label switches with IsSimGame to match what CalculateCBillValue later writes
            // into cBillValue.
            this.cBillLabel.SetText(this.mechLab.IsSimGame ? "WORK COST" : "COMBAT VALUE");

            // Puts the rename button back to Enabled in case a rename was in progress when the
            // mech changed.
            this.mechNicknameBtnToggleObj.SetState(ButtonState.Enabled, false);
            // Passing empty lists hides every alert, so no warning from the previous mech stays
            // visible until validation runs again.
            this.ToggleGenericAlert(new List<Text>());
            this.ToggleOverweightAlert(new List<Text>());
            this.ToggleUnderweightAlert(new List<Text>());
            this.ToggleMissingWeaponAlert(new List<Text>());
            this.ToggleNoAmmoAlert(new List<Text>());
            this.ToggleUnneededAmmoAlert(new List<Text>());
            this.ToggleInventoryAlert(new List<Text>());
            this.ToggleDamagedAlert(new List<Text>());
            this.ToggleDestroyedAlert(new List<Text>());

            // Passing true makes the freshly computed value the new baseline, so the delta starts
            // at zero for the loaded mech.
            this.RefreshInfo(true);
        }

        public void ClearData()
        {
            // What appears afterwards still depends on mechLab.activeMechDef, which SetData reads
            // instead of its argument.
            this.SetData(null);
        }

        public void RefreshInfo(bool resetOriginalValues = false)
        {
            this.GetTotalHardpoints();
            this.CalculateTonnage();
            this.CalculateCBillValue(resetOriginalValues);
        }

        /// <summary>
        /// Each Toggle method shows its alert object only when the list has entries. The text of
        /// the errors is not displayed here.
        /// </summary>
        public void ToggleGenericAlert(List<Text> errors)
        {
            this.genericAlert.SetActive(errors.Count > 0);
        }

        public void ToggleOverweightAlert(List<Text> errors)
        {
            this.overweightAlert.SetActive(errors.Count > 0);
        }

        public void ToggleUnderweightAlert(List<Text> errors)
        {
            this.underweightAlert.SetActive(errors.Count > 0);
        }

        public void ToggleMissingWeaponAlert(List<Text> errors)
        {
            this.missingWeaponAlert.SetActive(errors.Count > 0);
        }

        public void ToggleNoAmmoAlert(List<Text> errors)
        {
            this.noAmmoAlert.SetActive(errors.Count > 0);
        }

        public void ToggleUnneededAmmoAlert(List<Text> errors)
        {
            this.unneededAmmoAlert.SetActive(errors.Count > 0);
        }

        public void ToggleInventoryAlert(List<Text> errors)
        {
            this.inventoryAlert.SetActive(errors.Count > 0);
        }

        public void ToggleDamagedAlert(List<Text> errors)
        {
            this.damagedAlert.SetActive(errors.Count > 0);
        }

        public void ToggleDestroyedAlert(List<Text> errors)
        {
            this.destroyedAlert.SetActive(errors.Count > 0);
        }

        public void OnRenameClicked()
        {
            // Focuses the input field and marks the button Selected while editing.
            // OnNameInputEndEdit returns the button to Enabled.
            this.mechNickname.Select();
            this.mechNicknameBtnToggleObj.SetState(ButtonState.Selected, false);
        }

        public void OnNameInputEndEdit(string str)
        {
            this.mechNicknameBtnToggleObj.SetState(ButtonState.Enabled, false);
        }

        /// <summary>
        /// A name counts as invalid when it is null, empty or only whitespace. Any other text,
        /// including text with surrounding spaces, passes.
        /// </summary>
        public bool IsNameValid()
        {
            string txt = this.mechNickname.text;
            if (string.IsNullOrEmpty(txt))
            {
                return false;
            }
            if (Utilities.IsStringAllWhitespace(txt))
            {
                return false;
            }
            return true;
        }

        private bool IsBannedChar(char c)
        {
            // Scans bannedChars one element at a time. With three entries the cost is trivial.
            int index = 0;
            while (index < this.bannedChars.Length)
            {
                if (this.bannedChars[index] == c)
                {
                    return true;
                }
                index++;
            }
            return false;
        }

        /// <summary>
        /// Removes carriage returns, newlines and tabs from the nickname while keeping every other
        /// character in order. For example, "Atlas\tII" becomes "AtlasII". The field is written
        /// only after the loop, so nickName stays unchanged while it is read.
        /// </summary>
        public void FilterMechName()
        {
            StringBuilder stringBuilder = new StringBuilder();
            for (int i = 0; i < this.nickName.Length; i++)
            {
                if (!this.IsBannedChar(this.nickName[i]))
                {
                    stringBuilder.Append(this.nickName[i]);
                }
            }
            this.mechNickname.SetText(stringBuilder.ToString());
        }

        public void OnColorClicked()
        {
            GenericPopupBuilder.Create("Cannot Repaint BattleMech", "'Mech color editing coming soon.").Render();
        }

        /// <summary>
        /// Totals are zeroed first, so with no active mech every slot shows 0 and no stale counts
        /// carry over.
        /// </summary>
        private void GetTotalHardpoints()
        {
            int currentJumpjets = 0;
            this.totalBallisticHardpoints = 0;
            this.totalEnergyHardpoints = 0;
            this.totalMissileHardpoints = 0;
            this.totalSmallHardpoints = 0;
            this.totalJumpjets = 0;
            if (this.mechLab.activeMechDef != null)
            {
                // Each total sums the eight location widgets' counts: head, three torsos, two arms
                // and two legs.
                this.totalBallisticHardpoints = this.mechLab.headWidget.totalBallisticHardpoints + this.mechLab.centerTorsoWidget.totalBallisticHardpoints + this.mechLab.leftTorsoWidget.totalBallisticHardpoints + this.mechLab.rightTorsoWidget.totalBallisticHardpoints + this.mechLab.leftArmWidget.totalBallisticHardpoints + this.mechLab.rightArmWidget.totalBallisticHardpoints + this.mechLab.leftLegWidget.totalBallisticHardpoints + this.mechLab.rightLegWidget.totalBallisticHardpoints;
                this.totalEnergyHardpoints = this.mechLab.headWidget.totalEnergyHardpoints + this.mechLab.centerTorsoWidget.totalEnergyHardpoints + this.mechLab.leftTorsoWidget.totalEnergyHardpoints + this.mechLab.rightTorsoWidget.totalEnergyHardpoints + this.mechLab.leftArmWidget.totalEnergyHardpoints + this.mechLab.rightArmWidget.totalEnergyHardpoints + this.mechLab.leftLegWidget.totalEnergyHardpoints + this.mechLab.rightLegWidget.totalEnergyHardpoints;
                this.totalMissileHardpoints = this.mechLab.headWidget.totalMissileHardpoints + this.mechLab.centerTorsoWidget.totalMissileHardpoints + this.mechLab.leftTorsoWidget.totalMissileHardpoints + this.mechLab.rightTorsoWidget.totalMissileHardpoints + this.mechLab.leftArmWidget.totalMissileHardpoints + this.mechLab.rightArmWidget.totalMissileHardpoints + this.mechLab.leftLegWidget.totalMissileHardpoints + this.mechLab.rightLegWidget.totalMissileHardpoints;
                this.totalSmallHardpoints = this.mechLab.headWidget.totalSmallHardpoints + this.mechLab.centerTorsoWidget.totalSmallHardpoints + this.mechLab.leftTorsoWidget.totalSmallHardpoints + this.mechLab.rightTorsoWidget.totalSmallHardpoints + this.mechLab.leftArmWidget.totalSmallHardpoints + this.mechLab.rightArmWidget.totalSmallHardpoints + this.mechLab.leftLegWidget.totalSmallHardpoints + this.mechLab.rightLegWidget.totalSmallHardpoints;
                // The jump jet count in use is kept in a local, while totalJumpjets holds the
                // chassis maximum. Slot 4 shows them as "current / max", for example "2 / 4".
                currentJumpjets = this.mechLab.headWidget.currentJumpjetCount + this.mechLab.centerTorsoWidget.currentJumpjetCount + this.mechLab.leftTorsoWidget.currentJumpjetCount + this.mechLab.rightTorsoWidget.currentJumpjetCount + this.mechLab.leftArmWidget.currentJumpjetCount + this.mechLab.rightArmWidget.currentJumpjetCount + this.mechLab.leftLegWidget.currentJumpjetCount + this.mechLab.rightLegWidget.currentJumpjetCount;
                this.totalJumpjets = this.mechLab.activeMechDef.Chassis.MaxJumpjets;
            }

            hardpoints[0].SetData(WeaponCategoryEnumeration.GetBallistic(), string.Format("{0}", this.totalBallisticHardpoints));
            hardpoints[1].SetData(WeaponCategoryEnumeration.GetEnergy(), string.Format("{0}", this.totalEnergyHardpoints));
            hardpoints[2].SetData(WeaponCategoryEnumeration.GetMissile(), string.Format("{0}", this.totalMissileHardpoints));
            hardpoints[3].SetData(WeaponCategoryEnumeration.GetSupport(), string.Format("{0}", this.totalSmallHardpoints));
            hardpoints[4].SetData(WeaponCategoryEnumeration.GetAMS(), string.Format("{0} / {1}", currentJumpjets, this.totalJumpjets));
        }




        /// <summary>
        /// With no active mech the limit stays at 100 and current tonnage at 0, so the panel reads
        /// "0 / 100" and "100 tons remaining" in green.
        /// </summary>
        private void CalculateTonnage()
        {
            float maxTonnage = 100.0f;
            this.currentTonnage = 0.0f;

            if (this.mechLab.activeMechDef != null)
            {
                maxTonnage = this.mechLab.activeMechDef.Chassis.Tonnage;
                // Starts from the chassis's initial tonnage, then adds armor weight and the
                // tonnage of every inventory component.
                this.currentTonnage = this.mechLab.activeMechDef.Chassis.InitialTonnage;
                float armorTonnage = 0.0f;
                armorTonnage += this.mechLab.headWidget.currentArmor;
                armorTonnage += this.mechLab.centerTorsoWidget.currentArmor;
                armorTonnage += this.mechLab.centerTorsoWidget.currentRearArmor;
                armorTonnage += this.mechLab.leftTorsoWidget.currentArmor;
                armorTonnage += this.mechLab.leftTorsoWidget.currentRearArmor;
                armorTonnage += this.mechLab.rightTorsoWidget.currentArmor;
                armorTonnage += this.mechLab.rightTorsoWidget.currentRearArmor;
                armorTonnage += this.mechLab.leftArmWidget.currentArmor;
                armorTonnage += this.mechLab.rightArmWidget.currentArmor;
                armorTonnage += this.mechLab.leftLegWidget.currentArmor;
                armorTonnage += this.mechLab.rightLegWidget.currentArmor;
                // Front and rear armor points, eleven values in all, are turned into tons. For
                // example, with ARMOR_PER_TENTH_TON of 5, 50 points make a ton, so 200 points add
                // 4 tons.
                this.currentTonnage += armorTonnage / (UnityGameInstance.BattleTechGame.MechStatisticsConstants.ARMOR_PER_TENTH_TON * 10.0f);
                for (int i = 0; i < this.mechLab.activeMechInventory.Count; i++)
                {
                    MechComponentRef mechComponentRef = this.mechLab.activeMechInventory[i];
                    this.currentTonnage += mechComponentRef.Def.Tonnage;
                }
            }

            float tonnageLeft = maxTonnage - this.currentTonnage;
            // The total turns red only when overweight. The remainder is red below zero, orange
            // from 0 through 5 tons and green above 5; for example, 5 left is orange and 5.5 is
            // green.
            UIColor tonColor = tonnageLeft < 0.0f ? UIColor.Red : UIColor.White;
            UIColor leftoverColor = tonnageLeft < 0.0f ? UIColor.Red : tonnageLeft <= 5.0f ? UIColor.Orange : UIColor.Green;
            // "0.##" shows at most two decimals and drops trailing zeros, so 37.25 prints as
            // "37.25" and 40 as "40".
            this.totalTonnage.SetText("{0:0.##} / {1}", this.currentTonnage, maxTonnage);
            this.totalTonnageColor.SetUIColor(tonColor);
            // Overweight amounts are shown as a positive number with different wording. For
            // example, a 50-ton limit and 52.5 tons used give "2.5 tons overweight".
            if (tonnageLeft < 0.0f)
            {
                tonnageLeft = Mathf.Abs(tonnageLeft);
                // The plural "s" is dropped only when the amount is exactly 1, giving "1 ton
                // remaining".
                this.remainingTonnage.SetText("{0:0.##} ton{1} overweight", tonnageLeft, (tonnageLeft != 1f) ? "s" : string.Empty);
            }
            else
            {
                this.remainingTonnage.SetText("{0:0.##} ton{1} remaining", tonnageLeft, (tonnageLeft != 1f) ? "s" : string.Empty);
            }
            this.remainingTonnageColor.SetUIColor(leftoverColor);
        }

        /// <summary>
        /// The value is the chassis cost plus armor points times CBILLS_PER_ARMOR_POINT plus every
        /// component's cost, rounded to the nearest 10,000.
        /// </summary>
        private void CalculateCBillValue(bool resetOriginalValues)
        {
            this.currentCBillValue = 0f;
            float billRoundingStep = 10000f;
            if (this.mechLab.activeMechDef != null)
            {
                this.currentCBillValue = this.mechLab.activeMechDef.Chassis.Description.Cost;
                float armorCost = 0.0f;
                armorCost += this.mechLab.headWidget.currentArmor;
                armorCost += this.mechLab.centerTorsoWidget.currentArmor;
                armorCost += this.mechLab.centerTorsoWidget.currentRearArmor;
                armorCost += this.mechLab.leftTorsoWidget.currentArmor;
                armorCost += this.mechLab.leftTorsoWidget.currentRearArmor;
                armorCost += this.mechLab.rightTorsoWidget.currentArmor;
                armorCost += this.mechLab.rightTorsoWidget.currentRearArmor;
                armorCost += this.mechLab.leftArmWidget.currentArmor;
                armorCost += this.mechLab.rightArmWidget.currentArmor;
                armorCost += this.mechLab.leftLegWidget.currentArmor;
                armorCost += this.mechLab.rightLegWidget.currentArmor;
                armorCost *= UnityGameInstance.BattleTechGame.MechStatisticsConstants.CBILLS_PER_ARMOR_POINT;
                this.currentCBillValue += armorCost;
                for (int i = 0; i < this.mechLab.activeMechInventory.Count; i++)
                {
                    MechComponentRef mechComponentRef = this.mechLab.activeMechInventory[i];
                    this.currentCBillValue += mechComponentRef.Def.Description.Cost;
                }
                // For example, 1,234,567 gives 123.4567 steps, which round to 123, for 1,230,000.
                // Mathf.Round sends exact halves to the even integer, so 1,225,000 becomes
                // 1,220,000 and 1,235,000 becomes 1,240,000.
                this.currentCBillValue = Mathf.Round(this.currentCBillValue / billRoundingStep) * billRoundingStep;
            }
            if (resetOriginalValues) this.originalCBillValue = this.currentCBillValue;
            // The delta is recomputed every call against the stored baseline. After a reset it is
            // 0.
            this.currentCBillDelta = this.currentCBillValue - this.originalCBillValue;
            // In the sim game the computed value is not displayed. The fields show the work
            // order's cost and duration from the mech lab instead, for example "¢125,000" and "3
            // DAY(S)".
            if (this.mechLab.IsSimGame)
            {
                int outCost = 0, outTime = 0;
                this.mechLab.CalculateSimGameWorkOrderCost(out outCost, out outTime);
                this.cBillValue.SetText("{0}{1:n0}", '¢', outCost);
                this.cBillDelta.SetText("{0} DAY(S)", outTime);
            }
            else
            {
                this.cBillValue.SetText(UIHelpers.GetMoneyString((int)this.currentCBillValue));
                // The sign is written separately and the money string gets the absolute value, so
                // a drop of 20,000 shows as "-" followed by the formatted 20,000. A zero delta
                // gets no sign.
                this.cBillDelta.SetText("{0}{1}",
                this.currentCBillDelta > 0.0f ? "+" : this.currentCBillDelta < 0.0f ? "-" : "",
                UIHelpers.GetMoneyString((int)Mathf.Abs(this.currentCBillDelta)));
            }
        }


        /// <summary>
        /// Does nothing while an item is being dragged, while another mech lab dialog is open, or
        /// when no mech is active.
        /// </summary>
        public void ShowStockInfo()
        {
            if (this.mechLab.DragItem != null)
            {
                return;
            }
            if (this.mechLab.modifiedDialogShowing)
            {
                return;
            }
            if (this.mechLab.activeMechDef != null)
            {
                // The mech lab's shared flag is set before the popup opens and cleared only by the
                // close callback, which blocks a second popup from opening meanwhile.
                this.mechLab.modifiedDialogShowing = true;
                MechLabStockInfoPopup orCreatePopupModule = LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<MechLabStockInfoPopup>("", true);

                orCreatePopupModule.SetData(this.mechLab.activeMechDef, this.mechLab.dataManager);
                orCreatePopupModule.SetOnClose(delegate ()
                {
                    this.mechLab.modifiedDialogShowing = false;
                });
            }
        }

        /// <summary>
        /// Characters stripped by FilterMechName and matched by IsBannedChar: carriage return,
        /// newline and tab.
        /// </summary>
        private char[] bannedChars = new char[]
        {
        '\r',
        '\n',
        '\t'
        };
    }
}
