/*
 * Counts living units that carry all required tags, and how many of them stand inside a target
 * region. The objective succeeds when the in-region count reaches numberOfUnitsForSuccess, and
 * fails when fewer living tagged units remain than that. With waitForMovementToComplete set,
 * success also waits until no living target actor still has a move in progress, and actor-move-end
 * messages then queue checks too. Every message handler only queues a check; UpdateCounts rebuilds
 * the counters the checks read. The beacon is placed above the region's averaged point, and Save
 * and Load handle tags, threshold and region in a fixed order.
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

    [SerializableContract("GoToObjective")]
	public class GoToObjective : ObjectiveGameLogic
	{
		/// <summary>
		/// Tags a unit must all carry to count; exported to contract templates.
		/// </summary>
		[ContractTemplateExport]
		[SerializableMember(SerializationTarget.All)]
		public TagSet requiredTagsOnUnit;

		/// <summary>
		/// Region whose GUID IsInRegion tests, and whose averaged points set the beacon position.
		/// </summary>
		[SerializableMember(SerializationTarget.All)]
		public RegionRef goToTargetRegion = new RegionRef();

		/// <summary>
		/// Serves as both the success threshold and the failure floor; Validate requires at least
		/// 1.
		/// </summary>
		[ContractTemplateExport]
		[SerializableMember(SerializationTarget.All)]
		public int numberOfUnitsForSuccess;

		/// <summary>
		/// Living tagged targets inside the region; rebuilt by UpdateCounts and not saved.
		/// </summary>
		protected int unitsEscortedSoFar;

		/// <summary>
		/// Living tagged targets anywhere; rebuilt by UpdateCounts and not saved.
		/// </summary>
		protected int escortUnitsRemaining;

		/// <summary>
		/// When true, success waits for moves to finish and move-end messages are subscribed. Save
		/// does not write this field.
		/// </summary>
		public bool waitForMovementToComplete;

		public int UnitsEscortedSoFar
		{
			get
			{
				return this.unitsEscortedSoFar;
			}
		}

		public int EscortUnitsRemaining
		{
			get
			{
				return this.escortUnitsRemaining;
			}
		}

		/// <summary>
		/// GUID of the referenced region, passed to IsInRegion for each target.
		/// </summary>
		public string goToTargetRegionGuid
		{
			get
			{
				return this.goToTargetRegion.EncounterObjectGuid;
			}
		}


		/// <summary>
		/// Attaches the target region once the base initialization is done.
		/// </summary>
		public override void ContractInitialize()
		{
			base.ContractInitialize();
			this.AttachRegionToObjective( this.goToTargetRegion );
		}

		public override void AlwaysInit( CombatGameState combat )
		{
			base.AlwaysInit( combat );
			this.messageMemory.TrackMethod( MessageCenterMessageType.OnRegionEntered, new ReceiveMessageCenterMessage( this.OnRegionEntered ) );
			// Move-end messages are routed to the region-entered handler, which only queues a
			// check.
			this.messageMemory.TrackMethod(MessageCenterMessageType.ActorMoveEnd, new ReceiveMessageCenterMessage(this.OnRegionEntered));
			this.messageMemory.TrackMethod( MessageCenterMessageType.OnActorDestroyed, new ReceiveMessageCenterMessage( this.OnActorDestroyed ) );
			this.messageMemory.TrackMethod( MessageCenterMessageType.OnRegionExited, new ReceiveMessageCenterMessage( this.OnRegionExited ) );
		}

		protected override void SubscribeToMessages( bool shouldAdd )
		{
			this.messageMemory.Subscribe( MessageCenterMessageType.OnActorDestroyed, this.OnActorDestroyed, shouldAdd );
			this.messageMemory.Subscribe( MessageCenterMessageType.OnRegionEntered, new ReceiveMessageCenterMessage( this.OnRegionEntered ), shouldAdd );
			this.messageMemory.Subscribe( MessageCenterMessageType.OnRegionExited, this.OnRegionExited, shouldAdd );
			// Move-end checks are attached only when waiting for movement, although the handler is
			// tracked either way.
			if (this.waitForMovementToComplete)
			{
				this.messageMemory.Subscribe(MessageCenterMessageType.ActorMoveEnd, new ReceiveMessageCenterMessage(this.OnRegionEntered), shouldAdd);
			}
			base.SubscribeToMessages( shouldAdd );
		}

		/// <summary>
		/// Percent complete is escorted over required as a float, with no decimals, in the
		/// invariant culture; 2 of 4 shows 50 percent. A required count of 0 divides by float zero
		/// and yields infinity or NaN.
		/// </summary>
		public override Localize.Text GetProgressText()
		{
			Localize.Text progressText = base.GetProgressText();
			progressText.Replace( "[unitsEscortedSoFar]", this.unitsEscortedSoFar.ToString() );
			progressText.Replace( "[escortUnitsRemaining]", this.escortUnitsRemaining.ToString() );
			progressText.Replace( "[numberOfUnitsForSuccess]", this.numberOfUnitsForSuccess.ToString() );
			progressText.Replace( "[percentageComplete]", (this.unitsEscortedSoFar / (float)this.numberOfUnitsForSuccess).ToString( "P0", CultureInfo.InvariantCulture ) );
			return progressText;
		}

		/// <summary>
		/// A living tagged unit outside the region counts toward remaining but not toward escorted.
		/// </summary>
		public override void UpdateCounts()
		{
			base.UpdateCounts();
			this.unitsEscortedSoFar = 0;
			this.escortUnitsRemaining = 0;
			List<ICombatant> escortUnits = this.GetTargetUnits();
			for ( int i = 0; i < escortUnits.Count; i++ )
			{
				ICombatant combatant = escortUnits[i];
				if ( this.IsLivingEscortTarget( combatant ) )
				{
					this.escortUnitsRemaining++;
					if ( combatant.IsInRegion( this.goToTargetRegionGuid ) )
					{
						this.unitsEscortedSoFar++;
					}
				}
			}
		}

		/// <summary>
		/// Example: need 2 and 2 are inside, but waiting is enabled and one target is still moving,
		/// so this returns false. The move-end message then queues a later check that can succeed.
		/// </summary>
		public override bool CheckForSuccess()
		{
			base.CheckForSuccess();
			if ( this.unitsEscortedSoFar >= this.numberOfUnitsForSuccess )
			{
				if ( !this.waitForMovementToComplete || this.MovementIsComplete() )
				{
					this.LogObjective( string.Format( "Objective Successful: unitsEscortedSoFar[{0}] >= numberOfUnitsForSuccess[{1}]", this.unitsEscortedSoFar, this.numberOfUnitsForSuccess ) );
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// True unless some living target that is an AbstractActor still has a MovingToPosition.
		/// Non-actor targets are skipped, and an empty target list gives true.
		/// </summary>
		private bool MovementIsComplete()
		{
			bool result = true;

			//Get all targeted units in the objective
			List<ICombatant> escortUnits = this.GetTargetUnits();
			for (int i = 0; i < escortUnits.Count; i++)
			{
				ICombatant combatant = escortUnits[i];

				//Check to see if they are on this mission capable to be escorted and are alive
				if (this.IsLivingEscortTarget(combatant))
				{

					//If the unit is living see if we can cast it to an AbstractActor
					AbstractActor actor = combatant as AbstractActor;

					//If the cast worked, 
					if (actor != null)
					{
						//check if they are still moving, if they are moving the move is not complete and we can exit the loop immidiately
						if (actor.MovingToPosition != null)
						{
							// One moving unit is enough to defer success, so the scan stops here.
							result = false;
							break;
						}

					}
				}
			}

			return result;

		}

		/// <summary>
		/// Fails once too few tagged units live to reach the threshold; for example, with 2 needed
		/// and only 1 alive, it fails.
		/// </summary>
		public override bool CheckForFailure()
		{
			base.CheckForFailure();
			if ( this.escortUnitsRemaining < this.numberOfUnitsForSuccess )
			{
				this.LogObjective( string.Format( "Objective Failed: escortUnitsRemaining[{0}] < numberOfUnitsForSuccess[{1}]", this.escortUnitsRemaining, this.numberOfUnitsForSuccess ) );
				return true;
			}
			return false;
		}

		private void OnActorDestroyed( MessageCenterMessage message )
		{
			this.QueueCheckObjective();
		}

		private void OnRegionEntered( MessageCenterMessage message )
		{
			this.QueueCheckObjective();
		}

		private void OnRegionExited( MessageCenterMessage message )
		{
			this.QueueCheckObjective();
		}

		/// <summary>
		/// Dead units are rejected before their tags are checked.
		/// </summary>
		private bool IsLivingEscortTarget( ICombatant combatant )
		{
			if ( combatant.IsDead )
			{
				return false;
			}
			else
			{
				return combatant.EncounterTags.ContainsAll( this.requiredTagsOnUnit );
			}
		}

		/// <summary>
		/// Averages the region's points, then sets the height from the map at that point plus the
		/// beacon offset, so the marker sits above the terrain.
		/// </summary>
		public override Vector3 GetBeaconPosition()
		{
			Vector3 averageOfRegionPoints = RegionGameLogic.GetAverageOfRegionPoints(this.Combat.ItemRegistry.GetItemByGUID<RegionGameLogic>(this.goToTargetRegion.EncounterObjectGuid));
			averageOfRegionPoints.y = this.Combat.MapMetaData.GetLerpedHeightAt(averageOfRegionPoints, false) + ObjectiveGameLogic.BEACON_OFFSET;
			return averageOfRegionPoints;
		}

		/// <summary>
		/// Targets are selected by the required tag set only.
		/// </summary>
		public override List<ICombatant> GetTargetUnits()
		{
			return GetTaggedCombatants( Combat, this.requiredTagsOnUnit );
		}

		/// <summary>
		/// Reports a threshold below 1, plus whatever the region reference's own validation
		/// returns.
		/// </summary>
		public override List<EncounterObjectValidationEntry> Validate( Dictionary<string, EncounterObjectGameLogic> encounterObjectDict )
		{
			List<EncounterObjectValidationEntry> list = base.Validate( encounterObjectDict );
			if ( this.numberOfUnitsForSuccess <= 0 )
			{
				EncounterObjectValidationEntry item = EncounterObjectValidationEntry.RequiredMinimumValue( this, base.name, "numberOfUnitsForSuccess", 1, this.numberOfUnitsForSuccess );
				list.Add( item );
			}
			list.AddRange( this.goToTargetRegion.Validate( encounterObjectDict, this, this.DisplayName, "goToTargetRegion" ) );
			return list;
		}

		/// <summary>
		/// Base size plus the tag set, one int and the region reference, matching what Save writes.
		/// </summary>
		public override int Size()
		{
			return base.Size() + this.requiredTagsOnUnit.Size() + Serialization.STORAGE_SPACE_INT + this.goToTargetRegion.Size();
		}

		public override bool ShouldSave()
		{
			return true;
		}

		public override void Save( SerializationStream stream )
		{
			// Order is tags, threshold, region; Load reads them in the same sequence.
			base.Save( stream );
			this.requiredTagsOnUnit.Save( stream );
			stream.PutInt( this.numberOfUnitsForSuccess );
			this.goToTargetRegion.Save( stream );
		}

		public override void Load( SerializationStream stream )
		{
			base.Load( stream );
			// A fresh TagSet is created so loaded tags do not merge with earlier ones.
			this.requiredTagsOnUnit = new TagSet();
			this.requiredTagsOnUnit.Load( stream );
			this.numberOfUnitsForSuccess = stream.GetInt();
			this.goToTargetRegion.Load( stream );
		}

		public override string ToJSON()
		{
			return JSONSerializationUtility.ToJSON<GoToObjective>( this );
		}

		public override void FromJSON( string json )
		{
			JSONSerializationUtility.FromJSON<GoToObjective>( this, json );
		}

		public override string GenerateJSONTemplate()
		{
			// Serializes a default instance, so the template shows default field values.
			GoToObjective escortObjective = new GoToObjective();
			return JSONSerializationUtility.ToJSON<GoToObjective>( escortObjective );
		}
	}
}
