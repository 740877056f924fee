/*
 * Tracks a set of units that must all live. The objective fails the moment any tracked unit is
 * dead, and also when none of them is left alive with the required tags; its own success check
 * never passes. Unit-spawn, building-spawn and actor-destroyed messages only queue a check.
 * UpdateCounts then rebuilds three counters from GetTargetUnits, and CheckForFailure and the
 * progress text read those counters. Targets are chosen by tag set, narrowed to one lance when a
 * lance spawner is referenced, and only the tag set and spawner reference are saved.
 */
namespace BattleTech.Designed
{
	using System;
	using System.Collections.Generic;
    using BattleTech.Data;
    using BattleTech.Framework;
    using BattleTech.Serialization;
    using ZENVORIA.Collections;
	using ZENVORIA.Util;
    using UnityEngine;

    // $-STRINGS-START-$

    [SerializableContract("EnsureAllUnitsSurviveObjective")]
	public class EnsureAllUnitsSurviveObjective : ObjectiveGameLogic
	{
		/// <summary>
		/// Tags a unit must all carry to count as alive in UpdateCounts; also passed to
		/// GetTaggedCombatants to pick targets.
		/// </summary>
		[SerializableMember(SerializationTarget.All)]
		public TagSet requiredTagsOnSurviveUnit = new TagSet();

		/// <summary>
		/// When this holds a GUID, targets are limited to the lance of the referenced spawner.
		/// </summary>
		[SerializableMember(SerializationTarget.All)]
		public LanceSpawnerRef surviveLanceSpawner = new LanceSpawnerRef();

		/// <summary>
		/// Living targets that carry every required tag; reset and recounted on each UpdateCounts,
		/// never saved.
		/// </summary>
		[NonSerialized]
		public int numberOfUnitsToSurviveRemaining;

		/// <summary>
		/// Targets found dead on the last UpdateCounts; any value above zero fails the objective.
		/// </summary>
		[NonSerialized]
		public int killedUnitsSoFar;

		/// <summary>
		/// Every unit GetTargetUnits returned, dead or alive; used only as a progress-text token.
		/// </summary>
		[NonSerialized]
		public int totalTaggedUnits;

		
		/// <summary>
		/// Registers the three handlers with messageMemory so SubscribeToMessages can attach them;
		/// OnBuildingSpawned comes from the base class.
		/// </summary>
		public override void AlwaysInit( CombatGameState combat )
		{
			base.AlwaysInit( combat );
			messageMemory.TrackMethod( MessageCenterMessageType.OnActorDestroyed, this.OnActorDestroyed );
            messageMemory.TrackMethod(MessageCenterMessageType.OnUnitSpawned, this.OnActorSpawned);
            messageMemory.TrackMethod( MessageCenterMessageType.OnBuildingSpawned, this.OnBuildingSpawned );
		}

		/// <summary>
		/// Adds or removes the same three handlers depending on shouldAdd, then lets the base class
		/// handle its own.
		/// </summary>
		protected override void SubscribeToMessages( bool shouldAdd )
		{
            this.messageMemory.Subscribe( MessageCenterMessageType.OnUnitSpawned, this.OnActorSpawned, shouldAdd );
			this.messageMemory.Subscribe( MessageCenterMessageType.OnBuildingSpawned, this.OnBuildingSpawned, shouldAdd );
			this.messageMemory.Subscribe( MessageCenterMessageType.OnActorDestroyed, this.OnActorDestroyed, shouldAdd );
			base.SubscribeToMessages( shouldAdd );
		}

		/// <summary>
		/// Queues a recheck rather than judging at once, so the counts are rebuilt on the queued
		/// pass.
		/// </summary>
		private void OnActorDestroyed( MessageCenterMessage message )
		{
			this.QueueCheckObjective();
		}

		private void OnActorSpawned( MessageCenterMessage message )
		{
			this.QueueCheckObjective();
		}

		/// <summary>
		/// With a spawner reference, looks the spawner up in the item registry and passes its lance
		/// GUID so only that lance's tagged units are returned; otherwise all tagged combatants
		/// are.
		/// </summary>
		public override List<ICombatant> GetTargetUnits()
		{
			List<ICombatant> tagetedUnits;

			if (this.surviveLanceSpawner.HasGuid)
			{

				LanceSpawnerGameLogic spawner = this.Combat.ItemRegistry.GetItemByGUID<LanceSpawnerGameLogic>(this.surviveLanceSpawner.EncounterObjectGuid);

				tagetedUnits = GetTaggedCombatants(Combat, this.requiredTagsOnSurviveUnit, spawner.LanceGuid);
			}
			else
			{
				tagetedUnits = GetTaggedCombatants(Combat, this.requiredTagsOnSurviveUnit);
			}

			return tagetedUnits;

		}



