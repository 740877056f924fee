/*
 * Base for an expected combat message from one weapon, identified by the attack group and weapon
 * index taken from its hit info. Subclasses decide which incoming message fits through Matches,
 * and how a held message is replayed through FireEarlyMessage. This base holds that early message,
 * a completion flag and a count of how many times the expectation was cleared for processing.
 * Misuse, such as storing after completion, completing twice or clearing again, is only logged as
 * an error and never thrown.
 */
using ZENVORIA.Logging;

namespace BattleTech.AttackDirectorHelpers
{
    // Used by the AttackDirector for managing expected weapon hit combat messages in a linear order, queueing subsequent messages and managing their
    // processing order - since badly formed assets can cause weird impact / message orders.
    public abstract class ExpectedMessage
    {
        [System.NonSerialized, fastJSON.JsonIgnore]
        public static readonly ILog logger = Logger.GetLogger( "CombatLog.MechImpacts", LogLevel.Warning );
        protected AttackDirector.AttackSequence attackSequence;
        /// <summary>
        /// Only these two indexes are copied from the hit info, and they are all MatchesHitInfo
        /// compares.
        /// </summary>
        private int group;
        private int weapon;
        private bool complete = false;
        private bool sentEarlyMessage = false;

        // Used to store an early message in cases where these messages arrive to the message queue early for processing to reduce hitching
        protected MessageCenterMessage earlyMessage = null;
        /// <summary>
        /// Kept as a count rather than a flag, so repeated clearances show up in the log and in the
        /// debug string.
        /// </summary>
        private int timesClearedForProcessing = 0;

        public abstract void FireEarlyMessage();
        public abstract bool Matches( MessageCenterMessage message );


        public bool StoredEarlyMessage
        {
            get { return earlyMessage != null; }
        }

        public bool Completed
        {
            get { return complete; }
        }

        public int TimesClearedForProcessing
        {
            get { return timesClearedForProcessing; }
        }

        public bool ClearedForProcessing
        {
            get { return timesClearedForProcessing > 0; }
        }

        protected ExpectedMessage( AttackDirector.AttackSequence attackSequence, WeaponHitInfo weaponHitInfo )
        {
            this.attackSequence = attackSequence;
            this.group = weaponHitInfo.attackGroupIndex;
            this.weapon = weaponHitInfo.attackWeaponIndex;
        }

        /**
         * Store a message for processing once this message is ready, since it was received early
         */
        public void StoreMessage( MessageCenterMessage message )
        {
            if( complete )
            {
                // Logs but still stores, so a message that arrives late is not lost.
                logger.LogError( string.Format( "Storing message {0} while marked as complete!", MessageToString(message) ) );
            }

            if( earlyMessage != null )
            {
                // The newer message replaces the older one; only one early message is ever held.
                logger.LogError( string.Format( "Storing a message {0} is overwriting an existing stored message!", MessageToString( message ) ) );
            }
            earlyMessage = message;
        }

        public void SetAsCompleted()
        {
            if( complete )
            {
                // A second completion is logged and otherwise ignored.
                logger.LogError( string.Format("{0} Already marked as complete!", ToString() ) );
                return;
            }
            complete = true;
        }

        public void ClearForProcessing()
        {
            if( ClearedForProcessing )
            {
                // Logs but still increments: a third call logs the count as 2 and leaves it at 3.
                logger.LogError( string.Format( "{0} already cleared for processing {1} time(s)!", ToString(), timesClearedForProcessing ) );
            }
            timesClearedForProcessing++;
        }

        protected bool MatchesHitInfo( WeaponHitInfo weaponHitInfo )
        {
            // Compares group and weapon only; shot index and message type are checked by
            // subclasses.
            return group == weaponHitInfo.attackGroupIndex && weapon == weaponHitInfo.attackWeaponIndex;
        }

        public override string ToString()
        {
            // Routed through the virtual GetDebugString, so log lines include the subclass's extra
            // fields.
            return GetDebugString();
        }

        public virtual string GetDebugString()
        {
            return
                string.Format( "Completed = {0}, StoredEarlyMessage = {1}, SentEarlyMessage = {2}, ClearedForProcessing = {3}, TimesClearedForProcessing = {4}\n\tGroup = {5}, Weapon = {6}",
                    Completed, StoredEarlyMessage, sentEarlyMessage, ClearedForProcessing, TimesClearedForProcessing, group, weapon);
        }

        private string MessageToString( MessageCenterMessage message )
        {
            AttackSequenceImpactMessage asim = message as AttackSequenceImpactMessage;
            if( asim != null )
            {
                WeaponHitInfo whi = asim.hitInfo;
                return string.Format( "AttackSequenceImpactMessage Group = {0}, Weapon = {1}, Shot = {2}", whi.attackGroupIndex, whi.attackWeaponIndex, asim.hitIndex);
            }

            AttackSequenceResolveDamageMessage asrdm = message as AttackSequenceResolveDamageMessage;
            if ( asrdm != null )
            {
                WeaponHitInfo whi = asrdm.hitInfo;
                return string.Format("AttackSequenceResolveDamage Group = {0}, Weapon = {1}", whi.attackGroupIndex, whi.attackWeaponIndex);
            }
            // Only impact and resolve-damage messages are described; any other type gets this
            // placeholder.
            return "INVALID MESSAGE";
        }

        private string WeaponHitInfoToString( WeaponHitInfo weaponHitInfo )
        {
            return string.Format( "Group = {0}, Weapon = {1}", weaponHitInfo.attackGroupIndex, weaponHitInfo.attackWeaponIndex );
        }
    }
}
