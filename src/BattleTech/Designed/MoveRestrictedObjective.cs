/*
 * Extends the occupy-region objective by confining its target actors' movement to the occupy
 * region while the objective is active. It can also limit how far they may turn from a look-at
 * point. Both restrictions are lifted when the objective succeeds or fails.
 */
namespace BattleTech.Designed
{
    using System.Collections.Generic;
    using BattleTech.Data;
    using BattleTech.Framework;
    using BattleTech.Serialization;
    using ZENVORIA.Util;

	// $-STRINGS-START-$
	[SerializableContract("MoveRestrictedObjective")]
	public class MoveRestrictedObjective : OccupyRegionObjective
	{
        /// <summary>
        /// Point the actors must face; the angle restriction applies only when this resolves to an
        /// encounter object.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
		public WorldPointRef lookAtTargetPoint = new WorldPointRef();

        /// <summary>
        /// Allowed deviation, in degrees, from facing the look-at point.
        /// </summary>
        [SerializableMember( SerializationTarget.All )]
		public float degreesAllowedFromFacingTarget;

		public override void OnEnterActive()
		{
			base.OnEnterActive();
			this.SetPathingRestrictions( true );
		}

		public override void SucceedObjective()
		{
			base.SucceedObjective();
			this.SetPathingRestrictions( false );
		}

		public override void FailObjective()
		{
			base.FailObjective();
			this.SetPathingRestrictions( false );
		}

		private void SetPathingRestrictions( bool restrict )
		{
			List<AbstractActor> list = this.GetTargetUnits().ConvertAll<AbstractActor>( delegate( ICombatant x )
			{
				return x as AbstractActor;
			} );
			for ( int i = 0; i < list.Count; i++ )
			{
				// Setting null lifts the region restriction when restrict is false.
				list[i].MoveRestrictedRegionID = ( restrict ? this.occupyTargetRegion.EncounterObjectGuid : null );
				if ( this.lookAtTargetPoint != null && this.lookAtTargetPoint.encounterObject != null )
				{
					list[i].MoveRestrictAngle = restrict;
					// On lifting, only the angle flag is cleared; the look target and degree
					// values stay on the actor.
					if ( restrict )
					{
						list[i].MoveRestrictedLookTarget = this.lookAtTargetPoint.encounterObject.transform.position;
						list[i].MoveRestrictedDegreesAllowed = this.degreesAllowedFromFacingTarget;
					}
				}
			}
		}

		public override List<EncounterObjectValidationEntry> Validate( Dictionary<string, EncounterObjectGameLogic> encounterObjectDict )
		{
			List<EncounterObjectValidationEntry> list = base.Validate( encounterObjectDict );
			this.lookAtTargetPoint.Validate( encounterObjectDict, this, this.DisplayName, "lookAtTargetPoint" );
			return list;
		}
	}
}
