/*
 * Shows a row of status icons for whichever actor is assigned to DisplayedActor, and refreshes it
 * every frame from Update. Each frame UpdateStateVisibilities turns each icon on or off from the
 * actor's current flags, then applies the externally set tween states to the guarded, cover and
 * evasive icons. GuardedAndCoverState and EvasiveState go back to Default after each frame, so
 * callers must set them again every frame to keep an icon Active or Bypassed. When anything
 * changed, the whole object is turned off and on again. Init must run first, since the cover check
 * reads the map through the stored HUD.
 */
using System.Collections.Generic;
using BattleTech.UI;
using UnityEngine;

namespace BattleTech.UI
{
	/// <summary>
	/// Per-frame icon stack for one actor. Each Update* helper returns true only when it actually
	/// changed something, and these results are OR-ed together to decide whether a reset is needed.
	/// </summary>
	public class CombatHUDStateStack : MonoBehaviour
	{
		/// <summary>
		/// Maps onto button states in SetTweenState: Active gives Enabled, Bypassed gives Disabled,
		/// and Default gives Unavailable.
		/// </summary>
		public enum StackIconState
		{
			Default = 0,
			Active = 1,
			Bypassed = 2,
		}

		public HBSDOTweenButton GuardedIcon;
		public HBSDOTweenButton CoverIcon;
		public HBSDOTweenButton BuildingCoverIcon;
		public HBSDOTweenButton FortifyIcon;
		public HBSDOTweenButton EntrenchedIcon;
		public HBSDOTweenButton EvasiveIcon;
		public HBSDOTweenButton StealthIcon;
		public HBSDOTweenButton ShutDown;
		public HBSDOTweenButton SensorsImpairedIcon;
		public HBSDOTweenButton ECMIcon;
		public GameObject MarkIcon;

		/// <summary>
		/// Shared by GuardedIcon, CoverIcon and BuildingCoverIcon. It is consumed and reset to
		/// Default at the end of every UpdateStateVisibilities pass.
		/// </summary>
		public StackIconState GuardedAndCoverState { get; set; } = StackIconState.Default;
		public StackIconState EvasiveState { get; set; } = StackIconState.Default;
		/// <summary>
		/// Unlike the other two states, this one is not reset after each frame, so a value set here
		/// persists until it is changed.
		/// </summary>
		public StackIconState StealthState { get; set; } = StackIconState.Default;

		/// <summary>
		/// Caches the gameObject reference after the first access, so the per-frame reset does not
		/// have to fetch it again.
		/// </summary>
		private GameObject thisGameObject
		{
			get
			{
				if (cachedGO == null)
				{
					cachedGO = gameObject;
				}

				return cachedGO;
			}
		}

		private CombatHUD HUD { get; set; }

		public HBSDOTweenButton MainTweenAnims { get; set; }

		private Mech displayedMech;
		private AbstractActor displayedActor;
		/// <summary>
		/// The setter also caches the actor as a Mech. That cached value is null for a null actor
		/// or a non-Mech actor, and in both cases the shut-down icon is hidden.
		/// </summary>
		public AbstractActor DisplayedActor
		{
			get => displayedActor;
			set
			{
				displayedActor = value;
				displayedMech = displayedActor as Mech;
			}
		}

		private GameObject cachedGO;

		/// <summary>
		/// Initializes every tooltip and side-panel hover element under this object, including
		/// inactive ones, with the HUD. It then starts the stack's own tween button in the Disabled
		/// state.
		/// </summary>
		public void Init(CombatHUD HUD)
		{
			this.HUD = HUD;

			List<CombatHUDTooltipHoverElement> tooltipsInChildren = new List<CombatHUDTooltipHoverElement>();
			GetComponentsInChildren<CombatHUDTooltipHoverElement>(true, tooltipsInChildren);
			for (int i = 0; i < tooltipsInChildren.Count; i++)
			{
				tooltipsInChildren[i].Init(HUD);
			}
			List<CombatHUDSidePanelHoverElement> tipsInChildren = new List<CombatHUDSidePanelHoverElement>();
			GetComponentsInChildren<CombatHUDSidePanelHoverElement>(true, tipsInChildren);
			for (int i = 0; i < tipsInChildren.Count; i++)
			{
				tipsInChildren[i].Init(HUD);
			}

			MainTweenAnims = GetComponent<HBSDOTweenButton>();
			MainTweenAnims.SetState(ButtonState.Disabled, true);
		}

