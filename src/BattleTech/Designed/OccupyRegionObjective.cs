/*
 * Tracks an objective that succeeds once enough living units, chosen by a lance reference and
 * tags, stand inside one region for a set duration. The message handlers feed everything: region
 * enter and exit, actor death, and the end-of-phase, end-of-round or move-end tick all call
 * UpdateCounts or QueueCheckObjective. CheckForSuccess and CheckForFailure then judge from the
 * counts UpdateCounts leaves in the three counter fields. On success it can apply tags to the
 * occupiers and extract them, either straight away or after a flyby dropship finishes its dropoff.
 * Save, Load and Size must agree field for field for saved games to restore the countdown and the
 * tag budget.
 */
using BattleTech.Serialization;
using System;
using System.Collections.Generic;
using UnityEngine;
using ZENVORIA.Collections;
using ZENVORIA.Util;
using BattleTech.Data;
using BattleTech.UI;
using BattleTech.Framework;
using InControl;

namespace BattleTech.Designed
{
    /// <summary>
    /// Only the seven handlers below drive this objective; nothing here polls on its own.
    /// </summary>
    [SerializableContract("OccupyRegionObjective")]
    public class OccupyRegionObjective : ObjectiveGameLogic
    {
        /// <summary>
        /// Together with requiredTagsOnUnit, this picks the target units through GetTargetUnits.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public LanceSpawnerRef requiredLance = new LanceSpawnerRef();

        [SerializableMember(SerializationTarget.All)]
        public TagSet requiredTagsOnUnit;

        /// <summary>
        /// A value of 0 means every living target unit must be inside the region, not that none are
        /// needed.
        /// </summary>
        [ContractTemplateExport]
        [SerializableMember(SerializationTarget.All)]
        public int numberOfUnitsToOccupy;


        /// <summary>
        /// The three counters are rebuilt from zero by each UpdateCounts call and are not written
        /// by Save. Between updates they hold stale values.
        /// </summary>
        protected int unitsOccupyingSoFar;
        protected int occupyUnitsRemaining;
        protected int opposingUnitsInRegion;


        public int UnitsOccupyingSoFar { get { return this.unitsOccupyingSoFar; } }
        public int OccupyUnitsRemaining { get { return this.occupyUnitsRemaining; } }
        public int OpposingUnitsInRegion { get { return this.opposingUnitsInRegion; } }


        /// <summary>
        /// Selects which message drives Tick in SubscribeToMessages. Instant and AfterMoveComplete
        /// never decrement durationRemaining.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public DurationType durationType;

        [SerializableMember(SerializationTarget.All)]
        public int durationToOccupy;

        /// <summary>
        /// Set from durationToOccupy on a fresh start and lowered by one per qualifying Tick. It is
        /// not restored when occupation breaks, so earlier qualifying rounds still count.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        protected int durationRemaining;

        [Tooltip("These tags will be added to the OCCUPIERS at the specified time. Not opposing units. Not random units that wander in.")]
        [SerializableMember(SerializationTarget.All)]
        public TagSet applyTagsToOccupiers = new TagSet();

        [SerializableMember(SerializationTarget.All)]
        public ApplyTagsWhen applyTagsWhen;

        [Tooltip("If you want to limit the number of units who get the tags (say picking up 1 piece of plotonium), set this value. 0 means infinity here.")]
        [SerializableMember(SerializationTarget.All)]
        public int maxUnitsToApplyTags = 0;

        /// <summary>
        /// The tag budget left when maxUnitsToApplyTags is above 0. It is saved so the budget
        /// survives a reload.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        private int unitsToApplyTagsRemaining = 0;



        /// <summary>
        /// When true, opposing units only change the progress text. When false, Tick will not count
        /// down a duration while any of them stands inside the region.
        /// </summary>
        [Tooltip("When checked, opposing units are ignored. When unchecked, it doesn't count as occupying the region until all opposing units are removed from the region.")]
        [ContractTemplateExport]
        [SerializableMember(SerializationTarget.All)]
        public bool allowOpposingUnitsInRegion = true;

        [ContractTemplateExport]
        [SerializableMember(SerializationTarget.All)]
        public TagSet requiredTagsOnOpposingUnits;

        [SerializableMember(SerializationTarget.All)]
        public RegionRef occupyTargetRegion = new RegionRef();

