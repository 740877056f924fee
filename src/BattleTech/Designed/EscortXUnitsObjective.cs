/*
 * Counts living units that carry all required tags, and how many of them stand inside a target
 * region. The objective succeeds once that in-region count reaches numberOfUnitsToEscort, and
 * fails once fewer living tagged units remain than that number. The region is attached to the
 * objective during contract initialization. Region-entered, region-exited and actor-destroyed
 * messages only queue a check, and UpdateCounts rebuilds both counters that CheckForSuccess,
 * CheckForFailure and the progress text read. Save and Load handle the tag set, the required
 * number and the region reference in one fixed order.
 */
namespace BattleTech.Designed {
    using System.Collections.Generic;
    using BattleTech.Data;
    using BattleTech.Framework;
    using BattleTech.Serialization;
    using ZENVORIA.Collections;
    using ZENVORIA.Util;
    using System.Globalization;
    using UnityEngine;


    // $-STRINGS-START-$

    [SerializableContract("EscortXUnitsObjective")]
    public class EscortXUnitsObjective : ObjectiveGameLogic {


        /// <summary>
        /// Tags a unit must all carry to count. Exported to contract templates and used both to
        /// pick targets and to answer DoesObjectiveTargetThisTagset.
        /// </summary>
        [ContractTemplateExport]
        [SerializableMember(SerializationTarget.All)]
        public TagSet requiredTagsOnUnit;

        /// <summary>
        /// Serves as both the success threshold and the failure floor; Validate requires at least
        /// 1.
        /// </summary>
        [ContractTemplateExport]
        [SerializableMember(SerializationTarget.All)]
        public int numberOfUnitsToEscort;

        /// <summary>
        /// Region whose GUID IsInRegion tests against for each target.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public RegionRef escortTargetRegion = new RegionRef();

        /// <summary>
        /// Living tagged targets currently inside the region; rebuilt by UpdateCounts, not saved.
        /// </summary>
        protected int unitsEscortedSoFar;

        /// <summary>
        /// Living tagged targets anywhere on the map; rebuilt by UpdateCounts, not saved.
        /// </summary>
        protected int escortUnitsRemaining;

        public int UnitsEscortedSoFar {
            get {
                return this.unitsEscortedSoFar;
            }
        }

        
        public int EscortUnitsRemaining {
            get {
                return this.escortUnitsRemaining;
            }
        }

        /// <summary>
        /// GUID of the referenced region, passed to IsInRegion for each target.
        /// </summary>
        public string escortTargetRegionGuid {
            get {
                return this.escortTargetRegion.EncounterObjectGuid;
            }
        }

        /// <summary>
        /// Attaches the target region after the base initialization.
        /// </summary>
        public override void ContractInitialize() {
            base.ContractInitialize();
            AttachRegionToObjective( this.escortTargetRegion );
        }

        /// <summary>
        /// Registers the three handlers with messageMemory so SubscribeToMessages can attach them.
        /// </summary>
        public override void AlwaysInit( CombatGameState combat ) {
            base.AlwaysInit( combat );
            messageMemory.TrackMethod( MessageCenterMessageType.OnRegionEntered, new ReceiveMessageCenterMessage( this.OnRegionEntered ) );
            messageMemory.TrackMethod( MessageCenterMessageType.OnActorDestroyed, new ReceiveMessageCenterMessage( this.OnActorDestroyed ) );
            messageMemory.TrackMethod( MessageCenterMessageType.OnRegionExited, new ReceiveMessageCenterMessage( this.OnRegionExited ) );
        }

        /// <summary>
        /// Adds or removes the handlers per shouldAdd, then lets the base class handle its own.
        /// </summary>
        protected override void SubscribeToMessages( bool shouldAdd ) {
            messageMemory.Subscribe( MessageCenterMessageType.OnActorDestroyed, this.OnActorDestroyed, shouldAdd );
            messageMemory.Subscribe( MessageCenterMessageType.OnRegionEntered, new ReceiveMessageCenterMessage( this.OnRegionEntered ), shouldAdd );
            messageMemory.Subscribe( MessageCenterMessageType.OnRegionExited, this.OnRegionExited, shouldAdd );
            base.SubscribeToMessages( shouldAdd );
        }

        /// <summary>
        /// Percent complete is escorted over required as a float, formatted with no decimals in the
        /// invariant culture. For example, 1 of 3 gives about 0.33, shown as a whole-number 33
        /// percent. A required count of 0 divides by float zero, giving infinity or NaN rather than
        /// an exception.
        /// </summary>
        public override Localize.Text GetProgressText() {
            Localize.Text progressText = base.GetProgressText();
            progressText.Replace( "[unitsEscortedSoFar]", this.unitsEscortedSoFar.ToString() );
            progressText.Replace( "[escortUnitsRemaining]", this.escortUnitsRemaining.ToString() );
            progressText.Replace( "[numberOfUnitsToEscort]", this.numberOfUnitsToEscort.ToString() );
            progressText.Replace( "[percentageComplete]", (this.unitsEscortedSoFar / (float)this.numberOfUnitsToEscort).ToString( "P0", CultureInfo.InvariantCulture ) );
            return progressText;
        }

        /// <summary>
        /// Targets are selected by the required tag set only.
        /// </summary>
        public override List<ICombatant> GetTargetUnits() {
            return GetTaggedCombatants( Combat, this.requiredTagsOnUnit );
        }

