/*
 * Carries a request to reserve or finish either one unit or a whole team for a given round, keyed
 * by a single GUID. Invoke first refuses requests made for a different round, then looks the GUID
 * up as both an actor and a team. DEFER defers the actor, or else every available actor of the
 * team, and a single actor also gets a voice line. DONE either sets auto-brace on an actor that is
 * still moving, or publishes the done sequences for the actor or the team. Any other action value
 * is rejected.
 */
using System;
using BattleTech.Serialization;

namespace BattleTech
{
    [SerializableContract("ReserveActorInvocation")]
    public class ReserveActorInvocation : InvocationMessage
    {
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.ReserveActorInvocation;
            }
        }

        [SerializableMember(SerializationTarget.Networking)]
        public ReserveActorAction ReserveAction { get; set; }

        /// <summary>
        /// Holds either an actor GUID or a team GUID; the message does not record which, so Invoke
        /// tries both.
        /// </summary>
        [SerializableMember(SerializationTarget.Networking)]
        public string targetGUID { get; set; }

        /// <summary>
        /// The round the request was made for; Invoke compares it with the turn director's current
        /// round.
        /// </summary>
        [SerializableMember(SerializationTarget.Networking)]
        public int targetRound { get; set; }

        public ReserveActorInvocation(AbstractActor actor, ReserveActorAction reserveAction, int targetRound) : base(UnityEngine.Random.Range(0, 99999))
        {
            this.ReserveAction = reserveAction;
            this.targetGUID = actor.GUID;
            this.targetRound = targetRound;
        }

        public ReserveActorInvocation(Team team, ReserveActorAction reserveAction, int targetRound) : base(UnityEngine.Random.Range(0, 99999))
        {
            this.ReserveAction = reserveAction;
            this.targetGUID = team.GUID;
            this.targetRound = targetRound;
        }

        private ReserveActorInvocation()
        {
        }

        public override bool Invoke(CombatGameState combatGameState)
        {
            // A request for any other round is refused; for example, targetRound 3 arriving in
            // round 4 logs both numbers and returns false.
            if (this.targetRound != combatGameState.TurnDirector.CurrentRound)
            {
                InvocationMessage.logger.LogError(string.Format("ReserveActorInvocation.Invoke targetRound = {0}, actual round = {1}; ignoring!", this.targetRound, combatGameState.TurnDirector.CurrentRound));
                return false;
            }
            AbstractActor actor = combatGameState.FindActorByGUID(this.targetGUID);
            // Both lookups always run. If the GUID matches an actor, the actor branch is taken in
            // both DEFER and DONE.
            Team team = combatGameState.Teams.Find((Team x) => x.GUID == this.targetGUID);
            if (actor == null && team == null)
            {
                InvocationMessage.logger.LogError("ReserveActorInvocation.Invoke Unable to find an Actor or Team with GUID " + this.targetGUID);
                return false;
            }
            if (ReserveActorAction.DEFER == this.ReserveAction)
            {
                if (actor != null)
                {
                    // The actor's own CanDeferUnit check decides whether the deferral goes ahead;
                    // a refusal logs and returns false.
                    if (!actor.CanDeferUnit)
                    {
                        InvocationMessage.logger.LogError(string.Format("ReserveActorInvocation.Invoke requested DEFER for Actor with GUID {0} but CanDeferUnit is false!", this.targetGUID));
                        return false;
                    }
                    actor.DeferUnit();
                    // The queue name includes the actor's GUID, so each actor gets its own queue.
                    // The queue is created, given the reserve event, and then started, in that
                    // order.
                    string text = string.Format("Mech_Reserve_{0}", actor.GUID);
                    AudioEventManager.CreateVOQueue(text, -1f, null, null);
                    AudioEventManager.QueueVOEvent(text, VOEvents.Mech_Reserve, actor);
                    AudioEventManager.StartVOQueue(1f);
                }
                else
                {
                    // A team is deferred only if all of its available actors can be deferred;
                    // otherwise nothing is deferred.
                    if (!team.CanDeferAllAvailableActors)
                    {
                        InvocationMessage.logger.LogError(string.Format("ReserveActorInvocation.Invoke requested DEFER for Team with GUID {0} but unable to defer all available units!", this.targetGUID));
                        return false;
                    }
                    team.DeferAllAvailableActors();
                }
            }
            else if (ReserveActorAction.DONE == this.ReserveAction)
            {
                if (actor != null)
                {
                    // An actor that is still moving is not finished here. It is only marked to
                    // auto-brace, and no sequence is published.
                    if (actor.MovingToPosition != null)
                    {
                        InvocationMessage.logger.LogDebug("ReserveActorInvocation.Invoke AutoBrace");
                        actor.AutoBrace = true;
                    }
                    else
                    {
                        InvocationMessage.logger.LogDebug("ReserveActorInvocation.Invoke publish DoneWithActorSequence");
                        // The done sequence is obtained first, then the done voice line plays,
                        // then the sequence is published.
                        IStackSequence doneSequence = actor.DoneWithActor();
                        actor.PlayDoneVO();
                        InvocationMessage.PublishStackSequence(combatGameState.MessageCenter, doneSequence, this);
                    }
                }
                else
                {
                    InvocationMessage.logger.LogDebug("ReserveActorInvocation.Invoke publish DoneWithAllAvailableActors");
                    // Publishes each sequence the team returns, in list order. An empty list
                    // publishes nothing and Invoke still returns true.
                    global::System.Collections.Generic.List<IStackSequence> list = team.DoneWithAllAvailableActors();
                    for (int i = 0; i < list.Count; i++)
                    {
                        InvocationMessage.PublishStackSequence(combatGameState.MessageCenter, list[i], this);
                    }
                }
            }
            else
            {
                InvocationMessage.logger.LogError("ReserveActorInvocation.Invoke Unknown ReserveActorAction");
                return false;
            }
            return true;
        }

        public override void FromJSON(string json)
        {
            throw new NotImplementedException();
        }

        public override string ToJSON()
        {
            throw new NotImplementedException();
        }

        public override string GenerateJSONTemplate()
        {
            throw new NotImplementedException();
        }
    }
}
