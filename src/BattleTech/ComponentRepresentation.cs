/*
 * Adds a mech component reference to the shared representation and shows or hides its renderers as
 * player visibility changes.
 */
using BattleTech;
using UnityEngine;
using UnityEngine.EventSystems;

namespace BattleTech
{
	public class ComponentRepresentation : GameRepresentation
	{
		public bool HasMechComponent
		{
			get { return mechComponent != null; }
		}

		/// <summary>
		/// Only this class and its subclasses can set it, so HasMechComponent stays false until one
		/// does.
		/// </summary>
		public MechComponent mechComponent { get; protected set; }


		public override void Init(ICombatant actor, Transform parentTransform, bool isParented, bool leaveMyParentTransformOutOfThis, string parentDisplayName)
		{
			base.Init(actor, parentTransform, isParented, leaveMyParentTransformOutOfThis, parentDisplayName);
		}

		protected override void Update()
		{
			base.Update();
		}

		protected override void LateUpdate()
		{
			base.LateUpdate();
		}

		public override void OnPlayerVisibilityChanged(VisibilityLevel newLevel)
		{
			if (renderers != null)
			{
				// Only full line of sight shows the renderers; any other level hides all of them,
				// and a null list leaves them untouched.
				if (newLevel == VisibilityLevel.LOSFull)
				{
					for (int i = 0; i < renderers.Count; i++)
					{
						renderers[i].enabled = true;
					}
				}
				else
				{
					for (int i = 0; i < renderers.Count; i++)
					{
						renderers[i].enabled = false;
					}
				}
			}
		}

	}
}
