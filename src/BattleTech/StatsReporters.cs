/*
 * Defines reporters that each turn one part of the combat state into StatsCompare sets when a
 * chosen message-center event fires. The phase-begin reporters read the mechs, the turn director
 * and the shared random generator directly, and the constants reporter runs at round begin. The
 * invocation and attack reporters instead gather entries between triggers through their Record
 * methods. They clear their buffers after each report, so every report covers only what happened
 * since the previous one.
 */
using System.Collections.Generic;
using System.Linq;

namespace BattleTech
{
    /// <summary>
    /// Reports every mech's stats at each phase, one entry per mech GUID.
    /// </summary>
    public class MechStatsReporter : StatsReporter
    {
        public MechStatsReporter(GameInstance gameInstance) : base(gameInstance, StatsType.MECHS)
        {
        }

        protected override MessageCenterMessageType[] AutoMessageTriggers
        {
            get { return new[] { MessageCenterMessageType.OnPhaseBegin }; }
        }

        protected override BaseStatsCompare OnTrigger(MessageCenterMessage message)
        {
            CombatGameState combat = GameInstance.Combat;
            // With no combat running there is nothing to read, so no set is returned.
            if (combat == null)
                return null;
            MultiStatsCompare stats = NewMultiStatsCompare();
            // One child set per mech, each keyed by the mech's GUID, so a mismatch can be traced
            // to a single mech within the combined set.
            foreach (Mech mech in combat.AllMechs)
            {
                StatsCompare mechStats = NewStatsCompare();
                mechStats.SetData(mech.GUID, mech.GetStats());
                stats.AddData(mechStats);
            }
            return stats;
        }
    }

    /// <summary>
    /// Reports the turn order state at each phase.
    /// </summary>
    public class TurnDirectorStatsReporter : StatsReporter
    {
        public TurnDirectorStatsReporter(GameInstance gameInstance) : base(gameInstance, StatsType.TURN_DIRECTOR)
        {
        }

        protected override MessageCenterMessageType[] AutoMessageTriggers
        {
            get { return new[] { MessageCenterMessageType.OnPhaseBegin }; }
        }

        protected override BaseStatsCompare OnTrigger(MessageCenterMessage message)
        {
            if (GameInstance.Combat == null)
                return null;
            StatsCompare stats = NewStatsCompare();
            stats.SetData("TurnDirector", GameInstance.Combat.TurnDirector.GetStats());
            return stats;
        }
    }

    /// <summary>
    /// Reports the shared random generator's seed, call count and last values at each phase.
    /// </summary>
    public class NetworkRandomStatsReporter : StatsReporter
    {
        public NetworkRandomStatsReporter(GameInstance gameInstance) : base(gameInstance, StatsType.RANDOM_VALUES)
        {
        }

        protected override MessageCenterMessageType[] AutoMessageTriggers
        {
            get { return new[] { MessageCenterMessageType.OnPhaseBegin }; }
        }

        protected override BaseStatsCompare OnTrigger(MessageCenterMessage message)
        {
            if (GameInstance.Combat == null)
                return null;
            NetworkRandom random = GameInstance.Combat.NetworkRandom;
            // Copied first, so adding the seed and call count below does not change the
            // generator's own dictionary; these two keys overwrite any entries of the same name.
            Dictionary<string, string> values = new Dictionary<string, string>(random.GetLastValuesDictionary());
            values["Seed"] = random.seed.ToString();
            values["Random Calls"] = random.randomCalls.ToString();
            StatsCompare stats = NewStatsCompare();
            stats.SetData("NetworkRandom", values);
            return stats;
        }
    }

    /// <summary>
    /// Reports the combat constants once per round, so both sides can see they play by the same
    /// rules.
    /// </summary>
    public class CombatGameConstantsReporter : StatsReporter
    {
        public CombatGameConstantsReporter(GameInstance gameInstance) : base(gameInstance, StatsType.COMBAT_GAME_CONSTANTS)
        {
        }

        protected override MessageCenterMessageType[] AutoMessageTriggers
        {
            get { return new[] { MessageCenterMessageType.OnRoundBegin }; }
        }

        protected override BaseStatsCompare OnTrigger(MessageCenterMessage message)
        {
            // Also returns null when the constants are not loaded, since ToJSON below would have
            // no object to call.
            if (GameInstance.Combat == null || GameInstance.Combat.Constants == null)
                return null;
            StatsCompare stats = NewStatsCompare();
            // All constants go in as one JSON value, so any difference shows as a single
            // mismatching item rather than one per field.
            stats.SetData("CombatGameConstants", GameInstance.Combat.Constants.ToJSON());
            return stats;
        }
    }

    /// <summary>
    /// Records the invocations run since the last report and whether each succeeded; reports
    /// them when a compare is triggered.
    /// </summary>
    public class InvocationHandlerStatsReporter : StatsReporter
    {
        private readonly StatsGatherer _invocations = new StatsGatherer();
        private int _count;
        private string _lastKey;

