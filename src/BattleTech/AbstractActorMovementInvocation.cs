/*
 * Captures an actor's planned move as a network message and replays it when invoked. One
 * constructor reads the actor's current pathing state and the other takes the values directly.
 * Both store only GUIDs for the actor and the melee target. Invoke resolves those GUIDs against
 * the combat state, builds an ActorMovementSequence and publishes it on the message center.
 */
using System;
using System.Collections.Generic;
using BattleTech.Serialization;
using UnityEngine;

namespace BattleTech
{
    /// <summary>
    /// Order to move an actor along a path, sent as a message so every client replays the same move. It carries the
    /// waypoints taken from the actor's pathing (or given directly), the move type, the final facing and the melee
    /// target; invoking it plays an ActorMovementSequence along them.
    /// </summary>
    [SerializableContract("AbstractActorMovementInvocation")]
    public class AbstractActorMovementInvocation : InvocationMessage
    {
        [SerializableMember(SerializationTarget.Networking)]
        public string ActorGUID { get; private set; }

        [SerializableMember(SerializationTarget.Networking)]
        public bool AbilityConsumesFiring { get; private set; }

        [SerializableMember(SerializationTarget.Networking)]
        public List<WayPoint> Waypoints { get; private set; }

        [SerializableMember(SerializationTarget.Networking)]
        public MoveType MoveType { get; private set; }

        [SerializableMember(SerializationTarget.Networking)]
        public Vector3 FinalOrientation { get; private set; }

        [SerializableMember(SerializationTarget.Networking)]
        public string MeleeTargetGUID { get; private set; }

        public override MessageCenterMessageType MessageType => MessageCenterMessageType.AbstractActorMovementInvocation;

        /// <summary>
        /// Passes a random integer from 0 to 99998 to the base constructor. Waypoints, move type,
        /// facing and melee target are read from the actor's Pathing when the message is built, not
        /// when it is invoked.
        /// </summary>
        public AbstractActorMovementInvocation(AbstractActor actor, bool abilityConsumesFiring) : base(UnityEngine.Random.Range(0, 99999))
        {
            ActorGUID = actor.GUID;
            AbilityConsumesFiring = abilityConsumesFiring;
            Pathing pathing = actor.Pathing;
            Waypoints = ActorMovementSequence.ExtractWaypointsFromPath(actor, pathing.CurrentPath, pathing.ResultDestination, pathing.CurrentMeleeTarget, pathing.MoveType);
            MoveType = pathing.MoveType;
            FinalOrientation = pathing.ResultAngleAsVector;
            // When there is no melee target this is null, which Invoke treats the same as an empty
            // string.
            MeleeTargetGUID = pathing.CurrentMeleeTarget != null ? pathing.CurrentMeleeTarget.GUID : null;
        }

        /// <summary>
        /// Builds the message from explicit values without touching any actor's Pathing; the caller
        /// supplies the waypoints exactly as they will be replayed.
        /// </summary>
        public AbstractActorMovementInvocation(string actorGUID, bool abilityConsumesFiring, List<WayPoint> waypoints, MoveType moveType, Vector3 orientation, string meleeTargetGUID) : base(UnityEngine.Random.Range(0, 99999))
        {
            ActorGUID = actorGUID;
            AbilityConsumesFiring = abilityConsumesFiring;
            Waypoints = waypoints;
            MoveType = moveType;
            FinalOrientation = orientation;
            MeleeTargetGUID = meleeTargetGUID;
        }

        protected AbstractActorMovementInvocation()
        {
        }

        public override bool Invoke(CombatGameState combatGameState)
        {
            // A GUID that matches no actor logs an error and returns false, so no sequence is
            // published.
            AbstractActor actor = combatGameState.FindActorByGUID(ActorGUID);
            if (actor == null)
            {
                InvocationMessage.logger.LogError(string.Format("{0}.Invoke failed! Actor with GUID {1} not found!", GetType().Name, ActorGUID));
                return false;
            }
            // The target is looked up only when a GUID was sent; otherwise the move carries no
            // melee target.
            ICombatant meleeTarget = string.IsNullOrEmpty(MeleeTargetGUID) ? null : combatGameState.FindCombatantByGUID(MeleeTargetGUID);
            ActorMovementSequence sequence = new ActorMovementSequence(actor, Waypoints, FinalOrientation, MoveType, meleeTarget, AbilityConsumesFiring);
            // Hands the sequence to the message center together with this invocation, and
            // returning true reports that it was published.
            PublishStackSequence(combatGameState.MessageCenter, sequence, this);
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