		/// <summary>   
		/// performance sensitive - happens once per HUD element per frame, make this as fast as possible.   
		/// Avoid method calls, if statements, etc
		/// </summary>   
		private void Update()
		{
			UpdateStateVisibilities();
		}

		private void UpdateStateVisibilities()
		{
			//This might look like a strange workaround for updating the stack visibility but this method is necessary beause the MoveSelection will destroy the object if they select a Mech while showing the states even after turning of the state visibility.
			bool forceHUDReset = false;
			if (displayedActor == null)
			{
				forceHUDReset |= UpdateCover(false);
				forceHUDReset |= UpdateGuarded(false);
				forceHUDReset |= UpdateBulwarkGuarded(false);
				forceHUDReset |= UpdateEntrenched(false);
				forceHUDReset |= UpdateEvasive(false);
				forceHUDReset |= UpdateStealth(false);
				forceHUDReset |= UpdateShutDown(false);
				forceHUDReset |= UpdateSensorsImpaired(false);
				forceHUDReset |= UpdateECM(false);
				forceHUDReset |= UpdateMark(false);
			}
			else
			{
				// Cover only picks which of the two cover icons appears. UpdateCover decides from
				// the terrain under the actor.
				forceHUDReset |= UpdateCover(displayedActor.HasCover);
				forceHUDReset |= UpdateGuarded(displayedActor.BracedLastRound);
				// The fortify icon appears only when all of these hold: the actor has the bulwark
				// ability, its guard is not broken, and it is in cover or braced. For example,
				// braced with the guard broken gives false.
				forceHUDReset |= UpdateBulwarkGuarded(displayedActor.HasBulwarkAbility
																			&& !displayedActor.GuardedWasBroken
																			&& (displayedActor.HasCover || displayedActor.BracedLastRound));
				forceHUDReset |= UpdateEntrenched(false);
				forceHUDReset |= UpdateEvasive(displayedActor.IsEvasive);
				forceHUDReset |= UpdateECM(false);
				forceHUDReset |= UpdateStealth(false);
				forceHUDReset |= UpdateSensorsImpaired(false);
				forceHUDReset |= UpdateMark(displayedActor.IsTargetMarked);

				// Only Mechs can report shut-down; any other actor type always hides that icon.
				if (displayedMech != null)
				{
					forceHUDReset |= UpdateShutDown(displayedMech.IsShutDown);
				}
				else
				{
					forceHUDReset |= UpdateShutDown(false);
				}
			}
			// Tween states are applied after the visibility pass, so icons shown this frame
			// receive their state on the same frame.
			forceHUDReset |= SetTweenState(GuardedIcon, GuardedAndCoverState);
			forceHUDReset |= SetTweenState(CoverIcon, GuardedAndCoverState);
			forceHUDReset |= SetTweenState(BuildingCoverIcon, GuardedAndCoverState);
			forceHUDReset |= SetTweenState(EvasiveIcon, EvasiveState);
			forceHUDReset |= SetTweenState(StealthIcon, StealthState);

			GuardedAndCoverState = StackIconState.Default;
			EvasiveState = StackIconState.Default;
			
			// The object is running Update, so it is active; the two toggles therefore disable it
			// and then re-enable it. This sends it and its children through OnDisable and
			// OnEnable.
			if (forceHUDReset)
			{
				thisGameObject.SetActive(!thisGameObject.activeSelf);
				thisGameObject.SetActive(!thisGameObject.activeSelf);
			}
		}
		private bool UpdateGuarded(bool isGuarded)
		{
			return UpdateIcon(GuardedIcon, isGuarded);
		}

