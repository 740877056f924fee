/*
 * Morale attack variant of single-target fire. It flags the attack invocation as a morale attack,
 * shows the morale background in the pilot tray while the state is added or resumed, and hides it
 * on inactivation.
 */
using BattleTech;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech.UI
{
    public class SelectionStateMoraleAttack : SelectionStateFire
    {
        public SelectionStateMoraleAttack(CombatGameState Combat, CombatHUD HUD, CombatHUDActionButton FromButton, AbstractActor actor) : base(Combat, HUD, FromButton, actor)
        {
            SelectionType = SelectionType.FireMorale;
            this.PriorityLevel = SelectionPriorityLevel.BasicCommand;
        }

        /// <summary>
        /// Every mech or vehicle target requires a called shot, not only prone or shut-down ones.
        /// Other targets, such as buildings, need none.
        /// </summary>
        public override bool NeedsCalledShot
        {
            get
            {
                if (TargetedCombatant == null) return false;
                if (TargetedCombatant.UnitType == UnitType.Mech)
                {
                    return true;
                }
                if (TargetedCombatant.UnitType == UnitType.Vehicle)
                {
                    return true;
                }
                return false;
            }
        }

        protected override AttackInvocation GetAttackInvocation(List<Weapon> weaponsToUse)
        {
            // Builds the normal invocation, including any called-shot location, before setting the
            // flag.
            AttackInvocation invocation = base.GetAttackInvocation(weaponsToUse);
            invocation.isMoraleAttack = true;
            return invocation;
        }

        public override void OnAddToStack()
        {
            base.OnAddToStack();
            this.HUD.MechWarriorTray.ShowMoraleBackground(this.SelectedActor.GUID, true);
        }

        public override void OnResume()
        {
            base.OnResume();
            this.HUD.MechWarriorTray.ShowMoraleBackground(this.SelectedActor.GUID, true);
        }

        public override void OnInactivate()
        {
            base.OnInactivate();
            this.HUD.MechWarriorTray.ShowMoraleBackground(this.SelectedActor.GUID, false);
        }
    }
}