        /// <summary>
        /// ApplyExtractionOverride can replace this after setup. Validation rejects it being false
        /// unless triggerDropshipFlybyPickupOnSuccess is true.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public bool extractViaDropship = true;

        [SerializableMember(SerializationTarget.All)]
        public bool triggerDropshipFlybyPickupOnSuccess = false;

        [SerializableMember(SerializationTarget.All)]
        public DropshipAnimationStyle dropshipAnimationStyle = DropshipAnimationStyle.Angled;

        private DropshipGameLogic _flybyDropship;
        /// <summary>
        /// Resolves the dropship lazily from the item registry, using the dropship GUID derived
        /// from this objective's own GUID. Only a non-null result is cached, so a failed lookup is
        /// retried on the next access.
        /// </summary>
        private DropshipGameLogic FlybyDropship
        {
            get
            {
                if (this._flybyDropship != null)
                {
                    return this._flybyDropship;
                }

                string dropshipGuid = LanceSpawnerGameLogic.GetDropshipGuid(encounterObjectGuid);
                ITaggedItem item = Combat.ItemRegistry.GetItemByGUID(dropshipGuid);
                // A registry item of any other type makes this cast throw InvalidCastException.
                this._flybyDropship = (DropshipGameLogic)item;

                return this._flybyDropship;
            }
            set { this._flybyDropship = value; }
        }


        public override void BuildItemRegistry(CombatGameState combat)
        {
            base.BuildItemRegistry(combat);
        }


        #region INIT
        /// <summary>
        /// On a loaded game, the duration, the tag budget and the dropship are not set up again;
        /// only the region is attached. The saved durationRemaining and unitsToApplyTagsRemaining
        /// then come from Load.
        /// </summary>
        public override void ContractInitialize()
        {
            base.ContractInitialize();
            if (Combat.IsLoadingFromSave)
            {
                this.AttachRegionToObjective(this.occupyTargetRegion);
                return;
            }

            this.durationRemaining = this.durationToOccupy;

            // Copies the budget even when it is 0. A 0 budget means unlimited because of the first
            // check in ApplyTagsToOccupier.
            this.unitsToApplyTagsRemaining = this.maxUnitsToApplyTags;

            if (this.triggerDropshipFlybyPickupOnSuccess && this.extractViaDropship)
            {
                RegionGameLogic regionGameLogic = this.occupyTargetRegion.GetEncounterObject(Combat.ItemRegistry);
                Transform targetTransform = regionGameLogic.transform;
                // The spawned dropship is stored through the setter, so later FlybyDropship reads
                // skip the registry lookup.
                this.FlybyDropship = DropshipGameLogic.SpawnDropshipForFlyby(
                    Combat,
                    targetTransform,
                    regionGameLogic.encounterObjectGuid,
                    LanceSpawnerGameLogic.GetDropshipGuid(this.encounterObjectGuid),
                    false,
                    "bf40fd39-ccf9-47c4-94a6-061809681140",
                    this.dropshipAnimationStyle);
            }

            // Runs on a fresh start here. The load branch above makes the same call before it
            // returns.
            this.AttachRegionToObjective(this.occupyTargetRegion);
        }


        /// <summary>
        /// Only the dropship flag is taken from the override. Because ContractInitialize reads the
        /// flag, an override applied after it does not spawn or remove a dropship.
        /// </summary>
        public void ApplyExtractionOverride(BattleTech.Framework.ExtractionOverride extractionOverride)
        {
            this.extractViaDropship = extractionOverride.extractViaDropship;
        }

        #endregion


        #region MESSAGES

