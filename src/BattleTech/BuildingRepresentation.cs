/*
 * Gives a building the scene-side behaviour of a combatant. Init adds a MechEdgeSelection when
 * none is assigned and marks it as a building before highlighting starts. Pointer hover also
 * drives the hovered highlight, and death plays the building's destruction after the shared death
 * handling.
 */
using BattleTech;
using BattleTech.Rendering;
using UnityEngine;
using UnityEngine.EventSystems;
using fastJSON;

namespace BattleTech
{
	/// <summary>
	/// This class represents objects on the battle grid, capable of
	/// being targeted and having attacks applied to them
	/// </summary>
	public class BuildingRepresentation : GameRepresentation
	{
		public Building ParentBuilding
		{
			// The cast yields null for any parent combatant that is not a Building.
			get { return parentCombatant as Building; }
		}

		public MechEdgeSelection edgeSelection;

		public override void Init(ICombatant actor, Transform parentTransform, bool isParented, bool leaveMyParentTransformOutOfThis, string parentDisplayName)
		{
			base.Init(actor, parentTransform, isParented, leaveMyParentTransformOutOfThis, parentDisplayName);

			if (edgeSelection == null)
			{
				// Added before InitHighlighting so that its GetComponent lookup finds a selection
				// component on this object.
				edgeSelection = gameObject.AddComponent<MechEdgeSelection>();
			}
			edgeSelection.isBuilding = true;
			InitHighlighting();
		}

		public override void OnPointerEnter(PointerEventData eventData)
		{
			if (parentCombatant != null)
			{
				// Setting IsHovered refreshes the highlight before the hover message goes out; the
				// base handler only publishes the message.
				IsHovered = true;
				parentCombatant.Combat.MessageCenter.PublishMessage(new ActorHoveredMessage(parentCombatant.GUID));
			}
		}

		public override void OnPointerExit(PointerEventData eventData)
		{
			if (parentCombatant != null)
			{
				IsHovered = false;
				parentCombatant.Combat.MessageCenter.PublishMessage(new ActorUnHoveredMessage(parentCombatant.GUID));
			}
		}

		public override void HandleDeath(DeathMethod deathMethod, int location)
		{
			base.HandleDeath(deathMethod, location);

			if (ParentBuilding.UrbanDestructible != null)
			{
				ParentBuilding.UrbanDestructible.PlayDestruction();
			}
		}


		public override Vector3 GetHitPosition(int location)
		{
			return base.GetHitPosition(location);
		}

		public override Vector3 GetMissPosition(Vector3 attackOrigin, Weapon weapon, NetworkRandom random)
		{
			return base.GetMissPosition(attackOrigin, weapon, random);
		}

		public override void PlayVFX(int location, string vfxName, bool attached, Vector3 lookAtPos, bool oneShot, float duration)
		{
		}
	}
}
