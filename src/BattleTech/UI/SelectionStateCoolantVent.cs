/*
 * Confirm state for venting coolant. It is allowed only for an actor that has the vent ability and
 * can vent now, and its button shows the ability's processed detail text. Confirming publishes a
 * VentCoolantInvocation for the selected actor and captures the resulting sequence as Orders.
 */
using UnityEngine;

namespace BattleTech.UI
{
    public class SelectionStateCoolantVent : SelectionStateConfirm
    {
        public override int ProjectedHeatForState
        {
            get
            {
                // A fixed value, not computed from the actor's current heat.
                return -1000;
            }
        }

        public override bool CanActorUseThisState(AbstractActor actor)
        {
            // All three checks must pass; a null actor is refused first.
            return actor != null && actor.HasVentCoolantAbility && actor.CanVentCoolant;
        }

        protected override string FireButtonString
        {
            get
            {
                return Ability.ProcessDetailString(this.FromButton.Ability).ToString(true);
            }
        }

        protected override bool CreateConfirmationOrders()
        {
            MessageCenterMessage ventCoolantMsg = null;

            if (this.SelectedActor != null)
            {
                ventCoolantMsg = new VentCoolantInvocation(this.SelectedActor);
            }
            else
            {
                Debug.LogError("no selectedActor?");
                return false;
            }

            if (ventCoolantMsg == null)
            {
                Debug.LogError("No invocation created");
                return false;
            }

            ReceiveMessageCenterMessage handler = new ReceiveMessageCenterMessage((message) => 
                {
                    AddSequenceToStackMessage addSequenceMessage = message as AddSequenceToStackMessage;
                    this.Orders = addSequenceMessage.sequence;
                });

            // Subscribed only for the duration of the publish call, so only a sequence added
            // during it becomes Orders.
            this.Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.AddSequenceToStackMessage, handler);
            this.Combat.MessageCenter.PublishMessage(ventCoolantMsg);
            this.Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.AddSequenceToStackMessage, handler);

            return true;
        }

        public SelectionStateCoolantVent(CombatGameState Combat, CombatHUD HUD,
        CombatHUDActionButton FromButton, AbstractActor actor)
            : base(Combat, HUD, FromButton, actor)
        {
            this.SelectionType = SelectionType.VentCoolant;
            this.PriorityLevel = SelectionPriorityLevel.BasicCommand;
        }
    }
}
