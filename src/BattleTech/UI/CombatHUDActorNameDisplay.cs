/*
 * Shows the displayed combatant's name and, at full visibility, its pilot's name, and hides the
 * pilot-name decorations whenever that name is empty. The parameterless RefreshInfo decides the
 * visibility level, and the overload renders text for a given level. Init must supply the HUD
 * before either is called, because the hostility check reads through it.
 */
using UnityEngine;
using BattleTech.UI.TMProWrapper;

namespace BattleTech.UI {
    public class CombatHUDActorNameDisplay : MonoBehaviour {
        
        private CombatHUD HUD { get; set; }
        private HostilityMatrix HostilityMatrix { get { return HUD.Combat.HostilityMatrix; } }
        private ICombatant displayedCombatant;
        public ICombatant DisplayedCombatant {
            get { return this.displayedCombatant; }
            set {
                // The actor cast is null for combatants that are not actors, and later code uses
                // it to choose name sources.
                this.displayedCombatant = value;
                this.displayedActor = value as AbstractActor;
            }
        }
        private AbstractActor displayedActor;

        public LocalizableText MechNameText;
        public LocalizableText PilotNameText;
        public GameObject[] PilotNameElements = new GameObject[0];


        public void Init(CombatHUD HUD) {
            this.HUD = HUD;
        }

        public void RefreshInfo() {
            if(DisplayedCombatant != null) {
                // Friendly combatants, and actors forced visible, are treated as LOSFull. Anything
                // else uses the local player team's visibility to the target.
                VisibilityLevel vis = (this.HostilityMatrix.IsLocalPlayerFriendly(DisplayedCombatant.team) || (displayedActor != null && displayedActor.IsForcedVisible)) ? VisibilityLevel.LOSFull : DisplayedCombatant.Combat.LocalPlayerTeam.VisibilityToTarget(DisplayedCombatant);
                this.RefreshInfo(vis);
            }
        }

        public void RefreshInfo(VisibilityLevel visLevel) {
            if(DisplayedCombatant != null) {
                if(displayedActor != null) {
                    // Actors get name text that depends on the visibility level. Other combatants
                    // always show their plain display name.
                    this.MechNameText.SetText(displayedActor.GetActorInfoFromVisLevel(visLevel));
                } else {
                    this.MechNameText.SetText(DisplayedCombatant.DisplayName);
                }

                // Below LOSFull the pilot name is blanked. At full visibility a non-empty override
                // name wins, then the pilot's own name, then an empty string when there is no
                // pilot.
                if(visLevel == VisibilityLevel.LOSFull) {
                    if(displayedActor != null && displayedActor.OverriddenPilotDisplayName != null && !string.IsNullOrEmpty(displayedActor.OverriddenPilotDisplayName)) {
                        this.PilotNameText.SetText(displayedActor.OverriddenPilotDisplayName);
                    } else {

                        Pilot pilot = DisplayedCombatant.GetPilot();
                        this.PilotNameText.SetText(pilot == null ? "" : pilot.Description.Name);
                    }
                } else {
                    this.PilotNameText.SetText("");
                }
                // Each element is toggled only when its state differs. The default empty array
                // means there are no elements to toggle.
                bool hasPilotName = !string.IsNullOrEmpty(PilotNameText.text);
                for(int i = 0; i < PilotNameElements.Length; i += 1) {
                    if(PilotNameElements[i].activeSelf != hasPilotName) {
                        PilotNameElements[i].SetActive(hasPilotName);
                    }
                }
                
            }
        }

    }
}
