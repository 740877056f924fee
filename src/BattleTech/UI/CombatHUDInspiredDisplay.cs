/*
 * Colors the inspired icon by the displayed actor's hostility and turns its tween state on only
 * when a mech's pilot has an inspired effect; Init must supply Combat before RefreshInfo is
 * called.
 */
using ZENVORIA;
using ZENVORIA.Util;
using SVGImporter;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BattleTech.UI
{
	public class CombatHUDInspiredDisplay : MonoBehaviour
	{
		public CombatGameState Combat { get; private set; }

		public CombatHUD HUD { get; private set; }

		public AbstractActor DisplayedActor { get; set; }

		private HostilityMatrix HostilityMatrix
		{
			get
			{
				return this.Combat.HostilityMatrix;
			}
		}

		public void Init(CombatGameState Combat, CombatHUD HUD)
		{
			this.Combat = Combat;
			this.HUD = HUD;
		}

		public void RefreshInfo()
		{
			if (this.DisplayedActor != null)
			{
				// Enemy actors get the enemy color and all others the inspired color; with no
				// actor the previous color stays.
				bool isEnemy = this.HostilityMatrix.IsLocalPlayerEnemy(this.DisplayedActor.team);
				this.InspiredIcon.color = (isEnemy ? LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.EnemyUI.color : LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PilotInspired.color);
			}
			this.RefreshMorale();
		}

		protected void RefreshMorale()
		{
			// Any actor that is not a mech, or a mech with no pilot, falls through to Unavailable.
			Mech mech = this.DisplayedActor as Mech;
			if (mech != null)
			{
				if (mech.pilot != null)
				{
					if (mech.pilot.HasAnyInspiredEffect)
					{
						this.InspiredTweens.SetState(ButtonState.Enabled, false);
						return;
					}
				}
			}
			this.InspiredTweens.SetState(ButtonState.Unavailable, false);
		}

		public Graphic InspiredIcon;

		public HBSDOTweenButton InspiredTweens;
	}
}