		/// <summary>
		/// Shows at most one of the two cover icons. When the actor's map cell has the
		/// DestroyedBuilding terrain flag, cover is shown as BuildingCoverIcon; otherwise it is
		/// shown as CoverIcon. For example, an actor in cover on rubble gives CoverIcon off and
		/// BuildingCoverIcon on.
		/// </summary>
		private bool UpdateCover(bool isInCover)
		{
			bool retVal = false;

			if (displayedActor == null)
			{
				retVal |= UpdateIcon(CoverIcon, false);
				retVal |= UpdateIcon(BuildingCoverIcon, false);
				return retVal;
			}

			Vector3 position = displayedActor.CurrentPosition;
			// Uses the highest-priority terrain flags of the cell at the actor's position. This
			// needs HUD to be set by Init.
			TerrainMaskFlags terrainMaskFlags = MapMetaData.GetPriorityTerrainMaskFlags(HUD.Combat.MapMetaData.GetCellAt(position));

			if ((terrainMaskFlags & TerrainMaskFlags.DestroyedBuilding) != TerrainMaskFlags.None)
			{
				retVal |= UpdateIcon(CoverIcon, false);
				retVal |= UpdateIcon(BuildingCoverIcon, isInCover);
			}
			else
			{
				retVal |= UpdateIcon(CoverIcon, isInCover);
				retVal |= UpdateIcon(BuildingCoverIcon, false);
			}

			return retVal;
		}

		private bool UpdateBulwarkGuarded(bool isBulwarkGuarded)
		{
			return UpdateIcon(FortifyIcon, isBulwarkGuarded);
		}

		private bool UpdateEntrenched(bool isEntrenched)
		{
			return UpdateIcon(EntrenchedIcon, isEntrenched);
		}

		private bool UpdateEvasive(bool isEvasive)
		{
			return UpdateIcon(EvasiveIcon, isEvasive);
		}

		private bool UpdateStealth(bool isStealthed)
		{
			return UpdateIcon(StealthIcon, isStealthed);
		}
		
		private bool UpdateShutDown(bool isShutDown)
		{
			return UpdateIcon(ShutDown, isShutDown);
		}

		private bool UpdateSensorsImpaired(bool areSensorsImpaired)
		{
			return UpdateIcon(SensorsImpairedIcon, areSensorsImpaired);
		}

		private bool UpdateECM(bool hasECMBuff)
		{
			return UpdateIcon(ECMIcon, hasECMBuff);
		}

		/// <summary>
		/// Same change-only rule as UpdateIcon, applied to a plain GameObject. A missing MarkIcon
		/// is ignored and reports no change.
		/// </summary>
		private bool UpdateMark(bool hasAnyMark)
		{
			if (MarkIcon != null && MarkIcon.activeSelf != hasAnyMark)
			{
				MarkIcon.SetActive(hasAnyMark);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Calls SetActive only when the active state differs, so a frame with no changes costs
		/// nothing. A null icon is skipped and counts as unchanged.
		/// </summary>
		private bool UpdateIcon(HBSDOTweenButton icon, bool show)
		{
			if (icon != null && icon.gameObject.activeSelf != show)
			{
				icon.gameObject.SetActive(show);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Returns whatever icon.SetState reports for the mapped button state, or false when the
		/// icon is null.
		/// </summary>
		private bool SetTweenState(HBSDOTweenButton icon, StackIconState state)
		{
			bool? retVal = null;
			if (icon != null)
			{
				switch (state)
				{
					case StackIconState.Active:
						retVal = icon.SetState(ButtonState.Enabled, true);
						break;
					case StackIconState.Bypassed:
						retVal = icon.SetState(ButtonState.Disabled, true);
						break;
					case StackIconState.Default:
						retVal = icon.SetState(ButtonState.Unavailable, true);
						break;
				}
			}

			return retVal ?? false;
		}

	}
}