        /// <summary>
        /// Registers every handler this objective might use. SubscribeToMessages then decides which
        /// ones actually receive messages.
        /// </summary>
        public override void AlwaysInit(CombatGameState combat)
        {
            base.AlwaysInit(combat);
            this.messageMemory.TrackMethod(MessageCenterMessageType.OnRegionExited, new ReceiveMessageCenterMessage(this.OnRegionExited));
            this.messageMemory.TrackMethod(MessageCenterMessageType.OnRoundEnd, new ReceiveMessageCenterMessage(this.Tick));
            this.messageMemory.TrackMethod(MessageCenterMessageType.OnPhaseEnd, new ReceiveMessageCenterMessage(this.Tick));
            this.messageMemory.TrackMethod(MessageCenterMessageType.ActorMoveEnd, new ReceiveMessageCenterMessage(this.OnMoveComplete));
            this.messageMemory.TrackMethod(MessageCenterMessageType.OnRoundBegin, new ReceiveMessageCenterMessage(this.OnRoundBegin));
            this.messageMemory.TrackMethod(MessageCenterMessageType.OnRegionEntered, new ReceiveMessageCenterMessage(this.OnRegionEntered));
            this.messageMemory.TrackMethod(MessageCenterMessageType.OnActorDestroyed, new ReceiveMessageCenterMessage(this.OnActorDestroyed));
            this.messageMemory.TrackMethod(MessageCenterMessageType.OnDropshipDropoffUnits, new ReceiveMessageCenterMessage(this.OnFlybyPickup));

     
        }

        /// <summary>
        /// Only one tick source is subscribed, chosen by durationType. Phases tick on phase end,
        /// Rounds on round end, and AfterMoveComplete re-counts on each actor move end. Instant
        /// gets no tick, so its checks come only from region and destruction messages.
        /// </summary>
        protected override void SubscribeToMessages(bool shouldAdd)
        {

            this.messageMemory.Subscribe(MessageCenterMessageType.OnActorDestroyed, new ReceiveMessageCenterMessage(this.OnActorDestroyed), shouldAdd);
            this.messageMemory.Subscribe(MessageCenterMessageType.OnRegionEntered, new ReceiveMessageCenterMessage(this.OnRegionEntered), shouldAdd);
            this.messageMemory.Subscribe(MessageCenterMessageType.OnRegionExited, new ReceiveMessageCenterMessage(this.OnRegionExited), shouldAdd);
            this.messageMemory.Subscribe(MessageCenterMessageType.OnRoundBegin, new ReceiveMessageCenterMessage(this.OnRoundBegin), shouldAdd);

            if (this.durationType == DurationType.Phases)
            {
                this.messageMemory.Subscribe(MessageCenterMessageType.OnPhaseEnd, new ReceiveMessageCenterMessage(this.Tick), shouldAdd);
            }
            else if (this.durationType == DurationType.Rounds)
            {
                this.messageMemory.Subscribe(MessageCenterMessageType.OnRoundEnd, new ReceiveMessageCenterMessage(this.Tick), shouldAdd);
            }
            else if (this.durationType == DurationType.AfterMoveComplete)
            {
                this.messageMemory.Subscribe(MessageCenterMessageType.ActorMoveEnd, new ReceiveMessageCenterMessage(this.OnMoveComplete), shouldAdd);
            }

            // Colors the dropship with the team heraldry of the first target unit. This needs
            // FlybyDropship to resolve, either from ContractInitialize or from the registry.
            if (this.triggerDropshipFlybyPickupOnSuccess && this.extractViaDropship)  
            {
                List<ICombatant> combatants = this.GetTargetUnits();
                if (combatants.Count > 0)
                {
                    this.FlybyDropship.ApplyHeraldry(combatants[0].team.HeraldryDef);    
                }

                this.messageMemory.Subscribe(MessageCenterMessageType.OnDropshipDropoffUnits, new ReceiveMessageCenterMessage(this.OnFlybyPickup), shouldAdd);
            }

            base.SubscribeToMessages(shouldAdd);
        }


        /// <summary>
        /// Runs for every dropship dropoff. Mapping the dropship GUID back to a lance spawner GUID
        /// limits extraction to this objective's own dropship.
        /// </summary>
        private void OnFlybyPickup(MessageCenterMessage message)
        {
            if (!this.triggerDropshipFlybyPickupOnSuccess || !this.extractViaDropship)
            {
                return;
            }

            DropshipDropoffUnitsMessage dropoffMessage = message as DropshipDropoffUnitsMessage;
            if (dropoffMessage != null)
            {
                string lanceSpawnerGuid = LanceSpawnerGameLogic.GetLanceSpawnerGuidFromDropshipGuid(dropoffMessage.DropshipGuid);
                if (this.encounterObjectGuid == lanceSpawnerGuid)
                {
                    this.ExtractUnits();
                }
            }
        }


