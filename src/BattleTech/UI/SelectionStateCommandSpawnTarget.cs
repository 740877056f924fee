/*
 * Replaces the two-point targeting preview with a spawning reticle. Clicks and back-outs follow
 * the inherited two-point flow, and the reticle is drawn at the first point, turned toward the
 * second point or toward the cursor. Unlike the inherited preview, there is no min/max range check
 * here to skip an update.
 */
using UnityEngine;
using BattleTech.UI.TMProWrapper;

namespace BattleTech.UI
{
    public class SelectionStateCommandSpawnTarget : SelectionStateCommandTargetTwoPoints
    {
        public SelectionStateCommandSpawnTarget(CombatGameState Combat, CombatHUD HUD, CombatHUDActionButton FromButton)
            : base(Combat, HUD, FromButton)
        {
            this.SelectionType = SelectionType.CommandSpawnTarget;
        }

        public override void ProcessMousePos(Vector3 worldPos)
        {
            float AbilityAOE = this.FromButton.Ability.Def.FloatParam1;

            switch (this.NumPositionsLocked)
            {
                case 0:
                    CombatSpawningReticle.Instance.UpdateReticle(worldPos, AbilityAOE);
                    break;
                case 1:
                    // Before the second point is locked, the reticle faces the cursor after it is
                    // snapped to within FloatParam2 of the first point.
                    Vector3 endPos = this.SnapEndPos(worldPos);
                    CombatSpawningReticle.Instance.UpdateReticle(this.positionA, AbilityAOE,
                        Quaternion.LookRotation(endPos - this.positionA));
                    break;
                case 2:
                    // Once both points are locked, the cursor is ignored and the facing stays
                    // fixed on the stored pair.
                    CombatSpawningReticle.Instance.UpdateReticle(this.positionA, AbilityAOE,
                        Quaternion.LookRotation(this.positionB - this.positionA));
                    break;
                default:
                    break;
            }
        }
        
        public override void OnInactivate()
        {
            base.OnInactivate();

            CombatSpawningReticle.Instance.HideReticle();
        }
    }
}
