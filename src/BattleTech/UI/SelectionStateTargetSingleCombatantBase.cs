/*
 * Base for abilities aimed at a single combatant. Subclasses decide through CanTargetCombatant
 * which combatants qualify. A qualifying click stores the target, shows the confirm button and
 * hides the prompt text. Backing out clears the target and shows the prompt again, and the prompt
 * is abilitySelectionText shown on the tray.
 */
using UnityEngine;

namespace BattleTech.UI
{
    public abstract class SelectionStateTargetSingleCombatantBase : SelectionStateCommand
    {
        protected abstract bool CanTargetCombatant(ICombatant potentialTarget);

        /// <summary>
        /// Kept separate from TargetedCombatant; like that property, only a non-null assignment
        /// notifies the selection handler.
        /// </summary>
        protected ICombatant Target
        {
            get
            {
                return this.target;
            }
            set
            {
                this.target = value;
                bool isTargetSet = value != null;
                if (isTargetSet)
                {
                    this.HUD.SelectionHandler.NotifyChange(CombatSelectionHandler.SelectionChange.StateData);
                }
            }
        }

        /// <summary>
        /// Backing out is possible only once a target is chosen, and it returns the state to target
        /// picking.
        /// </summary>
        public override bool CanBackOut
        {
            get
            {
                return this.Target != null;
            }
        }

        public SelectionStateTargetSingleCombatantBase(CombatGameState Combat, CombatHUD HUD, CombatHUDActionButton FromButton) : base(Combat, HUD, FromButton)
        {
        }

        /// <summary>
        /// A click on a combatant that does not qualify returns false and leaves any earlier target
        /// in place.
        /// </summary>
        public override bool ProcessClickedCombatant(ICombatant combatant)
        {
            bool cannotTarget = !this.CanTargetCombatant(combatant);
            bool result;
            if (cannotTarget)
            {
                result = false;
            }
            else
            {
                this.Target = combatant;
                this.ShowFireButton(CombatHUDFireButton.FireMode.Confirm, Ability.ProcessDetailString(this.FromButton.Ability).ToString(true));
                this.hideTargetingText();
                result = true;
            }
            return result;
        }

        public override void OnAddToStack()
        {
            base.OnAddToStack();
            this.showTargetingText(this.abilitySelectionText);
        }

        /// <summary>
        /// Does nothing without a target. With one, it clears the target, hides the confirm button
        /// without a torso reset and restores the prompt.
        /// </summary>
        public override void BackOut()
        {
            bool hasTarget = this.Target != null;
            if (hasTarget)
            {
                this.Target = null;
                this.HideFireButton(false);
                this.showTargetingText(this.abilitySelectionText);
            }
        }

        public override void OnInactivate()
        {
            base.OnInactivate();
            this.hideTargetingText();
        }

        /// <summary>
        /// Activates the tray text object if it is hidden, then sets the text with no format
        /// arguments.
        /// </summary>
        protected void showTargetingText(string text)
        {
            bool isTextHidden = !this.HUD.MechWarriorTray.TargetedAbilityText.gameObject.activeSelf;
            if (isTextHidden)
            {
                this.HUD.MechWarriorTray.TargetedAbilityText.gameObject.SetActive(true);
            }
            this.HUD.MechWarriorTray.TargetedAbilityText.SetText(text, new object[0]);
        }

        protected void hideTargetingText()
        {
            if (this.HUD.MechWarriorTray.TargetedAbilityText.gameObject.activeSelf)
            {
                this.HUD.MechWarriorTray.TargetedAbilityText.gameObject.SetActive(false);
            }
        }

        private ICombatant target;

        /// <summary>
        /// Not assigned in this class; OnAddToStack and BackOut show whatever value it holds.
        /// </summary>
        protected string abilitySelectionText;
    }
}