        /// <summary>
        /// Despawns, as escaped, each living target unit that is inside the region when this runs.
        /// Units that left the region before the dropoff stay on the map.
        /// </summary>
        private void ExtractUnits()
        {
            List<AbstractActor> occupyingUnits = this.GetOccupyingUnits();
            foreach (AbstractActor actor in occupyingUnits)
            {
                EncounterLayerParent.EnqueueLoadAwareMessage(new DespawnActorMessage(this.encounterObjectGuid, actor.GUID, DeathMethod.DespawnedEscaped));
            }
        }

        #endregion


        #region UTIL
        /// <summary>
        /// The placeholders let designers show live counts. When numberOfUnitsToOccupy is 0, the
        /// goal shown is the number of living target units. For example, 0 configured with 3 alive
        /// shows "3".
        /// </summary>
        public override Localize.Text GetProgressText()
        {
            Localize.Text text = base.GetProgressText();
            text.Replace("[occupyUnitsRemaining]", this.occupyUnitsRemaining.ToString());
            text.Replace("[unitsOccupyingSoFar]", this.unitsOccupyingSoFar.ToString());
            text.Replace("[numberOfUnitsToOccupy]", (numberOfUnitsToOccupy == 0 ? this.occupyUnitsRemaining : numberOfUnitsToOccupy).ToString());
            text.Replace("[opposingUnitsInRegion]", this.opposingUnitsInRegion.ToString());
            text.Replace("[durationRemaining]", this.durationRemaining.ToString());
            text.Replace("[pluralDurationType]", GetPluralDurationType(this.durationType));
            return text;
        }


        /// <summary>
        /// With a dropship, extraction is deferred: StartDropoff leads to an OnDropshipDropoffUnits
        /// message, which OnFlybyPickup turns into ExtractUnits. Without one, the occupiers are
        /// despawned immediately.
        /// </summary>
        public override void SucceedObjective()
        {
            base.SucceedObjective();
            if (this.triggerDropshipFlybyPickupOnSuccess)
            {
                if (this.extractViaDropship)
                {
                    this.FlybyDropship.StartDropoff();
                }
                else
                {
                    this.ExtractUnits();
                }
            }
        }


        /// <summary>
        /// Returns empty text for Instant and AfterMoveComplete, so the placeholder disappears for
        /// those types.
        /// </summary>
        public static Localize.Text GetPluralDurationType(DurationType durationType)
        {
            Localize.Text empty = Localize.Text.Empty;
            if (durationType != DurationType.Rounds)
            {
                if (durationType == DurationType.Phases)
                {
                    empty = new Localize.Text("Phase(s)", new object[0]);
                }
            }
            else
            {
                empty = new Localize.Text("Round(s)", new object[0]);
            }

            return empty;
        }


        /// <summary>
        /// called on duration types both rounds and phases, as they have a very similar way of operating
        /// </summary>
        /// <param name="message"></param>
        private void Tick(MessageCenterMessage message)
        {
            // Counts are refreshed before the test so the decrement uses the state at this phase
            // or round end. For example, durationToOccupy 2 with Rounds: two qualifying round ends
            // take durationRemaining from 2 to 0, and the next check succeeds.
            this.UpdateCounts();
            if (this.meetsOccupyCounts())
            {
                if (this.allowOpposingUnitsInRegion || this.OpposingUnitsInRegion == 0)
                {
                    this.durationRemaining--;
                }
            }
            
            this.QueueCheckObjective();
        }


        /// <summary>
        /// Counts only; no duration is spent. meetsDurationType later checks that no target unit is
        /// still moving.
        /// </summary>
        private void OnMoveComplete(MessageCenterMessage message)
        {
            this.UpdateCounts();
            this.QueueCheckObjective();
        }


        /// <summary>
        /// Every count, check and extraction here works on this list, so tag or lance changes
        /// affect all of them at once.
        /// </summary>
        public override List<ICombatant> GetTargetUnits()
        {
            return GetTaggedCombatants(this.Combat, this.requiredTagsOnUnit, this.requiredLance);
        }


