/*
 * Serves as the shared base for combat units. It keeps per-round activation flags and defensive
 * states (guarded, evasive, entrenched, unsteady), along with stealth, ECM, mark, region and
 * visibility bookkeeping, and runs damage, death, abilities and saving through common steps.
 * Geometry, armor and hit locations are left to abstract members. The combat state drives an actor
 * through InitAbstractActor, then Init, then OnNewRound, OnActivationBegin and OnActivationEnd
 * each round, and message-center handlers react to destroy, eject, ability, pathing, aura and
 * stealth messages. Position changes go through OnPositionUpdate, and saves pair Dehydrate/Hydrate
 * with an order-matched stream Save/Load.
 */
using FogOfWar;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using ZENVORIA;
using ZENVORIA.Collections;
using ZENVORIA.Util;
using ZENVORIA.Logging;
using UnityEngine;
using Localize;
using BattleTech;
using BattleTech.Data;
using BattleTech.Save.Test;
using fastJSON;
using BattleTech.Serialization;
using System.Collections.Generic;

namespace BattleTech
{
    /// <summary>
    /// Three persistence routes meet here. SaveGame-targeted members are captured through
    /// Dehydrate/Hydrate and the reference container, JsonSerialized members go through
    /// ToJSON/FromJSON, and Save/Load write a fixed subset to a stream.
    /// </summary>
    [SerializableContract("AbstractActor")]
    public abstract class AbstractActor : ISaveable, IJsonTemplated, ICombatant, ITaggedItem, IGuid, IAIOrderEndpoint
    {
        /// <summary>
        /// These loggers are static, so every actor shares them. The four category loggers below
        /// are created with LogLevel.Warning, and the damage code checks damageLogger.IsLogEnabled
        /// before building its messages.
        /// </summary>
        [System.NonSerialized]
        [JsonIgnore]
        private static readonly ZENVORIA.Logging.ILog logger = ZENVORIA.Logging.Logger.GetLogger("CombatLog.AbstractActor");
        [System.NonSerialized]
        [JsonIgnore]
        public static readonly ZENVORIA.Logging.ILog initLogger = ZENVORIA.Logging.Logger.GetLogger("CombatLog.Initialization", ZENVORIA.Logging.LogLevel.Warning);
        [System.NonSerialized]
        [JsonIgnore]
        public static readonly ZENVORIA.Logging.ILog activationLogger = ZENVORIA.Logging.Logger.GetLogger("CombatLog.ActorActivation", ZENVORIA.Logging.LogLevel.Warning);
        [System.NonSerialized]
        [JsonIgnore]
        public static readonly ZENVORIA.Logging.ILog attackLogger = ZENVORIA.Logging.Logger.GetLogger("CombatLog.Attacking", ZENVORIA.Logging.LogLevel.Warning);
        [System.NonSerialized]
        [JsonIgnore]
        public static readonly ZENVORIA.Logging.ILog damageLogger = ZENVORIA.Logging.Logger.GetLogger("CombatLog.Damage", ZENVORIA.Logging.LogLevel.Warning);

        /// <summary>
        /// These are the tags the encounter assigns to this actor. GetTags copies this set before
        /// merging in the static unit tags, so that call never changes it.
        /// </summary>
        [JsonSerialized]
        [SerializableMember]
        [UnityEngine.SerializeField]
        protected TagSet encounterTags = new TagSet();

        /// <summary>
        /// Holds the single identity string behind both uid and GUID. InitAbstractActor sets it
        /// from the spawn guid, SetGuid and the GUID setter overwrite it, and Save/Load write and
        /// read it.
        /// </summary>
        [JsonSerialized]
        [SerializableMember]
        protected string internalUid;

        public AbstractActor()
        {
        }

        /// <summary>
        /// Replaces the identity in place. Message handlers compare incoming affectedObjectGuid and
        /// actingObjectGuid values against GUID, so after a change this actor no longer answers
        /// messages addressed to the old value.
        /// </summary>
        public void SetGuid(string newGuid)
        {
            this.GUID = newGuid;
        }

        /// <summary>
        /// Assigned in InitAbstractActor and again in Hydrate. Constants, messages, lookups and the
        /// turn director are all reached through it, so it must be set before SubscribeMessages or
        /// any getter that touches Combat runs.
        /// </summary>
        public CombatGameState Combat { get; protected set; }

        public bool IsTabTarget
        {
            get { return true; }
        }

        public bool NeedsWorldActorElements
        {
            get { return true; }
        }

        public Pathing Pathing { get; protected set; }

        /// <summary>
        /// Rebuilds this actor's path grid from its current position and yaw, then registers the
        /// grid with the pathing manager again. Until a Pathing object exists the call does
        /// nothing, and justStoodUp is passed straight to the grid reset.
        /// </summary>
        public void ResetPathing(bool justStoodUp = false)
        {
            if (this.Pathing != null)
            {
                this.Pathing.ResetPathGrid(this.CurrentPosition, this.CurrentRotation.eulerAngles.y, this, justStoodUp);
                this.Combat.PathingManager.AddPathing(this.Pathing);
            }
        }

        public JumpPathing JumpPathing { get; protected set; }

        public VisibilityCache VisibilityCache { get; protected set; }

        public string uid
        {
            get { return internalUid; }
        }

        public TagSet EncounterTags
        {
            get { return encounterTags; }
        }

        /// <summary>
        /// Unlike the display name, pilot and name overrides do not change any rule checks in this
        /// class; it is stored and saved as it is.
        /// </summary>
        [SerializableMember]
        [JsonSerialized]
        [SerializeField]
        public string OverriddenPilotDisplayName { get; set; }

        /// <summary>
        /// When set, AddToTeam paints with this heraldry instead of the team's, and Hydrate
        /// requests its resources from the loaded data manager.
        /// </summary>
        [SerializableMember]
        [JsonSerialized]
        [SerializeField]
        public HeraldryDef CustomHeraldryDef { get; set; }

        /// <summary>
        /// On a fresh start InitAbstractActor sets this to -1 and gives the dictionary below a new
        /// empty instance. On load both keep their saved values.
        /// </summary>
        [SerializableMember]
        [JsonSerialized]
        [SerializeField]
        public int LastTargetedPhaseNumber { get; set; }

        [SerializableMember]
        [JsonSerialized]
        [SerializeField]
        public Dictionary<string, int> LastTargetedPhaseNumberByAttackerGUID { get; set; }

        /// <summary>
        /// Holds most tunable actor values. The getters throughout the class read stat names
        /// registered with defaults in InitEffectStats. Its change history is saved separately
        /// through serializedStatHistory in Dehydrate and restored in Hydrate.
        /// </summary>
        [SerializableMember]
        [JsonSerialized]
        protected StatCollection statCollection = new StatCollection();

        public StatCollection StatCollection
        {
            get
            {
                return this.statCollection;
            }
            set
            {
                this.statCollection = value;
            }
        }

        /// <summary>
        /// The visual representation is never serialized and is cleared in OnCombatGameDestroyed.
        /// Most members that use it test it for null first, because it may not exist yet or any
        /// more.
        /// </summary>
        [System.NonSerialized]
        protected GameRepresentation _gameRep;

        public GameRepresentation GameRep
        {
            get { return _gameRep; }
        }

        /// <summary>
        /// The base actor has no pilotable definition and returns null; subclasses that carry one
        /// override this.
        /// </summary>
        public virtual PilotableActorDef PilotableActorDef
        {
            get
            {
                return null;
            }
        }

        public bool IsPhaseTracked { get; set; }

        /// <summary>
        /// Lists the ids of actors that spotted this ECM carrier. AddGhostSpotter appends without
        /// checking for an existing entry, so one id can appear more than once and each copy counts
        /// in GhostSpottedCount. RemoveGhostSpotter drops every copy of an id.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public List<string> ghostSpotCounts = new List<string>();

        /// <summary>
        /// Returns the full runtime type name, which is the same form GetNewActor compares against
        /// when it rebuilds an actor from a class name.
        /// </summary>
        public string ClassName
        {
            get
            {
                return this.GetType().ToString();
            }
        }

        /// <summary>
        /// Movement, geometry, skill, description and naming members are supplied by each concrete
        /// unit type; the base logic only reads them.
        /// </summary>
        public abstract PathingCapabilitiesDef PathingCaps { get; }

        public abstract float MaxWalkDistance { get; }     // Distance traveled when just moving straight.

        public abstract float MaxSprintDistance { get; }     // Distance traveled when sprinting.

        public abstract bool CanSprint { get; }     // If unit can sprint this turn.

        public abstract float MaxBackwardDistance { get; }    // Distance traveled when moving in reverse.

        public abstract float MaxMeleeEngageRangeDistance { get; }

        public abstract MovementCapabilitiesDef MovementCaps { get; }    // Movement capabilities like stairs and jumping

        public abstract HardpointDataDef HardpointData { get; }

        public abstract float Radius { get; }

        public abstract DescriptionDef Description { get; }

        public abstract int SkillGunnery { get; }

        public abstract int SkillGuts { get; }

        public abstract int SkillPiloting { get; }

        public abstract int SkillTactics { get; }

        public abstract UnitRole StaticUnitRole { get; }

        public abstract void InitGameRep(Transform parentTransform);

        public abstract string UnitName { get; }

        public abstract string VariantName { get; }

        public abstract string Nickname { get; }

        /// <summary>
        /// Reads the stat that InitEffectStats registers with a default of 0.
        /// </summary>
        public float AccuracyModifier
        {
            get { return statCollection.GetValue<float>("AccuracyModifier"); }
        }

        /// <summary>
        /// A base actor is never prone and ignores writes. Subclasses override this, and
        /// GuardedWasBroken, EvasiveWasBroken, IsVulnerableToCalledShots, expected-armor lookups
        /// and OnActivationEnd all read it.
        /// </summary>
        public virtual bool IsProne
        {
            get { return false; }
            protected set { }
        }

        public virtual void StandFromProne()
        { }

        /// <summary>
        /// Valid initiatives are 1 through 5. Dehydrate logs an error for any other value, and
        /// Hydrate logs one and falls back to BaseInitiative.
        /// </summary>
        public bool HasValidInitiative
        {
            get
            {
                return Initiative > 0 && Initiative < 6;
            }
        }

        /// <summary>
        /// Holds the phase in which the actor acts this round. OnNewRound sets it from
        /// BaseInitiative, and DeferUnit, ForceUnitToLastPhase and the one-phase up/down methods
        /// move it afterwards.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        [JsonSerialized]
        public int Initiative
        { get; set; }

        /// <summary>
        /// In interleaved mode this is the BaseInitiative stat plus PhaseModifier, clamped into
        /// PhaseSpecial..PhaseAssault. For example, base 3 with modifier 1 gives 4 when 4 lies in
        /// that range, and any sum past PhaseAssault returns PhaseAssault. Otherwise every actor
        /// gets the turn director's single non-interleaved phase.
        /// </summary>
        public virtual int BaseInitiative // used for phase calculation
        {
            get
            {
                if (this.Combat.TurnDirector.IsInterleaved)
                {
                    int phaseValueFromStat = this.statCollection.GetValue<int>("BaseInitiative");
                    phaseValueFromStat += this.StatCollection.GetValue<int>("PhaseModifier");

                    // PhaseSpecial is the low end and PhaseAssault the high end. The
                    // one-phase-down method raises Initiative toward PhaseAssault, and the
                    // one-phase-up method lowers it toward PhaseSpecial.
                    if (phaseValueFromStat < this.Combat.Constants.Phase.PhaseSpecial)
                    {
                        return this.Combat.Constants.Phase.PhaseSpecial;
                    }
                    if (phaseValueFromStat > this.Combat.Constants.Phase.PhaseAssault)
                    {
                        return this.Combat.Constants.Phase.PhaseAssault;
                    }

                    return phaseValueFromStat;

                }
                else
                    return this.Combat.TurnDirector.NonInterleavedPhase;

            }
        }

        /// <summary>
        /// Turns initiative into the number shown to the player by reversing the order: 1 reads
        /// "5", 3 reads "3" and 5 reads "1". Any value outside the 1..5 range that
        /// HasValidInitiative accepts reads "ERROR".
        /// </summary>
        public static string InitiativeToString(int initiative)
        {
            switch (initiative)
            {
                case 1:
                    return "5";
                case 2:
                    return "4";
                case 3:
                    return "3";
                case 4:
                    return "2";
                case 5:
                    return "1";
            }
            return "ERROR";
        }

        public string InitiativeAsString
        {
            get
            {
                return InitiativeToString(this.Initiative);
            }
        }

        // A flag defining whether evaluation against this unit should be stopped when this unit is activated
        [SerializableMember(SerializationTarget.SaveGame)]
        public bool IsInterruptActor
        { get; set; }

        /// <summary>
        /// OnNewRound clears this flag, and OnActivationEnd sets it and returns early when it is
        /// already set. IsAvailableOnPhase, CanBeDoneWithActivation and PlayDoneVO all test it.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public bool HasActivatedThisRound
        { get; set; }

        /// <summary>
        /// OnActivationBegin sets this once per round, and that guard keeps begin-of-activation
        /// effects from being applied twice. OnNewRound clears it. Once it is set, the actor stays
        /// available even after its initiative no longer matches the current phase.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public bool HasBegunActivation
        { get; set; }

        /// <summary>
        /// This flag is not serialized. OnNewRound and OnActivationEnd clear it.
        /// </summary>
        public bool IsCompletingActivation { get; set; } // Internal

