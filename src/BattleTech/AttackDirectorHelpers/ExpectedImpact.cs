/*
 * Expects the impact message for one particular shot of one weapon. It matches on shot index plus
 * attack group and weapon index, and replays a stored early message through the attack sequence's
 * impact handler.
 */
using UnityEngine;
using UnityEngine.Assertions;

namespace BattleTech.AttackDirectorHelpers
{
    public class ExpectedImpact : ExpectedMessage
    {
        private int shot; // Weapon shot index

        public ExpectedImpact( AttackDirector.AttackSequence attackSequence, WeaponHitInfo weaponHitInfo, int shot ) : base( attackSequence, weaponHitInfo )
        {
            this.shot = shot;
        }

        public override bool Matches( MessageCenterMessage message )
        {
            AttackSequenceImpactMessage impactMessage = message as AttackSequenceImpactMessage;
            if( impactMessage == null )
            {
                return false;
            }
            // Both checks must pass; for example, shot 2 from the same weapon does not satisfy the
            // expectation created for shot 1.
            return shot == impactMessage.hitIndex && MatchesHitInfo( impactMessage.hitInfo );
        }

        public override void FireEarlyMessage()
        {
            // Does nothing if no message arrived early.
            if( !StoredEarlyMessage )
            {
                return;
            }
            attackSequence.OnAttackSequenceImpact( earlyMessage );
        }

        public override string GetDebugString()
        {
            return string.Format( "ExpectedImpact {0}, Shot = {1}", base.GetDebugString(), shot );
        }
    }
}
