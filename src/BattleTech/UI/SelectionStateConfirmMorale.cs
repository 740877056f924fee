/*
 * Confirm state for the morale defend action. Its button text joins the defend description with a
 * cost line chosen from the actor's morale, and confirming publishes a MoraleDefendInvocation for
 * the selected actor. While the state is active, the actor's tray entry shows the morale
 * background: it is turned on when the state is added or resumed and off when it is inactivated.
 */
using UnityEngine;

namespace BattleTech.UI
{
    public class SelectionStateConfirmMorale : SelectionStateConfirm
    {
        public override bool CanActorUseThisState(AbstractActor actor)
        {
            //Don't allow morale defend when a harraser is here, since we don't want to make the player have to defend and they dont need the extra stats
            if (actor == null || actor.StatCollection.GetValue<int>("PhaseModifierSelf") != 0)
            {
                return false;
            }

            return base.CanActorUseThisState(actor);
        }

        protected override string FireButtonString
        {
            get
            {
                // Low morale is tested first, so an actor reported as both low and high gets the
                // low cost text; an actor with neither gets the default cost text.
                return Localize.Strings.T("{0}{1}",
                        this.Combat.Constants.CombatUIConstants.MoraleDefendDescription.Details,
                        this.SelectedActor.HasLowMorale ? 
                            this.Combat.Constants.CombatUIConstants.MoraleCostDefendDescriptionLow.Details :
                                this.SelectedActor.HasHighMorale ?
                                    this.Combat.Constants.CombatUIConstants.MoraleCostDefendDescriptionHigh.Details :
                                        this.Combat.Constants.CombatUIConstants.MoraleCostDefendDescription.Details
                );
            }
        }

        protected override bool CreateConfirmationOrders()
        {
            MessageCenterMessage moraleDefendMsg = null;

            if (this.SelectedActor != null)
            {
                moraleDefendMsg = new MoraleDefendInvocation(this.SelectedActor);
            }
            else
            {
                Debug.LogError("no selectedActor?");
                return false;
            }

            if (moraleDefendMsg == null)
            {
                Debug.LogError("No invocation created");
                return false;
            }

            // Captures the sequence that the invocation adds to the stack as this state's Orders.
            ReceiveMessageCenterMessage handler = new ReceiveMessageCenterMessage((message) => 
                {
                    AddSequenceToStackMessage addSequenceMessage = message as AddSequenceToStackMessage;
                    this.Orders = addSequenceMessage.sequence;
                });

            // The handler is attached only around the publish call, so Orders is set only if the
            // sequence message arrives during that call.
            this.Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.AddSequenceToStackMessage, handler);
            this.Combat.MessageCenter.PublishMessage(moraleDefendMsg);
            this.Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.AddSequenceToStackMessage, handler);

            // Returns true once the message is published, whether or not Orders was set.
            return true;
        }

        public SelectionStateConfirmMorale(CombatGameState Combat, CombatHUD HUD,
            CombatHUDActionButton FromButton, AbstractActor actor)
            : base(Combat, HUD, FromButton, actor)
        {
            this.SelectionType = SelectionType.ConfirmMorale;
            this.PriorityLevel = SelectionPriorityLevel.BasicCommand;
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