        /// <summary>
        /// OnNewRound clears this. When it is false at activation end, OnActivationEnd resets the
        /// distance and movement-type flags. CanBeDoneWithActivation, OnFiringBegin, DoneWithActor
        /// and LogAttackBegin also read it.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public bool HasMovedThisRound
        { get; set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool StoodUpThisRound
        { get; set; }

        // Evasion
        [SerializableMember(SerializationTarget.SaveGame)]
        private float distMovedThisRound;

        /// <summary>
        /// Writes go through this setter so that RecalcEvasivePips runs on every change, including
        /// the resets to 0 in OnActivationBegin, OnActivationEnd and the shutdown setter. Writing
        /// the backing field directly would skip that recalculation.
        /// </summary>
        public float DistMovedThisRound
        {
            get { return distMovedThisRound; }
            protected set
            {
                distMovedThisRound = value;
                RecalcEvasivePips();
            }
        }

        /// <summary>
        /// The base actor earns no evasive pips from distance. Subclasses override this to turn
        /// DistMovedThisRound into EvasivePipsTotal.
        /// </summary>
        protected virtual void RecalcEvasivePips()
        { }

        /// <summary>
        /// The base actor reports 0 pips for any kind of move. Overrides supply the per-move
        /// result.
        /// </summary>
        public virtual int GetEvasivePipsResult(float distMoved, bool isJump, bool isSprint, bool isMelee)
        {
            return 0;
        }

        /// <summary>
        /// The movement-type "LastRound" flags are cleared when an activation begins, when the
        /// actor shuts down, and at activation end when the actor did not move. During an
        /// activation they therefore describe that activation's own movement.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public bool JumpedLastRound
        { get; set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool SprintedLastRound
        { get; set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool MeleeAttackedLastRound
        { get; set; }

        /// <summary>
        /// SprintedLastRound is cleared at activation begin and HasMovedThisRound at the start of
        /// the round. Together they report whether the current round's move was a sprint.
        /// </summary>
        public bool HasSprintedThisRound
        {
            get
            {
                return this.HasMovedThisRound && this.SprintedLastRound;
            }
        }

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool MovedLastRound
        { get; set; }

        /// <summary>
        /// Overrides of ApplyBraced set this, and RemoveGuarded, OnActivationBegin and the shutdown
        /// setter clear it. GuardLevel counts it as one level unless guard was broken.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public bool BracedLastRound
        { get; set; }

        /// <summary>
        /// The base actor cannot brace. DoneWithActor calls this when the actor neither fired,
        /// sprinted nor attacked.
        /// </summary>
        public virtual void ApplyBraced()
        { }

        public void RemoveGuarded()
        {
            this.BracedLastRound = false;
        }

        /// <summary>
        /// This flag and ReceivedSolidDamageSinceLastActivation below are cleared in
        /// OnActivationBegin. They feed the guard and evasive break checks, and being meleed also
        /// blocks the bulwark bonus in GuardLevel.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public bool WasMeleedSinceLastActivation
        { get; set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool ReceivedSolidDamageSinceLastActivation
        { get; set; }

        /// <summary>
        /// Adds one level for bracing when guard is not broken, one for standing in a cover mask,
        /// and one more for the bulwark stat when at least one level exists, guard is intact and
        /// the actor was not meleed. Example: braced, in cover, bulwark, untouched gives 3. Braced
        /// and unsteady with UnsteadyCountersGuarded on, in cover, gives 1.
        /// </summary>
        public virtual int GuardLevel
        {
            get
            {
                bool breakGuard = false;
                // An actor in the middle of a move has no guard at all, so none of the checks
                // below run.
                if (this.MovingToPosition != null)
                {
                    return 0;
                }

                // Only mechs are tested for prone here, and through IsOrWillBeProne.
                // GuardedWasBroken instead uses IsProne for every unit.
                Mech mech = this as Mech;

                // The checks form an else-if chain, so the first matching condition sets
                // breakGuard. Unsteady, sensor lock and solid damage break guard only when their
                // combat constant is enabled.
                if (this.Combat.Constants.ResolutionConstants.UnsteadyCountersGuarded && this.IsUnsteady)
                {
                    breakGuard = true;
                }
                else if (mech != null && mech.IsOrWillBeProne)
                {
                    breakGuard = true;
                }
                else if (this.IsShutDown)
                {
                    breakGuard = true;
                }
                else if (this.Combat.Constants.ResolutionConstants.SolidDamageCountersGuarded && this.ReceivedSolidDamageSinceLastActivation)
                {
                    breakGuard = true;
                }
                else if (this.Combat.Constants.ResolutionConstants.SensorLockCountersGuarded && this.IsSensorLocked)
                {
                    breakGuard = true;
                }

                // Bracing from the previous activation is the only source of the first level, and
                // it is lost whenever breakGuard is true.
                bool gained = this.BracedLastRound;
                int ret = 0;
                if (gained && !breakGuard)
                    ret++;

                // Cover still counts when guard is broken, which is why a broken, braced actor in
                // cover keeps 1 level.
                if (this.HasCover)
                {
                    ret++;
                }

                // The ret > 0 test makes bulwark an upgrade of an existing level rather than a
                // level of its own.
                if (ret > 0 && this.HasBulwarkAbility && !breakGuard && !this.WasMeleedSinceLastActivation)
                {
                    ret++;
                }
                return ret;
            }
        }

        /// <summary>
        /// True only when the actor is stationary and its occupied design mask grants guarded. A
        /// null mask, or one without that flag, gives no cover.
        /// </summary>
        public bool HasCover
        {
            get
            {
                return this.MovingToPosition == null && this.occupiedDesignMask != null && this.occupiedDesignMask.grantsGuarded;
            }
        }

        /// <summary>
        /// Runs the same break conditions as GuardLevel, but counts being meleed as a break and
        /// tests IsProne for every unit. It returns false while moving, so a position in the middle
        /// of a move never reports a break.
        /// </summary>
        public bool GuardedWasBroken
        {
            get
            {
                bool breakGuard = false;
                if (this.MovingToPosition != null)
                {
                    return false;
                }

                if (this.Combat.Constants.ResolutionConstants.UnsteadyCountersGuarded && this.IsUnsteady)
                {
                    breakGuard = true;
                }
                else if (this.IsProne)
                {
                    breakGuard = true;
                }
                else if (this.IsShutDown)
                {
                    breakGuard = true;
                }
                else if (this.WasMeleedSinceLastActivation)
                {
                    breakGuard = true;
                }
                else if (this.Combat.Constants.ResolutionConstants.SolidDamageCountersGuarded && this.ReceivedSolidDamageSinceLastActivation)
                {
                    breakGuard = true;
                }
                else if (this.Combat.Constants.ResolutionConstants.SensorLockCountersGuarded && this.IsSensorLocked)
                {
                    breakGuard = true;
                }
                return breakGuard;
            }
        }

        /// <summary>
        /// OnMoveComplete sets this when the GainEntrenchedOnNormalMove stat and CanBeEntrenched
        /// allow it on a non-melee move. OnActivationBegin and the shutdown setter clear it.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public bool IsEntrenched
        { get; set; }

        /// <summary>
        /// The base actor can never be entrenched, so the normal-move entrench path in
        /// OnMoveComplete does nothing unless a subclass overrides this.
        /// </summary>
        public virtual bool CanBeEntrenched
        { get { return false; } }

        /// <summary>
        /// Returns 1 when the actor is not entrenched, so callers can always multiply by this
        /// value. When entrenched it returns the combat constant.
        /// </summary>
        public float EntrenchedMultiplier
        {
            get
            {
                if (this.IsEntrenched)
                {
                    return this.Combat.Constants.ResolutionConstants.EntrenchedMultiplier;
                }
                return 1f;
            }
        }

        /// <summary>
        /// Only the class and its subclasses set this, typically from RecalcEvasivePips.
        /// EvasivePipsCurrent is the spendable count that attacks reduce.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public int EvasivePipsTotal
        {
            get;
            protected set;
        }

        [SerializableMember(SerializationTarget.SaveGame)]
        public int EvasivePipsCurrent
        {
            get;
            set;
        }

        /// <summary>
        /// Does nothing at 0, so the count never goes negative. Each real decrement publishes an
        /// EvasiveChangedMessage unless publishMessage is false.
        /// </summary>
        public void ConsumeEvasivePip(bool publishMessage = true)
        {
            if (this.EvasivePipsCurrent > 0)
            {
                this.EvasivePipsCurrent--;
                if (publishMessage)
                {
                    this.Combat.MessageCenter.PublishMessage(new EvasiveChangedMessage(this.GUID, this.EvasivePipsCurrent));
                }
            }
        }


        /// <summary>
        /// Snapshots the count first because each ConsumeEvasivePip lowers EvasivePipsCurrent.
        /// Looping on the live value would stop halfway: with 4 pips, the loop would end after 2.
        /// </summary>
        public void DumpAllEvasivePips()
        {
            int evasivePipsCurrent = this.EvasivePipsCurrent;
            for (int i = 0; i < evasivePipsCurrent; i++)
            {
                this.ConsumeEvasivePip();
            }
        }

        /// <summary>
        /// Reports false while moving, so a preview or attack during a move treats the actor as not
        /// evasive even when it has pips.
        /// </summary>
        public virtual bool IsEvasive
        {
            get
            {
                if (this.MovingToPosition != null)
                {
                    return false;
                }
                return this.EvasivePipsCurrent > 0;
            }
        }

        /// <summary>
        /// Returns on the first matching condition. Prone and shutdown always break evasion, while
        /// unsteady, melee and solid damage break it only when their combat constant is enabled.
        /// Sensor lock does not break evasion; it suppresses it instead.
        /// </summary>
        public bool EvasiveWasBroken
        {
            get
            {
                if (this.MovingToPosition != null)
                {
                    return false;
                }
                if (this.Combat.Constants.ResolutionConstants.UnsteadyCountersEvasive && this.IsUnsteady)
                {
                    return true;
                }
                if (this.IsProne)
                {
                    return true;
                }
                if (this.IsShutDown)
                {
                    return true;
                }
                if (this.Combat.Constants.ResolutionConstants.MeleeCountersEvasive && this.WasMeleedSinceLastActivation)
                {
                    return true;
                }
                if (this.Combat.Constants.ResolutionConstants.SolidDamageCountersEvasive && this.ReceivedSolidDamageSinceLastActivation)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Suppression applies only when evasion is not already broken and the sensor-lock constant
        /// is on. The two states cannot both be true.
        /// </summary>
        public bool EvasiveWasSuppressed
        {
            get
            {
                return !this.EvasiveWasBroken && this.Combat.Constants.ResolutionConstants.SensorLockCountersEvasive && this.IsSensorLocked;
            }
        }

        /// <summary>
        /// Holds the effects registered as marks through ProcessAddedMark. OnEffectEnd removes each
        /// one, and IsMarked and IsSensorLocked read the list. It is not serialized.
        /// </summary>
        private List<Effect> markEffects = new List<Effect>();

        /// <summary>
        /// Requires at least one mark whose description id equals the single-step sensor-lock
        /// effect from the visibility constants. A mark from any other source makes the actor
        /// marked but not sensor locked.
        /// </summary>
        public bool IsSensorLocked
        {
            get
            {
                return this.IsMarked && this.markEffects.FindAll(new System.Predicate<Effect>((Effect x) => { return x.EffectData.Description.Id == this.Combat.Constants.Visibility.SensorLockSingleStepEffect.Description.Id; })).Count > 0;
            }
        }

        /// <summary>
        /// This and the three morale properties below report false for actors that are not
        /// pilotable or have no pilot, and otherwise pass the pilot's flag through.
        /// </summary>
        public bool IsFuryInspired
        {
            get
            {
                return (this.isPilotable && GetPilot() != null && GetPilot().HasFuryInspiredEffect);
            }
        }

        public bool IsMoraleInspired
        {
            get
            {
                return (this.isPilotable && GetPilot() != null && GetPilot().HasMoraleInspiredEffect);
            }
        }

        public bool HasLowMorale
        {
            get
            {
                return (this.isPilotable && GetPilot() != null && GetPilot().HasLowMorale);
            }
        }

        public bool HasHighMorale
        {
            get
            {
                return (this.isPilotable && GetPilot() != null && GetPilot().HasHighMorale);
            }
        }

        /// <summary>
        /// The push is allowed when the active morale definition enables it and team morale is at
        /// least the cost. For example, morale 10 against a cost of 12 gives false, and 12 against
        /// 12 gives true.
        /// </summary>
        public bool CanUseOffensivePush()
        {
            return this.Combat.Constants.GetActiveMoraleDef(this.Combat).UseOffensivePush && (!(this.team.Morale < this.OffensivePushCost));
        }

        /// <summary>
        /// Low morale is checked before high morale, so a pilot flagged as both pays the low-morale
        /// price. Actors that are not pilotable or have no pilot pay the plain cost.
        /// </summary>
        public int OffensivePushCost
        {
            get
            {
                MoraleConstantsDef moraleDef = this.Combat.Constants.GetActiveMoraleDef(this.Combat);
                if (this.isPilotable)
                {
                    Pilot pilot = this.GetPilot();
                    if (pilot != null)
                    {
                        if (pilot.HasLowMorale)
                        {
                            return moraleDef.OffensivePushLowMoraleCost;
                        }
                        if (pilot.HasHighMorale)
                        {
                            return moraleDef.OffensivePushHighMoraleCost;
                        }
                    }
                }
                return moraleDef.OffensivePushCost;

            }
        }

        /// <summary>
        /// Uses the same tiering as OffensivePushCost, taken from the defensive fields of the
        /// active morale definition.
        /// </summary>
        public int DefensivePushCost
        {
            get
            {
                MoraleConstantsDef moraleDef = this.Combat.Constants.GetActiveMoraleDef(this.Combat);
                if (this.isPilotable)
                {
                    Pilot pilot = this.GetPilot();
                    if (pilot != null)
                    {
                        if (pilot.HasLowMorale)
                        {
                            return moraleDef.DefensivePushLowMoraleCost;
                        }
                        if (pilot.HasHighMorale)
                        {
                            return moraleDef.DefensivePushHighMoraleCost;
                        }
                    }
                }
                return moraleDef.DefensivePushCost;

            }
        }

        /// <summary>
        /// This and the stat-backed flags below read booleans that InitEffectStats registers as
        /// false. Effects turn the abilities on by changing the stats.
        /// </summary>
        public bool HasBreachingShotAbility
        {
            get
            {
                return this.StatCollection.GetValue<bool>("PrecisionStrike");
            }
        }

        /// <summary>
        /// The breaching-shot bonus applies only when the actor has the stat and the attack uses
        /// exactly one weapon; two weapons turn it off.
        /// </summary>
        public bool IsUsingBreachingShotAbility(int numWeapons)
        {
            return this.HasBreachingShotAbility && numWeapons == 1;
        }

        public virtual bool HasBulwarkAbility
        {
            get
            {
                return this.StatCollection.GetValue<bool>("GuardedIsUpgraded");
            }
        }

        public bool HasSensorLockEvasiveImmunity
        {
            get
            {
                return this.StatCollection.GetValue<bool>("EvasiveSafeFromSensorLock");
            }
        }

        public bool GainsEntrenchedFromNormalMoves
        {
            get
            {
                return this.StatCollection.GetValue<bool>("GainEntrenchedOnNormalMove");
            }
        }

        public bool HasIndirectFireImmunity
        {
            get
            {
                return this.StatCollection.GetValue<bool>("IsIndirectImmune");
            }
        }

        /// <summary>
        /// Scans every effect targeting this actor for description ids containing either of two
        /// status-effect substrings. Unlike IsMarked, it does not depend on markEffects.
        /// </summary>
        public bool IsTargetMarked
        {
            get
            {
                return this.Combat.EffectManager.GetAllEffectsTargeting(this).FindAll(new System.Predicate<Effect>((Effect x) => { return x.EffectData.Description.Id.Contains("StatusEffect-TAG") || x.EffectData.Description.Id.Contains("StatusEffect-NARC"); })).Count > 0;
            }
        }

        public bool HasActiveProbe
        {
            get
            {
                return this.StatCollection.GetValue<bool>("HasActiveProbe");
            }
        }

        /// <summary>
        /// Returns the stealth stacks granted through the GhostEffectStacks stat, before spotters
        /// are subtracted.
        /// </summary>
        public int StealthPipsTotal
        {
            get
            {
                return this.StatCollection.GetValue<int>("GhostEffectStacks");
            }
        }

        /// <summary>
        /// The actor is ghosted only when it is operational, has stacks, has fewer spotters than
        /// stacks on its carrier, and is not sensor locked. For example, 2 stacks with 2 spotters
        /// is not ghosted.
        /// </summary>
        public bool IsGhosted
        {
            get
            {
                return this.IsOperational && this.StealthPipsTotal > 0 && (this.GhostSpottedCount < this.StealthPipsTotal) && !this.IsSensorLocked;
            }
        }

        /// <summary>
        /// Any spotter change flags the combat ECM state for a refresh so that dependent displays
        /// recompute.
        /// </summary>
        public void AddGhostSpotter(string spotterId)
        {
            this.ghostSpotCounts.Add(spotterId);
            this.Combat.FlagECMStateNeedsRefreshing();
        }

        /// <summary>
        /// Removes every copy of the id, so one removal undoes several earlier adds of the same
        /// spotter.
        /// </summary>
        public void RemoveGhostSpotter(string spotterId)
        {
            this.ghostSpotCounts.RemoveAll((x) => x == spotterId);
            this.Combat.FlagECMStateNeedsRefreshing();
        }

        public void ClearGhostSpottedCount()
        {
            this.ghostSpotCounts.Clear();
            this.Combat.FlagECMStateNeedsRefreshing();
        }

        /// <summary>
        /// Returns stacks minus the carrier's spotter count, floored at 0. For example, 3 stacks
        /// with 1 spotter gives 2, and 1 stack with 3 spotters gives 0.
        /// </summary>
        public int StealthPipsCurrent
        {
            get
            {
                return Mathf.Max(0, this.StealthPipsTotal - this.GhostSpottedCount);
            }
        }

        /// <summary>
        /// Holds the last stealth value handled by EvaluateStealthState. CreateEffect and
        /// OnEffectEnd publish StealthChangedMessage when the current value differs from it. It is
        /// not serialized and starts at 0.
        /// </summary>
        private int StealthPipsPrevious = 0;

        /// <summary>
        /// The preview cache is keyed on the moving actor's GUID and the preview position. It
        /// counts as valid only while the stored value is 0 or more, and Init sets it to -1 to
        /// force a recompute.
        /// </summary>
        [JsonIgnore]
        private int cachedStealthPipsPreview;
        [JsonIgnore]
        private string cachedMovingActorGUID = null;
        [JsonIgnore]
        private Vector3 cachedPreviewPos = default(Vector3);

        /// <summary>
        /// Predicts this actor's stealth pips if movingActor stood at previewPos. Own non-aura
        /// stacks are added to each ECM_GHOST aura modifier and reduced by that aura owner's
        /// preview mark count, then clamped at 0. The best result from the mover's auras and from
        /// other owners' auras is returned, and the result is 0 when no ECM_GHOST aura applies.
        /// </summary>
        public int StealthPipsPreviewFromActorMovement(AbstractActor movingActor, Vector3 previewPos)
        {
            // Once one value has been computed, later calls with the same mover and an identical
            // position return it without recomputing. Any other mover or position falls through
            // and overwrites the key.
            if (this.cachedStealthPipsPreview >= 0)
            {
                if (movingActor.GUID == this.cachedMovingActorGUID && previewPos == this.cachedPreviewPos)
                {
                    return this.cachedStealthPipsPreview;
                }
            }

            this.cachedMovingActorGUID = movingActor.GUID;
            this.cachedPreviewPos = previewPos;

            List<Effect> allEffectsTargeting = this.Combat.EffectManager.GetAllEffectsTargeting(this);

            int selfStealthPipsTotal = 0;
            // Only non-aura statistic effects on GhostEffectStacks count toward the actor's own
            // stacks. Aura-carried stealth is added separately through the ECM loops below.
            List<Effect> allGhostStatEffects = allEffectsTargeting.FindAll(x => (x.EffectData.effectType == EffectType.StatisticEffect) && (x.EffectData.targetingData.specialRules != AbilityDef.SpecialRules.Aura) && x.EffectData.statisticData.statName == "GhostEffectStacks");
            foreach (Effect effect in allGhostStatEffects)
            {
                // modValue is stored as text and parsed with the invariant culture, so the result
                // does not depend on the machine's locale.
                selfStealthPipsTotal += int.Parse(effect.EffectData.statisticData.modValue, CultureInfo.InvariantCulture);
            }

            // A sensor-locked or non-operational actor gets int.MinValue as its base. Every
            // candidate below starts from that value before Mathf.Max(0, ...) is applied.
            if (this.IsSensorLocked || !this.IsOperational)
            {
                selfStealthPipsTotal = int.MinValue;
            }

            int highestSelfActorECMAuraResult = int.MinValue;
            // The mover's own ghost-mark count at the preview position is subtracted from
            // candidates built from the mover's auras.
            int movingActorGhostMarkCount = movingActor.AuraCache.PreviewMyGhostSpottedCount(movingActor, previewPos);
            List<EffectData> actorAurasAffectingMe = this.AuraCache.PreviewAurasFromActorAffectingMe(movingActor, movingActor, previewPos);
            for (int i = 0; i < actorAurasAffectingMe.Count; i++)
            {
                EffectData effect = actorAurasAffectingMe[i];
                // For example, 2 own stacks plus an aura modifier of 1, minus 1 mark, gives a
                // candidate of 2. The highest candidate across the mover's ECM_GHOST auras is
                // kept.
                if (effect.effectType == EffectType.StatisticEffect && effect.targetingData.auraEffectType == AuraEffectType.ECM_GHOST)
                {
                    int candidateECMResult = Mathf.Max(0, selfStealthPipsTotal + int.Parse(effect.statisticData.modValue, CultureInfo.InvariantCulture) - movingActorGhostMarkCount);
                    if (candidateECMResult > highestSelfActorECMAuraResult)
                    {
                        highestSelfActorECMAuraResult = candidateECMResult;
                    }
                }
            }

            // Holds the best net result found. It starts at int.MinValue, so if no candidate is
            // found the final clamp returns 0.
            int fullNetResult = int.MinValue;
            List<AbstractActor> includedCarrierActors = new List<AbstractActor>() { movingActor };
            for (int j = 0; j < this.Combat.AllActors.Count; j++)
            {
                AbstractActor otherActor = this.Combat.AllActors[j];

                // Returns the previewed auras affecting this actor, grouped by owner GUID, with
                // the mover passed in as the included carrier.
                Dictionary<string, List<EffectData>> aurasByOwnerGUID = this.AuraCache.PreviewAurasAffectingMe(movingActor, previewPos, includedCarrierActors);
                int highestOtherActorECMAuraResult = int.MinValue;
                foreach (string parentActorGUID in aurasByOwnerGUID.Keys)
                {
                    AbstractActor actor = this.Combat.FindActorByGUID(parentActorGUID);
                    List<EffectData> ecmEffectDatas = aurasByOwnerGUID[parentActorGUID];
                    // Each owner's candidates subtract that owner's own previewed mark count, not
                    // the mover's.
                    int otherActorGhostMarkCount = actor.AuraCache.PreviewMyGhostSpottedCount(movingActor, previewPos);
                    for (int e = 0; e < ecmEffectDatas.Count; e++)
                    {
                        EffectData effect = ecmEffectDatas[e];
                        if (effect.effectType == EffectType.StatisticEffect && effect.targetingData.auraEffectType == AuraEffectType.ECM_GHOST)
                        {
                            int candidateECMResult = Mathf.Max(0, selfStealthPipsTotal + int.Parse(effect.statisticData.modValue, CultureInfo.InvariantCulture) - otherActorGhostMarkCount);

                            if (candidateECMResult > highestOtherActorECMAuraResult)
                            {
                                highestOtherActorECMAuraResult = candidateECMResult;
                            }
                        }
                    }
                }

                // The other-owner best wins only when it is strictly greater than the mover-aura
                // best. Otherwise the mover-aura best competes for fullNetResult.
                if (highestOtherActorECMAuraResult > highestSelfActorECMAuraResult)
                {
                    if (highestOtherActorECMAuraResult > fullNetResult)
                    {
                        fullNetResult = highestOtherActorECMAuraResult;
                    }
                }
                else if (highestSelfActorECMAuraResult > fullNetResult)
                {
                    fullNetResult = highestSelfActorECMAuraResult;
                }
            }

            // The clamp both floors the result at 0 and marks the cache valid, since any value of
            // 0 or more passes the check above.
            this.cachedStealthPipsPreview = Mathf.Max(0, fullNetResult);

            return this.cachedStealthPipsPreview;
        }

        /// <summary>
        /// Returns the creator of the first ECM_GHOST statistic effect targeting this actor, or
        /// null when none exists. If several carriers cover the actor, only the first effect in the
        /// manager's list decides.
        /// </summary>
        public AbstractActor ParentECMCarrier
        {
            get
            {
                List<Effect> allEffectsTargeting = this.Combat.EffectManager.GetAllEffectsTargeting(this);
                List<Effect> ecmStealthEffects = allEffectsTargeting.FindAll(x => x.EffectData.effectType == EffectType.StatisticEffect && x.EffectData.targetingData.auraEffectType == AuraEffectType.ECM_GHOST);
                if (ecmStealthEffects.Count < 1)
                {
                    return null;
                }
                return this.Combat.FindActorByGUID(ecmStealthEffects[0].creatorID);
            }
        }


        /// <summary>
        /// Reads the spotter count from the carrier's list, not this actor's. Actors under the same
        /// carrier therefore share one spotted count, and an actor with no carrier reports 0.
        /// </summary>
        public int GhostSpottedCount
        {
            get
            {
                AbstractActor parentActor = this.ParentECMCarrier;
                if (parentActor == null)
                {
                    return 0;
                }

                return parentActor.ghostSpotCounts.Count;
            }
        }

        /// <summary>
        /// Scratch field reused by the coolant-vent getters to hold the pilot between statements.
        /// </summary>
        private Pilot tempPilot;

        public bool HasVentCoolantAbility
        {
            get
            {
                this.tempPilot = this.GetPilot();

                return this.tempPilot != null && this.tempPilot.CanUseCoolantVent;
            }
        }

        /// <summary>
        /// Requires a pilot whose abilities include a ConfirmCoolantVent ability that is currently
        /// available, and the actor must not already be venting.
        /// </summary>
        public bool CanVentCoolant
        {
            get
            {
                this.tempPilot = this.GetPilot();
                if (this.tempPilot != null)
                {
                    Ability coolantVent = this.tempPilot.Abilities.Find(x => x.Def.Targeting == AbilityDef.TargetingType.ConfirmCoolantVent);
                    return !this.IsCoolantVenting && coolantVent != null && coolantVent.IsAvailable;
                }
                return false;
            }
        }

        /// <summary>
        /// Both probe getters look only in ComponentAbilities, the abilities granted by components.
        /// Installed ignores availability, while this one also requires IsAvailable.
        /// </summary>
        public bool HasActiveProbeAbility
        {
            get
            {
                Ability probeAbility = this.ComponentAbilities.Find(x => x.Def.Targeting == AbilityDef.TargetingType.ActiveProbe);
                return probeAbility != null && probeAbility.IsAvailable;
            }
        }

        public bool HasActiveProbeAbilityInstalled
        {
            get
            {
                Ability probeAbility = this.ComponentAbilities.Find(x => x.Def.Targeting == AbilityDef.TargetingType.ActiveProbe);
                return probeAbility != null;
            }
        }

        /// <summary>
        /// Detects an ECM carrier by a statistic effect with a specific description id on this
        /// actor. OnAuraAdded uses this to decide whether to start the carrier loop effects.
        /// </summary>
        public bool HasECMAbilityInstalled
        {
            get
            {
                List<Effect> allEffectsTargeting = this.Combat.EffectManager.GetAllEffectsTargeting(this);
                return allEffectsTargeting.FindAll(x => x.EffectData.effectType == EffectType.StatisticEffect && x.EffectData.Description.Id == "ECMStealth_GhostEffect").Count > 0;
            }
        }

        /// <summary>
        /// Multiplies the hit-table constant by the actor's stat, which defaults to 1. For example,
        /// a constant of 1.5 with a stat of 1.2 gives 1.8.
        /// </summary>
        public float CalledShotBonusMultiplier
        {
            get
            {
                return this.Combat.Constants.HitTables.CalledShotBonusMultiplier * this.statCollection.GetValue<float>("CalledShotBonusMultiplier");
            }
        }

        // Sensors(Suspected Icon)
        [SerializableMember(SerializationTarget.SaveGame)]
        public bool SensorShadowedLastRound
        { get; set; }

        /// <summary>
        /// OnNewRound clears this and OnAttackComplete sets it. DoneWithActor skips bracing when it
        /// is true.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public bool HasFiredThisRound
        { get; set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool NeedsInstabilityCheck
        { get; set; }

        /// <summary>
        /// ApplyUnsteady and ClearUnsteady set this and publish a change message. It can break
        /// guard and evasion when the matching constants are enabled.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public bool IsUnsteady
        { get; set; }

        /// <summary>
        /// Becoming unsteady spends every evasive pip at once, publishing a change for each, and
        /// then announces the new unsteady state.
        /// </summary>
        public virtual void ApplyUnsteady()
        {
            this.IsUnsteady = true;
            this.DumpAllEvasivePips();
            this.Combat.MessageCenter.PublishMessage(new UnsteadyChangedMessage(this.GUID));
        }

        /// <summary>
        /// Clearing unsteady does not give back the evasive pips that were dumped when it was
        /// applied.
        /// </summary>
        public virtual void ClearUnsteady()
        {
            this.IsUnsteady = false;
            this.Combat.MessageCenter.PublishMessage(new UnsteadyChangedMessage(this.GUID));
        }

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool HasSpottedEnemiesVO
        { get; set; }

        // This is when the activation system calls us to see if we are available to be processed
        public virtual bool IsAvailableThisPhase
        {
            get
            {
                return this.IsAvailableOnPhase(this.Combat.TurnDirector.CurrentPhase);
            }
        }

        /// <summary>
        /// The actor is available when it has not finished this round, is alive and not flagged for
        /// death, and either its initiative equals the phase or it has already begun activating.
        /// Example: initiative 3 in phase 2 is unavailable unless HasBegunActivation is true.
        /// </summary>
        public bool IsAvailableOnPhase(int phase)
        {
            return !this.HasActivatedThisRound && (this.Initiative == phase || this.HasBegunActivation)&& !this.IsDead && !this.IsFlaggedForDeath;
        }

        // Interrupt: use within interrupt context (is another actor moving within firing range?)
        public virtual bool IsAvailableInterruptActor
        {
            // This ignores initiative entirely; the flag set on the actor, together with being
            // alive and not yet activated, decides availability.
            get
            {
                return !this.HasActivatedThisRound && !this.IsDead && !this.IsFlaggedForDeath && this.IsInterruptActor;
            }
        }

        // Unit Role of unit, e.g. is this unit a scout, commander etc
        public UnitRole DynamicUnitRole { get; set; }

        /// <summary>
        /// The battle value is set only through SetBattleValue and is serialized to JSON.
        /// </summary>
        [JsonSerialized]
        protected int _battleValue;

        public int BattleValue
        {
            get { return _battleValue; }
        }

        public void SetBattleValue(int val)
        {
            _battleValue = val;
        }

        /// <summary>
        /// The base actor has no heat model, so weapon and external heat are discarded unless a
        /// subclass overrides these.
        /// </summary>
        public virtual void AddWeaponHeat(Weapon weapon, int amt)
        { }

        public virtual void AddExternalHeat(string reason, int amt)
        {
        }

        // Shutdown state - we notify the views when this changes.
        private bool _isShutDown = false;

        /// <summary>
        /// Save-game mirror of _isShutDown. Dehydrate copies the live value into it, and Hydrate
        /// copies it back without going through the IsShutDown setter or its side effects.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        protected bool underscoreIsShutDown;

        /// <summary>
        /// The setter does work only on a real change, so writing the same value again does not
        /// redo the visibility or fog-of-war updates.
        /// </summary>
        public bool IsShutDown
        {
            get { return _isShutDown; }
            set
            {
                if (this._isShutDown != value)
                {
                    // Visibility and the fog-of-war viewer are refreshed right away because
                    // shutdown changes what this actor can see and how far its detection reaches.
                    this._isShutDown = value;

                    // our abilities to see things changed
                    this.UpdateVisibilityCache(this.Combat.GetAllImporantCombatants());

                    // our detection circle changed
                    LazySingletonBehavior<FogOfWarView>.Instance.FowSystem.UpdateViewer(this);

                    // Shutting down clears movement, guard, entrench and shadow state in the same
                    // way a new activation does. Powering back up clears nothing.
                    if (value)
                    {
                        this.DistMovedThisRound = 0f;
                        this.JumpedLastRound = false;
                        this.SprintedLastRound = false;
                        this.MovedLastRound = false;
                        this.MeleeAttackedLastRound = false;
                        this.RemoveGuarded();
                        this.IsEntrenched = false;
                        this.SensorShadowedLastRound = false;
                    }
                }
            }
        }

        /// <summary>
        /// Dead, flagged-for-death and shut-down actors are all non-operational. Stealth, ghost
        /// spotting and shadow providing all test this property.
        /// </summary>
        public virtual bool IsOperational
        {
            get { return !this.IsDead && !this.IsFlaggedForDeath && !this.IsShutDown; }
        }

        public virtual bool CanMove
        {
            get { return this.IsOperational; }
        }

        public virtual bool CanMoveAfterShooting
        {
            get
            {
                return this.StatCollection.GetValue<bool>("CanMoveAfterShooting");
            }
        }

        /// <summary>
        /// Called shots are allowed against prone or shut-down actors only.
        /// </summary>
        public bool IsVulnerableToCalledShots()
        {
            return this.IsProne || this.IsShutDown;
        }

        /// <summary>
        /// This and the death-related getters below expose protected fields that FlagForKnockdown,
        /// FlagForDeath and HandleDeath set only once each.
        /// </summary>
        public bool IsFlaggedForKnockdown
        {
            get { return _flaggedForKnockdown; }
            protected set { _flaggedForKnockdown = value; }
        }

        public bool IsFlaggedForDeath
        {
            get { return _flaggedForDeath; }
        }

        public bool HasHandledDeath
        {
            get { return _hasHandledDeath; }
        }

        public DeathMethod DeathMethod
        {
            get { return _deathMethod; }
        }

        public int DeathLocation
        {
            get { return _deathLocation; }
        }

        [UnityEngine.SerializeField]
        [JsonSerialized]
        protected bool _flaggedForKnockdown;

        [UnityEngine.SerializeField]
        [JsonSerialized]
        protected bool _flaggedForDeath;

        /// <summary>
        /// Save-game mirrors of the death fields. Dehydrate fills them and Hydrate copies them back
        /// into _hasHandledDeath, _deathLocation and _deathMethod.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        protected bool serializableHasHandledDeath;

        [UnityEngine.SerializeField]
        [JsonSerialized]
        protected bool _hasHandledDeath;

        [SerializableMember(SerializationTarget.SaveGame)]
        protected DeathMethod serializableDeathMethod;

        protected DeathMethod _deathMethod;

        [SerializableMember(SerializationTarget.SaveGame)]
        protected int serializableDeathLocation;

        protected int _deathLocation;

        /// <summary>
        /// Dehydrate fills this with one state per component ability. During a load, InitAbilities
        /// reads it to restore each ability, and Hydrate ensures it is never null.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        protected List<AbilityStateInfo> LoadedComponentAbilityStates;

        /// <summary>
        /// These collections are created empty in InitAbstractActor. InitAbilities later replaces
        /// ComponentAbilities with a freshly built list.
        /// </summary>
        public List<Ability> AuraAbilities { get; protected set; }
        public List<MechComponent> AuraComponents { get; protected set; }
        public List<Ability> ComponentAbilities { get; protected set; }
        public AuraCache AuraCache { get; protected set; }

        /// <summary>
        /// True when at least one effect has been registered as a mark through ProcessAddedMark and
        /// has not yet ended.
        /// </summary>
        public bool IsMarked
        {
            get
            {
                return this.markEffects.Count > 0;
            }
        }

        public string TeamId
        {
            get { return _teamId; }
        }

        public Team team
        {
            get { return _team; }
        }

        public string spawnerGUID
        {
            get { return _spawnerId; }
        }

        /// <summary>
        /// Set by AddToTeam and cleared by RemoveFromTeam. It is mirrored through underscoreTeamID
        /// for save games and written by Save/Load.
        /// </summary>
        [UnityEngine.SerializeField]
        [JsonSerialized]
        private string _teamId;

        [SerializableMember(SerializationTarget.SaveGame)]
        protected string underscoreTeamID;

        /// <summary>
        /// The live team reference is not saved directly. Dehydrate stores it in the reference
        /// container under "_team" and Hydrate resolves it from there.
        /// </summary>
        private Team _team;

        private string _spawnerId;

        [SerializableMember(SerializationTarget.SaveGame)]
        protected string underscoreSpawnerID;

        public string LanceId
        {
            get
            {
                return this._lanceId;
            }
        }

        [UnityEngine.SerializeField]
        [JsonSerialized]
        private string _lanceId;

        [SerializableMember(SerializationTarget.SaveGame)]
        protected string underscoreLanceID;

        public Lance lance
        {
            get
            {
                return this._lance;
            }
        }

        private Lance _lance;

        /// <summary>
        /// Stores the lance and its id and removes the alerted behavior variable. BehaviorTree must
        /// already exist, which InitAbstractActor ensures for fresh actors.
        /// </summary>
        virtual public void AddToLance(Lance lance)
        {
            this._lance = lance;
            this._lanceId = lance.lanceGuid;

            // If we get added to a new lance, we're definitely not alerted YET.
            this.BehaviorTree.unitBehaviorVariables.RemoveVariable(BehaviorVariableName.Bool_Alerted);
        }

        /// <summary>
        /// Clearing the lance stores the literal id "NO LANCE" rather than null or empty, and that
        /// id is what gets saved.
        /// </summary>
        virtual public void RemoveFromLance()
        {
            this._lance = null;
            this._lanceId = "NO LANCE";
        }

        /// <summary>
        /// Cached world position. Init, OnPositionUpdate, TeleportActor and Load write it, and
        /// pathing, LOS points, visibility and region checks read it, so it must be written before
        /// those refreshes run.
        /// </summary>
        [JsonSerialized]
        [SerializableMember(SerializationTarget.SaveGame)]
        protected Vector3 currentPosition;

        public Vector3 CurrentPosition
        {
            get
            {
                return this.currentPosition;
            }

            set
            {
                this.currentPosition = value;
            }
        }

        [JsonSerialized]
        [SerializableMember(SerializationTarget.SaveGame)]
        protected Quaternion currentRotation;

        public Quaternion CurrentRotation
        {
            get
            {
                return this.currentRotation;
            }

            set
            {
                this.currentRotation = value;
            }
        }

        /// <summary>
        /// Non-null while a move is in progress. Guard, cover, evasion, the break checks and
        /// pathing recompute all treat that state as moving and return neutral results.
        /// </summary>
        public PositionAndRotation MovingToPosition { get; set; }

        public bool IsAttacking { get; set; }

        public bool AutoBrace { get; set; }

        /// <summary>
        /// Returns the destination during a move and the current position otherwise.
        /// </summary>
        public Vector3 CurrentIntendedPosition
        {
            get
            {
                if (this.MovingToPosition != null)
                {
                    return this.MovingToPosition.Position;
                }
                return this.currentPosition;
            }
        }

        // SPOTTING

        [JsonIgnore]
        protected Vector3[] originalLOSSourcePositions;

        /// <summary>
        /// Holds the world-space LOS ray points. UpdateLOSPositions overwrites them in place from
        /// the local-space originals each time the actor moves or turns.
        /// </summary>
        [JsonIgnore]
        protected Vector3[] losSourcePositions;

        /// <summary>
        /// A local offset, not a world point: TargetPosition adds it to the current position.
        /// </summary>
        [JsonIgnore]
        public Vector3 HighestLOSPosition;

        [JsonIgnore]
        protected Vector3[] originalLOSTargetPositions;

        [JsonIgnore]
        protected Vector3[] losTargetPositions;

        /// <summary>
        /// Gives the world point used as the attack origin in the GetHitLocation overload that
        /// takes no explicit attack position.
        /// </summary>
        public Vector3 TargetPosition
        {
            get { return this.currentPosition + this.HighestLOSPosition; }
        }

        public virtual float SpotterDistanceMultiplier
        {
            get
            {
                return this.statCollection.GetValue<float>("SpotterDistanceMultiplier");
            }
        }

        public virtual float SpotterDistanceAbsolute
        {
            get
            {
                return this.statCollection.GetValue<float>("SpotterDistanceAbsolute");
            }
        }

        public virtual float SpottingVisibilityMultiplier
        {
            get { return this.statCollection.GetValue<float>("SpottingVisibilityMultiplier"); }
        }

        public virtual float SpottingVisibilityAbsolute
        {
            get { return this.statCollection.GetValue<float>("SpottingVisibilityAbsolute"); }
        }

        // SENSORS

        public virtual float SensorDistanceMultiplier
        {
            // With asymmetrical sensors disabled, these three return neutral values: a distance
            // multiplier of 1, a distance bonus of 0 and a signature modifier of 0, whatever the
            // stats hold.
            get { return Combat.Constants.Visibility.UseAsymmetricalSensors ? this.statCollection.GetValue<float>("SensorDistanceMultiplier") : 1.0f; }
        }

        public virtual float SensorDistanceAbsolute
        {
            get { return Combat.Constants.Visibility.UseAsymmetricalSensors ? this.statCollection.GetValue<float>("SensorDistanceAbsolute") : 0.0f; }
        }

        public virtual float SensorSignatureModifier
        {
            get { return Combat.Constants.Visibility.UseAsymmetricalSensors ? this.statCollection.GetValue<float>("SensorSignatureModifier"): 0.0f; }
        }

        public abstract float SensorSignatureFromDef { get; } // before modifier

        /// <summary>
        /// For example, a signature of 0.2 with a maximum shadowing distance of 100 gives 120. A
        /// unit with a larger signature shadows over a longer distance.
        /// </summary>
        public float ShadowSignatureDistance
        {
            get
            {
                return (1.0f + this.SensorSignatureFromDef) * Combat.Constants.Visibility.MaxShadowingDistance;
            }
        }

        /// <summary>
        /// Dead or shut-down allies cannot shadow. Flagged-for-death is not checked here.
        /// </summary>
        public bool CanProvideSignatureShadow
        {
            get
            {
                return !this.IsDead && !this.IsShutDown;
            }
        }

        /// <summary>
        /// Counts only when the actor was shadowed this round. Each operational ally with a larger
        /// base signature whose shadow distance reaches this actor adds NumShadowingSteps, so two
        /// such allies add twice the step.
        /// </summary>
        public int CurrentShadowingResult
        {
            get
            {
                if (!this.SensorShadowedLastRound)
                {
                    return 0;
                }
                int currentShadowingResult = 0;
                List<AbstractActor> allies = this.Combat.GetAllAlliesOf(this);
                for (int i = 0; i < allies.Count; i++)
                {
                    if (allies[i].CanProvideSignatureShadow)
                    {
                        if (allies[i].SensorSignatureFromDef > this.SensorSignatureFromDef)
                        {
                            if (Vector3.Distance(this.CurrentPosition, allies[i].CurrentPosition) < allies[i].ShadowSignatureDistance)
                            {
                                currentShadowingResult += Combat.Constants.Visibility.NumShadowingSteps;
                            }
                        }
                    }
                }
                return currentShadowingResult;
            }
        }

        public Vector3[] LOSSourcePositions
        {
            get { return this.losSourcePositions; }
        }

        /// <summary>
        /// Rotates each local LOS offset by the given rotation and then translates it to the
        /// position. The result is a new array, so callers can test hypothetical poses without
        /// touching the live arrays.
        /// </summary>
        public Vector3[] GetLOSSourcePositions(Vector3 position, Quaternion rotation)
        {
            Vector3[] result = new Vector3[this.originalLOSSourcePositions.Length];
            for (int i = 0; i < this.originalLOSSourcePositions.Length; i++)
            {
                result[i] = rotation * this.originalLOSSourcePositions[i] + position;
            }
            return result;
        }

        public Vector3[] GetLOSTargetPositions(Vector3 position, Quaternion rotation)
        {
            Vector3[] result = new Vector3[this.originalLOSTargetPositions.Length];
            for (int i = 0; i < this.originalLOSTargetPositions.Length; i++)
            {
                result[i] = rotation * this.originalLOSTargetPositions[i] + position;
            }
            return result;
        }

        public Vector3[] LOSTargetPositions
        {
            get { return this.losTargetPositions; }
        }

        /// <summary>
        /// OnNewRound and TeleportActor set this to the current position, so teleporting does not
        /// count as movement from the round's start. Save/Load and the save game also carry it.
        /// </summary>
        [JsonSerialized]
        [SerializableMember(SerializationTarget.SaveGame)]
        protected Vector3 previousPosition;

        [JsonSerialized]
        [SerializableMember(SerializationTarget.SaveGame)]
        protected Quaternion previousRotation;

        /// <summary>
        /// Filled by EvaluateExpectedArmor from the directional expectations below it.
        /// </summary>
        public float averageArmor = 0;
        public const int ARMOR_EVALUATION_DIRECTION_COUNT = 12;

        public Dictionary<AttackDirection, float> expectedArmorValues = null;

        /// <summary>
        /// The imaginary laser weapon is kept outside weapons and allComponents. Save/load handles
        /// it by name: InitAbstractActor re-initializes it and Hydrate resolves it from the
        /// reference container.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public Weapon ImaginaryLaserWeapon;

        /// <summary>
        /// Tests only the current position against the camera, so a unit partly on screen with its
        /// origin off screen reports false.
        /// </summary>
        public bool IsActorOnScreen()
        {
            return CameraControl.Instance.IsOnScreen(this.CurrentPosition);
        }

        public Vector3 PreviousPosition
        {
            get { return this.previousPosition; }
        }

        public Quaternion PreviousRotation
        {
            get { return this.previousRotation; }
        }

        public List<MapEncounterLayerDataCell> occupiedEncounterLayerCells
        { get; protected set; }

        public DesignMaskDef occupiedDesignMask
        { get; protected set; }

        /// <summary>
        /// Returns the literal "None" when no mask is occupied, so callers always get a string.
        /// </summary>
        public string OccupiedDesignMaskID
        {
            get
            {
                if (this.occupiedDesignMask == null)
                {
                    return "None";
                }
                return this.occupiedDesignMask.Id;
            }
        }

        /// <summary>
        /// Applies a mask's sticky effect only when the mask changes. With approvedMasks null the
        /// effect always applies; otherwise it applies only if the last approved entry matches, and
        /// that entry is then removed. Example: approved [A, B], entering B applies B and leaves
        /// [A], and entering C then applies nothing.
        /// </summary>
        public void SetOccupiedDesignMask(DesignMaskDef mask, int stackItemUID, List<DesignMaskDef> approvedMasks)
        {
            if (this.occupiedDesignMask == mask)
            {
                return;
            }
            this.occupiedDesignMask = mask;
            // A null mask still replaces the stored one, so leaving all masks clears
            // occupiedDesignMask; it just has no effect to apply.
            if (mask == null)
            {
                return;
            }
            if (approvedMasks == null || (approvedMasks.Count > 0 && approvedMasks[approvedMasks.Count - 1].Id == mask.Id))
            {
                this.ApplyDesignMaskStickyEffect(mask, stackItemUID);
                if (approvedMasks != null)
                {
                    approvedMasks.RemoveAt(approvedMasks.Count - 1);
                }
            }
        }

        /// <summary>
        /// When this is false, the encounter-cell list is always empty. The design mask, region and
        /// building checks that depend on it then see no cells.
        /// </summary>
        [JsonIgnore]
        [SerializableMember(SerializationTarget.SaveGame)]
        public bool thisUnitChecksEncounterCells { get; set; }

        /// <summary>
        /// The base actor has no armor model and returns -100 for every direction.
        /// EvaluateExpectedArmor then averages to -100 and every relative value comes out 0.
        /// </summary>
        protected virtual float EvaluateExpectedArmorFromAttackDirection(AttackDirection attackDirection)
        {
            return -100f;
        }

        /// <summary>
        /// Stores the expected armor for five directions and their plain average. Example: front
        /// 100, left 80, back 40, right 80, prone 50 gives an average of 70.
        /// </summary>
        public void EvaluateExpectedArmor()
        {
            float totalArmor = 0f;
            AttackDirection[] directions = new AttackDirection[]
            {
                AttackDirection.FromFront,
                AttackDirection.FromLeft,
                AttackDirection.FromBack,
                AttackDirection.FromRight,
                AttackDirection.ToProne
            };
            // The dictionary is rebuilt on every call. It starts null, so
            // ExpectedRelativeArmorFromAttackerWorldPosition needs this method to have run at
            // least once.
            this.expectedArmorValues = new Dictionary<AttackDirection, float>();
            for (int i = 0; i < directions.Length; i++)
            {
                AttackDirection direction = directions[i];
                float expectedArmor = this.EvaluateExpectedArmorFromAttackDirection(direction);
                this.expectedArmorValues[direction] = expectedArmor;
                totalArmor += expectedArmor;
            }
            this.averageArmor = totalArmor / directions.Length;
        }

        /// <summary>
        /// Returns how far the expected armor facing the attacker sits above or below the average;
        /// a prone actor always uses ToProne. In the example above, an attack from the back returns
        /// 40 - 70 = -30. A direction missing from the dictionary returns 0.
        /// </summary>
        public float ExpectedRelativeArmorFromAttackerWorldPosition(Vector3 attackerWorldPosition, Vector3 myWorldPosition, Quaternion myRotation)
        {
            AttackDirection attackDirection;
            if (this.IsProne)
            {
                attackDirection = AttackDirection.ToProne;
            }
            else
            {
                attackDirection = this.Combat.HitLocation.GetAttackDirection(attackerWorldPosition, myWorldPosition, myRotation);
            }
            if (this.expectedArmorValues.ContainsKey(attackDirection))
            {
                return this.expectedArmorValues[attackDirection] - this.averageArmor;
            }
            return 0f;
        }

        /// <summary>
        /// Scratch list reused by OnPositionUpdate and OnMovePhaseComplete to hold the combatants
        /// passed to the visibility refresh.
        /// </summary>
        private List<ICombatant> allCombatantsForPositionUpdate;
        private DesignMaskDef opuDesignMask;

        private void CheckEnteredCellsForRegions()
        {
            this.CheckEnteredCellsForRegions(this.occupiedEncounterLayerCells);
        }

        /// <summary>
        /// Returns at most one cell, the encounter cell at the current position. The list is empty
        /// when cell checking is off or no cell exists there.
        /// </summary>
        public List<MapEncounterLayerDataCell> getOccupiedEncounterCellList()
        {
            List<MapEncounterLayerDataCell> list = new List<MapEncounterLayerDataCell>();
            if (this.thisUnitChecksEncounterCells)
            {
                MapEncounterLayerDataCell cellAt = this.Combat.EncounterLayerData.GetCellAt(this.CurrentPosition);
                if (cellAt != null)
                {
                    list.Add(cellAt);
                }
            }
            return list;
        }

        /// <summary>
        /// Always returns a one-item list, which may hold null if the map has no terrain cell at
        /// the position.
        /// </summary>
        public List<MapTerrainDataCell> getOccupiedTerrainCellList()
        {
            return new List<MapTerrainDataCell>
            {
                this.Combat.MapMetaData.GetCellAt(this.CurrentPosition)
            };
        }

        /// <summary>
        /// Rebuilds the set of regions touched by the given cells. Regions no longer present get
        /// RegionExited, and new ones get RegionEntered. Example: occupied [R1, R2] with cells now
        /// in [R2, R3] publishes Exited R1, then Entered R3.
        /// </summary>
        public void CheckEnteredCellsForRegions(List<MapEncounterLayerDataCell> occupiedCellList)
        {
            // With no cells now and no regions before, there is nothing to enter or exit, so the
            // early return skips building the list.
            if (occupiedCellList.Count < 1 && this.occupiedRegionIdList.Count < 1)
                return;

            List<string> tempRegionList = new List<string>();
            for (int i = 0; i < occupiedCellList.Count; i++)
            {
                List<string> cellsRegions = occupiedCellList[i].GetRegionGuids();
                if (cellsRegions != null)
                {
                    tempRegionList.AddRange(cellsRegions);
                }
            }
            // Walks backwards so that RemoveAt does not shift entries that have not been visited
            // yet. All exit messages go out before any enter message.
            for (int i = this.occupiedRegionIdList.Count - 1; i >= 0; i--)
            {
                if (!tempRegionList.Contains(this.occupiedRegionIdList[i]))
                {
                    string regionGuid = this.occupiedRegionIdList[i];
                    this.occupiedRegionIdList.RemoveAt(i);
                    RegionExited message = new RegionExited(regionGuid, this.GUID);
                    this.Combat.MessageCenter.PublishMessage(message);
                }
            }
            for (int i = 0; i < tempRegionList.Count; i++)
            {
                // The Contains check on the live list also stops a region listed by two cells from
                // being entered twice.
                if (!this.occupiedRegionIdList.Contains(tempRegionList[i]))
                {
                    string regionGuid = tempRegionList[i];
                    this.occupiedRegionIdList.Add(regionGuid);
                    RegionEntered message = new RegionEntered(regionGuid, this.GUID);
                    this.Combat.MessageCenter.PublishMessage(message);
                }
            }
        }

        /// <summary>
        /// The live region membership is not serialized. IsInRegion and SendRegionOccupiedMessage
        /// read it, and CheckEnteredCellsForRegions keeps it up to date.
        /// </summary>
        private List<string> occupiedRegionIdList = new List<string>();

        /// <summary>
        /// Holds the GUID of the building under the actor, or empty. OnActorDestroyed compares
        /// destroyed ids against it to drop the actor to the ground.
        /// </summary>
        public string standingOnBuildingGuid = string.Empty;

        /// <summary>
        /// Looks only at the first occupied cell. When it holds a building, the previous building's
        /// fade is released and the topmost building in the cell is faded. With no cells at all,
        /// the stored building stays unchanged.
        /// </summary>
        public void CheckEnteredCellsForBuildings()
        {
            if (this.occupiedEncounterLayerCells.Count > 0)
            {
                MapEncounterLayerDataCell cell = this.occupiedEncounterLayerCells[0];
                if (cell.HasBuilding)
                {
                    if (!string.IsNullOrEmpty(this.standingOnBuildingGuid))
                    {
                        this.TrySetBuildingFade(this.standingOnBuildingGuid, false);
                    }
                    this.standingOnBuildingGuid = cell.GetTopmostBuilding().buildingGuid;
                    this.TrySetBuildingFade(this.standingOnBuildingGuid, true);
                }
                else
                {
                    if (!string.IsNullOrEmpty(this.standingOnBuildingGuid))
                    {
                        this.TrySetBuildingFade(this.standingOnBuildingGuid, false);
                    }
                    this.standingOnBuildingGuid = string.Empty;
                }
            }
        }

        /// <summary>
        /// Silently does nothing when the GUID does not resolve to a building that has both a
        /// destructible and a fade component.
        /// </summary>
        private void TrySetBuildingFade(string guid, bool willMinFade)
        {
            Building building = this.Combat.FindCombatantByGUID(guid, true) as Building;
            if (building != null && building.UrbanDestructible != null
                                 && building.UrbanDestructible.Fade != null)
            {
                building.UrbanDestructible.Fade.MinFade = willMinFade;
            }
        }

        /// <summary>
        /// Publishes one RegionOccupied per region the actor is in. OnPhaseEnd calls this, so
        /// regions hear from their occupants at the end of every phase.
        /// </summary>
        public void SendRegionOccupiedMessage()
        {
            for (int i = 0; i < this.occupiedRegionIdList.Count; i++)
            {
                RegionOccupied message = new RegionOccupied(this.occupiedRegionIdList[i], this.GUID);
                this.Combat.MessageCenter.PublishMessage(message);
            }
        }

        public bool IsInRegion(string regionGuid)
        {
            return this.occupiedRegionIdList.Contains(regionGuid);
        }

        /// <summary>
        /// Every Log*Begin method below starts by logging the activation line, so one move produces
        /// both an activation entry and a movement entry.
        /// </summary>
        public void LogActivationBegin()
        {
            string text = this.BuildLogMessage("Activated by Team " + this.team.DisplayName);
            activationLogger.Log(text, this.GameRep);
        }

        public void LogMoveBegin()
        {
            this.LogActivationBegin();
            string text = this.BuildLogMessage("moving");
            activationLogger.Log(text, this.GameRep);
        }

        public void LogSprintBegin()
        {
            this.LogActivationBegin();
            string text = this.BuildLogMessage("sprinting");
            activationLogger.Log(text, this.GameRep);
        }

        public void LogJumpBegin()
        {
            this.LogActivationBegin();
            activationLogger.Log("Actor " + this.DisplayName + " jumping", this.GameRep);
        }

        public void LogReverseBegin()
        {
            this.LogActivationBegin();
            activationLogger.Log("Actor " + this.DisplayName + " reversing", this.GameRep);
        }

        public void LogStandBegin()
        {
            this.LogActivationBegin();
            activationLogger.Log("Actor " + this.DisplayName + " standing up", this.GameRep);
        }

        public void LogDeferUnit()
        {
            string text = this.BuildLogMessage("ends activation due to Reserve");
            activationLogger.Log(text, this.GameRep);
        }

        public void LogDoneWithUnit()
        {
            string text = this.BuildLogMessage("ends activation due to Done");
            activationLogger.Log(text, this.GameRep);
        }

        public void LogActivationComplete()
        {
            string text = this.BuildLogMessage("ends activation");
            activationLogger.Log(text, this.GameRep);
        }

        /// <summary>
        /// Logs the activation only when the actor has not moved, since a move would already have
        /// logged it.
        /// </summary>
        public void LogAttackBegin()
        {
            if (!this.HasMovedThisRound)
            {
                this.LogActivationBegin();
            }
        }

        /// <summary>
        /// The representation is optional, but the visibility message is published either way.
        /// </summary>
        public void OnPlayerVisibilityChanged(VisibilityLevel newLevel)
        {
            if (this.GameRep != null)
            {
                this.GameRep.OnPlayerVisibilityChanged(newLevel);
            }
            this.Combat.MessageCenter.PublishMessage(new PlayerVisibilityChangedMessage(this.GUID));
        }

        /// <summary>
        /// Both relation checks defer to this actor's team, so they need the team to be set and the
        /// target to report a team.
        /// </summary>
        public bool IsEnemy(ICombatant target)
        {
            return this.team.IsEnemy(target.team);
        }

        public bool IsFriendly(ICombatant target)
        {
            return this.team.IsFriendly(target.team);
        }

        /// <summary>
        /// Actors without a pilot can never be inspired.
        /// </summary>
        public bool CanBeInspired
        {
            get
            {
                Pilot pilot = this.GetPilot();
                return pilot != null && pilot.CanBeInspired;
            }
        }

        /// <summary>
        /// Uses the larger of the adjusted spotter and sensor ranges and measures from this actor's
        /// cached position to worldPos. Example: spotter 300 and sensor 250 make a point 280 away
        /// detectable.
        /// </summary>
        public bool CanDetectPositionNonCached(Vector3 worldPos, AbstractActor target)
        {
            float spotterRange = this.Combat.LOS.GetAdjustedSpotterRange(this, target);
            float sensorRange = this.Combat.LOS.GetAdjustedSensorRange(this, target);
            if (sensorRange < spotterRange)
            {
                sensorRange = spotterRange;
            }
            return Vector3.Distance(this.currentPosition, worldPos) <= sensorRange;
        }

        /// <summary>
        /// Needs a non-null target, the range test above, and full LOS from this actor to the
        /// target posed at worldPos and rotation. The cache is not consulted.
        /// </summary>
        public bool CanSeeTargetAtPositionNonCached(Vector3 worldPos, Quaternion rotation, AbstractActor target)
        {
            return target != null && this.CanDetectPositionNonCached(worldPos, target) && this.Combat.LOS.GetVisibilityToTargetWithPositionsAndRotations(this, this.currentPosition, target, worldPos, rotation) == VisibilityLevel.LOSFull;
        }

        protected float damageToReduce { get; set; }

        /// <summary>
        /// Sets identity and Combat before anything that reads them, since SubscribeMessages needs
        /// Combat.MessageCenter. On a fresh start it creates the cell list, a do-nothing behavior
        /// tree and empty targeting records. When loading from a save, those values come from the
        /// save, and the components, then the imaginary laser, then ammo links are restored in that
        /// order.
        /// </summary>
        public void InitAbstractActor(string guid, string spawnerId, CombatGameState combat)
        {
            this.internalUid = guid;
            this._spawnerId = spawnerId;
            this.Combat = combat;

            this.AuraAbilities = new List<Ability>();
            this.AuraComponents = new List<MechComponent>();
            this.AuraCache = new AuraCache(this);

            this.ComponentAbilities = new List<Ability>();

            if (!this.Combat.IsLoadingFromSave)
            {
                this.occupiedEncounterLayerCells = new List<MapEncounterLayerDataCell>();
                this.BehaviorTree = BehaviorTreeFactory.MakeBehaviorTree(combat.BattleTechGame, this, BehaviorTreeIDEnum.DoNothingTree);
            }

            this.DynamicUnitRole = UnitRole.Undefined;
            this.SubscribeMessages(true);
            if (!this.Combat.IsLoadingFromSave)
            {
                this.LastTargetedPhaseNumberByAttackerGUID = new Dictionary<string, int>();
                this.LastTargetedPhaseNumber = -1;
            }
            else
            {
                foreach (MechComponent component in this.allComponents)
                {
                    // InitStats takes care of associating statcollection with obj
                    component.InitFromSave(this.Combat, this);
                }
                if (this.ImaginaryLaserWeapon != null)
                {
                    this.ImaginaryLaserWeapon.InitFromSave(this.Combat, this);
                }
                // Runs after every component has been restored from the save, so each weapon is
                // linked to the complete ammo box list.
                this.AssignAmmoToWeapons();
            }
        }

        /// <summary>
        /// Hands every weapon the same full ammoBoxes list. It runs after a save load and after
        /// FromJSON, because weapon-ammo links are not part of the serialized data.
        /// </summary>
        protected void AssignAmmoToWeapons()
        {
            foreach (Weapon weapon in this.weapons)
            {
                weapon.SetAmmoBoxes(this.ammoBoxes);
            }
        }

        /// <summary>
        /// Unsubscribes from every message before tearing down component and support-component
        /// representations and this actor's own. The representation reference is dropped last.
        /// </summary>
        public virtual void OnCombatGameDestroyed()
        {
            this.SubscribeMessages(false);
            for (int i = 0; i < this.allComponents.Count; i++)
            {
                if (this.allComponents[i].componentRep != null)
                {
                    this.allComponents[i].componentRep.OnCombatGameDestroyed();
                }
            }
            for (int j = 0; j < this.supportComponents.Count; j++)
            {
                if (this.supportComponents[j].componentRep != null)
                {
                    this.supportComponents[j].componentRep.OnCombatGameDestroyed();
                }
            }
            if (this.GameRep != null)
            {
                this.GameRep.OnCombatGameDestroyed();
                this._gameRep = null;
            }
        }

        /// <summary>
        /// One method serves both directions: passing false removes exactly the handlers that
        /// passing true added, so the two lists cannot drift apart.
        /// </summary>
        protected virtual void SubscribeMessages(bool subscribe)
        {
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.DestroyActor, new ReceiveMessageCenterMessage(this.DestroyActor), subscribe);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.DespawnActor, new ReceiveMessageCenterMessage(this.DespawnActor), subscribe);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.EjectActor, new ReceiveMessageCenterMessage(this.EjectActor), subscribe);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnActorDestroyed, new ReceiveMessageCenterMessage(this.OnActorDestroyed), subscribe);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnAbilityInvoked, new ReceiveMessageCenterMessage(this.OnAbilityInvoked), subscribe);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnAbilityConfirmed, new ReceiveMessageCenterMessage(this.OnAbilityConfirmed), subscribe);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnAbilityUninvoked, new ReceiveMessageCenterMessage(this.OnAbilityUninvoked), subscribe);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.RecomputePathing, new ReceiveMessageCenterMessage(this.OnRecomputePathing), subscribe);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnAuraAdded, new ReceiveMessageCenterMessage(this.OnAuraAdded), subscribe);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnAuraRemoved, new ReceiveMessageCenterMessage(this.OnAuraRemoved), subscribe);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnStealthChanged, new ReceiveMessageCenterMessage(this.OnStealthChanged), subscribe);
        }

        /// <summary>
        /// Ignored while moving or before Pathing exists. A request from this actor resets its grid
        /// only when it carries no rectangles. A request from anyone else resets the grid only if
        /// the rectangles touch it.
        /// </summary>
        private void OnRecomputePathing(MessageCenterMessage msg)
        {
            if (this.Pathing != null && this.MovingToPosition == null)
            {
                RecomputePathingMessage recomputePathingMessage = msg as RecomputePathingMessage;
                if (recomputePathingMessage.sourceGUID == this.GUID)
                {
                    if (recomputePathingMessage.Rectangles == null || recomputePathingMessage.Rectangles.Count == 0)
                    {
                        this.ResetPathing(false);
                    }
                }
                else
                {
                    this.Pathing.ResetPathGridIfTouching(recomputePathingMessage.Rectangles, this.currentPosition, this.currentRotation.eulerAngles.y, this);
                }
            }
        }

        public bool IsTeleportedOffScreen { get; set; }

        /// <summary>
        /// Moves the model and cached position, then runs OnPositionUpdate so visibility, masks,
        /// regions and auras follow. previousPosition is set too, so the jump does not count as
        /// movement. Finally it rebuilds its own grid and asks neighbors to recompute around the
        /// new spot.
        /// </summary>
        public virtual void TeleportActor(Vector3 newPosition)
        {
            this.CurrentPosition = newPosition;
            this.GameRep.transform.position = newPosition;
            this.OnPositionUpdate(newPosition, this.CurrentRotation, -1, true, null, false);
            this.previousPosition = newPosition;
            this.ResetPathing(false);
            this.RebuildPathingForNoMovement();
            this.IsTeleportedOffScreen = false;
        }

        /// <summary>
        /// Melee-only actors may move only with a melee target. With a restricted region, a
        /// destination whose encounter cell does not list that region is refused. Destinations with
        /// no terrain or encounter cell are allowed.
        /// </summary>
        public bool IsAllowedToMoveToPosition(Vector3 newPosition, ICombatant meleeTarget)
        {
            if (this.ForceMeleeMovesOnly && meleeTarget == null)
            {
                return false;
            }
            if (!string.IsNullOrEmpty(this.MoveRestrictedRegionID))
            {
                MapTerrainDataCell cellAt = this.Combat.MapMetaData.GetCellAt(newPosition);
                if (cellAt != null)
                {
                    MapEncounterLayerDataCell encounterCell = cellAt.MapEncounterLayerDataCell;
                    // The null-conditional Contains compared with != true treats a cell with no
                    // region list as outside the restricted region.
                    if (encounterCell != null && encounterCell.GetRegionGuids()?.Contains(this.MoveRestrictedRegionID) != true)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// These move-restriction values are saved with the game. Only MoveRestrictedRegionID and
        /// ForceMeleeMovesOnly are read here, by IsAllowedToMoveToPosition.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public string MoveRestrictedRegionID { get; set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool MoveRestrictAngle { get; set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public Vector3 MoveRestrictedLookTarget { get; set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public float MoveRestrictedDegreesAllowed { get; set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool ForceMeleeMovesOnly { get; set; }

        /// <summary>
        /// A destroy order addressed to this actor flags death as vital-component destruction and
        /// handles it at once, passing the literal "0" as the attacker GUID.
        /// </summary>
        private void DestroyActor(MessageCenterMessage message)
        {
            DestroyActorMessage destroyActorMessage = message as DestroyActorMessage;
            if (destroyActorMessage.affectedObjectGuid == this.GUID)
            {
                this.FlagForDeath("DestroyUnitResult", DeathMethod.VitalComponentDestroyed, DamageType.Unknown, 0, -1, "", false);
                this.HandleDeath("0");
            }
        }

        /// <summary>
        /// Despawning goes through the same death path using the message's death method.
        /// WasDespawned then makes HandleDeath publish a despawn message instead of a destroyed
        /// one.
        /// </summary>
        private void DespawnActor(MessageCenterMessage message)
        {
            DespawnActorMessage despawnActorMessage = message as DespawnActorMessage;
            if (despawnActorMessage.affectedObjectGuid == this.GUID)
            {
                this.FlagForDeath("DestroyUnitResult", despawnActorMessage.deathMethod, DamageType.Unknown, 0, -1, "", false);
                this.HandleDeath("0");
            }
        }

        /// <summary>
        /// The eject message's showEjectionAnimation is inverted into EjectPilot's isSilent flag.
        /// HandleDeath is called again afterwards, which does nothing if EjectPilot already handled
        /// the death.
        /// </summary>
        private void EjectActor(MessageCenterMessage message)
        {
            EjectActorMessage ejectActorMessage = message as EjectActorMessage;
            if (ejectActorMessage.affectedObjectGuid == this.GUID)
            {
                this.EjectPilot(this.GUID, ejectActorMessage.messageIndex, ejectActorMessage.deathMethod, !ejectActorMessage.showEjectionAnimation);
                this.HandleDeath(this.GUID);
            }
        }

        /// <summary>
        /// Reacts only when the destroyed object is the building this actor stands on, by dropping
        /// the actor to the interpolated ground height at its position.
        /// </summary>
        private void OnActorDestroyed(MessageCenterMessage message)
        {
            ActorDestroyedMessage actorDestroyedMessage = message as ActorDestroyedMessage;
            if (actorDestroyedMessage != null)
            {
                if (actorDestroyedMessage.HasAffectedObject)
                {
                    // The destroyed id may arrive either as the bare building GUID or with the
                    // ".Building" suffix, so both forms are accepted.
                    if (actorDestroyedMessage.affectedObjectGuid == this.standingOnBuildingGuid ||
                        actorDestroyedMessage.affectedObjectGuid == this.standingOnBuildingGuid + ".Building")
                    {
                        Vector3 lerpedPosition = this.currentPosition;
                        lerpedPosition.y = this.Combat.MapMetaData.GetLerpedHeightAt(this.currentPosition, false);

                        Mech mech = this as Mech;
                        if (mech != null)
                        {
                            // Mechs fall through a displacement sequence that runs in parallel and
                            // return early, so OnPositionUpdate is not called here for them. Other
                            // actors snap their model and update position directly.
                            MechDisplacementSequence sequence =
                                new MechDisplacementSequence(mech, lerpedPosition, this.GameRep.thisTransform.rotation,
                                    actorDestroyedMessage.actingObjectGuid);
                            this.Combat.MessageCenter.PublishMessage(new AddParallelSequenceToStackMessage(sequence));
                            return;
                        }
                        else if (this.GameRep != null)
                        {
                            this.GameRep.transform.position = lerpedPosition;
                        }
                        this.OnPositionUpdate(lerpedPosition, this.CurrentRotation, -1, true, null);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds component abilities from each component's ability definitions. During a save
        /// load, an ability whose definition id has a stored state is restored from that state;
        /// every other ability gets a fresh Init. Abilities that name a weapon resource also get a
        /// reference weapon added to supportComponents.
        /// </summary>
        public void InitAbilities(bool ModifyStats = true)
        {
            this.ComponentAbilities = new List<Ability>();
            for (int i = 0; i < this.allComponents.Count; i++)
            {
                if (this.allComponents[i].componentDef.AbilityDefs != null)
                {
                    for (int j = 0; j < this.allComponents[i].componentDef.AbilityDefs.Count; j++)
                    {
                        AbilityDef abilityDef = this.allComponents[i].componentDef.AbilityDefs[j];
                        Ability ability = new Ability(abilityDef);
                        AbilityStateInfo storedState = null;
                        if (this.LoadedComponentAbilityStates != null)
                        {
                            // FirstOrDefault matches on the definition id alone, so two components
                            // carrying the same ability both restore from the first stored state.
                            storedState =
                                this.LoadedComponentAbilityStates.FirstOrDefault(x => x.AbilityDefID == abilityDef.Id);
                        }
                        if (this.Combat.IsLoadingFromSave && storedState != null)
                        {
                            ability.InitFromSave(this.Combat, storedState, this.allComponents[i]);
                        }
                        else
                        {
                            ability.Init(this.Combat, this.allComponents[i]);
                        }
                        this.ComponentAbilities.Add(ability);
                        if (!string.IsNullOrEmpty(abilityDef.WeaponResource))
                        {
                            WeaponDef def = this.Combat.DataManager.WeaponDefs.Get(abilityDef.WeaponResource);
                            // The reference weapon copies the granting component's location and
                            // damage level, so its location and damage state match that
                            // component's.
                            MechComponentRef tempComponent = new MechComponentRef(def.Description.Id,
                                def.Description.Id + "_ReferenceWeapon", ComponentType.Weapon,
                                (ChassisLocations)this.allComponents[i].Location, -1, this.allComponents[i].DamageLevel,
                                true);
                            tempComponent.SetComponentDef(def);
                            tempComponent.DataManager = this.Combat.DataManager;
                            tempComponent.RefreshComponentDef();
                            Weapon weapon = new Weapon(this as Mech, this.Combat, tempComponent, this.Combat.GUID);
                            weapon.Init();
                            weapon.InitStats();
                            this.supportComponents.Add(weapon);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Looks the ability up by definition id in ComponentAbilities. Point-targeted abilities
        /// use posA, or posA and posB, and ignore targetGUID. A target equal to the piloted actor
        /// self-targets; otherwise the GUID must resolve to a combatant, or an error is logged.
        /// </summary>
        public void ActivateAbility(AbstractActor pilotedActor, string abilityName, string targetGUID, Vector3 posA,
            Vector3 posB)
        {
            if (pilotedActor == null || string.IsNullOrEmpty(abilityName))
            {
                activationLogger.LogError("Invalid parameters passes to ActivateAbility");
                return;
            }
            Ability ability = this.ComponentAbilities.Find(x => x.Def.Id == abilityName);
            if (ability == null)
            {
                activationLogger.LogError("ActivateAbility: pilot " + this.Description.Name + " does not have ability " +
                                          abilityName);
                return;
            }
            if (ability.Def.Targeting == AbilityDef.TargetingType.CommandTargetSinglePoint)
            {
                ability.Activate(this, posA);
                return;
            }
            if (ability.Def.Targeting == AbilityDef.TargetingType.CommandTargetTwoPoints)
            {
                ability.Activate(this, posA, posB);
                return;
            }
            if (targetGUID == pilotedActor.GUID)
            {
                ability.Activate(pilotedActor, pilotedActor);
                return;
            }
            ICombatant combatantByGUID = this.Combat.FindCombatantByGUID(targetGUID, false);
            if (combatantByGUID == null)
            {
                activationLogger.LogError("ActivateAbility: no valid target found for id " + targetGUID);
                return;
            }
            ability.Activate(pilotedActor, combatantByGUID);
        }

        /// <summary>
        /// Confirmation resolves the target like ActivateAbility. After a successful confirm every
        /// component ability gets a mini cooldown; a failed lookup skips the cooldown.
        /// </summary>
        public void ConfirmAbility(AbstractActor pilotedActor, string abilityName, string targetGUID)
        {
            if (pilotedActor == null || string.IsNullOrEmpty(abilityName))
            {
                activationLogger.LogError("Invalid parameters passes to ConfirmAbility");
                return;
            }
            Ability ability = this.ComponentAbilities.Find(x => x.Def.Id == abilityName);
            if (ability == null)
            {
                activationLogger.LogError("ConfirmAbility: pilot " + this.Description.Name + " does not have ability " +
                                          abilityName);
                return;
            }
            if (targetGUID == pilotedActor.GUID)
            {
                ability.Confirm(pilotedActor, pilotedActor);
                this.CooldownAllAbilities();
                return;
            }
            ICombatant combatantByGUID = this.Combat.FindCombatantByGUID(targetGUID, false);
            if (combatantByGUID == null)
            {
                activationLogger.LogError("ConfirmAbility: no valid target found for id " + targetGUID);
                return;
            }
            ability.Confirm(pilotedActor, combatantByGUID);
            this.CooldownAllAbilities();
        }

        /// <summary>
        /// Applies the mini cooldown to every component ability, not only the one confirmed.
        /// </summary>
        private void CooldownAllAbilities()
        {
            for (int i = 0; i < this.ComponentAbilities.Count; i++)
            {
                this.ComponentAbilities[i].ActivateMiniCooldown();
            }
        }

        /// <summary>
        /// Mirrors ConfirmAbility's target resolution but applies no cooldown afterwards.
        /// </summary>
        public void DeactivateAbility(AbstractActor pilotedActor, string abilityName, string targetGUID)
        {
            if (pilotedActor == null || string.IsNullOrEmpty(abilityName))
            {
                logger.LogError("Inavlid parameters passed to DeactivateAbility");
                return;
            }
            Ability ability = this.ComponentAbilities.Find(x => x.Def.Id == abilityName);
            if (ability == null)
            {
                logger.LogError("DeactivateAbility: pilot " + this.Description.Name + " does not have ability " +
                                abilityName);
                return;
            }
            if (targetGUID == pilotedActor.GUID)
            {
                ability.Deactivate(pilotedActor, pilotedActor);
                return;
            }
            ICombatant combatantByGUID = this.Combat.FindCombatantByGUID(targetGUID, false);
            if (combatantByGUID == null)
            {
                logger.LogError("DeactivateAbility: no valid target found for id " + targetGUID);
                return;
            }
            ability.Deactivate(pilotedActor, combatantByGUID);
        }

        /// <summary>
        /// Handles only messages where this actor is the actor. Component abilities are tried
        /// first; otherwise the request goes to the pilot's abilities, and an actor with neither
        /// logs an error.
        /// </summary>
        private void OnAbilityInvoked(MessageCenterMessage message)
        {
            AbilityMessage abilityMessage = message as AbilityMessage;
            if (abilityMessage.actingObjectGuid == this.GUID)
            {
                if (
                    this.ComponentAbilities.Find(x => x.Def.Id == abilityMessage.abilityID) !=
                    null)
                {
                    this.ActivateAbility(this, abilityMessage.abilityID,
                        abilityMessage.affectedObjectGuid, abilityMessage.positionA, abilityMessage.positionB);
                }
                else
                {
                    Pilot pilot = this.GetPilot();
                    if (pilot != null)
                    {
                        pilot.ActivateAbility(this, abilityMessage.abilityID, abilityMessage.affectedObjectGuid);
                        return;
                    }
                    string text = this.BuildLogMessage("tried to activate an ability, but has no pilot");
                    activationLogger.LogError(text, this.GameRep);

                }
            }
        }

        private void OnAbilityConfirmed(MessageCenterMessage message)
        {
            AbilityMessage abilityMessage = message as AbilityMessage;
            if (abilityMessage.actingObjectGuid == this.GUID)
            {
                if (
                    this.ComponentAbilities.Find(x => x.Def.Id == abilityMessage.abilityID) !=
                    null)
                {
                    this.ConfirmAbility(this, abilityMessage.abilityID,
                        abilityMessage.affectedObjectGuid);
                }
                else
                {
                    Pilot pilot = this.GetPilot();
                    if (pilot != null)
                    {
                        pilot.ConfirmAbility(this, abilityMessage.abilityID, abilityMessage.affectedObjectGuid);
                        return;
                    }
                    string text = this.BuildLogMessage("tried to confirm an ability, but has no pilot");
                    activationLogger.LogError(text, this.GameRep);

                }
            }
        }

        /// <summary>
        /// Unlike invoke and confirm, uninvoke always goes to the pilot and never checks component
        /// abilities.
        /// </summary>
        private void OnAbilityUninvoked(MessageCenterMessage message)
        {
            AbilityMessage abilityMessage = message as AbilityMessage;
            if (abilityMessage.actingObjectGuid == this.GUID)
            {
                Pilot pilot = this.GetPilot();
                if (pilot != null)
                {
                    pilot.DeactivateAbility(this, abilityMessage.abilityID, abilityMessage.affectedObjectGuid);
                    return;
                }
                string text = this.BuildLogMessage("tried to confirm an ability, but has no pilot");
                activationLogger.LogError(text);
            }
        }

        /// <summary>
        /// When an ECM_GHOST aura reaches this actor, it shows a floatie in interleaved mode, plays
        /// entry effects and, for a carrier, the looping aura effects, then publishes the new
        /// stealth value. When this actor's ECM_COUNTER aura reaches an operational actor not yet
        /// listed, that actor becomes a ghost spotter.
        /// </summary>
        protected void OnAuraAdded(MessageCenterMessage message)
        {
            AuraAddedMessage auraAddedMessage = (message as AuraAddedMessage);
            if (auraAddedMessage.targetID == GUID)
            {
                if (auraAddedMessage.effectData.targetingData.auraEffectType == AuraEffectType.ECM_GHOST)
                {
                    if (this.Combat.TurnDirector.IsInterleaved)
                    {
                        this.Combat.MessageCenter.PublishMessage(new FloatieMessage(auraAddedMessage.creatorID,
                            auraAddedMessage.targetID, new Localize.Text("ECM PROTECTED",Array.Empty<object>()),
                            FloatieMessage.MessageNature.Buff));
                    }

                    if (this.GameRep != null)
                    {
                        this.GameRep.PlayVFXAt(this.GameRep.thisTransform, Vector3.zero, "vfxPrfPrtl_ECMtargetAdd_burst", true,
                            Vector3.zero, true, -1f);

                        WwiseManager.PostEvent(AudioEventList_ecm.ecm_enter, this.GameRep.audioObject,
                            null, null);

                        // Only the carrier itself has the ECM stealth effect installed, so covered
                        // allies get the entry burst but not the carrier loops.
                        if (this.HasECMAbilityInstalled)
                        {
                            string artName = "vfxPrfPrtl_ECM_loop";
                            GameRep.PlayVFXAt(GameRep.thisTransform, Vector3.zero, artName, true, Vector3.zero, false, -1f);
                            GameRep.PlayVFXAt(GameRep.thisTransform, Vector3.zero, "vfxPrfPrtl_ECMcarrierAura_loop", true, Vector3.zero, false, -1f);

                            WwiseManager.PostEvent(AudioEventList_ui.ui_ecm_start, this.GameRep.audioObject,
                            null, null);
                        }
                    }

                    // Publishing StealthChangedMessage lets OnStealthChanged, on this actor and on
                    // actors under it, re-evaluate stealth and refresh visibility.
                    this.Combat.MessageCenter.PublishMessage(new StealthChangedMessage(this.GUID, StealthPipsCurrent));

                }
            }
            else
            {
                if (auraAddedMessage.creatorID == GUID)
                {
                    if (auraAddedMessage.effectData.targetingData.auraEffectType == AuraEffectType.ECM_COUNTER)
                    {
                        // The Contains check stops a repeated aura-added message from adding the
                        // same spotter twice on this path.
                        if (!this.ghostSpotCounts.Contains(auraAddedMessage.targetID))
                        {
                            AbstractActor targetedEnemy = this.Combat.FindActorByGUID(auraAddedMessage.targetID);
                            if (targetedEnemy != null && targetedEnemy.IsOperational)
                            {
                               AddGhostSpotter(auraAddedMessage.targetID); 
                            }
                        }
                    }
                }
            }
        }

        private void ScaleAuraVFX(ParticleSystem rootVFX, string sizeKeyword3d, string sizeKeywordStatic, float radius)
        {
        }

        /// <summary>
        /// When an ECM_GHOST aura leaves this actor, it shows a floatie that depends on whether
        /// sensor lock is present, stops all three looping effects and publishes the new stealth
        /// value. When this actor's ECM_COUNTER aura leaves a target, that target stops being a
        /// spotter.
        /// </summary>
        protected void OnAuraRemoved(MessageCenterMessage message)
        {
            AuraRemovedMessage auraRemovedMessage = (message as AuraRemovedMessage);
            if (auraRemovedMessage.targetID == GUID)
            {
                if (auraRemovedMessage.effectData.targetingData.auraEffectType == AuraEffectType.ECM_GHOST)
                {
                    if (this.Combat.TurnDirector.IsInterleaved)
                    {
                        if (this.IsSensorLocked)
                        {
                            this.Combat.MessageCenter.PublishMessage(new FloatieMessage(auraRemovedMessage.creatorID,
                                auraRemovedMessage.targetID, new Localize.Text("ECM SUPPRESSED",Array.Empty<object>()),
                                FloatieMessage.MessageNature.Debuff));
                        }
                        else
                        {
                            this.Combat.MessageCenter.PublishMessage(new FloatieMessage(auraRemovedMessage.creatorID,
                                auraRemovedMessage.targetID, new Localize.Text("ECM REMOVED",Array.Empty<object>()),
                                FloatieMessage.MessageNature.Debuff));
                        }
                    }

                    if (this.GameRep != null)
                    {
                        this.GameRep.PlayVFXAt(this.GameRep.thisTransform, Vector3.zero, "vfxPrfPrtl_ECMtargetRemove_burst", true,
                            Vector3.zero, true, -1f);

                        WwiseManager.PostEvent(AudioEventList_ecm.ecm_exit, this.GameRep.audioObject,
                           null, null);

                        this.GameRep.StopManualPersistentVFX("vfxPrfPrtl_ECM_loop");
                        this.GameRep.StopManualPersistentVFX("vfxPrfPrtl_ECM_opponent_loop");
                        this.GameRep.StopManualPersistentVFX("vfxPrfPrtl_ECMcarrierAura_loop");

                        WwiseManager.PostEvent(AudioEventList_ui.ui_ecm_stop, this.GameRep.audioObject,
                       null, null);
                    }

                    this.Combat.MessageCenter.PublishMessage(new StealthChangedMessage(this.GUID, StealthPipsCurrent));
                }
            }
            else
            {
                if (auraRemovedMessage.creatorID == GUID)
                {
                    if (auraRemovedMessage.effectData.targetingData.auraEffectType == AuraEffectType.ECM_COUNTER)
                    {
                        RemoveGhostSpotter(auraRemovedMessage.targetID);
                    }
                }
            }
        }

        /// <summary>
        /// Re-evaluates when the stealth message is about this actor or about its current carrier,
        /// so a change in the carrier's spotter list reaches every covered actor.
        /// </summary>
        protected void OnStealthChanged(MessageCenterMessage message)
        {
            AbstractActor ecmActor = this.ParentECMCarrier;
            StealthChangedMessage stealthChangedMessage = (message as StealthChangedMessage);
            if (stealthChangedMessage.affectedObjectGuid == GUID || (ecmActor != null && stealthChangedMessage.affectedObjectGuid == ecmActor.GUID))
            {
                this.EvaluateStealthState();
            }
        }

        /// <summary>
        /// Acts only when the current pips differ from the last handled value. In interleaved mode
        /// a ghosted actor shows reduced, increased or "CLOAKED!" (when rising from 0), and a
        /// non-ghosted one shows "REVEALED!". Example: 0 to 2 gives cloaked, 2 to 1 gives reduced,
        /// 1 to 0 gives revealed.
        /// </summary>
        public void EvaluateStealthState()
        {
            if (this.StealthPipsPrevious != this.StealthPipsCurrent)
            {
                if (this.Combat.TurnDirector.IsInterleaved)
                {
                    if (this.IsGhosted)
                    {
                        if (this.StealthPipsCurrent < this.StealthPipsPrevious)
                        {
                            this.Combat.MessageCenter.PublishMessage(new FloatieMessage(this.GUID, this.GUID, "STEALTH REDUCED", FloatieMessage.MessageNature.Debuff));
                            WwiseManager.PostEvent(AudioEventList_ui.ui_ecm_buff_down, WwiseManager.GlobalAudioObject,
                          null, null);
                        }
                        else
                    if (this.StealthPipsPrevious > 0)
                        {
                            this.Combat.MessageCenter.PublishMessage(new FloatieMessage(this.GUID, this.GUID, "STEALTH INCREASED", FloatieMessage.MessageNature.Buff));
                            WwiseManager.PostEvent(AudioEventList_ui.ui_ecm_buff_up, WwiseManager.GlobalAudioObject,
                         null, null);
                        }
                        else
                        {
                            this.Combat.MessageCenter.PublishMessage(new FloatieMessage(this.GUID, this.GUID, "CLOAKED!", FloatieMessage.MessageNature.Buff));
                            WwiseManager.PostEvent(AudioEventList_ui.ui_ecm_buff_up, WwiseManager.GlobalAudioObject,
                        null, null);
                        }
                    }
                    else
                    {
                        this.Combat.MessageCenter.PublishMessage(new FloatieMessage(this.GUID, this.GUID, "REVEALED!", FloatieMessage.MessageNature.Debuff));
                        WwiseManager.PostEvent(AudioEventList_ui.ui_ecm_buff_down, WwiseManager.GlobalAudioObject,
                              null, null);
                    }
                }

                // Updating the stored value here is what keeps the floatie from repeating when
                // several change messages arrive for the same value.
                this.StealthPipsPrevious = this.StealthPipsCurrent;

                // Friendly actors are always fully visible to the local player; others use the
                // local team's current visibility, so a change in stealth can hide or reveal the
                // model.
                if (this.GameRep != null)
                {
                    VisibilityLevel visLevel = VisibilityLevel.LOSFull;
                    if (!this.Combat.HostilityMatrix.IsLocalPlayerFriendly(this.team))
                    {
                        visLevel = this.Combat.LocalPlayerTeam.VisibilityToTarget(this);
                    }

                    this.GameRep.OnPlayerVisibilityChanged(visLevel);
                    this.Combat.MessageCenter.PublishMessage(new PlayerVisibilityChangedMessage(this.GUID));
                }
            }
        }


        /// <summary>
        /// Searches the actor's stats first, then the pilot's stats when the actor is pilotable. It
        /// returns null when neither collection has the stat.
        /// </summary>
        public StatCollection GetStatCollectionContaining(string statName)
        {
            if (this.StatCollection.ContainsStatistic(statName))
            {
                return this.StatCollection;
            }
            if (this.IsPilotable)
            {
                Pilot pilot = this.GetPilot();
                if (pilot != null && pilot.StatCollection.ContainsStatistic(statName))
                {
                    return pilot.StatCollection;
                }
            }
            return null;
        }

        /// <summary>
        /// Tag matching ignores case. Suffixes 25, 50 and 75 give 0.25, 0.50 and 0.75 as the first
        /// argument; the bare tag logs an error and uses 0.5. Any other tag creates nothing and
        /// logs an error against the spawn point.
        /// </summary>
        public void CreateSpawnEffectByTag(string effectTag, UnitSpawnPointGameLogic spawnPoint = null)
        {
            EffectData effectData = null;
            if (string.Equals(effectTag, "spawn_poorly_maintained_25", StringComparison.OrdinalIgnoreCase))
            {
                effectData = PoorlyMaintainedEffect.CreatePoorlyMaintainedEffectData(this.Combat.Constants, 0.25f, 0.0f);
            }
            else if (string.Equals(effectTag, "spawn_poorly_maintained_50", StringComparison.OrdinalIgnoreCase))
            {
                effectData = PoorlyMaintainedEffect.CreatePoorlyMaintainedEffectData(this.Combat.Constants, 0.50f, 0.0f);
            }
            else if (string.Equals(effectTag, "spawn_poorly_maintained_75", StringComparison.OrdinalIgnoreCase))
            {
                effectData = PoorlyMaintainedEffect.CreatePoorlyMaintainedEffectData(this.Combat.Constants, 0.75f, 0.0f);
            }
            else if (string.Equals(effectTag, "spawn_poorly_maintained", StringComparison.OrdinalIgnoreCase))
            {
                string text = this.BuildLogMessage("has an incorrectly set poorly_maintained tag. 'spawn_poorly_maintained' should be followed by '_25', '_50', or '_75'");
                CombatGameState.gameInfoLogger.LogError(text, this.GameRep);
                effectData = PoorlyMaintainedEffect.CreatePoorlyMaintainedEffectData(this.Combat.Constants, 0.5f, 0.0f);
            }

            if (effectData != null)
            {
                this.CreateEffect(effectData, null, this.GUID, -1, this);
                return;
            }

            string str = this.BuildLogMessage(string.Format("CreateSpawnEffectByTag - unable to find effectData for tag[{0}]", effectTag));
            CombatGameState.gameInfoLogger.LogError(str, spawnPoint);
        }

        /// <summary>
        /// Creates the effect through the effect manager, then applies the side effects its
        /// targeting data asks for: a path rebuild (registered as a blocking path when this actor
        /// created it), a visibility rebuild, a mark for the first created effect, and a stealth
        /// message if pips changed. Returns whether any effect was created.
        /// </summary>
        public bool CreateEffect(EffectData effect, Ability fromAbility, string effectId, int stackItemUID, AbstractActor creator, bool skipLogging = false)
        {
            List<Effect> createdEffects = this.Combat.EffectManager.CreateEffect(effect, effectId, stackItemUID, creator, this, default(WeaponHitInfo), 0, skipLogging);

            if (effect.targetingData.forcePathRebuild && this.Pathing != null)
            {
                this.ResetPathing(false);
                if (this == creator)
                {
                    this.Combat.PathingManager.AddNewBlockingPath(this.Pathing);
                }
            }

            if (effect.targetingData.forceVisRebuild)
            {
                LazySingletonBehavior<FogOfWarView>.Instance.FowSystem.UpdateViewer(this);
                List<ICombatant> allImportantCombatants = this.Combat.GetAllImporantCombatants();
                this.VisibilityCache.UpdateCacheReciprocal(allImportantCombatants);
            }

            /* Only use immediate mark target set for abilities that specifically target the actor */
            if (createdEffects.Count > 0)
            {
               // Only the first effect returned becomes a mark, even when the manager creates
               // several.
               this.ProcessAddedMark(createdEffects[0], fromAbility);
            }

            if (this.StealthPipsCurrent != this.StealthPipsPrevious)
            {
                this.Combat.MessageCenter.PublishMessage(new StealthChangedMessage(this.GUID, StealthPipsCurrent));
            }

            return createdEffects.Count > 0;
        }

        /// <summary>
        /// The team-created variant performs the same steps, but never registers a blocking path,
        /// because a team is never this actor.
        /// </summary>
        public bool CreateEffect(EffectData effect, Ability fromAbility, string sourceID, int stackItemUID, Team creator, bool skipLogging = false)
        {
            List<Effect> createdEffects = this.Combat.EffectManager.CreateEffect(effect, sourceID, stackItemUID, creator, this, default(WeaponHitInfo), 0, skipLogging);

            if (effect.targetingData.forcePathRebuild && this.Pathing != null)
            {
                this.ResetPathing(false);
            }

            if (effect.targetingData.forceVisRebuild)
            {
                LazySingletonBehavior<FogOfWarView>.Instance.FowSystem.UpdateViewer(this);
                List<ICombatant> allImportantCombatants = this.Combat.GetAllImporantCombatants();
                this.VisibilityCache.UpdateCacheReciprocal(allImportantCombatants);
            }

            /* Only use immediate mark target set for abilities that specifically target the actor*/
            if (createdEffects.Count > 0)
            {
                this.ProcessAddedMark(createdEffects[0], fromAbility);
            }

            if (this.StealthPipsCurrent != this.StealthPipsPrevious)
            {
                this.Combat.MessageCenter.PublishMessage(new StealthChangedMessage(this.GUID, StealthPipsCurrent));
            }

            return createdEffects.Count > 0;
        }

        /// <summary>
        /// Registers the effect as a mark only when it came from an ability that targets a single
        /// actor, a single enemy or a sensor lock. Effects from other abilities, or with no ability
        /// at all, are not marks here.
        /// </summary>
        private void ProcessAddedMark(Effect effect, Ability fromAbility)
        {
            if (effect != null && fromAbility != null)
            {
                if (fromAbility.Def.Targeting == AbilityDef.TargetingType.ActorTarget ||
                    fromAbility.Def.Targeting == AbilityDef.TargetingType.SensorLock ||
                    fromAbility.Def.Targeting == AbilityDef.TargetingType.CommandTargetSingleEnemy)
                {
                    effect.SetAsMark();
                    this.markEffects.Add(effect);
                }
            }
        }

        /// <summary>
        /// This public overload marks any non-null effect without checking where it came from.
        /// </summary>
        public void ProcessAddedMark(Effect effect)
        {
            if (effect != null)
            {
                effect.SetAsMark();
                this.markEffects.Add(effect);
            }
        }

        public void CancelEffect(Effect effect, bool skipLogging = false)
        {
            this.Combat.EffectManager.CancelEffect(effect, skipLogging);
        }

        /// <summary>
        /// Undoes what CreateEffect set up: the effect leaves markEffects, paths and visibility are
        /// rebuilt if the effect forced them, an aura's end is announced as AuraRemovedMessage for
        /// OnAuraRemoved, and a stealth change is published if pips moved.
        /// </summary>
        public void OnEffectEnd(Effect effect)
        {
            this.markEffects.Remove(effect);

            if (effect.EffectData.targetingData.forcePathRebuild && this.Pathing != null)
            {
                this.ResetPathing(false);
                if (this.GUID == effect.creatorID)
                {
                    this.Combat.PathingManager.AddNewBlockingPath(this.Pathing);
                }
            }

            if (effect.EffectData.targetingData.forceVisRebuild)
            {
                LazySingletonBehavior<FogOfWarView>.Instance.FowSystem.UpdateViewer(this);
                List<ICombatant> allLivingCombatants = this.Combat.GetAllLivingCombatants();
                // Here the visibility rebuild uses living combatants, while CreateEffect uses
                // important combatants.
                this.VisibilityCache.UpdateCacheReciprocal(allLivingCombatants);
            }

            if (effect.EffectData.targetingData.specialRules == AbilityDef.SpecialRules.Aura)
            {
                this.Combat.MessageCenter.PublishMessage(new AuraRemovedMessage(effect.creatorID, this.GUID, effect.id,
                    effect.EffectData));
            }

            if (this.StealthPipsCurrent != this.StealthPipsPrevious)
            {
                this.Combat.MessageCenter.PublishMessage(new StealthChangedMessage(this.GUID, this.StealthPipsCurrent));
            }
        }

        /// <summary>
        /// Rebuilds an actor from the name ClassName produced, using null placeholders and an empty
        /// string for the remaining constructor arguments. Any name other than the three handled
        /// types returns null.
        /// </summary>
        public static AbstractActor GetNewActor(string className, string GUID, CombatGameState combat)
        {
            if (className == typeof(Mech).ToString())
            {
                return new Mech(null, null, null, GUID, combat, "", null);
            }

            if (className == typeof(Vehicle).ToString())
            {
                return new Vehicle(null, null, null, GUID, combat, "", null);
            }

            if (className == typeof(Turret).ToString())
            {
                return new Turret(null, null, null, GUID, combat, "", null);
            }
            return null;
        }

        // Basic initialization of the actor... called from ActorInitAction.Process()
        public virtual void Init(Vector3 position, float facing, bool checksEncounterCells)
        {
            // Cache off this info first thing.
            this.currentPosition = position;
            this.currentRotation = Quaternion.Euler(0f, facing, 0f);
            this.thisUnitChecksEncounterCells = checksEncounterCells;
            // The cell list depends on thisUnitChecksEncounterCells, so the flag is set first.
            // With the flag false the list is empty, no design mask is applied, and the region and
            // building checks find nothing.
            this.occupiedEncounterLayerCells = this.getOccupiedEncounterCellList();
            if (this.occupiedEncounterLayerCells.Count > 0)
            {
                // Passing null approvedMasks makes the mask's sticky effect apply unconditionally
                // when the mask differs from the stored one.
                this.SetOccupiedDesignMask(this.Combat.MapMetaData.GetPriorityDesignMask(this.occupiedEncounterLayerCells[0].relatedTerrainCell), -1, null);
            }
            this.CheckEnteredCellsForRegions();
            this.CheckEnteredCellsForBuildings();

            // Neighbors are asked to recompute paths only once the game has begun and not during a
            // save load.
            if (!this.Combat.IsLoadingFromSave && this.Combat.TurnDirector.GameHasBegun)
            {
                this.RebuildPathingForNoMovement();
            }

            // -1 invalidates the stealth preview cache, so the next preview recomputes from
            // scratch.
            this.cachedStealthPipsPreview = -1;
        }

        /// <summary>
        /// The venting state lives in the stat collection, not a field. OnNewRound ends it by
        /// starting the cooldown effect and writing false.
        /// </summary>
        public bool IsCoolantVenting
        {
            get
            {
                return this.statCollection.GetValue<bool>("IsCoolantVenting");
            }
            set
            {
                this.StatCollection.Set<bool>("IsCoolantVenting", value);
            }
        }

        protected virtual void InitStats()
        {
        }

        public virtual void InitPassiveTeamEffects()
        {
        }

        public bool CanShootAfterSprinting
        {
            get
            {
                return this.StatCollection.GetValue<bool>("CanShootAfterSprinting");
            }
        }

        /// <summary>
        /// Registers the stats the base getters read, with neutral defaults: additive to-hit and
        /// modifier stats at 0, damage and multiplier stats at 1, ability flags false, and
        /// MaxEvasivePips at 6. PhaseModifier and PhaseModifierSelf feed BaseInitiative and
        /// OnActivationEnd.
        /// </summary>
        protected virtual void InitEffectStats()
        {
            this.StatCollection.AddStatistic<float>("ToHitIndirectModifier", 0f);
            this.StatCollection.AddStatistic<float>("AccuracyModifier", 0f);
            this.StatCollection.AddStatistic<bool>("CriticalHitImmunity", false);
            this.StatCollection.AddStatistic<float>("CriticalHitChanceReceivedMultiplier", 1f);
            this.StatCollection.AddStatistic<bool>("KnockdownImmunity", false);
            this.StatCollection.AddStatistic<float>("CalledShotBonusMultiplier", 1f);
            this.StatCollection.AddStatistic<bool>("CanShootAfterSprinting", false);
            this.StatCollection.AddStatistic<bool>("CanMoveAfterShooting", false);
            this.StatCollection.AddStatistic<float>("WeaponHeatMultiplier", 1f);
            this.StatCollection.AddStatistic<float>("DamageReductionMultiplierAll", 1f);
            this.StatCollection.AddStatistic<float>("DamageReductionMultiplierMelee", 1f);
            this.StatCollection.AddStatistic<float>("DamageReductionMultiplierEnergy", 1f);
            this.StatCollection.AddStatistic<float>("DamageReductionMultiplierBallistic", 1f);
            this.StatCollection.AddStatistic<float>("DamageReductionMultiplierMissile", 1f);
            this.StatCollection.AddStatistic<float>("DamageReductionMultiplierAntipersonnel", 1f);
            this.StatCollection.AddStatistic<bool>("IgnorePilotInjuries", false);
            this.StatCollection.AddStatistic<float>("JumpDistanceMultiplier", 1f);
            this.StatCollection.AddStatistic<float>("ToHitThisActor", 0f);
            this.StatCollection.AddStatistic<float>("ToHitThisActorBallistic", 0f);
            this.StatCollection.AddStatistic<float>("ToHitThisActorEnergy", 0f);
            this.StatCollection.AddStatistic<float>("ToHitThisActorMissile", 0f);
            this.StatCollection.AddStatistic<float>("ToHitThisActorSmall", 0f);
            this.StatCollection.AddStatistic<float>("ToHitThisActorMelee", 0f);
            this.StatCollection.AddStatistic<float>("ToHitThisActorDirectFire", 0f);
            this.StatCollection.AddStatistic<bool>("IsTargetingDummy", false);
            this.StatCollection.AddStatistic<bool>("GuaranteeNextBackHit", false);
            this.StatCollection.AddStatistic<bool>("GuaranteeUnhittable", false);
            this.StatCollection.AddStatistic<bool>("IsIndirectImmune", false);
            this.StatCollection.AddStatistic<bool>("HasActiveProbe", false);
            this.statCollection.AddStatistic<int>("GhostEffectStacks", 0);
            this.statCollection.AddStatistic<bool>("HasGhostSpotter", false);
            this.StatCollection.AddStatistic<int>("MoraleBonusGain", 0);
            this.StatCollection.AddStatistic<bool>("PrecisionStrike", false);
            this.StatCollection.AddStatistic<int>("MaxEvasivePips", 6);
            this.StatCollection.AddStatistic<bool>("DeferResetsInstability", false);
            this.StatCollection.AddStatistic<bool>("GuardedIsUpgraded", false);
            this.StatCollection.AddStatistic<bool>("EvasiveSafeFromSensorLock", false);
            this.StatCollection.AddStatistic<bool>("GainEntrenchedOnNormalMove", false);
            this.StatCollection.AddStatistic<bool>("IsCoolantVenting", false);
            this.StatCollection.AddStatistic<int>("PhaseModifier", 0);
            this.StatCollection.AddStatistic<int>("PhaseModifierSelf", 0);
        }

        /// <summary>
        /// Clamps any requested heat multiplier below 0.1 up to 0.1 and logs a warning. It always
        /// returns true, so the write goes ahead with the clamped value; for example, 0.05 becomes
        /// 0.1.
        /// </summary>
        public bool HeatMultiplierValidator<T>(ref float newValue)
        {
            if (newValue < 0.1f)
            {
                attackLogger.LogWarning(string.Format("Warning: Mech {0} attempted to set its heat multiplier to {1}... setting to min of 0.1",
                    this.LogDisplayName, newValue));
                newValue = 0.1f;
            }
            return true;
        }

        /// <summary>
        /// Head shots are blocked by the actor's HeadShotImmunity stat or by the pilot. An actor
        /// without a pilot can be head-shot unless the stat says otherwise.
        /// </summary>
        public bool CanBeHeadShot
        {
            get
            {
                if (this.StatCollection.GetValue<bool>("HeadShotImmunity"))
                {
                    return false;
                }
                Pilot pilot = this.GetPilot();
                return pilot == null || pilot.CanBeHeadShot;
            }
        }

        /// <summary>
        /// Flags the actor as off screen and moves it to the team's off-screen position through
        /// OnPositionUpdate, so visibility, regions and auras update as for a normal move.
        /// TeleportActor clears the flag.
        /// </summary>
        public void PlaceFarAwayFromMap()
        {
            this.IsTeleportedOffScreen = true;
            this.GameRep.transform.position = this.team.OffScreenPosition;
            this.OnPositionUpdate(this.team.OffScreenPosition, this.CurrentRotation, -1, true, null);
        }

        public virtual void OnPositionUpdate(Vector3 position, Quaternion heading, int stackItemUID, bool updateDesignMask, List<DesignMaskDef> approvedMasks = null, bool skipAbilityLogging = false)
        {
            // Cache off new position info. FIRST.
            this.currentPosition = position;
            this.currentRotation = heading;
            // LOS points are rebuilt before the visibility refresh, which casts rays from them.
            this.UpdateLOSPositions();

            // ask the world to reevaluate LOS information
            allCombatantsForPositionUpdate = this.Combat.GetAllImporantCombatants();
            this.UpdateVisibilityCache(allCombatantsForPositionUpdate);
            this.occupiedEncounterLayerCells = this.getOccupiedEncounterCellList();
            // The design mask changes only when the caller asks for it and a cell exists.
            // approvedMasks is passed on to SetOccupiedDesignMask to decide whether the sticky
            // effect applies.
            if (this.occupiedEncounterLayerCells.Count > 0 && updateDesignMask)
            {
                this.opuDesignMask = this.Combat.MapMetaData.GetPriorityDesignMask(this.occupiedEncounterLayerCells[0].relatedTerrainCell);
                this.SetOccupiedDesignMask(this.opuDesignMask, stackItemUID, approvedMasks);
            }
            this.CheckEnteredCellsForRegions();
            this.CheckEnteredCellsForBuildings();

            // Passive auras are re-evaluated against every actor from the new position, so
            // entering or leaving an aura radius takes effect right away.
            AuraCache.UpdateAurasToActor(Combat.AllActors, this, currentPosition, EffectTriggerType.Passive, false);
        }

        /// <summary>
        /// The base move-complete hook only grants entrenched, and only on a non-melee move when
        /// both the stat and CanBeEntrenched allow it.
        /// </summary>
        public virtual void OnMoveComplete(List<WayPoint> waypoints, Vector3 finalPosition, Quaternion finalHeading, int stackItemUID, List<DesignMaskDef> remainingMasks, bool isMelee)
        {
            if (this.GainsEntrenchedFromNormalMoves && this.CanBeEntrenched && !isMelee)
            {
                this.IsEntrenched = true;
            }
        }

        public virtual void OnSprintComplete(List<WayPoint> waypoints, Vector3 finalPosition, Quaternion finalHeading, int stackItemUID, List<DesignMaskDef> remainingMasks)
        {
        }

        protected virtual void OnMoveOrSprintComplete(List<WayPoint> waypoints, Vector3 finalPosition, Quaternion finalHeading, int stackItemUID, List<DesignMaskDef> remainingMasks)
        {
        }

        /// <summary>
        /// Refreshes visibility against living combatants, then announces that movement is complete
        /// in two separate messages.
        /// </summary>
        protected virtual void OnMovePhaseComplete(List<DesignMaskDef> remainingMasksToApply)
        {
            // re-evaluate line of sight now that we're done moving and thus maybe changed it
            allCombatantsForPositionUpdate = this.Combat.GetAllLivingCombatants();
            this.UpdateVisibilityCache(allCombatantsForPositionUpdate);

            // publish message that we're done moving
            this.Combat.MessageCenter.PublishMessage(new ActorMovePhaseComplete(this.GUID));
            this.Combat.MessageCenter.PublishMessage(new ReportMovementCompleteMessage(this.GUID));
        }

        /// <summary>
        /// Applies the mask's sticky effect when one is defined and valid. A floatie appears only
        /// when an effect was actually created, and debug logging records whether it was an
        /// instability modifier and whether it applied.
        /// </summary>
        protected void ApplyDesignMaskStickyEffect(DesignMaskDef mask, int stackItemUID)
        {

            if (mask != null && mask.stickyEffect != null && mask.stickyEffect.effectType != EffectType.INVALID_UNSET)
            {
                bool stickyEffectApplied = false;
                if (this.CreateEffect(mask.stickyEffect, null, this.GUID, stackItemUID, this))
                {
                    FloatieMessage.MessageNature nature = mask.stickyEffect.nature == EffectNature.Buff ? FloatieMessage.MessageNature.Buff : FloatieMessage.MessageNature.Debuff;
                    this.Combat.MessageCenter.PublishMessage(new FloatieMessage(this.GUID, this.GUID, mask.stickyEffect.Description.Name, nature));
                    stickyEffectApplied = true;
                }
                if (logger.IsDebugEnabled)
                {
                    bool isInstabilityModifier = mask.stickyEffect.statisticData != null &&
                        mask.stickyEffect.statisticData.statName == "ReceivedInstabilityMultiplier";
                    logger.LogDebug(string.Format("[ApplyDesignMaskStickyEffect] Actor {0} applying {1}. Is InstabilityMultiplier? {2} Actually applied? {3}", GUID,
                        mask.stickyEffect.effectType, isInstabilityModifier, stickyEffectApplied));
                }
            }
        }

        /// <summary>
        /// For an actor that neither moved nor may move after shooting, the move phase ends here so
        /// that visibility and completion messages go out before firing.
        /// </summary>
        public void OnFiringBegin()
        {
            // if we didn't move, we're done moving / actor can't move after shooting, so notify
            if (!this.HasMovedThisRound && !this.CanMoveAfterShooting)
            {
                this.OnMovePhaseComplete(null);
            }
        }

        /// <summary>
        /// Marks the actor as having fired and recalculates the remaining alpha strikes from the
        /// ammo left.
        /// </summary>
        public void OnAttackComplete()
        {
            this.HasFiredThisRound = true;
            CalcAndSetAlphaStrikesRemaining();
        }

        /// <summary>
        /// For each ammo category, the shots fired per volley by all weapons are summed, and the
        /// remaining ammo across boxes is divided by that sum. Example: weapons firing 2 and 3
        /// shots with boxes holding 20 and 10 give 30 / 5 = 6, and each weapon gets 6 plus its
        /// internal ammo. A category with no box gives 0.
        /// </summary>
        protected void CalcAndSetAlphaStrikesRemaining()
        {
            // With no ammo boxes the method returns before touching any weapon, so the values from
            // the previous calculation stay as they were.
            if (ammoBoxes.Count < 1)
            {
                // No ammo, don't bother.
                return;
            }

            Dictionary<long, int> ammoCategoriesToNumShotsFiredThisRound = new Dictionary<long, int>();
            for (int i = 0; i < Weapons.Count; ++i)
            {
                AmmoCategoryValue category = Weapons[i].AmmoCategoryValue;
                if (category.Is_NotSet)
                {
                    // Internal ammo weapons are skipped.
                    continue;
                }
                if (ammoCategoriesToNumShotsFiredThisRound.ContainsKey(category.AmmoCategoryID))
                {
                    ammoCategoriesToNumShotsFiredThisRound[category.AmmoCategoryID] += Weapons[i].ShotsWhenFired;
                }
                else
                {
                    ammoCategoriesToNumShotsFiredThisRound[category.AmmoCategoryID] = Weapons[i].ShotsWhenFired;
                }
            }

            Dictionary<long, int> ammoCategoriesToQuantity = new Dictionary<long, int>();
            for (int i = 0; i < ammoBoxes.Count; ++i)
            {
                AmmoCategoryValue category = ammoBoxes[i].ammoCategoryValue;
                if (ammoCategoriesToQuantity.ContainsKey(category.AmmoCategoryID))
                {
                    ammoCategoriesToQuantity[category.AmmoCategoryID] += ammoBoxes[i].CurrentAmmo;
                }
                else
                {
                    ammoCategoriesToQuantity[category.AmmoCategoryID] = ammoBoxes[i].CurrentAmmo;
                }
            }

            Dictionary<long, float> ammoCategoriesToNumTurns = new Dictionary<long, float>();
            foreach (KeyValuePair<long, int> c in ammoCategoriesToNumShotsFiredThisRound)
            {
                long ammoCategoryId = c.Key;
                if (!ammoCategoriesToQuantity.ContainsKey(ammoCategoryId))
                {
                    ammoCategoriesToNumTurns[ammoCategoryId] = 0f;
                }
                else
                {
                    ammoCategoriesToNumTurns[ammoCategoryId] = ammoCategoriesToQuantity[ammoCategoryId] / (float)ammoCategoriesToNumShotsFiredThisRound[ammoCategoryId];
                }
            }

            // Weapons whose category never entered the turn table keep their previous
            // AlphaStrikesRemaining.
            for (int i = 0; i < Weapons.Count; ++i)
            {
                long ammoCategoryId = Weapons[i].AmmoCategoryValue.AmmoCategoryID;
                if (ammoCategoriesToNumTurns.ContainsKey(ammoCategoryId))
                {
                    Weapons[i].AlphaStrikesRemaining = ammoCategoriesToNumTurns[ammoCategoryId] + Weapons[i].InternalAmmo;
                }
            }
        }

        /// <summary>
        /// Recalculates ray origins for the LOS targeting system.
        /// </summary>
        protected void UpdateLOSPositions()
        {
            // Copies element by element into the existing arrays instead of replacing them, so
            // anything holding the LOSSourcePositions or LOSTargetPositions arrays sees the new
            // points. The loops run to the length of the live arrays.
            Vector3[] newLOSSourcePositions = this.GetLOSSourcePositions(this.CurrentPosition, this.CurrentRotation);
            for (int i = 0; i < this.losSourcePositions.Length; i++)
            {
                this.losSourcePositions[i] = newLOSSourcePositions[i];
            }
            newLOSSourcePositions = this.GetLOSTargetPositions(this.CurrentPosition, this.CurrentRotation);
            for (int i = 0; i < this.losTargetPositions.Length; i++)
            {
                this.losTargetPositions[i] = newLOSSourcePositions[i];
            }
        }

        /// <summary>
        /// This overload rebuilds the whole cache, while the single-target overload below
        /// recalculates one entry.
        /// </summary>
        public virtual void RebuildVisibilityCache(List<ICombatant> allLivingCombatants)
        {
            this.VisibilityCache.RebuildCache(allLivingCombatants);
        }

        public virtual void RebuildVisibilityCache(ICombatant target)
        {
            this.VisibilityCache.CalcVisValueToTarget(target);
        }

        public virtual void UpdateVisibilityCache(List<ICombatant> allLivingCombatants)
        {
            this.VisibilityCache.UpdateCacheReciprocal(allLivingCombatants);
        }

        /// <summary>
        /// After the dead unit's own cache is handled, each living actor drops its visibility to
        /// the dead unit and rebuilds its whole cache. The cost therefore grows with the number of
        /// living actors.
        /// </summary>
        public virtual void UpdateVisibilityCacheForDeadUnit(List<ICombatant> allLivingCombatants)
        {
            this.VisibilityCache.UpdateVisibilityCacheForDeadUnit(allLivingCombatants);

            // remove dead unit from from list of actors we can see... then write whole cache
            for (int i = 0; i < allLivingCombatants.Count; i++)
            {
                AbstractActor tValue = allLivingCombatants[i] as AbstractActor;
                if (tValue != null)
                {
                    tValue.VisibilityCache.RemoveVisibilityToDeadUnit(this);
                    tValue.RebuildVisibilityCache(allLivingCombatants);
                }
            }
        }

        /// <summary>
        /// These queries read the visibility cache and do not cast rays: LOS means full visibility,
        /// and detection means anything above None.
        /// </summary>
        public virtual bool HasLOSToTargetUnit(ICombatant targetUnit)
        {
            return this.VisibilityToTargetUnit(targetUnit) == VisibilityLevel.LOSFull;
        }

        public virtual bool HasDetectionToTargetUnit(ICombatant targetUnit)
        {
            return this.VisibilityToTargetUnit(targetUnit) > VisibilityLevel.None;
        }

        public virtual VisibilityLevel VisibilityToTargetUnit(ICombatant targetUnit)
        {
            return this.VisibilityAndAttributionToTargetUnit(targetUnit).VisibilityLevel;
        }

        public virtual VisibilityLevelAndAttribution VisibilityAndAttributionToTargetUnit(ICombatant targetUnit)
        {
            return this.VisibilityCache.CachedVisibilityToTarget(targetUnit);
        }

        public List<AbstractActor> GetDetectedEnemyUnits()
        {
            return this.VisibilityCache.GetDetectedEnemyUnits();
        }

        public List<AbstractActor> GetVisibleEnemyUnits()
        {
            return this.VisibilityCache.GetVisibleEnemyUnits();
        }

        public bool IsForcedVisible
        { get; set; }

        /// <summary>
        /// Does nothing when the actor is already alerted. A lance member alerts through the lance
        /// broadcast; a unit without a lance sets its own alerted variable.
        /// </summary>
        public void AlertLance()
        {
            if (!this.BehaviorTree.GetBehaviorVariableValue(BehaviorVariableName.Bool_Alerted).BoolVal)
            {
                if (this.lance != null)
                {
                    this.lance.BroadcastAlert();
                }
                else
                {
                    this.BehaviorTree.unitBehaviorVariables.SetVariable(BehaviorVariableName.Bool_Alerted, new BehaviorVariableValue(true));
                }
            }
        }

        public bool HasAnyContactWithEnemy
        {
            get
            {
                return this.VisibilityCache.HasAnyContact;
            }
        }

        /// <summary>
        /// The shorter overloads fill in the weapon's range, then the actor's current pose, then
        /// the target's current pose, and all end in HasLOFToTargetUnitAtTargetPosition.
        /// </summary>
        public virtual bool HasLOFToTargetUnit(ICombatant targetUnit, Weapon weapon)
        {
            return this.HasLOFToTargetUnit(targetUnit, weapon.MaxRange, weapon.IndirectFireCapable);
        }

        public virtual bool HasLOFToTargetUnit(ICombatant targetUnit, float maxRange, bool isIndirectFireCapable)
        {
            return this.HasLOFToTargetUnit(targetUnit, maxRange, this.CurrentPosition, this.CurrentRotation, isIndirectFireCapable);
        }

        public virtual bool HasLOFToTargetUnit(ICombatant targetUnit, float maxRange, Vector3 attackPosition, Quaternion attackRotation, bool isIndirectFireCapable)
        {
            return this.HasLOFToTargetUnitAtTargetPosition(targetUnit, maxRange, attackPosition, attackRotation, targetUnit.CurrentPosition, targetUnit.CurrentRotation, isIndirectFireCapable);
        }

        public virtual bool HasLOFToTargetUnitAtTargetPosition(ICombatant targetUnit, float maxRange, Vector3 attackPosition, Quaternion attackRotation, Vector3 targetPosition, Quaternion targetRotation, bool isIndirectFireCapable)
        {
            // A distance exactly equal to maxRange is already out of range.
            if (Vector3.Distance(attackPosition, targetPosition) >= maxRange)
            {
                return false;
            }

            // check field of fire
            if (!this.IsTargetPositionInFiringArc(targetUnit, attackPosition, attackRotation, targetPosition))
            {
                return false;
            }

            bool isIndirectImmune = false;
            AbstractActor targetAsActorCheck = targetUnit as AbstractActor;
            if (targetAsActorCheck != null)
            {
                isIndirectImmune = targetAsActorCheck.HasIndirectFireImmunity;
            }

            // Check if we have exact LOF, or an arc well above the target.
            Vector3 collisionWorldPos;
            // An indirect-capable weapon against a target without indirect immunity needs only
            // range and arc. Otherwise the line of fire must be better than blocked, so obstructed
            // still passes.
            return (isIndirectFireCapable && !isIndirectImmune) || this.Combat.LOS.GetLineOfFire(this, attackPosition, targetUnit, targetPosition, targetRotation, out collisionWorldPos) > LineOfFireLevel.LOFBlocked;
        }

        /// <summary>
        /// True only when direct fire fails but indirect fire works. The target must be in cached
        /// LOS from the actor's current pose, within the longest weapon's range, and not in direct
        /// LOF from the attack pose. Every usable indirect weapon must then reach it.
        /// </summary>
        public virtual bool HasIndirectLOFToTargetUnit(Vector3 attackPosition, Quaternion attackRotation, ICombatant targetUnit, bool enabledWeaponsOnly = true)
        {
            AbstractActor targetAsActorCheck = targetUnit as AbstractActor;
            if (targetAsActorCheck != null && !this.HasLOSToTargetUnit(targetAsActorCheck))
            {
                return false;
            }

            Weapon longestRangeWeapon = this.GetLongestRangeWeapon(enabledWeaponsOnly);
            if (longestRangeWeapon == null || Vector3.Distance(attackPosition, targetUnit.CurrentPosition) > longestRangeWeapon.MaxRange)
            {
                return false;
            }

            // Passing false for indirect capability forces a real line-of-fire check. If direct
            // fire already works, this is not an indirect shot.
            if (this.HasLOFToTargetUnit(targetUnit, longestRangeWeapon.MaxRange, attackPosition, attackRotation, false))
            {
                return false;
            }

            for (int i = 0; i < this.weapons.Count; i++)
            {
                Weapon weapon = this.weapons[i];
                if (weapon.IsEnabled || !enabledWeaponsOnly)
                {
                    if (!weapon.IsDisabled)
                    {
                        if (weapon.HasAmmo)
                        {
                            if (weapon.IndirectFireCapable)
                            {
                                if (!this.HasLOFToTargetUnit(targetUnit, weapon.MaxRange, attackPosition, attackRotation, weapon.IndirectFireCapable))
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
            }
            return true;
        }

        public bool IsInFiringArc(ICombatant targetUnit, Vector3 attackPosition, Quaternion attackRotation)
        {
            return this.IsTargetPositionInFiringArc(targetUnit, attackPosition, attackRotation, targetUnit.CurrentPosition);
        }

        public abstract bool IsTargetPositionInFiringArc(ICombatant targetUnit, Vector3 attackPosition, Quaternion attackRotation, Vector3 targetPosition);

        public virtual bool CanEngageTarget(ICombatant target)
        {
            return false;
        }

        public virtual bool CanDFATargetFromPosition(ICombatant target, Vector3 position)
        {
            return false;
        }

        public virtual List<Weapon> Weapons
        {
            // see category 'Fields' at bottom of file
            get { return this.weapons; }
        }

        public float TotalHeatProducedByWeapons
        {
            get
            {
                float result = 0;
                for(int i = 0; i < this.weapons.Count; ++i)
                {
                    result += this.weapons[i].HeatGenerated;
                }
                return result;
            }
        }

        /// <summary>
        /// Counts jumpjets below the Destroyed level, so damaged but working jets still count.
        /// </summary>
        public int WorkingJumpjets
        {
            get
            {
                int result = 0;
                for (int i = 0; i < this.jumpjets.Count; i++)
                {
                    if (this.jumpjets[i].DamageLevel < ComponentDamageLevel.Destroyed)
                    {
                        result++;
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Picks the first weapon with the strictly longest range that can fire, optionally only
        /// indirect ones and only enabled ones that will fire. Ties keep the earlier weapon, a
        /// weapon with range 0 is never chosen, and null comes back when nothing qualifies.
        /// </summary>
        public Weapon GetLongestRangeWeapon(bool enabledWeaponsOnly = false, bool indirectFireOnly = false)
        {
            Weapon result = null;
            float longestRange = 0f;
            for (int i = 0; i < this.Weapons.Count; i++)
            {
                if (this.Weapons[i].MaxRange > longestRange && this.Weapons[i].CanFire)
                {
                    if (!indirectFireOnly || this.Weapons[i].IndirectFireCapable)
                    {
                        if (!enabledWeaponsOnly || (this.weapons[i].IsEnabled && this.Weapons[i].WillFire))
                        {
                            result = this.Weapons[i];

                            longestRange = result.MaxRange;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Collects status effects from functional components whose trigger matches. A
        /// componentType of NotSet means components of every type are included.
        /// </summary>
        public List<EffectData> GetComponentStatusEffectsForTriggerType(EffectTriggerType triggerType, ComponentType componentType = ComponentType.NotSet)
        {
            List<EffectData> list = new List<EffectData>();
            for (int i = 0; i < this.allComponents.Count; i++)
            {
                MechComponent mechComponent = this.allComponents[i];
                if (mechComponent.IsFunctional)
                {
                    for (int j = 0; j < mechComponent.componentDef.statusEffects.Length; j++)
                    {
                        EffectData effectData = mechComponent.componentDef.statusEffects[j];
                        if (effectData.targetingData.effectTriggerType == triggerType)
                        {
                            if (componentType != ComponentType.NotSet)
                            {
                                if (mechComponent.componentDef.ComponentType == componentType)
                                {
                                    list.Add(effectData);
                                }
                            }
                            else
                            {
                                list.Add(effectData);
                            }
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// This overload uses the attacker's TargetPosition, its position raised by its highest LOS
        /// offset, as the attack origin.
        /// </summary>
        public int GetHitLocation(AbstractActor attacker, float hitLocationRoll, int calledShotLocation, float bonusMultiplier)
        {
            return this.GetHitLocation(attacker, attacker.TargetPosition, hitLocationRoll, calledShotLocation, bonusMultiplier);
        }

        public abstract int GetHitLocation(AbstractActor attacker, Vector3 attackPosition, float hitLocationRoll, int calledShotLocation, float bonusMultiplier);

        public abstract List<int> GetPossibleHitLocations(AbstractActor attacker);

        public abstract int GetAdjacentHitLocation(Vector3 attackPosition, float randomRoll, int previousHitLocation, float originalMultiplier = 1f, float adjacentMultiplier = 1f);

        public abstract Vector3 GetImpactPosition(AbstractActor attacker, Vector3 attackPosition, Weapon weapon, ref int hitLocation, ref AttackDirection attackDirection, ref string secondaryTargetId, ref int secondaryHitLocation);

        /// <summary>
        /// The base location values all return 1, a placeholder for unit types without per-location
        /// armor and structure.
        /// </summary>
        public virtual float ArmorForLocation(int loc)
        {
            return 1f;
        }

        [SerializableMember(SerializationTarget.SaveGame)]
        public float StartingArmor { get; protected set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public float StartingStructure { get; protected set; }

        public abstract float CurrentArmor { get; }

        public abstract float SummaryArmorMax { get; }

        public abstract float SummaryArmorCurrent { get; }

        public abstract float SummaryStructureMax { get; }

        public abstract float SummaryStructureCurrent { get; }

        public abstract float HealthAsRatio { get; }

        public abstract bool IsDead { get; }

        public abstract UnitType UnitType { get; }

        public virtual bool IsAnyStructureExposed
        {
            get { return false; }
        }

        public virtual float MaxArmorForLocation(int loc)
        {
            return 1f;
        }

        public virtual float StructureForLocation(int loc)
        {
            return 1f;
        }

        public virtual float MaxStructureForLocation(int loc)
        {
            return 1f;
        }

        /// <summary>
        /// Paints the representation with custom heraldry when set, otherwise with the team's. The
        /// visibility cache is then replaced because team membership changes what counts as an
        /// enemy.
        /// </summary>
        public virtual void AddToTeam(Team team)
        {
            this._team = team;
            this._teamId = team.GUID;
            PilotableActorRepresentation pilotableRep = this.GameRep as PilotableActorRepresentation;
            if (pilotableRep != null)
            {
                if (this.CustomHeraldryDef != null)
                {
                    pilotableRep.InitPaintScheme(this.CustomHeraldryDef, team.GUID);
                }
                else
                {
                    pilotableRep.InitPaintScheme(team.HeraldryDef, team.GUID);
                }
            }
            this.VisibilityCache = null;
            this.VisibilityCache = new VisibilityCache(this, true);
        }

        /// <summary>
        /// RemoveFromTeam does not rebuild the visibility cache; AddToTeam creates a new one.
        /// </summary>
        public virtual void RemoveFromTeam()
        {
            this._team = null;
            this._teamId = string.Empty;
        }

        /// <summary>
        /// Kills the pilot when there is one, then flags and handles death at once, with the
        /// literal "0" as the attacker GUID.
        /// </summary>
        public virtual void DEBUG_KillActor()
        {
            Pilot pilot = this.GetPilot();
            if (pilot != null)
            {
                pilot.KillPilot(this.Combat.Constants, "", 0, DamageType.Unknown, null, null);
            }
            this.FlagForDeath("Death via debug!", DeathMethod.Unknown, DamageType.Unknown, -1, -1, "", false);
            this.HandleDeath("0");
        }

        /// <summary>
        /// Sets initiative from BaseInitiative and clears the per-round flags. A vent still running
        /// starts its cooldown, and every weapon gets its new-round hook. An operational actor
        /// under enemy ECM_COUNTER auras then registers itself as a spotter with each aura's
        /// creator.
        /// </summary>
        public virtual List<IStackSequence> OnNewRound(int round)
        {
            this.Initiative = this.BaseInitiative;
            this.HasActivatedThisRound = false;
            this.HasBegunActivation = false;
            this.HasMovedThisRound = false;
            this.HasFiredThisRound = false;
            this.StoodUpThisRound = false;
            this.previousPosition = this.currentPosition;
            this.AutoBrace = false;
            this.IsCompletingActivation = false;
            if (this.IsCoolantVenting)
            {
                this.StartCoolantVentCooldown();
            }
            for (int i = 0; i < this.Weapons.Count; i++)
            {
                this.Weapons[i].OnNewRound();
            }
            if (this.IsOperational)
            {
                List<Effect> ecmCounterEffects = this.Combat.EffectManager.GetAllEffectsTargeting(this).FindAll(x => x.EffectData.targetingData.auraEffectType == AuraEffectType.ECM_COUNTER);
                foreach (Effect effect in ecmCounterEffects)
                {
                    AbstractActor creator = this.Combat.FindActorByGUID(effect.creatorID);
                    if (creator != null)
                    {
                        creator.AddGhostSpotter(this.GUID);
                    }
                }
            }
            return new List<IStackSequence>();
        }

        /// <summary>
        /// Applies the cooldown effect tied to the pilot's coolant-vent ability when a pilot
        /// exists, then ends venting whether or not a pilot was found.
        /// </summary>
        private void StartCoolantVentCooldown()
        {
            Pilot pilot = this.GetPilot();
            if (pilot != null)
            {
                Ability coolantVent = pilot.Abilities.Find(x => x.Def.Targeting == AbilityDef.TargetingType.ConfirmCoolantVent);
                this.CreateEffect(this.Combat.Constants.ResolutionConstants.CoolantVentCooldownEffect, coolantVent, this.GUID, 0, this);
            }
            this.IsCoolantVenting = false;
        }

        public virtual List<IStackSequence> OnPhaseBegin(int round, int phase)
        {
            return new List<IStackSequence>();
        }

        /// <summary>
        /// The end of every phase rebroadcasts region occupancy.
        /// </summary>
        public virtual List<IStackSequence> OnPhaseEnd(int round, int phase)
        {
            this.SendRegionOccupiedMessage();
            return new List<IStackSequence>();
        }

        public virtual List<IStackSequence> OnRoundEnd(int round)
        {
            return new List<IStackSequence>();
        }

        /// <summary>
        /// Dead, flagged and already-activated actors cannot end their activation. In the last
        /// phase any other actor may; before that, only one that has moved.
        /// </summary>
        public virtual bool CanBeDoneWithActivation
        {
            get
            {
                if (this.IsDead || this.IsFlaggedForDeath || this.HasActivatedThisRound)
                {
                    return false;
                }
                if (this.Combat.TurnDirector.CurrentPhase == this.Combat.TurnDirector.LastPhase)
                {
                    return true;
                }
                return this.HasMovedThisRound;
            }
        }

        /// <summary>
        /// Plays the "done" voice line only when no voice queue is active and the actor has done
        /// nothing this round. The queue name includes the GUID, so each actor gets its own queue.
        /// </summary>
        public void PlayDoneVO()
        {
            if (!AudioEventManager.QueueActive && !this.HasActivatedThisRound && !this.HasMovedThisRound && !this.HasFiredThisRound && !this.HasHandledDeath)
            {
                string queueName = string.Format("Mech_Done_{0}", this.GUID);
                AudioEventManager.CreateVOQueue(queueName, -1f, null, null);
                AudioEventManager.QueueVOEvent(queueName, VOEvents.Mech_Done, this);
                AudioEventManager.StartVOQueue(1f);
            }
        }

        /// <summary>
        /// Calls OnActivationBegin first so begin effects apply even when the actor never acted. An
        /// actor that did not fire, sprint or attack braces; otherwise, if it did not move, the
        /// move phase is ended here. Returns the done sequence.
        /// </summary>
        public virtual IStackSequence DoneWithActor()
        {
            this.LogDoneWithUnit();
            this.OnActivationBegin(this.GUID, -1);
            if (!this.HasFiredThisRound && !this.HasSprintedThisRound && !this.IsAttacking)
            {
                this.ApplyBraced();
            }
            else if (!this.HasMovedThisRound)
            {
                this.OnMovePhaseComplete(null);
            }
            return this.GetDoneWithActorOrders();
        }

        public virtual IStackSequence GetDoneWithActorOrders()
        {
            return new DoneWithActorSequence(this);
        }

        public virtual void VentCoolant()
        {
        }

        /// <summary>
        /// Runs once per round; a second call returns at once. It records the phase modifier for
        /// next round, resets movement state when the actor stayed put, ends pilot and ability
        /// activation hooks, re-applies end-of-activation auras, tells the team, and refreshes
        /// visibility.
        /// </summary>
        public virtual void OnActivationEnd(string sourceID, int stackItemID)
        {
            attackLogger.LogDebug(string.Format("[OnActivationEnd] {1} {2} HasActivatedThisRound {0}", this.HasActivatedThisRound, this.UnitName, this.GUID));
            if (this.HasActivatedThisRound)
            {
                return;
            }
            this.LogActivationComplete();
            this.HasActivatedThisRound = true;
            this.IsCompletingActivation = false;
            this.IsAttacking = false;
            // Set overwrites whatever PhaseModifier held, so next round's BaseInitiative sees
            // PhaseModifierSelf plus 1 when prone. For example, a prone actor with
            // PhaseModifierSelf -1 carries 0. PhaseModifierSelf is then zeroed.
            if (this.IsProne)
            {
                this.StatCollection.Set<int>("PhaseModifier", 1 + this.statCollection.GetValue<int>("PhaseModifierSelf"));
            }
            else
            {
                this.StatCollection.Set<int>("PhaseModifier", this.statCollection.GetValue<int>("PhaseModifierSelf"));
            }
            this.StatCollection.Set<int>("PhaseModifierSelf", 0);
            if (!this.HasMovedThisRound)
            {
                this.DistMovedThisRound = 0f;
                this.JumpedLastRound = false;
                this.MeleeAttackedLastRound = false;
                this.SprintedLastRound = false;
                this.MovedLastRound = false;
            }
            Pilot pilot = this.GetPilot();
            if (pilot != null)
            {
                pilot.OnActivationEnd(sourceID, stackItemID);
            }
            this.ResetPathing(false);
            this.Combat.MessageCenter.PublishMessage(new ActorDeselectedMessage(this.GUID));
            AuraCache.UpdateAurasToActor(Combat.AllActors, this, this.CurrentPosition, EffectTriggerType.OnUnitActivationEnd, true);
            for (int i = 0; i < this.ComponentAbilities.Count; i++)
            {
                this.ComponentAbilities[i].OnActivationComplete(sourceID, stackItemID);
            }
            this.team.OnTurnActorActivationComplete(this.GUID, false);
            // An attack sequence still running with this attacker at activation end is logged as
            // an error; activation completes anyway.
            if (this.Combat.AttackDirector.IsAnyAttackSequenceActive && this.Combat.AttackDirector.GetAllAttackSequencesWithAttacker(this).Count > 0)
            {
                attackLogger.LogError("ERROR! There is an attack still active on the Attack Director.");
            }
            this.UpdateVisibilityCache(this.Combat.GetAllLivingCombatants());
        }

        /// <summary>
        /// Runs once per round, guarded by HasBegunActivation. It clears movement, guard, entrench,
        /// shadow and damage-since-activation state, re-applies the current design mask's sticky
        /// effect, and triggers begin-of-activation auras.
        /// </summary>
        public virtual void OnActivationBegin(string sourceID, int stackItemID)
        {
            if (!this.HasBegunActivation)
            {
                this.HasBegunActivation = true;
                this.DistMovedThisRound = 0f;
                this.JumpedLastRound = false;
                this.SprintedLastRound = false;
                this.MeleeAttackedLastRound = false;
                this.MovedLastRound = false;
                this.SensorShadowedLastRound = false;
                this.WasMeleedSinceLastActivation = false;
                this.ReceivedSolidDamageSinceLastActivation = false;
                this.RemoveGuarded();
                this.IsEntrenched = false;
                this.ApplyDesignMaskStickyEffect(this.occupiedDesignMask, stackItemID);
                AuraCache.UpdateAurasToActor(Combat.AllActors, this, this.CurrentPosition, EffectTriggerType.OnUnitActivationBegin, true);
            }
        }

        /// <summary>
        /// For a pilotable actor, a pending injury is turned into a damage type, one injury is
        /// applied, and a floatie and music cue follow. Zero injuries after that count as "injury
        /// ignored". An incapacitated pilot then flags and handles the actor's death. The pilot is
        /// assumed non-null when the actor is pilotable.
        /// </summary>
        public virtual void CheckPilotStatusFromAttack(string sourceID, int sequenceID, int stackItemID)
        {
            if (this.IsPilotable)
            {
                IStackSequence sequence = null;
                Pilot pilot = this.GetPilot();
                DamageType damageType = DamageType.Unknown;
                if (!pilot.IsIncapacitated && pilot.NeedsInjury)
                {
                    switch (pilot.InjuryReason)
                    {
                        case InjuryReason.AmmoExplosion:
                            damageType = DamageType.AmmoExplosion;
                            break;
                        case InjuryReason.HeadHit:
                            damageType = DamageType.HeadShot;
                            break;
                        case InjuryReason.Knockdown:
                            damageType = DamageType.Knockdown;
                            break;
                        case InjuryReason.SideTorsoDestroyed:
                            damageType = DamageType.SideTorso;
                            break;
                        default:
                            damageType = DamageType.Combat;
                            break;
                    }
                    pilot.InjurePilot(sourceID, stackItemID, 1, damageType, null, this.Combat.FindActorByGUID(sourceID));
                    if (!pilot.IsIncapacitated)
                    {
                        if (this.team.LocalPlayerControlsTeam)
                        {
                            AudioEventManager.PlayAudioEvent("audioeventdef_musictriggers_combat", "friendly_warrior_injured", null, null);
                        }
                        else
                        {
                            AudioEventManager.PlayAudioEvent("audioeventdef_musictriggers_combat", "enemy_warrior_injured", null, null);
                        }
                        // Injuries still at 0 right after InjurePilot means the injury did not
                        // stick, so "ignored" is shown instead of injured.
                        if (pilot.Injuries == 0)
                        {
                            sequence = new ShowActorInfoSequence(this, Localize.Strings.T("{0}: INJURY IGNORED", pilot.InjuryReasonDescription), FloatieMessage.MessageNature.PilotInjury, true);
                        }
                        else
                        {
                            sequence = new ShowActorInfoSequence(this, Localize.Strings.T("{0}: PILOT INJURED", pilot.InjuryReasonDescription), FloatieMessage.MessageNature.PilotInjury, true);
                            AudioEventManager.SetPilotVOSwitch(AudioSwitch_dialog_dark_light.dark, this);
                            AudioEventManager.PlayPilotVO(VOEvents.Pilot_TakeDamage, this, null, null, true);
                        }
                        this.Combat.MessageCenter.PublishMessage(new AddSequenceToStackMessage(sequence));
                    }
                    pilot.ClearNeedsInjury();
                }
                // This runs even when no injury was pending, so a pilot incapacitated earlier
                // still triggers death here. damageType is Unknown in that case.
                if (pilot.IsIncapacitated)
                {
                    this.FlagForDeath("Pilot Killed", DeathMethod.PilotKilled, damageType, 1, stackItemID, sourceID, false);
                    this.Combat.MessageCenter.PublishMessage(new AddSequenceToStackMessage(new ShowActorInfoSequence(this, Localize.Strings.T("PILOT INCAPACITATED!"), FloatieMessage.MessageNature.PilotInjury, true)));
                    this.HandleDeath(sourceID);
                }
            }
        }

        /// <summary>
        /// Deferring needs interleaved mode, an actor that has not begun activating, initiative
        /// equal to the current phase and not already the last phase, and an actor that is alive
        /// and not flagged.
        /// </summary>
        public virtual bool CanDeferUnit
        {
            get
            {
                if (!this.Combat.TurnDirector.IsInterleaved)
                {
                    return false;
                }
                if (this.HasBegunActivation)
                {
                    return false;
                }
                if (this.Initiative == this.Combat.TurnDirector.LastPhase)
                {
                    return false;
                }
                if (this.Initiative != this.Combat.TurnDirector.CurrentPhase)
                {
                    return false;
                }
                if (this.IsDead || this.IsFlaggedForDeath)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Jumps straight to PhaseAssault in interleaved mode and announces the change; an actor
        /// already there gets no message.
        /// </summary>
        public void ForceUnitToLastPhase()
        {
            if (this.Combat.TurnDirector.IsInterleaved && this.Initiative != this.Combat.Constants.Phase.PhaseAssault)
            {
                this.Initiative = this.Combat.Constants.Phase.PhaseAssault;
                this.Combat.MessageCenter.PublishMessage(new ActorPhaseInfoChanged(this.GUID));
            }
        }

        /// <summary>
        /// The delay effect and floatie apply whenever the game is interleaved, but Initiative
        /// moves only when it is below PhaseAssault. For example, initiative 3 becomes 4, while
        /// initiative already at PhaseAssault keeps its value yet still gets the effect.
        /// </summary>
        public void ForceUnitOnePhaseDown(string sourceID, int stackItemUID, bool addedBySelf)
        {
            if (this.Combat.TurnDirector.IsInterleaved)
            {
                MoraleConstantsDef moraleDef = this.Combat.Constants.GetActiveMoraleDef(this.Combat);
                this.CreateEffect(moraleDef.InitiativeDelayEffect, null, sourceID, stackItemUID, this);
                this.Combat.MessageCenter.PublishMessage(new FloatieMessage(this.GUID, this.GUID, "-1 INITIATIVE", FloatieMessage.MessageNature.Debuff));
                if (this.Initiative != this.Combat.Constants.Phase.PhaseAssault)
                {
                    this.Initiative += 1;
                    this.Combat.MessageCenter.PublishMessage(new ActorPhaseInfoChanged(this.GUID));
                }
            }
        }

        /// <summary>
        /// Moves the actor one phase earlier and records -1 on PhaseModifierSelf when the actor did
        /// it to itself, or on PhaseModifier otherwise. Nothing happens at PhaseSpecial.
        /// </summary>
        public void ForceUnitOnePhaseUp(string sourceID, int stackItemUID, bool addedBySelf)
        {
            if (this.Combat.TurnDirector.IsInterleaved && this.Initiative != this.Combat.Constants.Phase.PhaseSpecial)
            {
                this.Initiative -= 1;
                this.Combat.MessageCenter.PublishMessage(new ActorPhaseInfoChanged(this.GUID));
                this.Combat.MessageCenter.PublishMessage(new FloatieMessage(this.GUID, this.GUID, "+1 INITIATIVE", FloatieMessage.MessageNature.Debuff));
                string statName = addedBySelf ? "PhaseModifierSelf" : "PhaseModifier";
                this.StatCollection.ModifyStat<int>(sourceID, stackItemUID, statName, StatCollection.StatOperation.Int_Add, -1, -1, true);
            }
        }

        /// <summary>
        /// After CanDeferUnit passes, reserve abilities are applied, initiative moves later by the
        /// turn director's increment, and the team is told this activation is complete with true
        /// passed as its second argument. The actor still has not activated this round.
        /// </summary>
        public virtual bool DeferUnit()
        {
            if (!this.CanDeferUnit)
            {
                return false;
            }
            this.Combat.MessageCenter.PublishMessage(new FloatieMessage(this.GUID, this.GUID, "RESERVE", FloatieMessage.MessageNature.Buff));
            Pilot pilot = this.GetPilot();
            if (pilot != null)
            {
                pilot.ApplyReserveAbilities(this.GUID, 0);
            }
            this.LogDeferUnit();
            this.Initiative += this.Combat.TurnDirector.PhaseIncrement;
            this.Combat.MessageCenter.PublishMessage(new ActorDeselectedMessage(this.GUID));
            this.team.OnTurnActorActivationComplete(this.GUID, true);
            return true;
        }

        public abstract Localize.Text GetActorInfoFromVisLevel(VisibilityLevel visLevel);

        public abstract List<Localize.Text> GetWeaponNameStrings();

        public abstract void TakeWeaponDamage(WeaponHitInfo hitInfo, int hitLocation, BattleTech.Weapon weapon, float damageAmount, float directStructureDamage, int hitIndex, DamageType damageType);

        public abstract void ResolveWeaponDamage(WeaponHitInfo hitInfo);

        public abstract void ResolveWeaponDamage(WeaponHitInfo hitInfo, Weapon weapon, MeleeAttackType meleeAttackType);

        /// <summary>
        /// Applies the actor's own reductions through GetReducedDamage first, then multiplies by
        /// the design mask's all-damage multiplier and its multiplier for the weapon category's
        /// design-mask string. For example, 40 after reduction with a mask all-damage multiplier of
        /// 0.9 and a ballistic multiplier of 1 gives 36. Without a mask the reduced value is
        /// returned.
        /// </summary>
        public float GetAdjustedDamage(float incomingDamage, WeaponCategoryValue weaponCategoryValue, DesignMaskDef designMask, LineOfFireLevel lofLevel, bool doLogging = false)
        {
            float reducedDamage = this.GetReducedDamage(incomingDamage, weaponCategoryValue, lofLevel, doLogging);
            if (designMask == null)
            {
                return reducedDamage;
            }
            float multiplier = 1f;
            float previousMultiplier = multiplier;
            string source = null;
            multiplier *= designMask.allDamageTakenMultiplier;
            string logMessage = string.Empty;
            if (doLogging && damageLogger.IsLogEnabled && !Mathf.Approximately(previousMultiplier, multiplier))
            {
                source = string.Format("{0}'s allDamageTakenMultiplier", designMask.Description.Name);
                logMessage = this.BuildLogMessage(string.Format("!!! Damage Multiplier (part two) now {0} from {1}", multiplier, source));
                damageLogger.Log(logMessage);
            }
            previousMultiplier = multiplier;
            if (!string.IsNullOrEmpty(weaponCategoryValue.DesignMaskString))
            {
                switch (weaponCategoryValue.DesignMaskString)
                {
                    case "Support":
                        multiplier *= designMask.antipersonnelDamageTakenMultiplier;
                        source = string.Format("{0}'s DamageReductionMultiplierAntipersonnel", designMask.Description.Name);
                        break;
                    case "Ballistic":
                        multiplier *= designMask.ballisticDamageTakenMultiplier;
                        source = string.Format("{0}'s DamageReductionMultiplierBallistic", designMask.Description.Name);
                        break;
                    case "Energy":
                        multiplier *= designMask.energyDamageTakenMultiplier;
                        source = string.Format("{0}'s DamageReductionMultiplierEnergy", designMask.Description.Name);
                        break;
                    case "Melee":
                        source = string.Format("{0}'s DamageReductionMultiplierMelee", designMask.Description.Name);
                        break;
                    case "Missile":
                        multiplier *= designMask.missileDamageTakenMultiplier;
                        source = string.Format("{0}'s DamageReductionMultiplierMissile", designMask.Description.Name);
                        break;
                }
            }
            if (doLogging && damageLogger.IsLogEnabled && !Mathf.Approximately(previousMultiplier, multiplier))
            {
                logMessage = this.BuildLogMessage(string.Format("!!! Damage Multiplier (part two) now {0} from {1}", multiplier, source));
                damageLogger.Log(logMessage, this.GameRep);
            }
            return reducedDamage * multiplier;
        }

        public virtual float GetAdjustedDamageForMelee(float incomingDamage, WeaponCategoryValue weaponCategoryValue)
        {
            return incomingDamage;
        }

        /// <summary>
        /// Multiplies the all-damage stat, the weapon category's own reduction stat, and a
        /// line-of-fire resistance for blocked or obstructed shots. Example: 100 damage with stats
        /// 0.8 and 0.5 on a clear shot gives 40. Clear lines of fire add no factor.
        /// </summary>
        private float GetReducedDamage(float incomingDamage, WeaponCategoryValue weaponCategoryValue, LineOfFireLevel lofLevel, bool doLogging)
        {
            float previousMultiplier = 1f;
            float multiplier = this.StatCollection.GetValue<float>("DamageReductionMultiplierAll");
            if (doLogging && damageLogger.IsLogEnabled && !Mathf.Approximately(multiplier, previousMultiplier))
            {
                string text = this.BuildLogMessage(string.Format("!!! Damage Multiplier now {0} from DamageReductionMultiplierAll", multiplier));
                damageLogger.Log(text, this.GameRep);
            }
            previousMultiplier = multiplier;
            if (!string.IsNullOrEmpty(weaponCategoryValue.DamageReductionMultiplierStat))
            {
                multiplier *= this.StatCollection.GetValue<float>(weaponCategoryValue.DamageReductionMultiplierStat);
            }
            if (doLogging && damageLogger.IsLogEnabled && !Mathf.Approximately(multiplier, previousMultiplier))
            {
                string text = this.BuildLogMessage(string.Format("!!! Damage Multiplier now {0} from {1}", multiplier, weaponCategoryValue.Name));
                damageLogger.Log(text, this.GameRep);
            }
            previousMultiplier = multiplier;
            switch (lofLevel)
            {
                case LineOfFireLevel.LOFBlocked:
                    multiplier *= this.Combat.Constants.ToHit.DamageResistanceIndirectFire;
                    break;
                case LineOfFireLevel.LOFObstructed:
                    multiplier *= this.Combat.Constants.ToHit.DamageResistanceObstructed;
                    break;
            }
            if (doLogging && damageLogger.IsLogEnabled && !Mathf.Approximately(multiplier, previousMultiplier))
            {
                string text = this.BuildLogMessage(string.Format("!!! Damage Multiplier now {0} from {1}", multiplier, lofLevel.ToString()));
                damageLogger.Log(text, this.GameRep);
            }
            // Only a negative product is clamped to 0; a product above 1 is allowed through.
            if (multiplier < 0f)
            {
                multiplier = 0f;
                if (doLogging && damageLogger.IsLogEnabled)
                {
                    string text = this.BuildLogMessage("!!! Damage Multiplier clamped to zero.");
                    damageLogger.Log(text, this.GameRep);
                }
            }
            return incomingDamage * multiplier;
        }

        /// <summary>
        /// The base actor never dodges: CheckDodge returns false, CanDodge false and DodgeChance 0.
        /// </summary>
        public bool CheckDodge(AbstractActor attacker, Weapon weapon, WeaponHitInfo hitInfo, int hitIndex, bool isPrecisionStrike)
        {
            return false;
        }

        public virtual bool CanDodge
        {
            get { return false; }
        }

        public float DodgeChance(AbstractActor attacker, Weapon weapon)
        {
            return 0f;
        }

        /// <summary>
        /// Flags armor damage on the running attack sequence, and also flags low armor when the
        /// location falls below the threshold fraction of its maximum. For example, with max 100
        /// and threshold 0.3, anything under 30 counts. The attacker's pilot is credited with the
        /// damage.
        /// </summary>
        protected void OnArmorDamaged(int armorLocation, WeaponHitInfo hitInfo, float amount)
        {
            AttackDirector.AttackSequence sequence = this.Combat.AttackDirector.GetAttackSequence(hitInfo.attackSequenceId);
            if (sequence != null)
            {
                sequence.FlagArmorDamage(this.GUID, amount);
                if (this.ArmorForLocation(armorLocation) < this.MaxArmorForLocation(armorLocation) * this.Combat.Constants.ResolutionConstants.LowArmorThreshold)
                {
                    sequence.FlagLowArmorStruck(this.GUID);
                }
            }

            AbstractActor attackerCombatant = this.Combat.FindActorByGUID(hitInfo.attackerId);
            if (attackerCombatant != null)
            {
                Pilot attackerPilot = attackerCombatant.GetPilot();
                if (attackerPilot != null)
                {
                    attackerPilot.LogArmorDamageInflicted(amount, hitInfo.stackItemUID, hitInfo.attackerId);
                }
            }
        }

        /// <summary>
        /// Flags structure damage on the sequence and credits the attacker's pilot; unlike armor,
        /// there is no low threshold.
        /// </summary>
        protected void OnStructureDamaged(WeaponHitInfo hitInfo, float amount)
        {
            AttackDirector.AttackSequence sequence = this.Combat.AttackDirector.GetAttackSequence(hitInfo.attackSequenceId);
            if (sequence != null)
            {
                sequence.FlagStructureDamage(this.GUID, amount);
            }

            AbstractActor attackerCombatant = this.Combat.FindActorByGUID(hitInfo.attackerId);
            if (attackerCombatant != null)
            {
                Pilot attackerPilot = attackerCombatant.GetPilot();
                if (attackerPilot != null)
                {
                    attackerPilot.LogStructureDamageInflicted(amount, hitInfo.stackItemUID, hitInfo.attackerId);
                }
            }
        }

        public virtual bool CheckForInstability()
        {
            return false;
        }

        public virtual void HandleKnockdown(int previousStackID, string sourceID, Vector2 attackDirection, SequenceFinished fallSequenceCompletedCallback)
        {
        }

        /// <summary>
        /// Every resolved attack sequence spends one evasive pip. The floatie appears only when a
        /// pip was actually spent on a living actor. If the sequence did damage, OnDamaged effects
        /// fire and melee hits may push the actor later in the phase order.
        /// </summary>
        public virtual void ResolveAttackSequence(string sourceID, int sequenceID, int stackItemID, AttackDirection attackDirection)
        {
            // Consume any evasive pips this unit has left

            int beforeConsumption = this.EvasivePipsCurrent;
            this.ConsumeEvasivePip();
            if (this.EvasivePipsCurrent < beforeConsumption && !this.IsDead && !this.IsFlaggedForDeath)
            {
                this.Combat.MessageCenter.PublishMessage(new FloatieMessage(this.GUID, this.GUID, "-1 EVASION", FloatieMessage.MessageNature.Debuff));
            }

            AttackDirector.AttackSequence attackSequence = this.Combat.AttackDirector.GetAttackSequence(sequenceID);
            if (attackSequence != null)
            {
                // Sequences that did no damage to this actor stop here, so neither OnDamaged
                // effects nor melee push-back apply to a miss.
                if (!attackSequence.GetAttackDidDamage(this.GUID))
                {
                    return;
                }
                List<Effect> allEffectsTargeting = this.Combat.EffectManager.GetAllEffectsTargeting(this);
                List<Effect> onDamagedEffects = allEffectsTargeting.FindAll(
                    // do we trigger on actor being attacked?
                    (Effect x) => x.EffectData.targetingData.effectTriggerType == EffectTriggerType.OnDamaged);
                for (int i = 0; i < onDamagedEffects.Count; i++)
                {
                    onDamagedEffects[i].OnEffectTakeDamage(attackSequence.attacker, this);
                }

                if (attackSequence.isMelee)
                {
                    // The attacker's MeleeHitPushBackPhases stat sets how many single-phase delays
                    // apply. For example, 2 calls ForceUnitOnePhaseDown twice, each adding a delay
                    // effect.
                    int pushBackPhases = attackSequence.attacker.StatCollection.GetValue<int>("MeleeHitPushBackPhases");
                    if (pushBackPhases > 0)
                    {
                        for (int i = 0; i < pushBackPhases; i++)
                        {
                            this.ForceUnitOnePhaseDown(sourceID, stackItemID, false);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Plays the eject effects unless silent, ejects the pilot, then flags and handles death
        /// with this actor as the source. Without a pilot nothing happens.
        /// </summary>
        public virtual void EjectPilot(string sourceID, int stackItemID, DeathMethod deathMethod, bool isSilent)
        {
            Pilot pilot = this.GetPilot();
            if (pilot != null)
            {
                bool ejectedBefore = pilot.HasEjected;
                if (!isSilent)
                {
                    PilotableActorRepresentation pilotableRep = this.GameRep as PilotableActorRepresentation;
                    if (pilotableRep != null)
                    {
                        pilotableRep.PlayEjectFX();
                    }
                }
                pilot.EjectPilot(sourceID, stackItemID);
                this.FlagForDeath("Ejection", deathMethod, DamageType.Unknown, 1, stackItemID, this.GUID, isSilent);
                this.HandleDeath(this.GUID);
                // The ejection has happened: reported once (a pilot already out, ejected again by a later
                // message, reports nothing).
                if (!ejectedBefore)
                {
                    this.Combat.MessageCenter.PublishMessage(new ActorEjectedMessage(sourceID, this.GUID));
                }
            }
        }

        public virtual void ApplyMoraleDefendEffects(string sourceID, int stackItemID)
        {
        }

        /// <summary>
        /// Logs and sets the flag only on the first call; later calls do nothing.
        /// </summary>
        public virtual void FlagForKnockdown()
        {
            if (!_flaggedForKnockdown)
            {
                string text = this.BuildLogMessage(string.Format("{0} FLAGGED FOR KNOCKDOWN! ", this.LogDisplayName));
                attackLogger.Log(text, this.GameRep);
                _flaggedForKnockdown = true;
            }
        }

        /// <summary>
        /// Only the first call records reason, method and location. A pilot who is not
        /// incapacitated, in a non-turret unit, is hurt according to the death method: maximum
        /// injury for center-torso loss, one injury for ammo explosion or leg loss. A different
        /// actor named as attacker is credited with the kill.
        /// </summary>
        public virtual void FlagForDeath(string reason, DeathMethod deathMethod, DamageType damageType, int location, int stackItemID, string attackerID, bool isSilent)
        {
            if (!_flaggedForDeath)
            {
                string text = this.BuildLogMessage(string.Format("{0} FLAGGED FOR DEATH! Reason: {1}", this.LogDisplayName, reason));
                attackLogger.Log(text, this.GameRep);
                _flaggedForDeath = true;
                _deathMethod = deathMethod;
                _deathLocation = location;
                Pilot pilot = this.GetPilot();

                if (pilot != null && !pilot.IsIncapacitated && this.UnitType != UnitType.Turret)
                {
                    if (deathMethod == DeathMethod.CenterTorsoDestruction)
                    {
                        pilot.MaxInjurePilot(this.Combat.Constants, attackerID, stackItemID, damageType, null, this.Combat.FindActorByGUID(attackerID));
                    }
                    else if (deathMethod == DeathMethod.AmmoExplosion)
                    {
                        pilot.InjurePilot(attackerID, stackItemID, 1, DamageType.AmmoExplosion, null, null);
                        this.Combat.MessageCenter.PublishMessage(new AddSequenceToStackMessage(new ShowActorInfoSequence(this, "PILOT INJURED", FloatieMessage.MessageNature.PilotInjury, false)));

                    }
                    else if (deathMethod == DeathMethod.LegDestruction)
                    {
                        // For leg destruction, the caller's damage type is kept only when the
                        // actor caused its own death. Injuries from another attacker count as
                        // combat damage.
                        pilot.InjurePilot(attackerID, stackItemID, 1, (attackerID == this.GUID) ? damageType : DamageType.Combat, null, this.Combat.FindActorByGUID(attackerID));
                        this.Combat.MessageCenter.PublishMessage(new AddSequenceToStackMessage(new ShowActorInfoSequence(this, "PILOT INJURED", FloatieMessage.MessageNature.PilotInjury, false)));

                    }
                }

                // Tell the killer about the kill.
                AbstractActor killer = this.Combat.FindActorByGUID(attackerID);
                // The kill is credited only to another actor, so a self-caused death gives no kill
                // and an unknown attacker GUID is skipped.
                if (killer != null && killer != this)
                {
                    Pilot killerPilot = killer.GetPilot();
                    if (killerPilot != null)
                    {
                        if (this.UnitType == UnitType.Mech)
                        {
                            killerPilot.LogMechKillInflicted(stackItemID, attackerID);
                        }
                        else
                        {
                            killerPilot.LogOtherKillInflicted(stackItemID, attackerID);
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Both despawn methods count as despawned. HandleDeath uses this to publish a despawn
        /// message instead of a destroyed message.
        /// </summary>
        public bool WasDespawned
        {
            get { return DeathMethod == DeathMethod.DespawnedNoMessage || DeathMethod == DeathMethod.DespawnedEscaped; }
        }

        public bool WasEjected
        {
            get { return DeathMethod == DeathMethod.PilotEjection || DeathMethod == DeathMethod.PilotEjectionActorDisabled || DeathMethod == DeathMethod.PilotEjectionNoMessage; }
        }

        /// <summary>
        /// Runs once, and only after FlagForDeath. It announces despawn or destruction, cancels
        /// this actor's auras, updates every living actor's visibility of it, clears its pathing
        /// footprint, and lets the turn director check whether the team has units left.
        /// </summary>
        public virtual void HandleDeath(string attackerGUID)
        {
            if (this.IsFlaggedForDeath && !this.HasHandledDeath)
            {
                this._hasHandledDeath = true;
                if (this.WasDespawned)
                {
                    this.Combat.MessageCenter.PublishMessage(new ActorDespawnedMessage(attackerGUID, this.GUID));
                }
                else
                {
                    this.Combat.MessageCenter.PublishMessage(new ActorDestroyedMessage(attackerGUID, this.GUID));
                }
                this.CancelCreatedEffects();
                List<ICombatant> allLivingCombatants = this.Combat.GetAllLivingCombatants();
                this.UpdateVisibilityCacheForDeadUnit(allLivingCombatants);
                this.RebuildPathingForNoMovement();
                this.Combat.TurnDirector.CheckAndFixNoUnitsCondition(this.team.GUID);
            }
        }

        /// <summary>
        /// Re-evaluates this actor's auras with the OnDamaged trigger against every actor;
        /// HandleDeath calls it once the actor has been flagged for death.
        /// </summary>
        public virtual void CancelCreatedEffects()
        {
            AuraCache.UpdateAurasToActor(Combat.AllActors, this, currentPosition, EffectTriggerType.OnDamaged, true);
        }

        public virtual void RestartCreatedEffects()
        {
            AuraCache.UpdateAurasToActor(Combat.AllActors, this, currentPosition, EffectTriggerType.OnDamaged, true);
        }

        /// <summary>
        /// Publishes a recompute request for a square extending twice the radius each way in the XZ
        /// plane. For example, radius 5 at (100, y, 50) covers x 90..110 and z 40..60. As the
        /// sender, this actor is not reset by its own non-empty request.
        /// </summary>
        public void RebuildPathingForNoMovement()
        {
            List<Rect> regions = new List<Rect>();

            float dist = Radius * 2.0f;

            regions.Add(Rect.MinMaxRect((CurrentPosition.x - dist),
                          (CurrentPosition.z - dist), (CurrentPosition.x + dist), (CurrentPosition.z + dist)));

            Combat.MessageCenter.PublishMessage(new RecomputePathingMessage(this.GUID, regions));
        }

        /// <summary>
        /// Must stay in step with Save: tags, uid string, stats, one int, four bools, team string,
        /// two position and rotation pairs, then one final bool.
        /// </summary>
        public virtual int Size()
        {
            return 0 + (this.encounterTags.Size()) + ZENVORIA.Util.Serialization.StorageSpaceString(this.internalUid) +
                this.statCollection.Size() + ZENVORIA.Util.Serialization.STORAGE_SPACE_INT + ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL +
                ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL + ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL +
                ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL +
                ZENVORIA.Util.Serialization.StorageSpaceString(this._teamId) + ZENVORIA.Util.Serialization.STORAGE_SPACE_VECTOR3 + ZENVORIA.Util.Serialization.STORAGE_SPACE_QUATERNION +
                ZENVORIA.Util.Serialization.STORAGE_SPACE_VECTOR3 + ZENVORIA.Util.Serialization.STORAGE_SPACE_QUATERNION + ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL;
        }

        public virtual bool ShouldSave()
        {
            return true;
        }

        /// <summary>
        /// Load reads the fields in exactly this order, so any field added here must be added at
        /// the same spot in Load and counted in Size.
        /// </summary>
        public virtual void Save(SerializationStream stream)
        {
            this.encounterTags.Save(stream);
            stream.PutString(this.internalUid);
            this.statCollection.Save(stream);
            stream.PutInt(this.Initiative);
            stream.PutBool(this.IsInterruptActor);
            stream.PutBool(this.HasActivatedThisRound);
            stream.PutBool(this._flaggedForDeath);
            stream.PutBool(this._hasHandledDeath);
            stream.PutString(this.TeamId);
            stream.PutVector3(this.CurrentPosition);
            stream.PutQuaternion(this.CurrentRotation);
            stream.PutVector3(this.previousPosition);
            stream.PutQuaternion(this.previousRotation);
            stream.PutBool(this.isPilotable);
        }

        /// <summary>
        /// Sets fields directly, bypassing setters, so the shutdown and movement side effects do
        /// not run during a load.
        /// </summary>
        public virtual void Load(SerializationStream stream)
        {
            this.encounterTags.Load(stream);
            this.internalUid = stream.GetString();
            this.statCollection.Load(stream);
            this.Initiative = stream.GetInt();
            this.IsInterruptActor = stream.GetBool();
            this.HasActivatedThisRound = stream.GetBool();
            this._flaggedForDeath = stream.GetBool();
            this._hasHandledDeath = stream.GetBool();
            this._teamId = stream.GetString();
            this.currentPosition = stream.GetVector3();
            this.currentRotation = stream.GetQuaternion();
            this.previousPosition = stream.GetVector3();
            this.previousRotation = stream.GetQuaternion();
            this.isPilotable = stream.GetBool();

        }

        /// <summary>
        /// Only the tag set needs post-load work here.
        /// </summary>
        public virtual void LoadComplete()
        {
            this.encounterTags.LoadComplete();
        }

        public virtual string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<AbstractActor>(this);
        }

        /// <summary>
        /// Ammo links are not part of the JSON, so weapons are relinked to the ammo boxes right
        /// after deserializing.
        /// </summary>
        public virtual void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<AbstractActor>(this, json);
            this.AssignAmmoToWeapons();
        }

        public virtual string GenerateJSONTemplate()
        {
            return JSONSerializationUtility.ToJSON<AbstractActor>(this);
        }

        public virtual TaggedObjectType Type
        {
            get { return TaggedObjectType.Unit; }
        }

        public string GUID
        {
            get { return this.internalUid; }
            set { this.internalUid = value; }
        }

        /// <summary>
        /// Falls back to "???" when the unit has no description, so log text never receives a null
        /// name.
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (this.Description == null)
                {
                    return "???";
                }
                return this.Description.Name;
            }
        }

        public string LogDisplayName
        {
            get { return string.Format("{0} ({1})", this.DisplayName, this.GUID); }
        }

        /// <summary>
        /// Returns a new set holding the encounter tags merged with the static tags, so callers may
        /// change it freely.
        /// </summary>
        public ZENVORIA.Collections.TagSet GetTags()
        {
            ZENVORIA.Collections.TagSet tagSet = new ZENVORIA.Collections.TagSet(this.encounterTags);
            tagSet.UnionWith(this.GetStaticUnitTags());
            return tagSet;
        }

        public abstract ZENVORIA.Collections.TagSet GetStaticUnitTags();

        public virtual float MaxSpeed { get { return 0f; } }
        #region Activation Helpers 
        // REGION ++++++++++++++++++++++++++++++++++++++
        // Activation Helpers listed here:
        public virtual int MaxTargets
        {
            get
            {
                // Pilotable actors with a pilot take the pilot's limit; anything else may engage
                // one target.
                if (this.IsPilotable)
                {
                    Pilot pilot = this.GetPilot();
                    if (pilot != null)
                    {
                        return pilot.MaxTargets;
                    }
                }
                return 1;
            }
        }

        public bool IsPilotable
        {
            get { return this.isPilotable; }
        }

        /// <summary>
        /// Written by Save/Load and the save game. GetPilot is consulted only when this is true, in
        /// the morale, stat lookup, max target and pilot status paths.
        /// </summary>
        [JsonSerialized]
        [SerializableMember(SerializationTarget.SaveGame)]
        protected bool isPilotable;

        /// <summary>
        /// Created as a do-nothing tree on a fresh start, replaced by SetBehaviorTree, and saved
        /// through Dehydrate/Hydrate. Lance, alert and AI-order code all read it.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public BehaviorTree BehaviorTree;

        /// <summary>
        /// The base actor has no pilot. Every pilot-dependent getter treats that as "no pilot".
        /// </summary>
        public virtual Pilot GetPilot()
        {
            return null;
        }

        /// <summary>
        /// Only the four known weight classes get an abbreviation; any other value reads "ERROR".
        /// </summary>
        public static string GetStringForWeightClass(WeightClass wc)
        {
            switch (wc)
            {
                case WeightClass.ASSAULT:
                    return "ASLT";
                case WeightClass.HEAVY:
                    return "HVY";
                case WeightClass.MEDIUM:
                    return "MED";
                case WeightClass.LIGHT:
                    return "LT";
            }
            return "ERROR";
        }

        #endregion // END Activation Helpers
        // REGION +++++++++++++++++++++++++++++++++++++++


        // Issue AI orders to the unit
        public void IssueAIOrder(AIOrder order)
        {
            // The order reaches the tree in place first. A SetBehaviorTree order then swaps in a
            // new tree, so the order itself went to the tree being replaced.
            this.BehaviorTree.IssueAIOrder(order);

            if (order.OrderType == AIOrder.OrderTypeEnum.SetBehaviorTree)
            {
                SetBehaviorTreeAIOrder setOrder = order as SetBehaviorTreeAIOrder;
                this.SetBehaviorTree(setOrder.BehaviorTreeID);
            }

            // The exclusion list is created on first use and only ever grows. The influence weight
            // is overwritten by each order, so the latest order's weight applies to every excluded
            // region.
            if (order.OrderType == AIOrder.OrderTypeEnum.AddRegionToExclusionList)
            {
                AddRegionToExclusionListAIOrder setOrder = order as AddRegionToExclusionListAIOrder;
                if (this.BehaviorTree.ExcludedRegionGUIDs == null)
                {
                    this.BehaviorTree.ExcludedRegionGUIDs = new List<string>();
                }
                this.BehaviorTree.ExcludedRegionGUIDs.Add(setOrder.RegionGUID);
                this.BehaviorTree.unitBehaviorVariables.SetVariable(BehaviorVariableName.Float_ExcludedRegionWeight, new BehaviorVariableValue(setOrder.InfluenceWeight));
            }
        }

        /// <summary>
        /// Replaces the exclusion list with an empty one after resetting the variables, so old
        /// region exclusions do not survive.
        /// </summary>
        public void ResetBehaviorVariables()
        {
            this.BehaviorTree.unitBehaviorVariables.Reset();
            this.BehaviorTree.ExcludedRegionGUIDs = new List<string>();
        }

        // Swap the behavior tree on a unit
        public void SetBehaviorTree(BehaviorTreeIDEnum behaviorTreeID)
        {
            // Builds a new tree for this actor; the old tree and its variables are not carried
            // over.
            this.BehaviorTree = BehaviorTreeFactory.MakeBehaviorTree(this.Combat.BattleTechGame, this, behaviorTreeID);
        }

        public void AddTargetPriorityRecord(ITargetPriorityRecord targetPriorityRecord)
        {
            this.BehaviorTree.unitBehaviorVariables.TargetPriorityRecords.Add(targetPriorityRecord);
        }

        /// <summary>
        /// Adds the GUID of every actor matching each tag set in the scope. It does not check for
        /// duplicates, so an actor matched by several tag sets is added once per match.
        /// </summary>
        private void addUnitsMatchingBehaviorVariableScopesMagicKnowledgeTagSets(List<string> guidsList, BehaviorVariableScope scope)
        {
            for (int i = 0; i < scope.MagicKnowledgeTagSets.Count; i++)
            {
                TagSetAndMatchAllFlag magicKnowledgeTagSetAndMatchAllFlag = scope.MagicKnowledgeTagSets[i];
                List<AbstractActor> allActors = this.Combat.AllActors;
                for (int j = 0; j < allActors.Count; j++)
                {
                    AbstractActor unit = allActors[j];
                    if (magicKnowledgeTagSetAndMatchAllFlag.MatchesUnit(unit))
                    {
                        guidsList.Add(unit.GUID);
                    }
                }
            }
        }

        /// <summary>
        /// Gathers unit-level GUIDs, then lance and team GUIDs without repeats, and adds tag-set
        /// matches from each of the three scopes. Lance and team scopes are skipped when the actor
        /// has none.
        /// </summary>
        public List<string> GetMagicallyVisibleUnitGUIDs()
        {
            List<string> units = new List<string>(this.BehaviorTree.unitBehaviorVariables.MagicKnowledgeTargetGUIDs);

            // unit-scope
            addUnitsMatchingBehaviorVariableScopesMagicKnowledgeTagSets(units, this.BehaviorTree.unitBehaviorVariables);


            // lance-scope
            if (this.lance != null)
            {
                List<string> lanceMagicKnowledgeTargetGUIDs = this.lance.BehaviorVariables.MagicKnowledgeTargetGUIDs;
                for (int i = 0; i < lanceMagicKnowledgeTargetGUIDs.Count; i++)
                {
                    string guid = lanceMagicKnowledgeTargetGUIDs[i];
                    if (!units.Contains(guid))
                    {
                        units.Add(guid);
                    }
                }
                addUnitsMatchingBehaviorVariableScopesMagicKnowledgeTagSets(units, this.lance.BehaviorVariables);
            }

            // now, the team one
            if (this.team != null)
            {
                List<string> teamMagicKnowledgeTargetGUIDs = this.team.BehaviorVariables.MagicKnowledgeTargetGUIDs;
                for (int i = 0; i < teamMagicKnowledgeTargetGUIDs.Count; i++)
                {
                    string guid = teamMagicKnowledgeTargetGUIDs[i];
                    if (!units.Contains(guid))
                    {
                        units.Add(guid);
                    }
                }
                addUnitsMatchingBehaviorVariableScopesMagicKnowledgeTagSets(units, this.team.BehaviorVariables);
            }

            return units;
        }

        /// <summary>
        /// Adds both radii to the base melee distance. For example, a base of 10 with radii 5 and 5
        /// gives 20.
        /// </summary>
        public static float GetMeleeDistance(AbstractActor source, AbstractActor target)
        {
            return source.Combat.Constants.MoveConstants.MeleeDistance + (source != null ? source.Radius : 0f) + (target != null ? target.Radius : 0f);
        }

        /// <summary>
        /// Prefixes messages with "Actor", the display name and the GUID, the shared format for the
        /// actor's log output.
        /// </summary>
        public string BuildLogMessage(string message)
        {
            return string.Format("Actor {0} - {1}", this.LogDisplayName, message);
        }

        public virtual void SecondaryInit()
        {
        }

        /// <summary>
        /// The save-init step only re-initializes the behavior tree when one exists.
        /// </summary>
        public virtual void InitFromSave(DataManager dataManager)
        {
            if (this.BehaviorTree != null)
            {
                this.BehaviorTree.InitFromSave();
            }
        }

        /// <summary>
        /// Restores runtime state from the save mirrors. Combat is set first because BaseInitiative
        /// reads it later. The team is resolved before the lance, because the lance is looked up
        /// from the team. Weapons, ammo boxes and jumpjets are added to allComponents, and an
        /// invalid initiative falls back to BaseInitiative.
        /// </summary>
        public virtual void Hydrate(SerializableReferenceContainer references, CombatGameState loadedState)
        {
            this.Combat = loadedState;
            this._isShutDown = this.underscoreIsShutDown;
            this._lanceId = this.underscoreLanceID;
            this._spawnerId = this.underscoreSpawnerID;
            this._teamId = this.underscoreTeamID;
            this._team = references.GetItem<Team>(this, "_team");
            // The lance lookup dereferences the team, so the team must be resolvable from the
            // references for this step.
            this._lance = this._team.GetLanceByUID(this._lanceId);

            this._hasHandledDeath = this.serializableHasHandledDeath;
            this._deathLocation = this.serializableDeathLocation;
            this._deathMethod = this.serializableDeathMethod;


            // Stat history is hydrated and then handed to the stat collection to replace its own
            // history with the saved one.
            if (this.serializedStatHistory != null)
            {
                this.serializedStatHistory.Hydrate(this.statCollection);
                this.statCollection.OverrideHistoryFromSave(serializedStatHistory);
            }

            if (this.BehaviorTree != null)
            {
                this.BehaviorTree.Hydrate(loadedState, references);
            }

            // Each component list is resolved from the references by the name Dehydrate used.
            // "Weapons", "AmmoBox", "JumpJets" and "ImaginaryLaser" must match on both sides.
            this.weapons = references.GetItemList<Weapon>(this, "Weapons");
            foreach (Weapon weapon in this.Weapons)
            {
                weapon.Hydrate(references);
                this.allComponents.Add(weapon);

            }
            this.ammoBoxes = references.GetItemList<AmmunitionBox>(this, "AmmoBox");
            foreach (AmmunitionBox ammoBox in this.ammoBoxes)
            {
                ammoBox.Hydrate(references);
                this.allComponents.Add(ammoBox);

            }
            this.jumpjets = references.GetItemList<Jumpjet>(this, "JumpJets");
            foreach (Jumpjet jump in this.jumpjets)
            {
                jump.Hydrate(references);
                this.allComponents.Add(jump);
            }

            this.ImaginaryLaserWeapon = references.GetItem<Weapon>(this, "ImaginaryLaser");
            if (this.ImaginaryLaserWeapon != null)
            {
                this.ImaginaryLaserWeapon.Hydrate(references);
            }

            if (this.CustomHeraldryDef != null)
                this.CustomHeraldryDef.RequestResources(loadedState.DataManager, null);

            if (!HasValidInitiative)
            {
                logger.LogError(string.Format("Loading an AbstractActor of type {0} with an invalid initiative of {1}, Reverting to BaseInitiative",
                 this.ClassName, this.Initiative));
             this.Initiative = this.BaseInitiative;
            }

            // Guarantees a non-null list for InitAbilities when the save had no stored ability
            // states.
            if (this.LoadedComponentAbilityStates == null)
            {
                this.LoadedComponentAbilityStates = new List<AbilityStateInfo>();
            }
        }

        /// <summary>
        /// A save-only copy of the stat history, taken in Dehydrate and applied back in Hydrate.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        private StatHistory serializedStatHistory;

        /// <summary>
        /// Copies the live private fields into their save mirrors, stores the team and component
        /// lists in the reference container, and snapshots each component ability's state for
        /// InitAbilities. An invalid initiative is logged but still saved.
        /// </summary>
        public virtual void Dehydrate(SerializableReferenceContainer references)
        {
            this.serializedStatHistory = this.statCollection.History;
            this.serializedStatHistory.Dehydrate();

            this.underscoreIsShutDown = _isShutDown;
            this.underscoreLanceID = _lanceId;
            this.underscoreSpawnerID = _spawnerId;
            this.underscoreTeamID = _teamId;

            this.serializableHasHandledDeath = this.HasHandledDeath;
            this.serializableDeathLocation = this._deathLocation;
            this.serializableDeathMethod = this._deathMethod;

            references.AddItem<Team>(this, "_team", this._team);

            if (this.BehaviorTree != null)
            {
                this.BehaviorTree.Dehydrate(references);
            }

            references.AddItemList<Weapon>(this, "Weapons", this.weapons);
            references.AddItemList<AmmunitionBox>(this, "AmmoBox", this.ammoBoxes);
            references.AddItemList<Jumpjet>(this, "JumpJets", this.jumpjets);
            references.AddItem<Weapon>(this, "ImaginaryLaser", this.ImaginaryLaserWeapon);

            // The snapshot replaces any earlier list, so it reflects the abilities present at save
            // time.
            this.LoadedComponentAbilityStates = new List<AbilityStateInfo>();
            foreach(Ability ability in this.ComponentAbilities)
            {
                AbilityStateInfo storedAbilityState = new AbilityStateInfo(ability);
                this.LoadedComponentAbilityStates.Add(storedAbilityState);
            }

            if (!HasValidInitiative)
            {
                logger.LogError(string.Format("Saving an AbstractActor of type {0} with an invalid initiative of {1}",
                    this.ClassName, this.Initiative));
            }

        }

        /// <summary>
        /// The flat list of every component. Hydrate appends weapons, ammo boxes and jumpjets here,
        /// and InitAbilities, status-effect collection and shutdown cleanup all iterate it. It is
        /// excluded from JSON.
        /// </summary>
        [JsonIgnore]
        public List<MechComponent> allComponents = new List<MechComponent>();


        /// <summary>
        /// Saved as its own list and resolved by name in Hydrate. The Weapons property returns this
        /// list unless a subclass overrides it.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        protected List<Weapon> weapons = new List<Weapon>();
        /// <summary>
        /// Reference weapons created by InitAbilities are kept here, apart from weapons.
        /// OnCombatGameDestroyed tears down their representations.
        /// </summary>
        public List<MechComponent> supportComponents = new List<MechComponent>();


        /// <summary>
        /// The ammo boxes are pooled per ammo category by CalcAndSetAlphaStrikesRemaining and
        /// handed whole to each weapon by AssignAmmoToWeapons.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public List<AmmunitionBox> ammoBoxes = new List<AmmunitionBox>();
        [SerializableMember(SerializationTarget.SaveGame)]
        public List<Jumpjet> jumpjets = new List<Jumpjet>();
    }
}