        public InvocationHandlerStatsReporter(GameInstance gameInstance) : base(gameInstance, StatsType.INVOCATION_HANDLER)
        {
        }

        protected override MessageCenterMessageType[] AutoMessageTriggers
        {
            get { return new[] { MessageCenterMessageType.OnRoundEnd }; }
        }

        public void RecordInvocation(InvocationMessage invocationMessage)
        {
            // Keys run "Invocation 0", "Invocation 1" and so on; the count restarts at zero after
            // each report.
            _lastKey = string.Format("Invocation {0}", _count++);
            _invocations.Add(_lastKey, invocationMessage.MessageType);
        }

        public void LastInvocationFailed()
        {
            // Marks the most recent invocation, for example by adding "Invocation 3 Failed" =
            // true. With no invocation since the last report there is nothing to mark, so the call
            // does nothing.
            if (_lastKey != null)
                _invocations.Add(_lastKey + " Failed", true);
        }

        protected override BaseStatsCompare OnTrigger(MessageCenterMessage message)
        {
            StatsCompare stats = NewStatsCompare();
            // The gatherer's entries are copied before it is cleared, so the report keeps them.
            stats.SetData("Invocations", new Dictionary<string, string>(_invocations.GetDictionary()));
            _invocations.Clear();
            _count = 0;
            // Cleared so that a failure reported before the next RecordInvocation is not attached
            // to an invocation from the previous round.
            _lastKey = null;
            return stats;
        }
    }

    /// <summary>
    /// Records each attack sequence and the damage it deals; reports them when the attack ends.
    /// </summary>
    public class AttackDirectorStatsReporter : StatsReporter
    {
        private readonly List<AttackDirector.AttackSequence> _sequences = new List<AttackDirector.AttackSequence>();
        private readonly StatsGatherer _damage = new StatsGatherer();
        private int _damageCount;

        public AttackDirectorStatsReporter(GameInstance gameInstance) : base(gameInstance, StatsType.ATTACK_DIRECTOR)
        {
        }

        protected override MessageCenterMessageType[] AutoMessageTriggers
        {
            get { return new[] { MessageCenterMessageType.OnAttackComplete }; }
        }

        public void RecordAttackSequence(AttackDirector.AttackSequence attackSequence)
        {
            // Sequences are held until the next report, which reads their recorded damage and then
            // drops them.
            _sequences.Add(attackSequence);
        }

        public void RecordMechDamage(string mechGUID, int originalHitLocation, WeaponHitInfo hitInfo, ArmorLocation armorLocation, Weapon weapon, float totalDamage, int hitIndex, AttackImpactQuality impactQuality)
        {
            // Every hit gets its own numbered prefix: the third call writes keys "Damage 2 GUID",
            // "Damage 2 Weapon" and so on, which keeps hits apart in one flat dictionary.
            string prefix = string.Format("Damage {0} ", _damageCount++);
            _damage.Add(prefix + "GUID", mechGUID);
            // Cast so that the original location is recorded as the same enum type as the final
            // hit location.
            _damage.Add(prefix + "Original Hit Location", (ArmorLocation)originalHitLocation);
            // The weapon is identified by its attack group and weapon index, for example "1/2" for
            // index 2 in group 1.
            _damage.Add(prefix + "Weapon", string.Format("{0}/{1}", hitInfo.attackGroupIndex, hitInfo.attackWeaponIndex));
            _damage.Add(prefix + "Weapon Name", weapon != null ? weapon.Name : "null");
            _damage.Add(prefix + "Hit Location", armorLocation);
            _damage.Add(prefix + "Hit Index", hitIndex);
            _damage.Add(prefix + "Impact Quality", impactQuality);
            _damage.Add(prefix + "Damage", totalDamage);
        }

        protected override BaseStatsCompare OnTrigger(MessageCenterMessage message)
        {
            MultiStatsCompare stats = NewMultiStatsCompare();
            foreach (AttackDirector.AttackSequence sequence in _sequences)
            {
                Dictionary<string, string> values = new Dictionary<string, string>(sequence.GetRecordedMechDamageDictionary());
                // Attacker and Target overwrite any recorded keys of the same name; a missing
                // actor is written as the text "null".
                values["Attacker"] = sequence.attacker == null ? "null" : sequence.attacker.GUID;
                values["Target"] = sequence.chosenTarget == null ? "null" : sequence.chosenTarget.GUID;
                StatsCompare attack = NewStatsCompare();
                // Each sequence becomes its own child set named by its id, and the damage from
                // every sequence follows as one further set.
                attack.SetData("Attack " + sequence.id, values);
                stats.AddData(attack);
            }
            StatsCompare damage = NewStatsCompare();
            damage.SetData("Damage", new Dictionary<string, string>(_damage.GetDictionary()));
            stats.AddData(damage);
            _sequences.Clear();
            _damage.Clear();
            // Resetting the counter makes damage numbering restart at zero in the next report.
            _damageCount = 0;
            return stats;
        }
    }
}
