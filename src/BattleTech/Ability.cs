/*
 * Holds the runtime state of one ability built from an AbilityDef and carries out its use in
 * combat. After construction, an Init or InitFromSave overload must run to attach the
 * CombatGameState that every later activation, lookup and message goes through. The Activate
 * overloads check IsAvailable and log. They then either apply the definition's EffectData through
 * ActivateEffect and the Apply helpers, or route to a special-rule handler that queues turn
 * events, spawns units or publishes messages. On a handled activation they publish an
 * AbilityActivatedMessage and start the cooldown. The cooldown, use and aura counters are shared
 * state, moved by ActivateCooldown, Deactivate, OnNewRound and OnActivationComplete.
 */
using ZENVORIA.Logging;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace BattleTech
{
    /// <summary>
    /// Bound to one AbilityDef for its whole life: Def is set only in the constructor, while Combat
    /// and parentComponent come from the Init overloads.
    /// </summary>
    public class Ability
    {
        /// <summary>
        /// Null until an Init or InitFromSave overload runs; every activation, effect lookup and
        /// message publish reads it.
        /// </summary>
        public CombatGameState Combat { get; private set; }

        public AbilityDef Def { get; private set; }

        /// <summary>
        /// Set only by the Init overloads that take a component; when it stays null, IsAvailable
        /// ignores component state entirely.
        /// </summary>
        public MechComponent parentComponent { get; private set; }

        /// <summary>
        /// Set to Def.ActivationCooldown by ActivateCooldown and reset to 0 by Deactivate.
        /// OnNewRound and OnActivationComplete each lower it by one but stop at 0.
        /// </summary>
        public int CurrentCooldown { get; private set; }

        /// <summary>
        /// Starts at Def.NumberOfUses and only limits use when NumberOfUses is at least 1.
        /// ActivateCooldown lowers it on every activation, so for unlimited abilities it simply
        /// goes negative with no effect on availability.
        /// </summary>
        public int NumUsesLeft { get; private set; }

        public bool IsAvailable
        {
            get
            {
                // Without a parent component the ability counts as ready.
                bool componentReady = true;
                if (parentComponent != null)
                {
                    componentReady = parentComponent.IsFunctional;
                }
                // All three must hold: cooldown at 0 or below, uses unlimited (NumberOfUses below
                // 1) or some left, and a functional component. Example: NumberOfUses 2 and
                // ActivationCooldown 0. After two activations NumUsesLeft is 0, so this returns
                // false even though the cooldown is clear.
                return CurrentCooldown < 1 && (Def.NumberOfUses < 1 || NumUsesLeft > 0) && componentReady;
            }
        }

        /// <summary>
        /// Counts OnActivationComplete calls since ActivateAura last set it to 0; both Init paths
        /// set it to 999 so the aura starts inactive.
        /// </summary>
        public int ActivationsSinceActivated { get; private set; }

        public bool IsActive
        {
            get
            {
                // A duration of -1 never runs out. Example: DurationActivations 3. After Init the
                // counter is 999, so this is false. ActivateAura sets 0, and the result is true
                // for counts 0, 1 and 2, then false from 3 on.
                return Def.DurationActivations == -1 || ActivationsSinceActivated < Def.DurationActivations;
            }
        }

        public int ActivationsLeft
        {
            get
            {
                // Example: DurationActivations 3 with one completed activation gives 2. Right
                // after Init it is 3 - 999 = -996. With a duration of -1 it is negative as well.
                return Def.DurationActivations - ActivationsSinceActivated;
            }
        }

        /// <summary>
        /// Set by the Init paths when at least one EffectData targets the creator; Confirm reads it
        /// to show a floatie over the creator.
        /// </summary>
        public bool AffectsCreator { get; private set; }

        /// <summary>
        /// Set when at least one EffectData does not target the creator; a definition mixing both
        /// kinds sets both flags.
        /// </summary>
        public bool AffectsTarget { get; private set; }

        [NonSerialized, fastJSON.JsonIgnore]
        private static readonly ILog abilityLogger = ZENVORIA.Logging.Logger.GetLogger("CombatLog.AbilitiesAndEffects", LogLevel.Warning);
        /// <summary>
        /// Used twice: as the {0} slot that replaces [FloatParam1] in detail text, and as the
        /// format wrapped around each argument value.
        /// </summary>
        private const string AMT_Formatting = "{0}";

        /// <summary>
        /// Only stores the definition; Combat stays null, so no activation works until Init or
        /// InitFromSave runs.
        /// </summary>
        public Ability(AbilityDef Def)
        {
            this.Def = Def;
        }

        /// <summary>
        /// Derives the two target flags from the effect list, grants the full use count and parks
        /// the aura counter. The flags are only ever set to true, so a repeated Init keeps flags
        /// from earlier calls.
        /// </summary>
        public void Init(CombatGameState Combat)
        {
            this.Combat = Combat;
            for (int e = 0; e < Def.EffectData.Count; e++)
            {
                if (Def.EffectData[e].targetingData.effectTargetsCreator)
                {
                    AffectsCreator = true;
                }
                else
                {
                    AffectsTarget = true;
                }
            }
            NumUsesLeft = Def.NumberOfUses;
            // 999 puts the counter at or past any DurationActivations up to 999, so IsActive reads
            // false until ActivateAura resets it.
            ActivationsSinceActivated = 999;
        }

        /// <summary>
        /// Same flag setup as Init, but uses and cooldown come from the saved state. The aura
        /// counter is not restored and goes back to 999, so an aura running at save time loads as
        /// inactive for durations up to 999.
        /// </summary>
        public void InitFromSave(CombatGameState Combat, AbilityStateInfo LoadedState)
        {
            this.Combat = Combat;
            for (int e = 0; e < Def.EffectData.Count; e++)
            {
                if (Def.EffectData[e].targetingData.effectTargetsCreator)
                {
                    AffectsCreator = true;
                }
                else
                {
                    AffectsTarget = true;
                }
            }
            NumUsesLeft = LoadedState.NumUsesLeft;
            CurrentCooldown = LoadedState.CurrentCooldown;
            ActivationsSinceActivated = 999;
        }

        /// <summary>
        /// Runs the plain Init first, then binds the component that IsAvailable checks.
        /// </summary>
        public void Init(CombatGameState Combat, MechComponent parentComponent)
        {
            Init(Combat);
            this.parentComponent = parentComponent;
        }

        /// <summary>
        /// Restores the saved counters first, then binds the component that IsAvailable checks.
        /// </summary>
        public void InitFromSave(CombatGameState Combat, AbilityStateInfo LoadedState, MechComponent parentComponent)
        {
            InitFromSave(Combat, LoadedState);
            this.parentComponent = parentComponent;
        }

        /// <summary>
        /// Every CreateEffect call in these helpers passes this ability, Def.Id, 0 and false.
        /// Deactivate and Confirm later look effects up by Def.Id.
        /// </summary>
        private void ApplyCreatorEffect(EffectData effect, AbstractActor creator)
        {
            creator.CreateEffect(effect, this, Def.Id, 0, creator, false);
        }

        private void ApplyTargetEffect(EffectData effect, AbstractActor creator, ICombatant target)
        {
            target.CreateEffect(effect, this, Def.Id, 0, creator, false);
        }
        
        /// <summary>
        /// Team overload: the team rather than an actor is handed to CreateEffect as the creator,
        /// which the team-level Activate path relies on.
        /// </summary>
        private void ApplyTargetEffect(EffectData effect, Team team, ICombatant target)
        {
            target.CreateEffect(effect, this, Def.Id, 0, team, false);
        }

        /// <summary>
        /// Picks actors on the creator's team, excluding the creator itself, whose distance is
        /// strictly below range. Example: range 50 includes an actor 49.9 away and skips one
        /// exactly 50 away.
        /// </summary>
        private void ApplyLanceEffect(EffectData effect, AbstractActor creator, float range)
        {
            List<AbstractActor> allActors = Combat.AllActors.FindAll(x => x.team == creator.team && x != creator);
            for (int ix = 0; ix < allActors.Count; ix++)
            {
                if (Vector3.Distance(creator.CurrentPosition, allActors[ix].CurrentPosition) < range)
                {
                    ApplyTargetEffect(effect, creator, allActors[ix]);
                }
            }
        }

        /// <summary>
        /// The team version has no position to measure from, so it applies to every actor on the
        /// team with no range test.
        /// </summary>
        private void ApplyLanceEffect(EffectData effect, Team team)
        {
            List<AbstractActor> allActors = Combat.AllActors.FindAll(x => x.team == team);
            for (int ix = 0; ix < allActors.Count; ix++)
            {
                ApplyTargetEffect(effect, team, allActors[ix]);
            }
        }

        /// <summary>
        /// Same strict range test as the lance helper, but candidates come from
        /// Combat.GetAllAlliesOf instead of a same-team filter.
        /// </summary>
        private void ApplyAlliedEffect(EffectData effect, AbstractActor creator, float range)
        {
            List<AbstractActor> allActors = Combat.GetAllAlliesOf(creator);
            for (int ix = 0; ix < allActors.Count; ix++)
            {
                if (Vector3.Distance(creator.CurrentPosition, allActors[ix].CurrentPosition) < range)
                {
                    ApplyTargetEffect(effect, creator, allActors[ix]);
                }
            }
        }

        /// <summary>
        /// No range test: every actor returned by GetAllAlliesOf for the team receives the effect.
        /// </summary>
        private void ApplyAlliedEffect(EffectData effect, Team team)
        {
            List<AbstractActor> allActors = Combat.GetAllAlliesOf(team);
            for (int ix = 0; ix < allActors.Count; ix++)
            {
                ApplyTargetEffect(effect, team, allActors[ix]);
            }
        }

        /// <summary>
        /// Same strict range test, applied to the list from Combat.GetAllEnemiesOf.
        /// </summary>
        private void ApplyEnemyEffect(EffectData effect, AbstractActor creator, float range)
        {
            List<AbstractActor> allActors = Combat.GetAllEnemiesOf(creator);
            for (int ix = 0; ix < allActors.Count; ix++)
            {
                if (Vector3.Distance(creator.CurrentPosition, allActors[ix].CurrentPosition) < range)
                {
                    ApplyTargetEffect(effect, creator, allActors[ix]);
                }
            }
        }

        /// <summary>
        /// No range test: every actor returned by GetAllEnemiesOf for the team receives the effect.
        /// </summary>
        private void ApplyEnemyEffect(EffectData effect, Team team)
        {
            List<AbstractActor> allActors = Combat.GetAllEnemiesOf(team);
            for (int ix = 0; ix < allActors.Count; ix++)
            {
                ApplyTargetEffect(effect, team, allActors[ix]);
            }
        }

        /// <summary>
        /// Routes one effect by its target type. The All cases reuse the ranged helpers with a
        /// range of 10000000, so any actor closer than that qualifies. Target types not listed fall
        /// to the default and are ignored without a log entry.
        /// </summary>
        private void ActivateEffect(EffectData effect, AbstractActor creator, ICombatant target)
        {
            switch (effect.targetingData.effectTargetType)
            {
                case EffectTargetType.Creator:
                    ApplyCreatorEffect(effect, creator);
                    return;
                case EffectTargetType.SingleTarget:
                    {
                        // target is passed straight through, so a null target here reaches
                        // CreateEffect on null.
                        ApplyTargetEffect(effect, creator, target);
                        return;
                    }
                case EffectTargetType.LanceMatesWithinRange:
                    {
                        ApplyLanceEffect(effect, creator, effect.targetingData.range);
                        return;
                    }
                case EffectTargetType.AllLanceMates:
                    {
                        ApplyLanceEffect(effect, creator, 10000000f);
                        return;
                    }
                case EffectTargetType.AlliesWithinRange:
                    {
                        ApplyAlliedEffect(effect, creator, effect.targetingData.range);
                        return;
                    }
                case EffectTargetType.AllAllies:
                    {
                        ApplyAlliedEffect(effect, creator, 10000000f);
                        return;
                    }
                case EffectTargetType.EnemiesWithinRange:
                    {
                        ApplyEnemyEffect(effect, creator, effect.targetingData.range);
                        return;
                    }
                case EffectTargetType.AllEnemies:
                    {
                        ApplyEnemyEffect(effect, creator, 10000000f);
                        return;
                    }
                default:
                    {
                        return;
                    }
            }
        }
        
        /// <summary>
        /// Team activations support only SingleTarget and the three All types. Creator and the
        /// WithinRange types need an actor position, which a team lacks, so they reach the default
        /// branch and are logged as errors.
        /// </summary>
        private void ActivateEffect(EffectData effect, Team team, ICombatant target)
        {
            switch (effect.targetingData.effectTargetType)
            {
                case EffectTargetType.SingleTarget:
                    {
                        ApplyTargetEffect(effect, team, target);
                        break;
                    }
                case EffectTargetType.AllLanceMates:
                    {
                        ApplyLanceEffect(effect, team);
                        break;
                    }
                case EffectTargetType.AllAllies:
                    {
                        ApplyAlliedEffect(effect, team);
                        break;
                    }
                case EffectTargetType.AllEnemies:
                    {
                        ApplyEnemyEffect(effect, team);
                        break;
                    }
                default:
                    {
                        abilityLogger.LogError((string.Format("Effect {0}: Attempted to use target type {1}, which is not compatible with Team/Command effects", new object[]
                        {
                        effect.Description.Name,
                        effect.targetingData.effectTargetType.ToString()
                        })));
                        break;
                    }
            }
        }

        /// <summary>
        /// Names the target when one is given; otherwise logs only the team and ability.
        /// </summary>
        private void LogActivateAbility(Team team, ICombatant target)
        {
            if (abilityLogger.IsLogEnabled)
            {
                if (target != null)
                {
                    abilityLogger.Log((string.Format("Team {0} activates ability {1} on target {2}", team.DisplayName, Def.Description.Name, target.DisplayName)));
                }
                else
                {
                    abilityLogger.Log((string.Format("Team {0} activates ability {1}", team.DisplayName, Def.Description.Name)));
                }
            }
        }

        private void LogActivateAbility(Team team, Vector3 positionA, Vector3 positionB)
        {
            if (abilityLogger.IsLogEnabled)
            {
                abilityLogger.Log((string.Format("Team {0} activates ability {1} on positions {2} and {3}", new object[]
                {
                team.DisplayName,
                Def.Description.Name,
                positionA,
                positionB
                })));
            }
        }

        private void LogActivateAbility(Team team, Vector3 positionA)
        {
            if (abilityLogger.IsLogEnabled)
            {
                abilityLogger.Log((string.Format("Team {0} activates ability {1} on position {2}", team.DisplayName, Def.Description.Name, positionA)));
            }
        }

        /// <summary>
        /// A self-targeted call, where target is the creator, logs the same way as an untargeted
        /// one.
        /// </summary>
        private void LogActivateAbility(AbstractActor creator, ICombatant target)
        {
            if (abilityLogger.IsLogEnabled)
            {
                if (target != null && target != creator)
                {
                    abilityLogger.Log((string.Format("{0} activates ability {1} on target {2}", creator.DisplayName, Def.Description.Name, target.DisplayName)));
                }
                else
                {
                    abilityLogger.Log((string.Format("{0} activates ability {1}", creator.DisplayName, Def.Description.Name)));
                }
            }
        }

        /// <summary>
        /// Mirrors the activate log, including treating a self-target as no target.
        /// </summary>
        private void LogDeactivateAbility(AbstractActor creator, ICombatant target)
        {
            if (abilityLogger.IsLogEnabled)
            {
                if (target != null && target != creator)
                {
                    abilityLogger.Log((string.Format("{0} deactivates ability {1} on target {2}", creator.DisplayName, Def.Description.Name, target.DisplayName)));
                }
                else
                {
                    abilityLogger.Log((string.Format("{0} deactivates ability {1}", creator.DisplayName, Def.Description.Name)));
                }
            }
        }

        private void LogActivateAbility(AbstractActor creator, Vector3 positionA, Vector3 positionB)
        {
            if (abilityLogger.IsLogEnabled)
            {
                abilityLogger.Log((string.Format("{0} activates ability {1} on positions {2} and {3}", new object[]
                {
                creator.DisplayName,
                Def.Description.Name,
                positionA,
                positionB
                })));
            }
        }

        private void LogActivateAbility(AbstractActor creator, Vector3 positionA)
        {
            if (abilityLogger.IsLogEnabled)
            {
                abilityLogger.Log((string.Format("{0} activates ability {1} on position {2}", creator.DisplayName, Def.Description.Name, positionA)));
            }
        }

        /// <summary>
        /// Turns bracketed tokens in the details text into numbered format slots and supplies ten
        /// Def values in the matching order, each wrapped with the plain {0} format. Example:
        /// "Deals [FloatParam1] for [DurationActivations] rounds" becomes "Deals {0} for {7}
        /// rounds". All ten arguments are passed, and only {0} and {7} are used.
        /// </summary>
        public static Localize.Text ProcessDetailString(Ability ability)
        {
            // Token replacement runs on the string returned by Localize.Strings.T, so the tokens
            // must appear in that returned text.
            string stringtable = Localize.Strings.T(ability.Def.Description.Details);
            List<object> arguments = new List<object>();
            // The slot number for each token must match the position of its argument added right
            // after it; reordering these pairs would swap values in the text.
            stringtable = stringtable.Replace("[FloatParam1]", AMT_Formatting);
            arguments.Add(new Localize.Text(AMT_Formatting, ability.Def.FloatParam1));
            stringtable = stringtable.Replace("[FloatParam2]", "{1}");
            arguments.Add(new Localize.Text(AMT_Formatting, ability.Def.FloatParam2));
            stringtable = stringtable.Replace("[IntParam1]", "{2}");
            arguments.Add(new Localize.Text(AMT_Formatting, ability.Def.IntParam1));
            stringtable = stringtable.Replace("[IntParam2]", "{3}");
            arguments.Add(new Localize.Text(AMT_Formatting, ability.Def.IntParam2));
            stringtable = stringtable.Replace("[StringParam1]", "{4}");
            arguments.Add(new Localize.Text(AMT_Formatting, ability.Def.StringParam1));
            stringtable = stringtable.Replace("[StringParam2]", "{5}");
            arguments.Add(new Localize.Text(AMT_Formatting, ability.Def.StringParam2));
            stringtable = stringtable.Replace("[ActivationCooldown]", "{6}");
            arguments.Add(new Localize.Text(AMT_Formatting, ability.Def.ActivationCooldown));
            stringtable = stringtable.Replace("[DurationActivations]", "{7}");
            arguments.Add(new Localize.Text(AMT_Formatting, ability.Def.DurationActivations));
            stringtable = stringtable.Replace("[ActivationETA]", "{8}");
            arguments.Add(new Localize.Text(AMT_Formatting, ability.Def.ActivationETA));
            stringtable = stringtable.Replace("[NumberOfUses]", "{9}");
            arguments.Add(new Localize.Text(AMT_Formatting, ability.Def.NumberOfUses));
            if (arguments.Count > 0)
            {
                return new Localize.Text(stringtable, arguments.ToArray());
            }
            return new Localize.Text(stringtable);
        }

        /// <summary>
        /// Team command with an optional target. Special rules go to the team special handler;
        /// otherwise each EffectData is applied with the team as creator. When unavailable, only an
        /// error is logged, and neither cooldown nor uses change.
        /// </summary>
        public void Activate(Team team, ICombatant target = null)
        {
            if (IsAvailable)
            {
                LogActivateAbility(team, target);
                if (Def.specialRules != AbilityDef.SpecialRules.NotSet)
                {
                    ActivateSpecialAbility(team, target);
                }
                else
                {
                    for (int ix = 0; ix < Def.EffectData.Count; ix++)
                    {
                        ActivateEffect(Def.EffectData[ix], team, target);
                    }
                }
                // The message names the target, or names the team twice when no target is given;
                // both vectors are zero because this form carries no positions.
                Combat.MessageCenter.PublishMessage(new AbilityActivatedMessage(team.GUID, (!(target == null)) ? target.GUID : team.GUID, Def.Id, Vector3.zero, Vector3.zero));
                ActivateCooldown();
            }
            else
            {
                abilityLogger.LogError((string.Format("Attempted to use ability {0} while unavailable, cooldown = {1}", Def.Description.Name, CurrentCooldown)));
            }
        }

        /// <summary>
        /// Position-targeted team command that handles only special-rule abilities. Without special
        /// rules an error is logged and no message or cooldown follows, so the ability stays
        /// available.
        /// </summary>
        public void Activate(Team team, Vector3 position)
        {
            if (IsAvailable)
            {
                LogActivateAbility(team, position);
                if (Def.specialRules != AbilityDef.SpecialRules.NotSet)
                {
                    ActivateSpecialAbility(team, position);
                    Combat.MessageCenter.PublishMessage(new AbilityActivatedMessage(team.GUID, team.GUID, Def.Id, position, Vector3.zero));
                    ActivateCooldown();
                }
                else
                {
                    abilityLogger.LogError((string.Format("Single-Point-Ability {0} has no special rules set - this is not handled!", Def.Description.Name)));
                }
            }
            else
            {
                abilityLogger.LogError((string.Format("Attempted to use ability {0} while unavailable, cooldown = {1}", Def.Description.Name, CurrentCooldown)));
            }
        }

        /// <summary>
        /// Two-point team command such as a strafe line or turret placement. As with the
        /// single-point form, only special-rule abilities publish a message and start the cooldown.
        /// </summary>
        public void Activate(Team team, Vector3 positionA, Vector3 positionB)
        {
            if (IsAvailable)
            {
                LogActivateAbility(team, positionA, positionB);
                if (Def.specialRules != AbilityDef.SpecialRules.NotSet)
                {
                    ActivateSpecialAbility(team, positionA, positionB);
                    Combat.MessageCenter.PublishMessage(new AbilityActivatedMessage(team.GUID, team.GUID, Def.Id, positionA, positionB));
                    ActivateCooldown();
                }
                else
                {
                    abilityLogger.LogError((string.Format("Two-Point-Ability {0} has no special rules set - this is not handled!", Def.Description.Name)));
                }
            }
            else
            {
                abilityLogger.LogError((string.Format("Attempted to use ability {0} while unavailable, cooldown = {1}", Def.Description.Name, CurrentCooldown)));
            }
        }

        /// <summary>
        /// Actor-owned single-point command; only special-rule abilities are handled, and the
        /// creator fills both GUID slots of the message.
        /// </summary>
        public void Activate(AbstractActor creator, Vector3 position)
        {
            if (IsAvailable)
            {
                LogActivateAbility(creator, position);
                if (Def.specialRules != AbilityDef.SpecialRules.NotSet)
                {
                    ActivateSpecialAbility(creator, position);
                    Combat.MessageCenter.PublishMessage(new AbilityActivatedMessage(creator.GUID, creator.GUID, Def.Id, position, Vector3.zero));
                    ActivateCooldown();
                }
                else
                {
                    abilityLogger.LogError((string.Format("Single-Point-Ability {0} has no special rules set - this is not handled!", Def.Description.Name)));
                }
            }
            else
            {
                abilityLogger.LogError((string.Format("Attempted to use ability {0} while unavailable, cooldown = {1}", Def.Description.Name, CurrentCooldown)));
            }
        }

        /// <summary>
        /// Actor-owned two-point command, following the same available-and-special-rules checks as
        /// the other position overloads.
        /// </summary>
        public void Activate(AbstractActor creator, Vector3 positionA, Vector3 positionB)
        {
            if (IsAvailable)
            {
                LogActivateAbility(creator, positionA, positionB);
                if (Def.specialRules != AbilityDef.SpecialRules.NotSet)
                {
                    ActivateSpecialAbility(creator, positionA, positionB);
                    Combat.MessageCenter.PublishMessage(new AbilityActivatedMessage(creator.GUID, creator.GUID, Def.Id, positionA, positionB));
                    ActivateCooldown();
                }
                else
                {
                    abilityLogger.LogError((string.Format("Two-Point-Ability {0} has no special rules set - this is not handled!", Def.Description.Name)));
                }
            }
            else
            {
                abilityLogger.LogError((string.Format("Attempted to use ability {0} while unavailable, cooldown = {1}", Def.Description.Name, CurrentCooldown)));
            }
        }

        /// <summary>
        /// The only overload that reports success. Aura rules just restart the duration counter,
        /// other special rules go to the actor handler, and otherwise every EffectData is applied.
        /// target must be non-null because its GUID goes into the message. Returns false after
        /// logging when unavailable.
        /// </summary>
        public bool Activate(AbstractActor creator, ICombatant target)
        {
            if (IsAvailable)
            {
                LogActivateAbility(creator, target);
                if (Def.specialRules == AbilityDef.SpecialRules.Aura)
                {
                    ActivateAura(creator);
                }
                else if (Def.specialRules != AbilityDef.SpecialRules.NotSet)
                {
                    ActivateSpecialAbility(creator, target);
                }
                else
                {
                    for (int ix = 0; ix < Def.EffectData.Count; ix++)
                    {
                        ActivateEffect(Def.EffectData[ix], creator, target);
                    }
                }
                Combat.MessageCenter.PublishMessage(new AbilityActivatedMessage(creator.GUID, target.GUID, Def.Id, Vector3.zero, Vector3.zero));
                ActivateCooldown();
                return true;
            }
            abilityLogger.LogError((string.Concat(new object[]
            {
                "Attempted to use ability ",
                Def.Description.Name,
                " while unavailable, cooldown = ",
                CurrentCooldown
            })));
            return false;
        }

        /// <summary>
        /// Spends one use and starts the full cooldown. Example: ActivationCooldown 2 and
        /// NumberOfUses 3 leave CurrentCooldown 2 and NumUsesLeft 2. Two later decrements make the
        /// ability available again.
        /// </summary>
        public void ActivateCooldown()
        {
            CurrentCooldown = Def.ActivationCooldown;
            int numUsesLeft = NumUsesLeft;
            NumUsesLeft = numUsesLeft - 1;
        }

        /// <summary>
        /// Blocks reuse for at least one tick without shortening a longer cooldown: 0 becomes 1,
        /// and 3 stays 3. Uses are not spent.
        /// </summary>
        public void ActivateMiniCooldown()
        {
            if (CurrentCooldown < 1)
            {
                CurrentCooldown = 1;
            }
        }

        /// <summary>
        /// Aura activation applies no effects here; it only restarts the counter that IsActive and
        /// ActivationsLeft read.
        /// </summary>
        private void ActivateAura(AbstractActor creator)
        {
            ActivationsSinceActivated = 0;
        }

        /// <summary>
        /// Actor special rules handled here are LoneWolf and LanceMate; any other rule does
        /// nothing, although the caller still publishes and starts the cooldown.
        /// </summary>
        private void ActivateSpecialAbility(AbstractActor creator, ICombatant target)
        {
            switch (Def.specialRules)
            {
                case AbilityDef.SpecialRules.LoneWolf:
                    {
                        activateLoneWolf(creator);
                        return;
                    }
                case AbilityDef.SpecialRules.LanceMate:
                    {
                        activateLanceMate(creator);
                        return;
                    }
                default:
                    {
                        return;
                    }
            }
        }

        /// <summary>
        /// Team special rules handled here are Rally and Retreat; other rules do nothing.
        /// </summary>
        private void ActivateSpecialAbility(Team team, ICombatant target)
        {
            switch (Def.specialRules)
            {
                case AbilityDef.SpecialRules.Rally:
                    {
                        activateRally(team);
                        return;
                    }
                case AbilityDef.SpecialRules.Retreat:
                    {
                        activateRetreat(team);
                        return;
                    }
                default:
                    {
                        return;
                    }
            }
        }

        /// <summary>
        /// Two-point team rules: Strafe, with FloatParam1 as its radius, and SpawnTurret. Other
        /// rules do nothing.
        /// </summary>
        private void ActivateSpecialAbility(Team team, Vector3 positionA, Vector3 positionB)
        {
            switch (Def.specialRules)
            {
                case AbilityDef.SpecialRules.Strafe:
                    {
                        ActivateStrafe(team, positionA, positionB, Def.FloatParam1);
                        return;
                    }
                case AbilityDef.SpecialRules.SpawnTurret:
                    {
                        ActivateSpawnTurret(team, positionA, positionB);
                        return;
                    }
                default:
                    {
                        return;
                    }
            }
        }

        /// <summary>
        /// Only Artillery is handled for a single team point, with FloatParam1 as the strike
        /// radius.
        /// </summary>
        private void ActivateSpecialAbility(Team team, Vector3 targetPos)
        {
            AbilityDef.SpecialRules specialRules = Def.specialRules;
            if (specialRules == AbilityDef.SpecialRules.Artillery)
            {
                ActivateArtilleryStrike(team, targetPos, Def.FloatParam1);
            }
        }

        private void ActivateSpecialAbility(AbstractActor creator, Vector3 positionA, Vector3 positionB)
        {
        }

        /// <summary>
        /// Only Artillery is handled for an actor and point, with FloatParam1 as the strike radius.
        /// </summary>
        private void ActivateSpecialAbility(AbstractActor creator, Vector3 targetPos)
        {
            AbilityDef.SpecialRules specialRules = Def.specialRules;
            if (specialRules == AbilityDef.SpecialRules.Artillery)
            {
                ActivateArtilleryStrike(creator, targetPos, Def.FloatParam1);
            }
        }

        /// <summary>
        /// Queues rather than runs the strafe: a StrafeSequence for the team's support actor
        /// matching ActorResource is wrapped in a TurnEvent given ActivationETA, and added to the
        /// TurnDirector. It aborts with an error when no such actor exists. When IntParam1 is above
        /// 0, flares are laid along the strafe line.
        /// </summary>
        private void ActivateStrafe(Team team, Vector3 positionA, Vector3 positionB, float radius)
        {
            AbstractActor attacker = team.FindSupportActor(Def.ActorResource);
            if (attacker == null)
            {
                abilityLogger.LogError((string.Format("Couldn't find actor {0} for ability {1} - aborting", Def.ActorResource, Def.Description.Name)));
                return;
            }
            StrafeSequence strafeSequence = new StrafeSequence(attacker, positionA, positionB, radius);
            TurnEvent turnEvent = new TurnEvent(GUIDFactory.GetGUID(), Combat, Def.ActivationETA, null, strafeSequence, Def, true);
            Combat.TurnDirector.AddTurnEvent(turnEvent);
            if (Def.IntParam1 > 0)
            {
                SpawnFlares(positionA, positionB, Def.StringParam1, Def.IntParam1, Def.ActivationETA);
            }
        }

        /// <summary>
        /// Builds the turret, adds it to the team's support team, makes it fully visible and places
        /// it at positionA. It then gives it the core AI behavior tree and announces it with a
        /// UnitSpawnedMessage.
        /// </summary>
        private void ActivateSpawnTurret(Team team, Vector3 positionA, Vector3 positionB)
        {
            // The turret faces from positionA toward positionB.
            Quaternion rotation = Quaternion.LookRotation(positionB - positionA);
            AbstractActor turret = SpawnTurret(team, Def.ActorResource, positionA, rotation);
            team.SupportTeam.AddUnit(turret);
            turret.OnPlayerVisibilityChanged(VisibilityLevel.LOSFull);
            turret.OnPositionUpdate(positionA, rotation, -1, true, null, false);
            turret.BehaviorTree = BehaviorTreeFactory.MakeBehaviorTree(Combat.BattleTechGame, turret, BehaviorTreeIDEnum.CoreAITree);
            UnitSpawnedMessage message = new UnitSpawnedMessage("FROM_ABILITY", turret.GUID);
            Combat.MessageCenter.PublishMessage(message);
        }

        /// <summary>
        /// Creates a turret from the TurretDefs entry named unitID with the default pilot def;
        /// Refresh runs on the def before ActorFactory uses it. The GUID comes from the team's
        /// support-unit sequence, and only the yaw of the rotation is passed to Init.
        /// </summary>
        private AbstractActor SpawnTurret(Team team, string unitID, Vector3 position, Quaternion rotation)
        {
            PilotDef pilotDef = Combat.DataManager.PilotDefs.GetOrCreate(UnitSpawnPointGameLogic.PilotDef_Default);
            TurretDef turretDef = Combat.DataManager.TurretDefs.GetOrCreate(unitID);
            turretDef.Refresh();
            Turret turret = ActorFactory.CreateTurret(turretDef, pilotDef, team.EncounterTags, Combat, team.GetNextSupportUnitGuid(), "", null);
            turret.Init(position, rotation.eulerAngles.y, true);
            turret.InitGameRep(null);
            return turret;
        }

        /// <summary>
        /// Team artillery is queued like the strafe: an ArtillerySequence given StringParam2 and
        /// the radius runs through a TurnEvent given ActivationETA. Both flare endpoints are
        /// targetPos, so spacing is zero and every flare lands on the same spot.
        /// </summary>
        private void ActivateArtilleryStrike(Team team, Vector3 targetPos, float radius)
        {
            Weapon supportWeapon = team.FindSupportWeapon(Def.WeaponResource);
            if (supportWeapon == null)
            {
                abilityLogger.LogError((string.Format("Couldn't find weapon {0} for ability {1} - aborting", Def.WeaponResource, Def.Description.Name)));
                return;
            }
            ArtillerySequence artillerySequence = new ArtillerySequence(Combat, team.GUID, supportWeapon, Def.StringParam2, targetPos, radius);
            TurnEvent turnEvent = new TurnEvent(GUIDFactory.GetGUID(), Combat, Def.ActivationETA, null, artillerySequence, Def, true);
            Combat.TurnDirector.AddTurnEvent(turnEvent);
            if (Def.IntParam1 > 0)
            {
                SpawnFlares(targetPos, targetPos, Def.StringParam1, Def.IntParam1, Def.ActivationETA);
            }
        }

        /// <summary>
        /// Actor artillery fires at once by publishing a MechMortarInvocation instead of scheduling
        /// a turn event. The weapon is the first support component whose def id equals
        /// WeaponResource.
        /// </summary>
        private void ActivateArtilleryStrike(AbstractActor creator, Vector3 targetPos, float radius)
        {
            Weapon weapon = null;
            foreach (MechComponent temp in creator.supportComponents)
            {
                if (temp.componentDef == null)
                {
                    // Components without a def get it refreshed before the id comparison reads it.
                    temp.baseComponentRef.RefreshComponentDef();
                }
                if (temp.componentDef.Description.Id == Def.WeaponResource)
                {
                    // If the matching component is not a Weapon, the cast yields null and the
                    // error path below runs.
                    weapon = temp as Weapon;
                    break;
                }
            }
            if (weapon == null)
            {
                abilityLogger.LogError((string.Format("Couldn't find weapon {0} for ability {1} - aborting", Def.WeaponResource, Def.Description.Name)));
                return;
            }
            List<Vector3> positions = new List<Vector3> {
                targetPos
            };
            List<ICombatant> targets = new List<ICombatant>();
            // The sphere overlap is used only for the building test below.
            List<Collider> colliders = new List<Collider>(Physics.OverlapSphere(targetPos, radius));
            List<ICombatant> allCombatants = Combat.GetAllCombatants();

            foreach (ICombatant combatant in allCombatants)
            {
                // Dead combatants and those flagged for death are never targeted.
                if ((combatant.IsDead || combatant.IsFlaggedForDeath)) continue;
                // Buildings pass a distance gate of twice the radius and are then hit only if one
                // of their raycast colliders overlaps the sphere. This lets a large building whose
                // center lies outside the radius still be hit. Example: radius 10 and a building
                // center 15 away: it passes the gate and is hit if any collider touches the
                // sphere.
                if(combatant.UnitType == UnitType.Building)
                {
                    if (Vector3.Distance(targetPos, combatant.CurrentPosition) <= (2 * radius))
                    {
                        for (int ix = 0; ix < combatant.GameRep.AllRaycastColliders.Length; ix++)
                        {
                            Collider collider = combatant.GameRep.AllRaycastColliders[ix];
                            if (colliders.Contains(collider))
                            {
                                targets.Add(combatant);
                                break;
                            }
                        }
                    }
                }
                else if (Vector3.Distance(targetPos, combatant.CurrentPosition) <= radius)
                {
                    // Every other combatant is hit when its position is within the radius,
                    // boundary included.
                    targets.Add(combatant);
                }
            }
            MechMortarInvocation message = new MechMortarInvocation(creator, positions, targets, weapon, this);
            Combat.MessageCenter.PublishMessage(message);
        }

        /// <summary>
        /// Lays flares from positionA toward positionB at even steps of (B - A) / numFlares,
        /// snapping each one to terrain height. Example: A at x 0, B at x 30, three flares gives x
        /// 0, 10 and 20, with no flare at B itself. The loop count comes from Def.IntParam1, which
        /// both callers here also pass as numFlares.
        /// </summary>
        private void SpawnFlares(Vector3 positionA, Vector3 positionB, string prefabName, int numFlares, int numPhases)
        {
            Vector3 spacing = (positionB - positionA) / numFlares;
            Vector3 flarePosition = positionA;
            flarePosition.y = Combat.MapMetaData.GetLerpedHeightAt(flarePosition, false);
            List<ObjectSpawnData> flareSpawns = new List<ObjectSpawnData>();
            for (int i = 0; i < Def.IntParam1; i++)
            {
                ObjectSpawnData objectSpawnData = new ObjectSpawnData(prefabName, flarePosition, Quaternion.identity, true, false);
                flareSpawns.Add(objectSpawnData);
                flarePosition += spacing;
                flarePosition.y = Combat.MapMetaData.GetLerpedHeightAt(flarePosition, false);
            }
            SpawnObjectSequence spawnObjectSequence = new SpawnObjectSequence(Combat, flareSpawns);
            // Spawning goes onto the sequence stack, and a CleanupObjectSequence for
            // spawnObjectSequence.spawnedObjects is scheduled through a TurnEvent given numPhases,
            // which both callers pass as ActivationETA.
            Combat.MessageCenter.PublishMessage(new AddSequenceToStackMessage(spawnObjectSequence));
            List<ObjectSpawnData> spawnedObjects = spawnObjectSequence.spawnedObjects;
            CleanupObjectSequence cleanupObjectSequence = new CleanupObjectSequence(Combat, spawnedObjects);
            TurnEvent turnEvent = new TurnEvent(GUIDFactory.GetGUID(), Combat, numPhases, null, cleanupObjectSequence, Def, false);
            Combat.TurnDirector.AddTurnEvent(turnEvent);
        }

        /// <summary>
        /// Stands every prone unit on the team and shows the ability name as a buff floatie over
        /// every unit, prone or not.
        /// </summary>
        private void activateRally(Team team)
        {
            for (int ix = 0; ix < team.unitCount; ix++)
            {
                AbstractActor unit = team.units[ix];
                if (unit.IsProne)
                {
                    unit.StandFromProne();
                }
                Combat.MessageCenter.PublishMessage(new FloatieMessage(unit.GUID, unit.GUID, new Localize.Text(Def.Description.Name), FloatieMessage.MessageNature.Buff));
            }
        }

        /// <summary>
        /// Plays the retreat voice lines, then ends the mission by publishing a
        /// MissionFailedMessage. Its good-faith flag comes from the first EncounterLayerData found
        /// in the scene, which must exist.
        /// </summary>
        private void activateRetreat(Team team)
        {
            AudioEventManager.PlayComputerVO(ComputerVOEvents.Retreat_Confirmed);
            AudioEventManager.PlayRandomPilotVO(VOEvents.Commander_Retreat, team, team.units);
            EncounterLayerData encounterLayerData = UnityEngine.Object.FindObjectOfType<EncounterLayerData>();
            Combat.MessageCenter.PublishMessage(new MissionFailedMessage(null, encounterLayerData.IsGoodFaithEffort));
        }

        /// <summary>
        /// Scales each statistic effect by how far away the nearest ally is: the multiplier is the
        /// truncated quotient distance / FloatParam1. Example: nearest ally 250 away, FloatParam1
        /// 100 and modValue "5" give multiplier 2 and value "10". With no allies, or the nearest
        /// one closer than FloatParam1, nothing is applied.
        /// </summary>
        private void activateLoneWolf(AbstractActor creator)
        {
            AbstractActor nearestAlly = null;
            List<AbstractActor> allAlliesOf = Combat.GetAllAlliesOf(creator);
            float nearestDistance = float.MaxValue;
            for (int i = 0; i < allAlliesOf.Count; i++)
            {
                float distance = Vector3.Distance(creator.CurrentPosition, allAlliesOf[i].CurrentPosition);
                if (distance < nearestDistance)
                {
                    nearestDistance = distance;
                    nearestAlly = allAlliesOf[i];
                }
            }
            if (nearestAlly != null)
            {
                int multiplier = (int)(nearestDistance / Def.FloatParam1);
                if (multiplier > 0)
                {
                    for (int j = 0; j < Def.EffectData.Count; j++)
                    {
                        if (Def.EffectData[j].effectType == EffectType.StatisticEffect)
                        {
                            EffectData effectCopy = Def.EffectData[j].CreateCopy();
                            // modValue is stored as text, so it is parsed with the invariant
                            // culture, multiplied and written back as a string.
                            effectCopy.statisticData.modValue = (float.Parse(effectCopy.statisticData.modValue, System.Globalization.NumberFormatInfo.InvariantInfo) * multiplier).ToString();
                            // Every letter x in the details text is replaced with the scaled
                            // value, so the floatie or tooltip shows the actual amount.
                            effectCopy.Description = new BaseDescriptionDef(effectCopy.Description.Id, effectCopy.Description.Name, effectCopy.Description.Details.Replace("x", effectCopy.statisticData.modValue), effectCopy.Description.Icon);
                            // The scaled copy is applied with the creator as both source and
                            // target.
                            ActivateEffect(effectCopy, creator, creator);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Counts allies strictly within FloatParam2 and sets each statistic effect's value to 1 -
        /// count × FloatParam1, clamped at 0. Example: three allies and FloatParam1 0.2 give 0.4,
        /// while six allies give -0.2, which is clamped to 0. With no nearby allies nothing is
        /// applied.
        /// </summary>
        private void activateLanceMate(AbstractActor creator)
        {
            int nearbyAllies = 0;
            List<AbstractActor> allAlliesOf = Combat.GetAllAlliesOf(creator);
            for (int i = 0; i < allAlliesOf.Count; i++)
            {
                if (Vector3.Distance(creator.CurrentPosition, allAlliesOf[i].CurrentPosition) < Def.FloatParam2)
                {
                    nearbyAllies++;
                }
            }
            if (nearbyAllies > 0)
            {
                float modifier = 1f - nearbyAllies * Def.FloatParam1;
                if (modifier < 0f)
                {
                    modifier = 0f;
                }
                for (int j = 0; j < Def.EffectData.Count; j++)
                {
                    if (Def.EffectData[j].effectType == EffectType.StatisticEffect)
                    {
                        EffectData effectCopy = Def.EffectData[j].CreateCopy();
                        effectCopy.statisticData.modValue = modifier.ToString();
                        // The details show the reduction count × FloatParam1, 0.6 in the
                        // three-ally example, rather than the final modifier.
                        effectCopy.Description = new BaseDescriptionDef(effectCopy.Description.Id, effectCopy.Description.Name, effectCopy.Description.Details.Replace("x", (nearbyAllies * Def.FloatParam1).ToString()), effectCopy.Description.Icon);
                        ActivateEffect(effectCopy, creator, creator);
                    }
                }
            }
        }

        /// <summary>
        /// Effects whose target is a combatant are cancelled through that combatant; any other
        /// effect is cancelled directly through the EffectManager.
        /// </summary>
        private void cancelEffect(Effect effect)
        {
            if (effect.Target is ICombatant)
            {
                (effect.Target as ICombatant).CancelEffect(effect, false);
                return;
            }
            Combat.EffectManager.CancelEffect(effect, false);
        }

        /// <summary>
        /// Cancels every effect this creator made whose id equals Def.Id, announces the
        /// deactivation and refunds the activation. The cooldown goes to 0 and one use is returned,
        /// undoing ActivateCooldown. target must be non-null because its GUID goes into the
        /// message.
        /// </summary>
        public void Deactivate(AbstractActor creator, ICombatant target)
        {
            LogDeactivateAbility(creator, target);
            List<Effect> effects = Combat.EffectManager.GetAllEffectsCreatedBy(creator.GUID).FindAll(x => x.id == Def.Id);
            for (int ix = 0; ix < effects.Count; ix++)
            {
                cancelEffect(effects[ix]);
            }
            Combat.MessageCenter.PublishMessage(new AbilityDeactivatedMessage(creator.GUID, target.GUID, Def.Id, Vector3.zero, Vector3.zero));
            CurrentCooldown = 0;
            int numUsesLeft = NumUsesLeft;
            NumUsesLeft = numUsesLeft + 1;
        }

        /// <summary>
        /// Shows buff floaties over the creator and/or target according to the flags set in Init.
        /// Then, if any of this creator's effects with Def.Id requests a visibility rebuild, it
        /// refreshes the creator's visibility cache against the important combatants.
        /// </summary>
        public void Confirm(AbstractActor creator, ICombatant target)
        {
            if (AffectsCreator)
            {
                Combat.MessageCenter.PublishMessage(new FloatieMessage(creator.GUID, creator.GUID, new Localize.Text(Def.Description.Name), FloatieMessage.MessageNature.Buff));
            }
            if (AffectsTarget)
            {
                // target must be non-null whenever AffectsTarget is set.
                Combat.MessageCenter.PublishMessage(new FloatieMessage(target.GUID, target.GUID, new Localize.Text(Def.Description.Name), FloatieMessage.MessageNature.Buff));
            }
            List<Effect> effects = Combat.EffectManager.GetAllEffectsWithID(Def.Id);
            for (int ix = 0; ix < effects.Count; ix++)
            {
                if (effects[ix].creatorID == creator.GUID && effects[ix].EffectData.targetingData.forceVisRebuild)
                {
                    List<ICombatant> allImporantCombatants = Combat.GetAllImporantCombatants();
                    creator.VisibilityCache.UpdateCacheReciprocal(allImporantCombatants);
                    // One rebuild covers every matching effect, so the loop stops at the first
                    // match.
                    break;
                }
            }
        }

        /// <summary>
        /// Lowers the cooldown by one per round and never takes it below 0.
        /// </summary>
        public void OnNewRound()
        {
            if (CurrentCooldown > 0)
            {
                int currentCooldown = CurrentCooldown;
                CurrentCooldown = currentCooldown - 1;
            }
        }

        /// <summary>
        /// Ticks the cooldown like OnNewRound and, for positive durations, advances the aura
        /// counter. Example: DurationActivations 2 after ActivateAura: the counter goes 0, 1, 2,
        /// and IsActive turns false after the second call.
        /// </summary>
        public void OnActivationComplete(string sourceID, int stackItemID)
        {
            if (CurrentCooldown > 0)
            {
                int currentCooldown = CurrentCooldown;
                CurrentCooldown = currentCooldown - 1;
            }
            // With a duration of -1 or 0 the counter stays where it was, for example 999 after
            // Init.
            if (Def.DurationActivations > 0)
            {
                int activationsSinceActivated = ActivationsSinceActivated;
                ActivationsSinceActivated = activationsSinceActivated + 1;
            }
        }
    }
}