		/// <summary>
		/// Example: three targets, one dead and two alive with all tags, give total 3, killed 1,
		/// remaining 2. A living target lacking any required tag raises only the total.
		/// </summary>
		public override void UpdateCounts()
		{
			base.UpdateCounts();
			this.numberOfUnitsToSurviveRemaining = 0;
			this.killedUnitsSoFar = 0;
			List<ICombatant> livingUnits = GetTargetUnits();
			this.totalTaggedUnits = livingUnits.Count;
			for ( int i = 0; i < livingUnits.Count; i++ )
			{

				if (livingUnits[i].IsDead)
				{
					this.killedUnitsSoFar++;
				}
				else if ( this.IsLivingSurviveTarget( livingUnits[i] ) )
				{
					this.numberOfUnitsToSurviveRemaining++;
				}
			}
		}

		/// <summary>
		/// True only for a non-null, living unit whose encounter tags contain all required tags.
		/// </summary>
		private bool IsLivingSurviveTarget( ICombatant unit )
		{
			if ( unit != null && !unit.IsDead && unit.EncounterTags.ContainsAll( this.requiredTagsOnSurviveUnit ) )
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Returns false after the base check, so this objective never succeeds through its own
		/// check.
		/// </summary>
		public override bool CheckForSuccess()
		{
			base.CheckForSuccess();
			return false;
		}

		/// <summary>
		/// Dead targets are checked first, so a single kill fails the objective even while others
		/// live. With no kills, an empty or all-untagged target list (remaining 0) also fails.
		/// </summary>
		public override bool CheckForFailure()
		{
			base.CheckForFailure();

			if (this.killedUnitsSoFar > 0)
			{
				this.LogObjective( string.Format( "Objective failed: killedUnitsSoFar[{0}] > 0 ", this.killedUnitsSoFar ) );
				return true;
			}

			if (this.numberOfUnitsToSurviveRemaining == 0 )
			{
				this.LogObjective( string.Format( "Objective failed: numberOfUnitsToSurviveRemaining[{0}] == 0", this.numberOfUnitsToSurviveRemaining ) );
				return true;
			}
			return false;
		}

		public override bool completeOnMissionSuccess
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Replaces the three counter tokens in the base progress text with the values from the
		/// last UpdateCounts.
		/// </summary>
		public override Localize.Text GetProgressText()
		{
			Localize.Text progressText = base.GetProgressText();
			progressText.Replace( "[numberOfUnitsToSurviveRemaining]", this.numberOfUnitsToSurviveRemaining.ToString() );

			progressText.Replace("[totalTaggedUnits]", this.totalTaggedUnits.ToString());
			progressText.Replace("[killedUnitsSoFar]", this.killedUnitsSoFar.ToString());

			return progressText;
		}

		/// <summary>
		/// Flags a missing field only when the tag set is empty and no spawner is referenced at the
		/// same time; either one alone is enough.
		/// </summary>
		public override List<EncounterObjectValidationEntry> Validate( Dictionary<string, EncounterObjectGameLogic> encounterObjectDict )
		{
			List<EncounterObjectValidationEntry> list = base.Validate( encounterObjectDict );

			//Validate the spawn point ref
			this.surviveLanceSpawner.Validate( encounterObjectDict, this, this.DisplayName, "SurviveLanceSpawner" );

			if ( this.requiredTagsOnSurviveUnit.Count == 0 && !this.surviveLanceSpawner.HasGuid )
			{
				EncounterObjectValidationEntry item = EncounterObjectValidationEntry.MissingRequiredField( this, this.DisplayName, "RequiredTags or SurviveLanceSpawner" );
				list.Add( item );
			}

			return list;
		}

		public override int Size()
		{
			return base.Size() + this.requiredTagsOnSurviveUnit.Size() + this.surviveLanceSpawner.Size() +  Serialization.STORAGE_SPACE_INT;

		}

		public override bool ShouldSave()
		{
			return true;
		}

		// ISerializable
		public override void Save( SerializationStream stream )
		{
			// Written in this order after the base data; Load must read them back in the same
			// order.
			base.Save( stream );
			this.requiredTagsOnSurviveUnit.Save( stream );
			this.surviveLanceSpawner.Save( stream );

		}

		// ISerializable
		public override void Load( SerializationStream stream )
		{
			base.Load( stream );
			this.requiredTagsOnSurviveUnit = new TagSet();
			// A fresh TagSet is created before loading, so no tags from an earlier state remain.
			this.requiredTagsOnSurviveUnit.Load( stream );
			this.surviveLanceSpawner.Load( stream );
		}

		public override string ToJSON()
		{
			return JSONSerializationUtility.ToJSON<EnsureAllUnitsSurviveObjective>( this );
		}

		public override void FromJSON( string json )
		{
			JSONSerializationUtility.FromJSON<EnsureAllUnitsSurviveObjective>( this, json );
		}

		/// <summary>
		/// Serializes a default-constructed instance, so the template holds default field values.
		/// </summary>
		public override string GenerateJSONTemplate()
		{
			EnsureAllUnitsSurviveObjective escortObjective = new EnsureAllUnitsSurviveObjective();
			return JSONSerializationUtility.ToJSON<EnsureAllUnitsSurviveObjective>( escortObjective );
		}
	}
}
