/*
 * Runs the attack-mode panel around the fire button. It sets the fire mode and an optional
 * description, keeps the called-shot prompt in step with the fire selection state, and blinks
 * overheat or shutdown warnings from the selected mech's projected heat. Update polls the HUD
 * every frame and disables the panel's button animation while no actor is selected. Init must run
 * before ShowFireButton or Update, because both depend on the HUD, the button animation and the
 * warning canvas groups it sets up.
 */
using ZENVORIA;
using UnityEngine;
using UnityEngine.UI;
using BattleTech.UI.TMProWrapper;
using Localize;

namespace BattleTech.UI {
    [UIModule.PrefabNameAttr("uixPrfPanl_attackModeSelector")]
    public class CombatHUDAttackModeSelector : UIModule {
        public enum SelectedButton {
            None, Left, Center, Right
        }

        public CombatHUDFireButton FireButton;
        public LocalizableText DescriptionText;
        public GameObject DescriptionContainer;

        private HBSDOTweenButton mainAnim;

        public GameObject overheatWarning;
        public GameObject shutdownWarning;

        private bool showHeatWarnings;
        private ArmorLocation displayedLocation;


        #region Properties
        private CombatGameState Combat { get; set; }
        private CombatHUD HUD { get; set; }

        public SelectedButton selectedButton { get; private set; } = SelectedButton.None;
        #endregion

        public void ShowFireButton(CombatHUDFireButton.FireMode mode, string additionalDetails, bool showHeatWarnings) {
            this.FireButton.CurrentFireMode = mode;

            this.showHeatWarnings = showHeatWarnings;

            // A null or empty description hides both the container and the text. Otherwise the
            // text mesh is rebuilt before the forced refresh, so the layout uses the new text size
            // in the same frame.
            if(string.IsNullOrEmpty(additionalDetails)) {
                DescriptionContainer.SetActive(false);
                DescriptionText.gameObject.SetActive(false);
            } else {
                DescriptionContainer.SetActive(true);
                DescriptionText.gameObject.SetActive(true);
                DescriptionText.SetText(additionalDetails);
                DescriptionText.ForceMeshUpdate(true);
                ForceRefreshImmediate();
            }
            this.SiblingIndex = 1;  //We don't ever want this above the overlay, so make sure it stays here
        }

        public void Init(CombatGameState Combat, CombatHUD HUD) {
            this.Combat = Combat;
            this.HUD = HUD;
            this.mainAnim = this.GetComponent<HBSDOTweenButton>();
            this.FireButton.Init(Combat, HUD);
            
            // The canvas groups are looked up including inactive children because the warnings may
            // be hidden at this point. The flag must already be true here, or the groups stay null
            // while later animation code reads them.
            if(useProgrammaticHeatAnim) {
                OverheatAnimGroup = overheatWarning.GetComponentInChildren<CanvasGroup>(true);
                ShutdownAnimGroup = shutdownWarning.GetComponentInChildren<CanvasGroup>(true);
            }
        }

        #region Called Shot
        private ArmorLocation DisplayedLocation {
            get { return displayedLocation; }
            set {
                // The text is rewritten only when the location changes. None shows the selection
                // prompt instead of a location name.
                if(value != displayedLocation) {
                    displayedLocation = value;
                    if(value == ArmorLocation.None) {
                        DescriptionText.SetText("^^^ SELECT A LOCATION FOR CALLED SHOT! ^^^");
                    } else {
                        DescriptionText.SetText("CALLED SHOT: {0}", Mech.GetLongArmorLocation(displayedLocation));
                    }
                }
            }
        }
        #endregion


        #region Heat Warnings
        public bool useProgrammaticHeatAnim = true;
        public float heatPeriod = 1f;

        void AnimateCanvasGroup(CanvasGroup group) {
            // Square-wave blink: with heatPeriod 1, time whose fraction falls in [0, 0.5) shows
            // the warning and [0.5, 1) hides it. If heatPeriod is 0, the modulo gives NaN and the
            // group stays at alpha 0.
            if(Time.realtimeSinceStartup % heatPeriod < heatPeriod * 0.5f) {
                group.alpha = 1;
            } else {
                group.alpha = 0;
            }
        }

        void UpdateOverheatWarnings(bool overHeated, bool shutDown) {
            // The active state is set only on a change, to avoid redundant SetActive calls every
            // frame.
            if(overheatWarning.activeSelf != overHeated) { overheatWarning.SetActive(overHeated); }
            if(shutdownWarning.activeSelf != shutDown) { shutdownWarning.SetActive(shutDown); }

            if(useProgrammaticHeatAnim) {
                // Update never sets both flags, and overheat is checked first, so at most one
                // warning blinks.
                if(overHeated) {
                    AnimateCanvasGroup(OverheatAnimGroup);
                } else  if(shutDown) {
                    AnimateCanvasGroup(ShutdownAnimGroup);
                }
            }
        }

        private CanvasGroup OverheatAnimGroup { get; set; }
        private CanvasGroup ShutdownAnimGroup { get; set; }
        #endregion


        protected override void Update() {
            base.Update();
            var fireState = HUD.SelectionHandler.ActiveState as SelectionStateFire;
            bool overheat = false;
            bool shutdown = false;

            // The location is synced only while the fire state needs a called shot. Otherwise the
            // last shown location is kept.
            if(fireState != null && fireState.NeedsCalledShot) {
                DisplayedLocation = fireState.calledShotLocation;
            }
              
            // When heat warnings are off, or no mech is selected, both flags stay false and both
            // warnings are hidden every frame.
            if(showHeatWarnings) {
                Mech mech = HUD.SelectedActor as Mech;
                if(mech != null) {
                    // Shutdown takes precedence over overheat. For example, with MaxHeat 100 and
                    // OverheatLevel 80, a projection of 100 means shutdown, 85 means overheat, and
                    // 80 means neither.
                    int proj = CombatHUDHeatDisplay.GetProjectedHeat(mech, HUD);
                    if(proj >= mech.MaxHeat) {
                        shutdown = true;
                    } else if(proj > mech.OverheatLevel) {
                        overheat = true;
                    }
                }
            }
            UpdateOverheatWarnings(overheat, shutdown);


            // The state is set only when it differs, so the animation is not reissued every frame.
            if(HUD.SelectedActor == null) {
                if(mainAnim.BaseState != ButtonState.Disabled) { mainAnim.SetState(ButtonState.Disabled, true); }
            } else {
                if(mainAnim.BaseState != ButtonState.Enabled) { mainAnim.SetState(ButtonState.Enabled, true); }
            }
        }
    }
}
