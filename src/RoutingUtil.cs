/*
 * Helpers for AI movement: finding a patrol route by GUID in the combat item registry, moving a
 * destination away from other units, and checking that a group of units lies within a radius of a
 * point. Decrowd walks an outward spiral around the target until a spot clears every other unit's
 * combined personal space.
 */
using BattleTech;
using UnityEngine;
using System.Collections.Generic;

public class RoutingUtil
{
	public static RouteGameLogic FindRouteByGUID( BehaviorTree tree, string patrolRouteGUID )
	{
		// Yields null if the registry item is not a RouteGameLogic.
		return tree.battleTechGame.Combat.ItemRegistry.GetItemByGUID( patrolRouteGUID ) as RouteGameLogic;
	}

	public static Vector3 Decrowd( Vector3 target, AbstractActor unit )
	{
		float float_PersonalSpaceRadius = unit.BehaviorTree.GetBehaviorVariableValue( BehaviorVariableName.Float_PersonalSpaceRadius ).FloatVal;
		List<ITaggedItem> items = unit.BehaviorTree.battleTechGame.Combat.ItemRegistry.WithType( TaggedObjectType.Unit ).Search();
		float distance = 0.0f;
		float angle = 0.0f;
		// The search stops after ten personal-space radii and falls back to the unmodified target.
		while( distance < 10.0f * float_PersonalSpaceRadius )
		{
			Vector3 result = new Vector3( target.x + Mathf.Cos( angle ) * distance, target.y, target.z + Mathf.Sin( angle ) * distance );

			bool occupied = false;
			// Check if any unit is too close
			for( int i = 0; i < items.Count; i++ )
			{
				AbstractActor actor = items[i] as AbstractActor;
				if( actor != unit )
				{
					float actorRadius = 0.0f;
					// A unit without a behavior tree adds no radius of its own.
					if( actor.BehaviorTree != null )
					{
						BehaviorVariableValue behaviorVariableValue = actor.BehaviorTree.GetBehaviorVariableValue( BehaviorVariableName.Float_PersonalSpaceRadius );
						if( behaviorVariableValue != null )
						{
							actorRadius = behaviorVariableValue.FloatVal;
						}
					}
					float radius = float_PersonalSpaceRadius + actorRadius;

					Vector3 actorToPrototypePosition = result - actor.CurrentPosition;
					if( actorToPrototypePosition.magnitude < radius )
					{
						occupied = true;
						break;
					}
				}
			}

			if( !occupied )
			{
				return result;
			}

			// Each step moves one radius of arc along the ring, then steps out a ring after a full
			// turn: from distance 0, arcLength becomes r, so distance becomes r and angle becomes
			// 1 radian.
			float arcLength = angle * distance + float_PersonalSpaceRadius;
			if( arcLength > 2.0f * Mathf.PI * distance )
			{
				distance += float_PersonalSpaceRadius;
			}
			if( distance > 0 )
			{
				angle = arcLength / distance;
				angle = angle % (2.0f * Mathf.PI);
			}
		}

		return target;
	}

	public static bool AllUnitsInsideRadiusOfPoint( List<AbstractActor> units, Vector3 target, float radius )
	{
		for( int i = 0; i < units.Count; i++ )
		{
			// A unit exactly on the radius counts as inside, and an empty list returns true.
			if( (units[i].CurrentPosition - target).magnitude > radius )
			{
				return false;
			}
		}
		return true;
	}
}
