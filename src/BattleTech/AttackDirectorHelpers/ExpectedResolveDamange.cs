/*
 * Expects the resolve-damage message for one weapon, matching on attack group and weapon index
 * only. A stored early message is replayed through the attack sequence's resolve-damage handler.
 */
namespace BattleTech.AttackDirectorHelpers
{
    public class ExpectedResolveDamange : ExpectedMessage
    {
        public ExpectedResolveDamange( AttackDirector.AttackSequence attackSequence, WeaponHitInfo weaponHitInfo ) : base(attackSequence, weaponHitInfo)
        {
        }

        public override bool Matches( MessageCenterMessage message )
        {
            AttackSequenceResolveDamageMessage resolveDamageMessage = message as AttackSequenceResolveDamageMessage;
            if (resolveDamageMessage == null)
            {
                return false;
            }
            // There is no shot index, so any resolve-damage message for this group and weapon
            // matches.
            return MatchesHitInfo( resolveDamageMessage.hitInfo );
        }

        public override void FireEarlyMessage()
        {
            // Does nothing if no message arrived early.
            if (!StoredEarlyMessage)
            {
                return;
            }
            attackSequence.OnAttackSequenceResolveDamage( earlyMessage );
        }

        public override string GetDebugString()
        {
            return string.Format( "ExpectedResolveDamange {0}", base.GetDebugString() );
        }
    }
}
