/*
 * A mech-specific movement invocation that adds no behaviour of its own. Each constructor forwards
 * to the actor movement base in one of three ways: from a live mech, from a mech GUID with
 * waypoints, move type, orientation and melee target GUID, or with no arguments through the
 * private constructor.
 */
using System.Collections.Generic;
using BattleTech.Network;
using UnityEngine;
using BattleTech.Serialization;
using Newtonsoft.Json;

namespace BattleTech
{
    [SerializableContract("MechMovementInvocation")]
    public class MechMovementInvocation : AbstractActorMovementInvocation
    {
        [SerializableMember(SerializationTarget.Networking)]
        public MechMovementInvocation(Mech mech, bool abilityConsumesFiring)
            : base(mech, abilityConsumesFiring)
        {
        }

        public MechMovementInvocation(string mechGUID, bool abilityConsumesFiring, List<WayPoint> waypoints,
                                      MoveType moveType, Vector3 orientation, string meleeTargetGUID)
            : base(mechGUID, abilityConsumesFiring, waypoints, moveType, orientation, meleeTargetGUID)
        {
        }

        private MechMovementInvocation()
            : base()
        {
        }
    }
}
