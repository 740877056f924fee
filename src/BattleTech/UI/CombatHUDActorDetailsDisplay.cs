/*
 * Fills a combat HUD panel with one actor's weight class, working jump jet count, and ECM and
 * active probe indicators. Assigning DisplayedActor caches mech, vehicle and turret casts of the
 * actor, and RefreshInfo uses them to choose the weight label and to decide whether the ECM and
 * probe indicators may appear. Init must run first: it reads the three holder objects, finds a
 * side-panel hover element under each, and gives each its fixed title and description. RefreshInfo
 * does nothing while no actor is set, so the panel keeps whatever it last showed.
 */
using InControl;
using UnityEngine;
using BattleTech.UI.TMProWrapper;
namespace BattleTech.UI {
    public class CombatHUDActorDetailsDisplay : MonoBehaviour {
        private CombatHUD HUD { get; set; }
        private AbstractActor displayedActor;
        public AbstractActor DisplayedActor {
            get { return this.displayedActor; }
            set {
                // The casts are redone only when a different actor is assigned. Each cast is null
                // when the actor is not of that type, and assigning null clears all three.
                if (this.displayedActor != value) {
                    this.displayedActor = value;
                    this.displayedMech = displayedActor as Mech;
                    this.displayedVehicle = displayedActor as Vehicle;
                    this.displayedTurret = displayedActor as Turret;
                }
            }
        }

        public LocalizableText ActorWeightText;
        public LocalizableText JumpJetsText;
        public GameObject JumpJetsHolder;
        public LocalizableText ECMText;
        public GameObject ECMHolder;
        public LocalizableText ActiveProbeText;
        public GameObject ActiveProbeHolder;
        private CombatHUDSidePanelHoverElement JumpJetSidePanelTip;
        private CombatHUDSidePanelHoverElement ECMSidePanelTip;
        private CombatHUDSidePanelHoverElement ActiveProbeSidePanelTip;
        private Mech displayedMech;
        private Vehicle displayedVehicle;
        private Turret displayedTurret;

        public void Init(CombatHUD HUD) {
            this.HUD = HUD;
            // Without includeInactive, GetComponentInChildren skips inactive objects, so a holder
            // that is hidden at Init gives null here. The Setup methods accept null and then skip
            // that tooltip.
            JumpJetSidePanelTip = this.JumpJetsHolder.GetComponentInChildren<CombatHUDSidePanelHoverElement>();
            ECMSidePanelTip = this.ECMHolder.GetComponentInChildren<CombatHUDSidePanelHoverElement>();
            ActiveProbeSidePanelTip = this.ActiveProbeHolder.GetComponentInChildren<CombatHUDSidePanelHoverElement>();

            // The tooltip text is fixed, so it is set once here and not on each refresh.
            this.SetupJumpJetTooltip();
            this.SetupECMTooltip();
            this.SetupActiveProbeTooltip();

        }


        public void RefreshInfo() {
            if(DisplayedActor != null) {
                // Turret is tested first, then mech, then vehicle. An actor matching none of them
                // leaves the weight text unchanged from the previous actor.
                if(displayedTurret != null) { this.ActorWeightText.SetText("{0}: {1}", "TURRET", this.displayedTurret.TurretDef.Chassis.weightClass.ToString()); } else
                if(displayedMech != null) { this.ActorWeightText.SetText("{0}: {1}", "'MECH", this.displayedMech.weightClass.ToString()); } else
                if(displayedVehicle != null) { this.ActorWeightText.SetText("{0}: {1}", "VEHICLE", this.displayedVehicle.weightClass.ToString()); }

                // Zero working jets hides the row. Any other value shows it, so 4 renders as
                // "JUMPJETS: 4".
                ShowJumpJets(displayedActor.WorkingJumpjets);

                RefreshECMDisplay();

                RefreshActiveProbeDisplay();
            }
        }

        private void ShowJumpJets(int numJets) {
            // Only exactly zero hides the row. A negative count would still be shown.
            if(numJets == 0) {
                JumpJetsHolder.SetActive(false);
            } else {
                JumpJetsText.SetText("JUMPJETS: {0}", numJets);
                JumpJetsHolder.SetActive(true);
            }
        }

        private void RefreshECMDisplay() {
            //Toggle ECM Display
            if(ECMHolder != null && displayedActor != null) {
                // Turrets, and any actor that is neither a mech nor a vehicle, always get the ECM
                // indicator hidden, even if they have the ability. A missing holder skips the
                // update silently.
                if(displayedMech != null || displayedVehicle != null) {
                    if(displayedActor.HasECMAbilityInstalled) {
                        this.ECMHolder.SetActive(true);
                        this.ECMText.SetText("ECM");
                    } else {
                        this.ECMHolder.SetActive(false);
                    }
                } else {
                    this.ECMHolder.SetActive(false);
                }
            }
        }

        private void RefreshActiveProbeDisplay() {
            //Toggle Active Probe Display
            if(ActiveProbeHolder != null && displayedActor != null) {
                // Follows the ECM rule: only mechs and vehicles that have the ability show the
                // probe indicator.
                if(displayedMech != null || displayedVehicle != null) {
                    if(displayedActor.HasActiveProbeAbilityInstalled) {
                        this.ActiveProbeHolder.SetActive(true);
                        this.ActiveProbeText.SetText("ACTIVE PROBE");
                    } else {
                        this.ActiveProbeHolder.SetActive(false);
                    }
                } else {
                    this.ActiveProbeHolder.SetActive(false);
                }
            }
        }

        private void SetupJumpJetTooltip() {
            if(this.JumpJetSidePanelTip != null) {
                this.JumpJetSidePanelTip.Init(this.HUD);
                // The empty third argument means the tooltip shows no warning line.
                this.JumpJetSidePanelTip.SetTitleDescAndWarning("JUMP JETS", "Jump Jets funnel superheated air to propel 'Mechs over obstacles in a controlled manner. Additionally, they may also be used to perform the dreaded 'Death from Above' attack.","");
            }
        }

        private void SetupECMTooltip() {
            if(this.ECMSidePanelTip != null) {
                this.ECMSidePanelTip.Init(this.HUD);
                this.ECMSidePanelTip.SetTitleDescAndWarning("ECM CARRIER", "PASSIVE: The ECM carrier projects an ECM field, building Stealth Charges for itself and allies if it starts or ends its turn with no active enemy units within the field.\n\nECM carriers also receive a bonus Stealth Charge.", "");
            }
        }
        private void SetupActiveProbeTooltip() {
            if(this.ActiveProbeSidePanelTip != null) {
                this.ActiveProbeSidePanelTip.Init(this.HUD);
                this.ActiveProbeSidePanelTip.SetTitleDescAndWarning("ACTIVE PROBE PING", "Activated ability (uses Firing action). Performs a Sensor Lock against all enemies within its radius, as indicated by the spinning gold ring. Will go into cooldown state after use.", "");
            }
        }
    }
}
