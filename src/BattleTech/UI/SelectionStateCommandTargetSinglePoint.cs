/*
 * Drives a commander ability aimed at one ground point with an area of effect. On each mouse move,
 * the cursor is clamped into the ability's IntParam1..IntParam2 range from the selected actor,
 * living actors within FloatParam1 of it are collected, and the reticle is drawn. A left click
 * locks that point and shows the confirm button. Confirming subscribes HandleAddSequenceToOrders
 * before the ability is activated, so the sequence added to the stack becomes Orders and, if it is
 * a MechMortarSequence, is given this state. After activation, mouse moves are ignored, and the
 * command counts as complete only once ForceCommandComplete is called.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using BattleTech.UI.TMProWrapper;

namespace BattleTech.UI
{
    public class SelectionStateCommandTargetSinglePoint : SelectionStateCommand
    {
        /// <summary>
        /// Zero before a point is locked and one after; the click and back-out paths only ever move
        /// between these two values.
        /// </summary>
        private int numPositionsLocked = 0;
        
        /// <summary>
        /// Set once the ability is fired, so later mouse moves no longer redraw the reticle or
        /// retarget actors.
        /// </summary>
        private bool hasActivated = false;

        /// <summary>
        /// Support weapon whose id matches the ability's WeaponResource; ProjectedHeatForState
        /// finds it lazily and keeps it.
        /// </summary>
        private Weapon referenceWeapon = null;

        public override int ProjectedHeatForState
        {
            get
            {
                // Heat is previewed only after the point is locked; before that, or when no
                // matching weapon exists, the preview is 0.
                if (this.NumPositionsLocked > 0 && this.SelectedActor != null)
                {
                    if (referenceWeapon == null)
                    {
                        // The search repeats on every read until a match is found; once a weapon
                        // is cached, it is not searched for again during the life of this state.
                        foreach (MechComponent supportComponent in this.SelectedActor.supportComponents)
                        {
                            if (supportComponent.componentDef == null)
                            {
                                // Refreshing fills in componentDef so its Description.Id can be
                                // compared on the next line.
                                supportComponent.baseComponentRef.RefreshComponentDef();
                            }
                            if (supportComponent.componentDef.Description.Id == this.FromButton.Ability.Def.WeaponResource)
                            {
                                referenceWeapon = supportComponent as Weapon;
                                break;
                            }
                        }
                    }

                    if (referenceWeapon != null)
                    {
                        // HeatGenerated is truncated toward zero, so 12.9 previews as 12.
                        return (int)referenceWeapon.HeatGenerated;
                    }
                }
                    

                return 0;
            }
        }

        protected int NumPositionsLocked
        {
            get
            {
                return this.numPositionsLocked;
            }
            set
            {
                this.numPositionsLocked = value;
                // Only locking a point notifies the selection handler; dropping back to zero does
                // not.
                if (value > 0)
                {
                    this.HUD.SelectionHandler.NotifyChange(CombatSelectionHandler.SelectionChange.StateData);
                }
            }
        }

        protected Vector3 targetPosition { get; set; }

        protected List<AbstractActor> targetedActors { get; set; }

        public SelectionStateCommandTargetSinglePoint(CombatGameState Combat, CombatHUD HUD, CombatHUDActionButton FromButton)
            : base(Combat, HUD, FromButton)
        {
            this.SelectionType = SelectionType.CommandTargetSinglePoint;
            this.PriorityLevel = SelectionPriorityLevel.CommanderAbility;
            this.targetedActors = new List<AbstractActor>();

            this.referenceWeapon = null;
        }

        public override bool ProcessLeftClick(Vector3 worldPos)
        {
            if (this.NumPositionsLocked == 0)
            {
                // The stored point is the clamped one, so the fired position matches what the
                // reticle showed.
                this.targetPosition = this.GetValidTargetPosition(worldPos);                

                // Rebuilds the target list and highlights for the locked point before the locked
                // count changes.
                this.GetTargetedActors(this.targetPosition, this.FromButton.Ability.Def.FloatParam1);

                this.NumPositionsLocked++;

                this.ShowFireButton(CombatHUDFireButton.FireMode.Confirm,
                    Ability.ProcessDetailString(this.FromButton.Ability).ToString(true));

                // Only mech representations turn to face the point; their random idles stay off
                // until OnInactivate turns them back on.
                if (this.SelectedActor.GameRep != null)
                {
                    MechRepresentation mechRep = this.SelectedActor.GameRep as MechRepresentation;
                    if (mechRep != null)
                    {
                        mechRep.ToggleRandomIdles(false);
                        this.SelectedActor.GameRep.FacePoint(true, this.targetPosition, false, 0.5f, -1, -1, false, null);
                    }
                }                

                return true;
            }
            return false;
        }

        public override bool ProcessClickedCombatant(ICombatant actor)
        {
            // Clicking a unit is handled as a click on the ground under the cursor.
            return this.ProcessLeftClick(CameraControl.Instance.ScreenToGroundPosition);
        }

        public override bool CanBackOut
        {
            get
            {
                return this.NumPositionsLocked > 0;
            }
        }
        
        public override void BackOut()
        {
            // Back-out from the locked state returns to free aiming; the target list is left as it
            // is and is rebuilt on the next mouse move.
            if (this.NumPositionsLocked == 1)
            {
                this.HideFireButton(false);

                this.NumPositionsLocked--;
            }
            else
            {
                Debug.LogError("Tried to back out of 1-point command state while backout unavailable");
            }
        }

        public override void ProcessMousePos(Vector3 worldPos)
        {
            // Cursor movement after confirming must not shift the reticle or the highlights.
            if (hasActivated) {
                return;
            }
            
            float AbilityAOE = this.FromButton.Ability.Def.FloatParam1;
            float AbilityMinRange = this.FromButton.Ability.Def.IntParam1;
            float AbilityMaxRange = this.FromButton.Ability.Def.IntParam2;
            bool ShowMinInt = this.FromButton.Ability.Def.ShowIntParam1;
            bool ShowMaxInt = this.FromButton.Ability.Def.ShowIntParam2;
            // Picks the reticle's mortar variant by comparing the ability's id with a fixed id.
            bool IsMortar = this.FromButton.Ability.Def.Description.Id == "AbilityDef_Mortar_Thumper";

            worldPos = this.GetValidTargetPosition(worldPos);

            // While aiming, the target list and highlights follow the clamped cursor on every
            // call; once locked, the reticle stays on the stored point and the list is not
            // rebuilt.
            switch (this.NumPositionsLocked)
            {
                case 0:
                    this.GetTargetedActors(worldPos, this.FromButton.Ability.Def.FloatParam1);
                    CombatTargetingReticle.Instance.UpdateReticle(worldPos, AbilityAOE, IsMortar);
                    break;                
                case 1:
                    CombatTargetingReticle.Instance.UpdateReticle(this.targetPosition, AbilityAOE, IsMortar);
                    break;
            }

            // Range rings are redrawn around the actor in both cases.
            CombatTargetingReticle.Instance.ShowRangeIndicators(this.SelectedActor.CurrentPosition,
                AbilityMinRange, AbilityMaxRange, ShowMinInt, ShowMaxInt);
        }

        /// <summary>
        /// Clamps the cursor into the ring between IntParam1 and IntParam2 around the actor, along
        /// the line from the actor to the cursor. For example, with the actor at the origin and a
        /// range of 100 to 400, a cursor at (0,0,50) is 50 away, below 100, so the result is
        /// (0,0,100); a cursor at (0,0,500) gives (0,0,400). A cursor exactly on the actor has a
        /// zero direction, which Unity normalizes to zero, so the actor's own position is returned.
        /// </summary>
        protected Vector3 GetValidTargetPosition(Vector3 worldPos)
        {
            Vector3 endPos = new Vector3(worldPos.x, worldPos.y, worldPos.z);
            float AbilityMinRange = this.FromButton.Ability.Def.IntParam1;
            float AbilityMaxRange = this.FromButton.Ability.Def.IntParam2;
            //This can get a worse result if the destination height is off by orders of magnitude from current position.
            float distance = Vector3.Distance(this.SelectedActor.CurrentPosition, worldPos);
            if (distance < AbilityMinRange)
            {
                endPos = this.SelectedActor.CurrentPosition +
                    (worldPos - this.SelectedActor.CurrentPosition).normalized * AbilityMinRange;
            }
            else if (distance > AbilityMaxRange)
            {
                endPos = this.SelectedActor.CurrentPosition +
                    (worldPos - this.SelectedActor.CurrentPosition).normalized * AbilityMaxRange;
            }

            return endPos;
        }

        protected void GetTargetedActors(Vector3 targetPos, float radius)
        {
            // Every actor's highlight and mortar indicator is rewritten on each call, so actors
            // that leave the radius are unmarked, not just those that enter it.
            this.targetedActors.Clear();

            foreach (AbstractActor actor in this.Combat.AllActors)
            {
                // The radius test is inclusive: with a radius of 60, an actor exactly 60 away is
                // targeted. Dead actors and actors flagged for death are never added.
                if (Vector3.Distance(targetPos, actor.CurrentPosition) <= radius && !actor.IsDead && !actor.IsFlaggedForDeath)
                {
                    this.targetedActors.Add(actor);

                    actor.GameRep.IsTargeted = true;

                    PilotableActorRepresentation pilotableRep = actor.GameRep as PilotableActorRepresentation;
                    if (pilotableRep != null && pilotableRep.AuraReticle != null)
                    {
                        pilotableRep.AuraReticle.ToggleMortarIndicator(true);
                    }
                }
                else
                {
                    actor.GameRep.IsTargeted = false;

                    PilotableActorRepresentation pilotableRep = actor.GameRep as PilotableActorRepresentation;
                    if (pilotableRep != null && pilotableRep.AuraReticle != null)
                    {
                        pilotableRep.AuraReticle.ToggleMortarIndicator(false);
                    }
                }
            }
        }

        /// <summary>
        /// Acts only on actors from the most recent GetTargetedActors call.
        /// </summary>
        protected void SetTargetHighlights(bool shouldHighlight)
        {
            foreach (AbstractActor actor in this.targetedActors)
            {
                actor.GameRep.IsTargeted = shouldHighlight;
            }
        }

        protected void SetTargetMortarIndicators(bool shouldShow)
        {
            foreach (AbstractActor actor in this.targetedActors)
            {
                PilotableActorRepresentation pilotableRep = actor.GameRep as PilotableActorRepresentation;
                if (pilotableRep != null && pilotableRep.AuraReticle != null)
                {
                    pilotableRep.AuraReticle.ToggleMortarIndicator(shouldShow);
                }
            }
        }

        public override void OnInactivate()
        {
            base.OnInactivate();            

            CombatTargetingReticle.Instance.HideReticle();

            // Clears the marks set by GetTargetedActors so they do not linger after the state
            // ends.
            this.SetTargetHighlights(false);
            this.SetTargetMortarIndicators(false);

            if (this.SelectedActor.GameRep != null)
            {
                MechRepresentation mechRep = this.SelectedActor.GameRep as MechRepresentation;
                if (mechRep != null)
                {
                    // Undoes the ToggleRandomIdles(false) applied when the point was locked.
                    mechRep.ToggleRandomIdles(true);
                }
            }
        }

        public override bool ProcessPressedButton(string button)
        {
            if (button == "BTN_FireConfirm")
            {
                this.HideFireButton(false);

                // Subscribing before activation lets the handler catch the sequence that
                // activation adds to the stack.
                this.Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.AddSequenceToStackMessage,
                    new ReceiveMessageCenterMessage(this.HandleAddSequenceToOrders));

                // Fires with the selected actor's GUID and the locked, clamped point.
                this.FromButton.ActivateCommandAbility(this.SelectedActor.GUID, this.targetPosition);

                this.hasActivated = true;

                // isCommandComplete is not set here; ForceCommandComplete sets it.
                this.OnInactivate();          

                return true;
            }
            return base.ProcessPressedButton(button);
        }

        /// <summary>
        /// Marks the command finished; no other code in this class sets the flag.
        /// </summary>
        public void ForceCommandComplete()
        {
            this.isCommandComplete = true;
        }

        public void HandleAddSequenceToOrders(MessageCenterMessage message)
        {
            AddSequenceToStackMessage addSequenceToStackMessage = message as AddSequenceToStackMessage;
            if (addSequenceToStackMessage != null)
            {
                // The sequence is stored as Orders whatever its type; only a MechMortarSequence is
                // also given a reference to this state.
                this.Orders = addSequenceToStackMessage.sequence;
                MechMortarSequence mortarSequence = addSequenceToStackMessage.sequence as MechMortarSequence;
                if(mortarSequence != null)
                {
                    mortarSequence.SetSelectionState(this);
                }
                // A new delegate over the same instance and method compares equal in C#, so this
                // removes the subscription added on confirm, and the handler reacts only to the
                // first matching message.
                this.Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.AddSequenceToStackMessage,
                    new ReceiveMessageCenterMessage(this.HandleAddSequenceToOrders));
            }
        }
    }
}
