/*
 * Confirm state for ejecting a pilot. It is offered only to pilotable actors whose pilot exists
 * and can eject, and its confirm button asks a fixed localized question. On confirm, it publishes
 * an EjectInvocation for the selected actor and stores any sequence added to the stack during that
 * publish as Orders.
 */
using UnityEngine;

namespace BattleTech.UI
{
    public class SelectionStateEject : SelectionStateConfirm
    {
        public override bool CanActorUseThisState(AbstractActor actor)
        {
            // The pilot is null-checked before CanEject is read.
            return actor != null && actor.IsPilotable && actor.GetPilot() != null && actor.GetPilot().CanEject;
        }

        protected override string FireButtonString
        {
            get
            {
                return Localize.Strings.T("Are you sure you want to Eject this pilot?");
            }
        }

        protected override bool CreateConfirmationOrders()
        {
            MessageCenterMessage ejectCrewMsg = null;

            if (this.SelectedActor != null)
            {
                ejectCrewMsg = new EjectInvocation(this.SelectedActor);
            }
            else
            {
                Debug.LogError("no selectedActor?");
                return false;
            }

            if (ejectCrewMsg == null)
            {
                Debug.LogError("No invocation created");
                return false;
            }

            ReceiveMessageCenterMessage handler = new ReceiveMessageCenterMessage((message) => 
                {
                    AddSequenceToStackMessage addSequenceMessage = message as AddSequenceToStackMessage;
                    this.Orders = addSequenceMessage.sequence;
                });

            this.Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.AddSequenceToStackMessage, handler);
            this.Combat.MessageCenter.PublishMessage(ejectCrewMsg);
            this.Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.AddSequenceToStackMessage, handler);

            // True means the message was published; Orders may still be unset.
            return true;
        }

        public SelectionStateEject(CombatGameState Combat, CombatHUD HUD,
        CombatHUDActionButton FromButton, AbstractActor actor)
            : base(Combat, HUD, FromButton, actor)
        {
            this.SelectionType = SelectionType.ConfirmEject;
            this.PriorityLevel = SelectionPriorityLevel.BasicCommand;
        }
    }
}