        /// <summary>
        /// occupyUnitsRemaining counts all living target units, inside the region or not, while
        /// unitsOccupyingSoFar counts only those inside. For example, 4 alive with 3 inside gives 3
        /// and 4.
        /// </summary>
        public override void UpdateCounts()
        {
            base.UpdateCounts();
            this.unitsOccupyingSoFar = 0;
            this.occupyUnitsRemaining = 0;
            this.opposingUnitsInRegion = 0;


            List<ICombatant> combatants = this.GetTargetUnits();
            for (int i = 0; i < combatants.Count; i++)
            {
                ICombatant combatant = combatants[i];
                if (combatant.IsDead == false)
                {
                    this.occupyUnitsRemaining++;

                    if (combatant.IsInRegion(this.occupyTargetRegion.EncounterObjectGuid))
                    {
                        this.unitsOccupyingSoFar++;
                    }
                }
            }


            // Each candidate is checked again for life and the opposing tags before it is counted,
            // and only units inside the region are counted.
            List<ICombatant> opposingCombatants = GetTaggedCombatants(this.Combat, this.requiredTagsOnOpposingUnits);
            for (int i = 0; i < opposingCombatants.Count; i++)
            {
                ICombatant combatant = opposingCombatants[i];
                if (this.IsLivingOpposingTarget(combatant) && combatant.IsInRegion(this.occupyTargetRegion.EncounterObjectGuid))
                {
                    this.opposingUnitsInRegion++;
                }
            }

            this.LogObjective(String.Format("UnitsOccupyingSofar: [{0}] - TotalLivingOccupyUnitsRemaining[{1}] - OpposingUnitsInRegion[{2}]",
                this.unitsOccupyingSoFar,
                this.occupyUnitsRemaining,
                this.opposingUnitsInRegion));
        }


        #endregion


        #region SUCCEESS/FAILURE
        /// <summary>
        /// Compares only the cached counters, so UpdateCounts must have run first. With 0 living
        /// target units, 0 equals 0 and this passes; CheckForFailure catches that case.
        /// </summary>
        private bool meetsOccupyCounts()
        {
            bool meets = false;

            //  if numberOfUnitsToOccupy == 0, then it means all the units in the lanceSpawnerRef have to be in the region
            //  useful when you want to spawn a lance on demand and have the player occupy the new lance - should work with phases too.
            if (this.numberOfUnitsToOccupy == 0)
            {
                if (this.unitsOccupyingSoFar == this.occupyUnitsRemaining)
                {
                    meets = true;
                }
            }
            else if (this.unitsOccupyingSoFar >= this.numberOfUnitsToOccupy)
            {
                meets = true;
            }


            return meets;
        }


        /// <summary>
        /// Rounds and Phases pass once Tick has brought durationRemaining to 0 or below. Unknown
        /// duration types never pass.
        /// </summary>
        private bool meetsDurationType()
        {
            if (this.durationType == DurationType.Instant)
            {
                return true;
            }
            else if (this.durationType == DurationType.Rounds || this.durationType == DurationType.Phases)
            {
                if (this.durationRemaining <= 0)
                {
                    return true;
                }
            }
            else if (this.durationType == DurationType.AfterMoveComplete)
            {
                if (this.MovementIsComplete())
                {
                    return true;
                }
            }


            return false;
        }


        //  checks that no living target unit is still moving to a position
        private bool MovementIsComplete()
        {
            bool complete = true;
            List<ICombatant> combatants = this.GetTargetUnits();
            for (int i = 0; i < combatants.Count; i++)
            {
                ICombatant combatant = combatants[i];
                if (combatant.IsDead == false)
                {
                    AbstractActor actor = combatant as AbstractActor;
                    if (actor != null && actor.MovingToPosition != null)
                    {
                        complete = false;
                        break;
                    }
                }
            }
            return complete;
        }


        /// <summary>
        /// The music cue and the OnCompleteObjective tags fire on each call that returns true.
        /// </summary>
        public override bool CheckForSuccess()
        {
            base.CheckForSuccess();

            if (this.meetsOccupyCounts() && this.meetsDurationType())
            {
                this.LogObjective("Objective Succeeded. - met occupy counts and duration requirements.");
                AudioEventManager.PlayAudioEvent("audioeventdef_musictriggers_combat", "base_captured", null, null);

                // Tags for OnCompleteObjective are applied here, at the moment success is detected.
                if (this.applyTagsWhen == ApplyTagsWhen.OnCompleteObjective)
                {
                    this.ApplyTagsToOccupiers();
                }

                return true;
            }

            return false;
        }


