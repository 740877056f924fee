using System.Collections.Generic;
using UnityEngine;

namespace BattleTech
{
    /// <summary>
    /// A support unit's strafing run from positionA to positionB: every living combatant the attacker may shoot that
    /// lies within radius of that line (measured on the ground) is attacked in turn with all the attacker's weapons,
    /// from the point of the run nearest to it. It completes when the attacks are done, at once if none qualifies.
    /// </summary>
    public class StrafeSequence : MultiSequence
    {
        public AbstractActor Attacker { get; private set; }
        public Vector3 PositionA { get; private set; }
        public Vector3 PositionB { get; private set; }
        public float Radius { get; private set; }

        public StrafeSequence(AbstractActor attacker, Vector3 positionA, Vector3 positionB, float radius) : base(attacker.Combat)
        {
            Attacker = attacker;
            PositionA = positionA;
            PositionB = positionB;
            Radius = radius;
        }

        private Vector3 ClosestPointOnRun(Vector3 point)
        {
            Vector3 run = PositionB - PositionA;
            run.y = 0f;
            Vector3 offset = point - PositionA;
            offset.y = 0f;
            float length = run.sqrMagnitude;
            float along = length > 0f ? Mathf.Clamp01(Vector3.Dot(offset, run) / length) : 0f;
            return PositionA + (PositionB - PositionA) * along;
        }

        public List<ICombatant> GetTargets()
        {
            List<ICombatant> targets = new List<ICombatant>();
            List<ICombatant> combatants = Combat.GetAllCombatants();
            for (int i = 0; i < combatants.Count; i++)
            {
                ICombatant combatant = combatants[i];
                if (combatant == Attacker || combatant.IsDead || !Combat.HostilityMatrix.CanShoot(Attacker.team.GUID, combatant.team.GUID))
                {
                    continue;
                }
                Vector3 delta = combatant.CurrentPosition - ClosestPointOnRun(combatant.CurrentPosition);
                delta.y = 0f;
                if (delta.magnitude <= Radius)
                {
                    targets.Add(combatant);
                }
            }
            return targets;
        }

        public override void OnAdded()
        {
            base.OnAdded();
            List<ICombatant> targets = GetTargets();
            if (targets.Count == 0)
            {
                return;
            }
            AttackStackSequence attack = new AttackStackSequence(Attacker, false);
            attack.willConsumeFiring = false;
            attack.hasOwningSequence = true;
            attack.RootSequenceGUID = RootSequenceGUID;
            Quaternion heading = Quaternion.LookRotation(PositionB - PositionA);
            for (int i = 0; i < targets.Count; i++)
            {
                attack.AddAttackSequence(Attacker, targets[i], ClosestPointOnRun(targets[i].CurrentPosition), heading, new List<Weapon>(Attacker.Weapons), MeleeAttackType.NotSet, 0);
            }
            AddChildSequence(attack, MessageIndex);
        }
    }
}
