namespace BattleTech
{
    /// <summary>
    /// The defensive morale order: the team pays the actor's defensive push cost, the actor gets its morale defend
    /// effects (a mech braces and moves up a phase) and its activation ends.
    /// </summary>
    public class MoraleDefendSequence : OrderSequence
    {
        public MoraleDefendSequence(AbstractActor actor) : base(actor)
        {
            ForceActivationEnd = true;
        }

        public override bool ConsumesMovement => false;

        public override bool ConsumesFiring => false;

        public override void OnAdded()
        {
            base.OnAdded();
            owningActor.team.ModifyMorale(SequenceGUID.ToString(), SequenceGUID, -owningActor.DefensivePushCost);
            owningActor.ApplyMoraleDefendEffects(owningActor.GUID, SequenceGUID);
            Combat.MessageCenter.PublishMessage(new FloatieMessage(owningActor.GUID, owningActor.GUID, new Localize.Text(Combat.Constants.CombatUIConstants.MoraleDefendDescription.Name), FloatieMessage.MessageNature.Buff));
            OrdersAreComplete = true;
        }

        public override void CompleteOrders()
        {
        }
    }
}