        public override bool CheckForFailure()
        {
            base.CheckForFailure();

            // Fails early when the linked timer cannot cover the remaining duration, judged by
            // TimerObjective.CanSucceedInTime.
            if (this.autoFailIfWeCantCompleteInTime)
            {
                TimerObjective timerObjective = this.linkedTimerObjective.GetEncounterObject(Combat.ItemRegistry);
                if (timerObjective != null)
                {
                    if (TimerObjective.CanSucceedInTime(this.durationRemaining, this.durationType, timerObjective.durationRemaining, timerObjective.durationType, this) == false)
                    {
                        return true;
                    }
                }
            }

            // Fails once too few target units are left alive to reach the goal. For example,
            // needing 3 with 2 alive fails.
            if (this.occupyUnitsRemaining < this.numberOfUnitsToOccupy)
            {
                this.LogObjective("Objective Failed: occupyUnitsRemaining < numberOfUnitsToOccupy (don't have enough units to meet occupy region objective)");
                return true;
            }
            else if (this.occupyUnitsRemaining == 0)
            {
                this.LogObjective("Objective Failed: occupyUnitsRemaining == 0 (don't have enough units to meet occupy region objective)");
                return true;
            }

            return false;
        }

        #endregion


        #region RECEIVE_MESSAGES
        /// <summary>
        /// Only re-checks while the objective is active. The queued check, not this handler,
        /// decides the outcome.
        /// </summary>
        private void OnActorDestroyed(MessageCenterMessage message)
        {
            if (this.CurrentObjectiveStatus == ObjectiveStatus.Active)
            {
                this.QueueCheckObjective();
            }
        }


        private void OnRegionEntered(MessageCenterMessage message)
        {
            if (this.CurrentObjectiveStatus == ObjectiveStatus.Active)
            {
                // Per-unit tagging happens at the moment of entry, and only for the objective's
                // region and living target units. A check is still queued for entry into any
                // region.
                if (this.applyTagsWhen == ApplyTagsWhen.OnEnterRegion)
                {
                    RegionEntered enteredMessage = message as RegionEntered;
                    if (enteredMessage.RegionGuid == this.occupyTargetRegion.EncounterObjectGuid)
                    {
                        AbstractActor actor = this.Combat.ItemRegistry.GetItemByGUID<AbstractActor>(enteredMessage.ActorGuid);
                        if (this.IsLivingOccupyTarget(actor))
                        {
                            this.ApplyTagsToOccupier(actor);
                        }
                    }
                }

                this.QueueCheckObjective();
            }
        }


        private void OnRegionExited(MessageCenterMessage message)
        {
            if (this.CurrentObjectiveStatus == ObjectiveStatus.Active)
            {
                this.QueueCheckObjective();
            }
        }


        private void OnRoundBegin(MessageCenterMessage message)
        {
            
        }

