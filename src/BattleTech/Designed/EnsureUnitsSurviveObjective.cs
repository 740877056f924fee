/*
 * Tracks tagged units of which at least numberOfUnitsToSurvive must stay alive. The objective
 * fails once the count of living tagged targets drops below that number, and its own success check
 * never passes. Unit-spawn, building-spawn and actor-destroyed messages only queue a check.
 * UpdateCounts then recounts living targets, and CheckForFailure and the progress text read that
 * count. Targets come from the tag set, narrowed to one lance when a lance spawner is referenced.
 * Save writes the tag set, spawner reference and required count in that order, and Load reads them
 * back the same way.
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
    [SerializableContract("EnsureUnitsSurviveObjective")]
	public class EnsureUnitsSurviveObjective : ObjectiveGameLogic
	{

		/// <summary>
		/// Tags a living unit must all carry to be counted; also passed to GetTaggedCombatants to
		/// pick targets.
		/// </summary>
		[SerializableMember(SerializationTarget.All)]
		public TagSet requiredTagsOnSurviveUnit = new TagSet();

		/// <summary>
		/// When this holds a GUID, targets are limited to the referenced spawner's lance.
		/// </summary>
		[SerializableMember(SerializationTarget.All)]
		public LanceSpawnerRef surviveLanceSpawner = new LanceSpawnerRef();

		//This field is the last field in the deserialization process
		[SerializableMember( SerializationTarget.All )]
		//Number of Units to survive
		public int numberOfUnitsToSurvive;

		/// <summary>
		/// Living targets with all required tags; rebuilt by each UpdateCounts and not saved.
		/// </summary>
		[NonSerialized]
		public int numberOfUnitsToSurviveRemaining;


		/// <summary>
		/// Registers the three handlers with messageMemory; OnBuildingSpawned is inherited.
		/// </summary>
		public override void AlwaysInit( CombatGameState combat )
		{
			base.AlwaysInit( combat );
			messageMemory.TrackMethod( MessageCenterMessageType.OnActorDestroyed, this.OnActorDestroyed );
			messageMemory.TrackMethod( MessageCenterMessageType.OnUnitSpawned, this.OnActorSpawned );
			messageMemory.TrackMethod( MessageCenterMessageType.OnBuildingSpawned, this.OnBuildingSpawned );
		}

		/// <summary>
		/// Adds or removes the handlers per shouldAdd, then lets the base class handle its own.
		/// </summary>
		protected override void SubscribeToMessages( bool shouldAdd )
		{
			this.messageMemory.Subscribe( MessageCenterMessageType.OnUnitSpawned, this.OnActorSpawned, shouldAdd );
			this.messageMemory.Subscribe( MessageCenterMessageType.OnBuildingSpawned, this.OnBuildingSpawned, shouldAdd );
			this.messageMemory.Subscribe( MessageCenterMessageType.OnActorDestroyed, this.OnActorDestroyed, shouldAdd );
			base.SubscribeToMessages( shouldAdd );
		}

		/// <summary>
		/// Defers to a queued check so the counts are rebuilt before the objective is judged.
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
		/// With a spawner reference, the spawner found in the item registry supplies the lance GUID
		/// that restricts the tagged search.
		/// </summary>
		public override List<ICombatant> GetTargetUnits()
		{
			List<ICombatant> tagetedUnits;

			if (this.surviveLanceSpawner.HasGuid )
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
		/// Dead or untagged targets are skipped, so the count covers only units still able to meet
		/// the requirement.
		/// </summary>
		public override void UpdateCounts()
		{
			base.UpdateCounts();
			this.numberOfUnitsToSurviveRemaining = 0;
			List<ICombatant> livingUnits = GetTargetUnits();
			for ( int i = 0; i < livingUnits.Count; i++ )
			{
				if ( this.IsLivingSurviveTarget( livingUnits[i] ) )
				{
					this.numberOfUnitsToSurviveRemaining++;
				}
			}
		}

		/// <summary>
		/// True only for a non-null, living unit whose encounter tags contain every required tag.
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
		/// Always false after the base check; this objective does not succeed on its own.
		/// </summary>
		public override bool CheckForSuccess()
		{

			base.CheckForSuccess();
			return false;
		}

		/// <summary>
		/// Example: need 2 of 3. When one dies, remaining is 2 and nothing fails; when a second
		/// dies, 1 &lt; 2 and it fails. A required count of 0 can never fail here, since remaining
		/// is never negative.
		/// </summary>
		public override bool CheckForFailure()
		{
			base.CheckForFailure();
			if (this.numberOfUnitsToSurviveRemaining < this.numberOfUnitsToSurvive)
			{
				this.LogObjective( string.Format( "Objective failed: numberOfUnitsToSurviveRemaining[{0}] < numberOfUnitsToSurvive[{1}]", this.numberOfUnitsToSurviveRemaining, this.numberOfUnitsToSurvive ) );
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
		/// Substitutes the living count and the required count into the base progress text.
		/// </summary>
		public override Localize.Text GetProgressText()
		{
			Localize.Text progressText = base.GetProgressText();
			progressText.Replace( "[numberOfUnitsToSurviveRemaining]", this.numberOfUnitsToSurviveRemaining.ToString() );
			progressText.Replace( "[numberOfUnitsToSurvive]", this.numberOfUnitsToSurvive.ToString() );
			return progressText;
		}

		/// <summary>
		/// Adds both a minimum-value entry and an empty-tag-set entry only when the required count
		/// is at most 0 and no spawner is referenced. With a spawner set, a zero count passes.
		/// </summary>
		public override List<EncounterObjectValidationEntry> Validate( Dictionary<string, EncounterObjectGameLogic> encounterObjectDict )
		{
			List<EncounterObjectValidationEntry> list = base.Validate( encounterObjectDict );

			//Validate the spawn point ref
			this.surviveLanceSpawner.Validate( encounterObjectDict, this, this.DisplayName, "SurviveLanceSpawner" );



			if ( this.numberOfUnitsToSurvive <= 0 && !this.surviveLanceSpawner.HasGuid)
			{
				EncounterObjectValidationEntry item = EncounterObjectValidationEntry.RequiredMinimumValue( this, this.DisplayName, "numberOfUnitsToSurvive", 1, this.numberOfUnitsToSurvive );
				list.Add( item );

				item = EncounterObjectValidationEntry.TagSetCantBeEmpty(this, DisplayName, "OR - requiredTagsOnSurviveUnit");
				list.Add(item);


			}

			return list;
		}

		/// <summary>
		/// Adds the tag set, the spawner reference and one int for the required count to the base
		/// size.
		/// </summary>
		public override int Size()
		{
			return base.Size() + this.requiredTagsOnSurviveUnit.Size() + this.surviveLanceSpawner.Size() + Serialization.STORAGE_SPACE_INT;
		}

		public override bool ShouldSave()
		{
			return true;
		}

		// ISerializable
		public override void Save( SerializationStream stream )
		{
			// Load reads these back in exactly this sequence, so the order must not change.
			base.Save( stream );
			this.requiredTagsOnSurviveUnit.Save( stream );
			this.surviveLanceSpawner.Save( stream );
			//THIS IS THE LAST VAR SAVED
			stream.PutInt( this.numberOfUnitsToSurvive );
			
		}

		// ISerializable
		public override void Load( SerializationStream stream )
		{
			base.Load( stream );
			// Replaced by a new TagSet before loading so stale tags do not carry over.
			this.requiredTagsOnSurviveUnit = new TagSet();
			this.requiredTagsOnSurviveUnit.Load( stream );
			this.surviveLanceSpawner.Load( stream );
			this.numberOfUnitsToSurvive = stream.GetInt();
		}

		public override string ToJSON()
		{
			return JSONSerializationUtility.ToJSON<EnsureUnitsSurviveObjective>( this );
		}

		public override void FromJSON( string json )
		{
			JSONSerializationUtility.FromJSON<EnsureUnitsSurviveObjective>( this, json );
		}

		/// <summary>
		/// Serializes a freshly constructed instance, so the template shows default values.
		/// </summary>
		public override string GenerateJSONTemplate()
		{
			EnsureUnitsSurviveObjective escortObjective = new EnsureUnitsSurviveObjective();
			return JSONSerializationUtility.ToJSON<EnsureUnitsSurviveObjective>( escortObjective );
		}
	}
}
