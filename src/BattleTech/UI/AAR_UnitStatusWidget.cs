/*
 * Shows one unit's after-action result in one of two layouts. FillInData gives the campaign layout
 * with pilot health, injuries, XP and kill stamps, and FillInSkirmishData gives the skirmish
 * layout with a battle value instead. InitData stores the context that both fill methods read, and
 * SetUnitData can later swap the displayed result without changing that context. Each fill path
 * toggles its layout's sub-objects, sets up the pilot, mech icon, name, paperdoll and equipment
 * from the same UnitResult, and defers the paperdoll armor update to the end of the frame.
 * SetNoUnitDeployedOverlayActive replaces the whole unit display with an overlay for empty slots.
 */
using BattleTech.Data;
using Localize;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI {
    public class AAR_UnitStatusWidget : MonoBehaviour {

        private const string KILLED_MECH_PREFAB = "uixPrfIcon_AA_mechKillStamp";
        private const string KILLED_VEHICLE_PREFAB = "uixPrfIcon_AA_vehicleKillStamp";

        private UnitResult UnitData;
        private SimGameState simState;
        private Contract contract;
        private DataManager dm;

        [SerializeField]
        private SGBarracksRosterSlot PilotWidget;

        [SerializeField]
        private HUDMechArmorReadout PaperdollWidget;

        [SerializeField]
        private LanceMechEquipmentList EquipmentListWidget;

        [SerializeField]
        private MechBayMechUnitElement MechStatusIconWidget;

        [SerializeField]
        private GameObject NoUnitDeployedOverlay;

        [SerializeField]
        private GameObject UnitDataObject;

        [SerializeField]
        private TMProWrapper.LocalizableText XPText;

        [SerializeField]
        private TMProWrapper.LocalizableText InjuryStateText;

        [SerializeField]
        private List<Image> HealthBoxes;

        [SerializeField]
        private List<GameObject> InjuredPips;

        [SerializeField]
        private GameObject SimGamePilotDataOverlay;

        [SerializeField]
        private GameObject KilledOverlay;

        [SerializeField]
        private TMProWrapper.LocalizableText MechNameText;

        [SerializeField]
        private RectTransform KillGridParent;

        [SerializeField]
        private GameObject SkirmishValueObject;

        [SerializeField]
        private TMProWrapper.LocalizableText ValueText;

        [SerializeField]
        private MechBayMechUnitElement MechPortraitWidget;

        /// <summary>
        /// The result may be null for an empty slot. Both fill methods dereference UnitData, so
        /// they need a non-null result from here or from SetUnitData. The data manager comes from
        /// the sim state when one exists and from dataMan only otherwise.
        /// </summary>
        public void InitData(UnitResult result, SimGameState theSimGame, DataManager dataMan, Contract theContract) {
            this.UnitData = result;
            this.simState = theSimGame;
            this.contract = theContract;

            if (this.simState != null) {
                this.dm = theSimGame.DataManager;

            } else {
                this.dm = dataMan;
            }
        }

        public void SetUnitData(UnitResult result) {
            this.UnitData = result;
        }

        /// <summary>
        /// The campaign layout shows the kill grid and the sim-game pilot overlay and hides the
        /// skirmish value; SetAsSkirmishData does the exact inverse.
        /// </summary>
        public void SetAsCampaginData() {
            this.KillGridParent.gameObject.SetActive(true);
            this.SkirmishValueObject.SetActive(false);
            this.SimGamePilotDataOverlay.SetActive(true);
        }

        public void SetAsSkirmishData() {
            this.KillGridParent.gameObject.SetActive(false);
            this.SkirmishValueObject.SetActive(true);
            this.SimGamePilotDataOverlay.SetActive(false);
        }

        public void FillInData(int xpEarned) {
            this.SetAsCampaginData();

            bool isPilotKilled = false;
            // In the campaign path, only the contract's KilledPilots list marks a pilot as dead;
            // the skirmish path also counts an incapacitated pilot.
            if (this.contract.KilledPilots.Contains(this.UnitData.pilot)) {
                isPilotKilled = true;
            }

            this.PilotWidget.Init(this.UnitData.pilot, null, null, false, isPilotKilled);
            this.PilotWidget.SetDraggable(false);
            this.PilotWidget.SetButtonState(ButtonState.Enabled, true);

            // The fieldable result and whether any warnings exist only feed the status icon's
            // flags; the warning texts are not shown here.
            bool fieldable = MechValidationRules.ValidateMechCanBeFielded(this.simState, this.UnitData.mech);
            List<Localize.Text> warningToolTips = MechValidationRules.GetMechFieldableWarnings(this.dm, this.UnitData.mech);
            bool hasWarning = warningToolTips.Count > 0;

            this.MechStatusIconWidget.SetData(null, this.dm, 0, this.UnitData.mech, false, fieldable, hasWarning, false, true, false);
            this.MechStatusIconWidget.ShowLCNotch(false);

            this.MechNameText.SetText(this.UnitData.mech.Name);

            // The paperdoll gets no actor, only the mech definition. Its armor and structure
            // values are refreshed later by WaitToUpdate.
            this.PaperdollWidget.Init(null, false, false, false);
            this.PaperdollWidget.ArmorBar.Init(false);
            this.PaperdollWidget.StructureBar.Init(false);
            this.PaperdollWidget.DisplayedMechDef = this.UnitData.mech;

            this.EquipmentListWidget.Init(this.UnitData.mech, this.dm);

            // For an injured pilot this needs a non-null simState, because FillInPilotData asks it
            // for the injury time.
            this.FillInPilotData(xpEarned);

            this.StartCoroutine(this.WaitToUpdate());

            // Adds one kill stamp per mech kill and then one per other kill, spawned into
            // KillGridParent. Example: 2 mech kills and 1 other give two mech stamps followed by
            // one vehicle stamp.
            var mechKills = this.UnitData.pilot.MechsKilled;
            for (var i = 0; i < mechKills; i++) {
                this.AddKilledMech();
            }

            var vehicleKills = this.UnitData.pilot.OthersKilled;
            for (var i = 0; i < vehicleKills; i++) {
                this.AddKilledVehicle();
            }
        }

        public void FillInSkirmishData() {
            this.SetAsSkirmishData();

            bool isPilotKilled = false;
            if (this.contract.KilledPilots.Contains(this.UnitData.pilot) || this.UnitData.pilot.IsIncapacitated) {
                isPilotKilled = true;
            }

            this.PilotWidget.Init(this.UnitData.pilot, null, null, false, isPilotKilled);
            this.PilotWidget.SetDraggable(false);
            this.PilotWidget.SetButtonState(ButtonState.Enabled, true);

            // Unlike the campaign path, fieldable is passed as true without validation and no
            // warning flag is set.
            this.MechStatusIconWidget.SetData(null, this.dm, 0, this.UnitData.mech, false, true, false, false, false, true);
            this.MechStatusIconWidget.ShowLCNotch(false);

            this.MechNameText.SetText(this.UnitData.mech.Name);

            this.PaperdollWidget.Init(null, false, false, false);
            this.PaperdollWidget.ArmorBar.Init(false);
            this.PaperdollWidget.StructureBar.Init(false);
            this.PaperdollWidget.DisplayedMechDef = this.UnitData.mech;

            this.EquipmentListWidget.Init(this.UnitData.mech, this.dm);

            if (isPilotKilled) {
                this.KilledOverlay.SetActive(true);
            } else {
                this.KilledOverlay.SetActive(false);
            }

            // SetSkirmishValue hides the kill grid again and shows the mech's battle value.
            this.SetSkirmishValue();

            this.StartCoroutine(this.WaitToUpdate());
        }

        /// <summary>
        /// Draws health as HealthBoxes and injuries as InjuredPips at the same index, so
        /// InjuredPips must have at least as many entries as HealthBoxes.
        /// </summary>
        private void FillInPilotData(int xpEarned) {
            this.KillGridParent.gameObject.SetActive(true);
            this.SkirmishValueObject.SetActive(false);

            // A killed pilot shows each remaining health box with its pip filled, hides the injury
            // text and leaves XPText unchanged.
            if (this.contract.KilledPilots.Contains(this.UnitData.pilot)) {
                this.KilledOverlay.SetActive(true);

                this.InjuryStateText.gameObject.SetActive(false);

                int pilotHealth = this.UnitData.pilot.Health;

                for (int i = 0; i < this.HealthBoxes.Count; i++) {
                    if (i < pilotHealth) {
                        this.HealthBoxes[i].gameObject.SetActive(true);

                        this.InjuredPips[i].gameObject.SetActive(true);
                    } else {
                        this.HealthBoxes[i].gameObject.SetActive(false);

                        this.InjuredPips[i].gameObject.SetActive(false);
                    }
                }

            } else {
                this.KilledOverlay.SetActive(false);

                this.InjuryStateText.gameObject.SetActive(true);

                int pilotHealth = this.UnitData.pilot.Health;
                int pilotInjuryTimer = this.UnitData.pilot.Injuries;

                // An incapacitated pilot is drawn as fully injured by raising the injury count to
                // the health value. Example: Health 3 and Injuries 1 show boxes 0 to 2 with pip 0;
                // if incapacitated, pips 0 to 2 are shown.
                if (this.UnitData.pilot.IsIncapacitated) {
                    pilotInjuryTimer = pilotHealth;
                }

                for (int i = 0; i < this.HealthBoxes.Count; i++) {
                    if ((i < pilotHealth)) {
                        this.HealthBoxes[i].gameObject.SetActive(true);

                        if ((i < pilotInjuryTimer)) {
                            this.InjuredPips[i].gameObject.SetActive(true);
                        } else {
                            this.InjuredPips[i].gameObject.SetActive(false);
                        }

                    } else {
                        this.HealthBoxes[i].gameObject.SetActive(false);

                        this.InjuredPips[i].gameObject.SetActive(false);
                    }
                }

                // Zero injuries show UNINJURED. Otherwise the day count comes from the sim state,
                // not from the number of pips.
                if (pilotInjuryTimer == 0) {
                    this.InjuryStateText.SetText("UNINJURED");
                } else {
                    int injuryTime = this.simState.GetInjuryTime(this.UnitData.pilot);
                    this.InjuryStateText.SetText("INJURED: {0} days", injuryTime);
                }

                this.XPText.SetText("+{0}XP", xpEarned);

            }
        }

        /// <summary>
        /// Spawns a pooled mech kill stamp under KillGridParent and resets its local scale to one
        /// when it has an Image component.
        /// </summary>
        private void AddKilledMech()
        {
            string prefabName = KILLED_MECH_PREFAB;
            GameObject mechKillIcon = this.dm.PooledInstantiate(prefabName, BattleTechResourceType.UIModulePrefabs, null, null, this.KillGridParent);
            if (mechKillIcon.GetComponent<Image>())
            {
                mechKillIcon.transform.localScale = Vector3.one;
            }
        }

        /// <summary>
        /// Works like AddKilledMech but uses the vehicle stamp prefab, and is called for every
        /// non-mech kill.
        /// </summary>
        private void AddKilledVehicle()
        {
            string prefabName = KILLED_VEHICLE_PREFAB;
            GameObject vehicleKillIcon = this.dm.PooledInstantiate(prefabName, BattleTechResourceType.UIModulePrefabs, null, null, this.KillGridParent);
            if (vehicleKillIcon.GetComponent<Image>())
            {
                vehicleKillIcon.transform.localScale = Vector3.one;
            }
        }

        /// <summary>
        /// Shows the mech's battle value, formatted as a C-Bill string, in place of the kill grid.
        /// </summary>
        public void SetSkirmishValue() {
            this.KillGridParent.gameObject.SetActive(false);
            this.SkirmishValueObject.SetActive(true);

            this.ValueText.SetText(SimGameState.GetCBillString(this.UnitData.mech.BattleValue));
        }

        /// <summary>
        /// The unit data and the no-unit overlay are always set opposite, so exactly one of them is
        /// active.
        /// </summary>
        public void SetNoUnitDeployedOverlayActive(bool isActive) {
            this.UnitDataObject.SetActive(!isActive);
            this.NoUnitDeployedOverlay.SetActive(isActive);
        }

        /// <summary>
        /// Acts on the portrait widget, not on the status icon that the fill methods set up.
        /// </summary>
        public void SetMechIconValueTextActive(bool isActive) {
            this.MechPortraitWidget.SetValueTextActive(isActive);
        }

        /// <summary>
        /// Runs at the end of the frame, after the fill method that started it has set
        /// DisplayedMechDef and initialized the bars. It then updates the paperdoll with no attack
        /// direction.
        /// </summary>
        private IEnumerator WaitToUpdate() {
            yield return new WaitForEndOfFrame();
            this.PaperdollWidget.UpdateMechStructureAndArmor(AttackDirection.None);
            yield break;
        }
    }
}