        #endregion

        
        #region ICOMBATANTS
        /// <summary>
        /// Matches by GUID with a linear scan of a freshly built target list on each call.
        /// </summary>
        private bool IsLivingOccupyTarget(ICombatant combatant)
        {
            if (combatant.IsDead)
            {
                return false;
            }

            List<ICombatant> combatants = this.GetTargetUnits();
            for (int i = 0; i < combatants.Count; i++)
            {
                //  of the ones we should be occupying, check for this one
                if (combatants[i].GUID == combatant.GUID)
                {
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// Unlike IsLivingOccupyTarget, membership depends only on the opposing tags, not on any
        /// lance.
        /// </summary>
        private bool IsLivingOpposingTarget(ICombatant actor)
        {
            if (actor.IsDead)
            {
                return false;
            }

            return actor.EncounterTags.ContainsAll(this.requiredTagsOnOpposingUnits);
        }


        /// <summary>
        /// Non-actor combatants are left out, so tagging and extraction only reach AbstractActor
        /// units.
        /// </summary>
        protected List<AbstractActor> GetOccupyingUnits()
        {
            List<AbstractActor> combatants = new List<AbstractActor>();
            List<ICombatant> DAMNiwishOhwaitILOVEDIRECTORYDOWNCASTING = this.GetTargetUnits();

            for (int i = 0; i < DAMNiwishOhwaitILOVEDIRECTORYDOWNCASTING.Count; i++)
            {
                AbstractActor actor = DAMNiwishOhwaitILOVEDIRECTORYDOWNCASTING[i] as AbstractActor;
                if (actor != null && actor.IsDead == false && actor.IsInRegion(this.occupyTargetRegion.EncounterObjectGuid))
                {
                    combatants.Add(actor);
                }
            }

            return combatants;
        }


        protected void ApplyTagsToOccupiers()
        {
            List<AbstractActor> occupyingUnits = this.GetOccupyingUnits();

            this.LogObjective(String.Format("ApplyTagsToOccupiers() - applying tags [{0}] to {1} units", this.applyTagsToOccupiers, occupyingUnits.Count));

            for (int i = 0; i < occupyingUnits.Count; i++)
            {
                this.ApplyTagsToOccupier(occupyingUnits[i]);
            }
        }


        /// <summary>
        /// A unit that already has every tag does not use up the budget. With maxUnitsToApplyTags
        /// 1, the first new occupier is tagged, the budget drops to 0, and later ones are skipped.
        /// </summary>
        protected void ApplyTagsToOccupier(AbstractActor actor)
        {
            if (this.maxUnitsToApplyTags <= 0 || this.unitsToApplyTagsRemaining > 0)
            {
                if (actor.EncounterTags.ContainsAll(this.applyTagsToOccupiers) == false)
                {
                    this.LogObjective(String.Format("Applying tags to [{0}]", actor.DisplayName));
                    // With an unlimited budget (max 0 or less) this counter goes below zero, which
                    // has no effect because the first condition already passes.
                    this.unitsToApplyTagsRemaining--;
                    actor.EncounterTags.AddRange(this.applyTagsToOccupiers);
                }
                else
                {
                    this.LogObjective(String.Format("[{0}] already had all the tags. Skipping it.", actor.LogDisplayName));
                }

            }
            else
            {
                this.LogObjective(String.Format("No more tags to apply. Skipping actor [{0}]", actor.DisplayName));
            }
        }
        #endregion


        #region VALIDATION
        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict)
        {
            List<EncounterObjectValidationEntry> entries = base.Validate(encounterObjectDict);

            this.requiredLance.Validate(encounterObjectDict, this, this.DisplayName, "RequiredLance");

            EncounterObjectValidationEntry entry;
            // Either fix clears this pair: a positive count or a lance reference. Both entries are
            // reported together.
            if (this.numberOfUnitsToOccupy <= 0 && this.requiredLance.HasGuid == false)
            {
                entry = EncounterObjectValidationEntry.RequiredMinimumValue(this, name, "numberOfUnitsToOccupy", 1, this.numberOfUnitsToOccupy);
                entries.Add(entry);

                entry = EncounterObjectValidationEntry.MissingRequiredField(this, name, "OR - requiredLance");
                entries.Add(entry);
            }

            // Only Rounds and Phases need a positive duration, since they are the only types that
            // count one down.
            if (this.durationToOccupy <= 0 && this.durationType != DurationType.Instant && this.durationType != DurationType.AfterMoveComplete)
            {
                entry = EncounterObjectValidationEntry.RequiredMinimumValue(this, name, "durationToOccupy", 1, this.durationToOccupy);
                entries.Add(entry);
            }


            if (this.allowOpposingUnitsInRegion == false && this.requiredTagsOnOpposingUnits.Count == 0)
            {
                entry = EncounterObjectValidationEntry.TagSetCantBeEmpty(this, name, "requiredTagsOnOpposingUnits");
                entries.Add(entry);
            }

            if (this.maxUnitsToApplyTags > 0 && this.applyTagsToOccupiers.Count == 0)
            {
                entry = EncounterObjectValidationEntry.TagSetCantBeEmpty(this, name, "applyTagsToOccupiers");
                entries.Add(entry);
            }

            // Both false would leave SucceedObjective with nothing to trigger extraction.
            if (this.triggerDropshipFlybyPickupOnSuccess == false && this.extractViaDropship == false)
            {
                entry = EncounterObjectValidationEntry.CanNotBeSpecificValue(this, name, "extractViaDropship", "extractViaDropship can only be unchecked when you have triggerDropshipFlybyPickupOnSuccess. Think " +
                    "of triggerDropshipFlybyPickupOnSuccess as just 'triggerExtractionOnSuccess'");
                entries.Add(entry);
            }

            entries.AddRange(this.occupyTargetRegion.Validate(encounterObjectDict, this, this.DisplayName, "occupyTargetRegion"));

            return entries;
        }
        #endregion


        /// <summary>
        /// Places the beacon above the region's position at the map height found there, raised by
        /// BEACON_OFFSET.
        /// </summary>
        public override Vector3 GetBeaconPosition()
        {
            RegionGameLogic region = Combat.ItemRegistry.GetItemByGUID<RegionGameLogic>(this.occupyTargetRegion.EncounterObjectGuid);
            Vector3 beaconPosition = region.Position;
            beaconPosition.y = Combat.MapMetaData.GetLerpedHeightAt(beaconPosition, false) + BEACON_OFFSET;
            return beaconPosition;
        }


        /// <summary>
        /// Must add up exactly the fields Save writes, in the same kinds: five ints, two enums, one
        /// bool and the tag, lance and region sizes.
        /// </summary>
        public override int Size()
        {
            return base.Size() + this.requiredTagsOnUnit.Size() + this.requiredLance.Size() + ZENVORIA.Util.Serialization.STORAGE_SPACE_INT + this.occupyTargetRegion.Size() +
                ZENVORIA.Util.Serialization.StorageSpaceEnum<DurationType>(this.durationType) + ZENVORIA.Util.Serialization.STORAGE_SPACE_INT + ZENVORIA.Util.Serialization.STORAGE_SPACE_INT + ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL + this.requiredTagsOnOpposingUnits.Size() +
                this.applyTagsToOccupiers.Size() + ZENVORIA.Util.Serialization.StorageSpaceEnum<ApplyTagsWhen>(this.applyTagsWhen) + ZENVORIA.Util.Serialization.STORAGE_SPACE_INT + ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
        }


        public override bool ShouldSave()
        {
            return true;
        }


        /// <summary>
        /// The dropship flags, the animation style and the three counters are not written. Adding a
        /// field means updating Save, Load and Size together in the same order.
        /// </summary>
        public override void Save(SerializationStream stream)
        {
            base.Save(stream);
            this.requiredTagsOnUnit.Save(stream);
            this.requiredLance.Save(stream);
            stream.PutInt(this.numberOfUnitsToOccupy);
            this.occupyTargetRegion.Save(stream);
            stream.PutEnum<DurationType>(this.durationType);
            stream.PutInt(this.durationToOccupy);
            stream.PutInt(this.durationRemaining);
            stream.PutBool(this.allowOpposingUnitsInRegion);
            this.requiredTagsOnOpposingUnits.Save(stream);
            this.applyTagsToOccupiers.Save(stream);
            stream.PutEnum<ApplyTagsWhen>(this.applyTagsWhen);
            stream.PutInt(this.maxUnitsToApplyTags);
            stream.PutInt(this.unitsToApplyTagsRemaining);
        }


        /// <summary>
        /// Reads in exactly Save's order. The tag sets are replaced before loading, while the lance
        /// and region references load into their existing instances.
        /// </summary>
        public override void Load(SerializationStream stream)
        {
            base.Load(stream);
            this.requiredTagsOnUnit = new TagSet();
            this.requiredTagsOnUnit.Load(stream);
            this.requiredLance.Load(stream);
            this.numberOfUnitsToOccupy = stream.GetInt();
            this.occupyTargetRegion.Load(stream);
            this.durationType = stream.GetEnum<DurationType>();
            this.durationToOccupy = stream.GetInt();
            this.durationRemaining = stream.GetInt();
            this.allowOpposingUnitsInRegion = stream.GetBool();
            this.requiredTagsOnOpposingUnits = new TagSet();
            this.requiredTagsOnOpposingUnits.Load(stream);
            this.applyTagsToOccupiers = new TagSet();
            this.applyTagsToOccupiers.Load(stream);
            this.applyTagsWhen = stream.GetEnum<ApplyTagsWhen>();
            this.maxUnitsToApplyTags = stream.GetInt();
            this.unitsToApplyTagsRemaining = stream.GetInt();
        }


        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON(this);
        }


        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON(this, json);
        }


        /// <summary>
        /// Serializes a default-constructed instance, so the field initializers above set the
        /// template's default values.
        /// </summary>
        public override string GenerateJSONTemplate()
        {
            OccupyRegionObjective item = new OccupyRegionObjective();
            return JSONSerializationUtility.ToJSON<OccupyRegionObjective>(item);
        }
    }
}