        /// <summary>
        /// Example: four tagged units, one dead, with two of the three living inside the region,
        /// give escortUnitsRemaining 3 and unitsEscortedSoFar 2. A living unit outside the region
        /// still counts toward remaining.
        /// </summary>
        public override void UpdateCounts() {
            base.UpdateCounts();
            this.unitsEscortedSoFar = 0;
            this.escortUnitsRemaining = 0;
            List<ICombatant> escortUnits = GetTargetUnits();
            for ( int i = 0; i < escortUnits.Count; i++ ) {
                ICombatant combatant = escortUnits[i];
                if ( IsLivingEscortTarget( combatant ) ) {
                    escortUnitsRemaining++;
                    if ( combatant.IsInRegion( this.escortTargetRegionGuid ) ) {
                        this.unitsEscortedSoFar++;
                    }
                }
            }
            this.LogObjective( string.Format( "UnitsEscortedSofar: [{0}] - TotalLivingEscortUnitsRemaining[{1}]", this.unitsEscortedSoFar, this.escortUnitsRemaining ) );
        }

        /// <summary>
        /// Succeeds once the in-region count reaches the threshold; extra units in the region
        /// change nothing.
        /// </summary>
        public override bool CheckForSuccess() {
            base.CheckForSuccess();
            if ( this.unitsEscortedSoFar >= numberOfUnitsToEscort ) {
                this.LogObjective( string.Format( "Objective Successful: unitsEscortedSoFar[{0}] >= numberOfUnitsToEscort[{1}]", this.unitsEscortedSoFar, this.numberOfUnitsToEscort ) );
                return true;
            }
            return false;
        }

        /// <summary>
        /// Fails once too few tagged units live to ever reach the threshold. Example: need 3 and
        /// one of three dies; 2 &lt; 3 fails even if both survivors are in the region.
        /// </summary>
        public override bool CheckForFailure() {
            base.CheckForFailure();
            if ( this.escortUnitsRemaining < this.numberOfUnitsToEscort ) {
                this.LogObjective( string.Format( "Objective Failed: escortUnitsRemaining[{0}] < numberOfUnitsToEscort[{1}]", this.escortUnitsRemaining, this.numberOfUnitsToEscort ) );
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each handler only queues a check, so the counts are rebuilt on the queued pass rather
        /// than per message.
        /// </summary>
        private void OnActorDestroyed( MessageCenterMessage message ) {
            this.QueueCheckObjective();
        }

        private void OnRegionEntered( MessageCenterMessage message ) {
            this.QueueCheckObjective();
        }

        private void OnRegionExited( MessageCenterMessage message ) {
            this.QueueCheckObjective();
        }

        /// <summary>
        /// Dead units are rejected before their tags are checked.
        /// </summary>
        private bool IsLivingEscortTarget( ICombatant combatant ) {
            if ( combatant.IsDead ) {
                return false;
            } else {
                return combatant.EncounterTags.ContainsAll( this.requiredTagsOnUnit );
            }
        }

        /// <summary>
        /// True when the given tags include every required tag.
        /// </summary>
        public override bool DoesObjectiveTargetThisTagset( TagSet tags ) {
            return tags.ContainsAll( this.requiredTagsOnUnit );
        }

        /// <summary>
        /// Reports a threshold below 1, an empty tag set, and whatever the region reference's own
        /// validation returns.
        /// </summary>
        public override List<EncounterObjectValidationEntry> Validate( Dictionary<string, EncounterObjectGameLogic> encounterObjectDict ) {
            List<EncounterObjectValidationEntry> entries = base.Validate( encounterObjectDict );
            if ( this.numberOfUnitsToEscort <= 0 ) {
                EncounterObjectValidationEntry item = EncounterObjectValidationEntry.RequiredMinimumValue( this, this.DisplayName, "numberOfUnitsToEscort", 1, this.numberOfUnitsToEscort );
                entries.Add( item );
            }
            if ( this.requiredTagsOnUnit.Count == 0 ) {
                EncounterObjectValidationEntry item = EncounterObjectValidationEntry.TagSetCantBeEmpty( this, this.DisplayName, "requiredTagsOnUnit" );
                entries.Add( item );
            }
            entries.AddRange( this.escortTargetRegion.Validate( encounterObjectDict, this, this.DisplayName, "escortTargetRegion" ) );
            return entries;
        }

        /// <summary>
        /// Base size plus the tag set, one int for the threshold, and the region reference,
        /// matching what Save writes.
        /// </summary>
        public override int Size() {
            return base.Size() + this.requiredTagsOnUnit.Size() + Serialization.STORAGE_SPACE_INT + this.escortTargetRegion.Size();
        }

        public override bool ShouldSave() {
            return true;
        }

        /// <summary>
        /// Order is tags, threshold, region; Load must read them in that same order.
        /// </summary>
        public override void Save( SerializationStream stream ) {
            base.Save( stream );
            this.requiredTagsOnUnit.Save( stream );
            stream.PutInt( this.numberOfUnitsToEscort );
            this.escortTargetRegion.Save( stream );
        }

        public override void Load( SerializationStream stream ) {
            base.Load( stream );
            // A fresh TagSet is created so loading does not merge with earlier tags.
            this.requiredTagsOnUnit = new TagSet();
            this.requiredTagsOnUnit.Load( stream );
            this.numberOfUnitsToEscort = stream.GetInt();
            this.escortTargetRegion.Load( stream );
        }

        public override string ToJSON() {
            return JSONSerializationUtility.ToJSON<EscortXUnitsObjective>( this );
        }

        public override void FromJSON( string json ) {
            JSONSerializationUtility.FromJSON<EscortXUnitsObjective>( this, json );
        }

        /// <summary>
        /// Serializes a default instance, so the template holds default field values.
        /// </summary>
        public override string GenerateJSONTemplate() {
            EscortXUnitsObjective escortObjective = new EscortXUnitsObjective();
            return JSONSerializationUtility.ToJSON<EscortXUnitsObjective>( escortObjective );
        }
    }
}
