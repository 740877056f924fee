/*
 * Shows a combatant's status icons (terrain masks, guard and cover, sensor lock, shutdown, prone,
 * inspiration and active effects) in a fixed pool of indicator children. It also drives evasive
 * and stealth pip bars. Init gathers the buff and debuff pools. After that, setting
 * DisplayedCombatant or calling ShowPreviewStatuses frees every indicator, fills them again
 * through ShowBuff/ShowDebuff, and ends with UpdateStatusVisibilities. Movement previews also
 * trace the planned path across map cells and place in-world warning markers for sticky design
 * masks, drawn from a reusable pool indexed by warningIndex. ProcessDetailString builds effect
 * tooltip text, scaling amounts by how many duplicate sources apply.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using BattleTech.Data;
using BattleTech.UI.Tooltips;
using ZENVORIA;
using Localize;
using SVGImporter;
using UnityEngine;

namespace BattleTech.UI
{
	public class CombatHUDStatusPanel : MonoBehaviour, IUIRefreshable
	{
		/// <summary>
		/// Assigned only in Init; every show path reaches the combat state and data manager through
		/// it, so Init must run first.
		/// </summary>
		private CombatHUD HUD { get; set; }

		private CombatHUDTooltipHoverElement.ToolTipOrientation toolTipOrientation { get; set; }

		/// <summary>
		/// Read from the Frame colour reference each time an indicator is shown, so a colour change
		/// appears only after the next rebuild.
		/// </summary>
		public Color FrameColor
		{
			get
			{
				return this.Frame.color;
			}
		}

		public Color BGColor
		{
			get
			{
				return this.BG.color;
			}
		}

		/// <summary>
		/// Handed to the indicators only inside Init, so it must be set before Init to affect their
		/// tooltips.
		/// </summary>
		public Vector3 ToolTipOffset { get; set; }

		public ICombatant DisplayedCombatant
		{
			get
			{
				return this.displayedCombatant;
			}
			// Every assignment rebuilds the panel, even when the same combatant is assigned again.
			set
			{
				this.displayedCombatant = value;
				this.RefreshDisplayedCombatant();
			}
		}

		/// <summary>
		/// Wires the panel to the HUD and resets it to an empty state. Pools are collected and
		/// their indicators initialised only while Buffs is still empty. A repeat call therefore
		/// skips collection and indicator Init, but it still re-finds and resets both pip bars.
		/// </summary>
		public void Init(CombatHUD HUD, CombatHUDTooltipHoverElement.ToolTipOrientation toolTipOrientation)
		{
			this.HUD = HUD;
			this.toolTipOrientation = toolTipOrientation;
			if (this.Buffs.Count == 0)
			{
				// Inactive children are included, so indicators that start disabled still join the
				// pool.
				this.BuffParentObject.GetComponentsInChildren<CombatHUDStatusIndicator>(true, this.Buffs);
				for (int i = 0; i < this.Buffs.Count; i++)
				{
					this.Buffs[i].Init(HUD, toolTipOrientation, this.ToolTipOffset);
				}
				// The debuff row is optional; when it is absent, debuffs share the Buffs pool (see
				// ShowDebuff).
				if (this.DebuffParentObject != null)
				{
					this.DebuffParentObject.GetComponentsInChildren<CombatHUDStatusIndicator>(true, this.Debuffs);
					for (int j = 0; j < this.Debuffs.Count; j++)
					{
						this.Debuffs[j].Init(HUD, toolTipOrientation, this.ToolTipOffset);
					}
				}
			}
			this.evasiveDisplay = base.GetComponentInChildren<CombatHUDEvasiveBarPips>(true);
			if (this.evasiveDisplay != null)
			{
				this.evasiveDisplay.Init(HUD);
				// Starts the evasive bar at zero, sized to the length of the moving-target evasive
				// pip table in the combat constants.
				this.evasiveDisplay.ShowNewActorEvasive(0f, HUD.Combat.Constants.ToHit.EvasivePipsMovingTarget.Length);
			}
			this.stealthDisplay = base.GetComponentInChildren<CombatHUDStealthBarPips>(true);
			if (this.stealthDisplay != null)
			{
				this.stealthDisplay.Init(HUD);
				this.stealthDisplay.ShowNewActorStealth(0f, 0f);
			}
			// Clearing before updating visibility makes the panel start with no icons shown.
			this.ClearAllStatuses();
			this.UpdateStatusVisibilities();
		}

		/// <summary>
		/// Counts indicators whose GameObject is active rather than in use, so the value reflects
		/// visibility as of the last UpdateStatusVisibilities.
		/// </summary>
		public int TotalStatusesShown
		{
			get
			{
				int shownCount = 0;
				foreach (CombatHUDStatusIndicator buffIndicator in this.Buffs)
				{
					if (buffIndicator.gameObject.activeSelf)
					{
						shownCount++;
					}
				}
				if (this.DebuffParentObject != null)
				{
					foreach (CombatHUDStatusIndicator debuffIndicator in this.Debuffs)
					{
						if (debuffIndicator.gameObject.activeSelf)
						{
							shownCount++;
						}
					}
				}
				return shownCount;
			}
		}

		/// <summary>
		/// Resolves the icon id through the SVG cache. When the icon is missing, it logs an error,
		/// returns null, and consumes no indicator.
		/// </summary>
		private CombatHUDStatusIndicator ShowBuff(string icon, Text title, Text description, Vector3 scale, bool pulse = false)
		{
			SVGAsset asset = this.HUD.Combat.DataManager.SVGCache.GetAsset(icon);
			if (asset != null)
			{
				return this.ShowBuff(asset, title, description, scale, pulse);
			}
			Debug.LogError("Could not find icon " + icon + " for status panel.");
			return null;
		}

		/// <summary>
		/// Takes the first free indicator from the left of Buffs and tints it with the UI buff
		/// colour. Returns null when the pool is full.
		/// </summary>
		private CombatHUDStatusIndicator ShowBuff(SVGAsset icon, Text title, Text description, Vector3 scale, bool pulse = false)
		{
			CombatHUDStatusIndicator freeIndicator = this.GetFreeIndicator(this.Buffs, false);
			if (freeIndicator != null)
			{
				freeIndicator.ShowIcon(icon, LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.Buff.color, this.FrameColor, this.BGColor, title, description, scale, pulse);
			}
			return freeIndicator;
		}

		private CombatHUDStatusIndicator ShowDebuff(string icon, Text title, Text description, Vector3 scale, bool pulse = false)
		{
			SVGAsset asset = this.HUD.Combat.DataManager.SVGCache.GetAsset(icon);
			if (asset != null)
			{
				return this.ShowDebuff(asset, title, description, scale, pulse);
			}
			Debug.LogError("Could not find icon " + icon + " for status panel.");
			return null;
		}

		/// <summary>
		/// Searches from the right. When there is no debuff row, this fills Buffs from its far end,
		/// so buffs grow from the left and debuffs from the right of one shared row.
		/// </summary>
		private CombatHUDStatusIndicator ShowDebuff(SVGAsset icon, Text title, Text description, Vector3 scale, bool pulse = false)
		{
			CombatHUDStatusIndicator combatHUDStatusIndicator;
			if (this.DebuffParentObject != null)
			{
				combatHUDStatusIndicator = this.GetFreeIndicator(this.Debuffs, true);
			}
			else
			{
				combatHUDStatusIndicator = this.GetFreeIndicator(this.Buffs, true);
			}
			if (combatHUDStatusIndicator != null)
			{
				combatHUDStatusIndicator.ShowIcon(icon, LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.DeBuff.color, this.FrameColor, this.BGColor, title, description, scale, pulse);
			}
			return combatHUDStatusIndicator;
		}

		/// <summary>
		/// Rebuild order: free everything, seed the stealth bar, show terrain and movement
		/// statuses, then mech-only statuses or the non-mech branch, then every effect (a NotSet
		/// filter admits all), and finally apply visibility. A combatant that is not an
		/// AbstractActor, including null, gets only the two bars hidden.
		/// </summary>
		private void RefreshDisplayedCombatant()
		{
			AbstractActor abstractActor = this.displayedCombatant as AbstractActor;
			this.ClearAllStatuses();
			if (abstractActor != null)
			{
				this.stealthDisplay.ShowNewActorStealth(abstractActor.StealthPipsCurrent, abstractActor.StealthPipsCurrent);
				this.ShowActorStatuses(abstractActor);
				Mech mech = abstractActor as Mech;
				if (mech != null)
				{
					this.ShowMechStatuses(mech);
				}
				else
				{
					// ShowActorStatuses has already configured the evasive bar, so non-mechs hide
					// it again here.
					this.HideEvasiveIndicator();
					this.ShowMeleeDamageMultipliers(abstractActor);
				}
				this.ShowEffectStatuses(abstractActor, AbilityDef.SpecialRules.NotSet, abstractActor.CurrentPosition);
			}
			else
			{
				this.HideEvasiveIndicator();
				this.HideStealthIndicator();
			}
			this.UpdateStatusVisibilities();
		}

		/// <summary>
		/// Releases every indicator in both pools; in-world warning previews are left untouched.
		/// </summary>
		public void ClearAllStatuses()
		{
			for (int i = 0; i < this.Buffs.Count; i++)
			{
				this.Buffs[i].Free();
			}
			for (int j = 0; j < this.Debuffs.Count; j++)
			{
				this.Debuffs[j].Free();
			}
		}

		/// <summary>
		/// Showing and freeing only mark indicators, so this must follow any batch of changes for
		/// them to take effect on screen.
		/// </summary>
		public void UpdateStatusVisibilities()
		{
			for (int i = 0; i < this.Buffs.Count; i++)
			{
				this.Buffs[i].UpdateVisibility();
			}
			for (int j = 0; j < this.Debuffs.Count; j++)
			{
				this.Debuffs[j].UpdateVisibility();
			}
		}

		/// <summary>
		/// Previews the statuses the actor would have after a planned move. It shows the
		/// destination cell's terrain, the projected evasive and stealth values, and effects
		/// filtered to Aura at worldPos. Current non-aura effects fail the Aura filter, so only
		/// previewed auras appear.
		/// </summary>
		public void ShowPreviewStatuses(AbstractActor actor, MapTerrainDataCell cell, MoveType moveType, Vector3 worldPos)
		{
			this.ClearAllStatuses();
			if (cell != null)
			{
				DesignMaskDef priorityDesignMask = actor.Combat.MapMetaData.GetPriorityDesignMask(cell);
				this.ShowTerrainIndicator(priorityDesignMask, false, false);
			}
			this.ShowPreviewMoveIndicators(actor, moveType);
			this.ShowEffectStatuses(actor, AbilityDef.SpecialRules.Aura, worldPos);
			this.UpdateStatusVisibilities();
		}

		/// <summary>
		/// Both the occupied-cell mask and the map-wide biome mask are shown as buffs, whatever
		/// their actual effect.
		/// </summary>
		private void ShowActorStatuses(AbstractActor actor)
		{
			this.ShowTerrainIndicator(actor.occupiedDesignMask, false, false);
			this.ShowTerrainIndicator(actor.Combat.MapMetaData.biomeDesignMask, false, false);
			this.ShowMoveIndicators(actor);
			this.ShowStealthIndicators(actor, actor.StealthPipsCurrent);
		}

		/// <summary>
		/// Guard-related icons appear only when GuardLevel is above zero. The evasive bar then
		/// shows the actor's current pips.
		/// </summary>
		private void ShowMoveIndicators(AbstractActor actor)
		{
			int guardLevel = actor.GuardLevel;
			if (guardLevel > 0)
			{
				this.ShowGuardedIndicator(actor, guardLevel);
			}
			if (actor.IsSensorLocked)
			{
				this.ShowSensorLockIndicator();
			}
			if (actor.IsEntrenched)
			{
				this.ShowEntrenchedIndicator();
			}
			this.ShowMoveIndicators(actor, actor.EvasivePipsCurrent);
		}

		/// <summary>
		/// Cover and a brace last round each add their own icon, and BULWARK is added once if
		/// either holds. For example, a braced actor in cover with the ability shows COVER, GUARDED
		/// and BULWARK.
		/// </summary>
		private void ShowGuardedIndicator(AbstractActor actor, int guardLevel)
		{
			if (actor.HasCover)
			{
				this.ShowBuff(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.StatusCoverIcon, new Text("COVER", new object[0]), new Text("20% damage reduction against ranged attacks to the front and side.\nStacks with GUARDED.", new object[0]), this.effectIconScale, false);
			}
			if (actor.BracedLastRound)
			{
				this.ShowGuarded(actor);
			}
			if (actor.HasCover || actor.BracedLastRound)
			{
				this.ShowBulwark(actor);
			}
		}

		private void ShowGuarded(AbstractActor actor)
		{
			this.ShowBuff(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.StatusGuarded, new Text("GUARDED", new object[0]), new Text("20% damage reduction against ranged attacks to the front and side.\nStacks with COVER.\nGUARDED is countered by any Melee attack, and ignored by BREACHING SHOT.", new object[0]), this.effectIconScale, false);
		}

		private void ShowBulwark(AbstractActor actor)
		{
			if (actor.HasBulwarkAbility)
			{
				this.ShowBuff(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.StatusGuardedBulwark, new Text("BULWARK", new object[0]), new Text("Additional 20% damage reduction against ranged attacks to the front and side.", new object[0]), this.effectIconScale, false);
			}
		}

		private void ShowUnsteadyIndicator()
		{
			this.ShowDebuff(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.StatusRoughIcon, new Text("UNSTEADY", new object[0]), new Text("This unit is vulnerable to being knocked PRONE, and cannot Sprint.\nReduce stability damage through normal movement, standing in place, or using Brace.", new object[0]), this.effectIconScale, false);
		}

		private void ShowSensorLockIndicator()
		{
			this.ShowDebuff(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.StatusSensorLockIcon, new Text("SENSOR LOCKED", new object[0]), new Text("This unit is Sensor Locked. It is Revealed and Targetable for enemy units.", new object[0]), this.effectIconScale, false);
		}

		private void ShowEntrenchedIndicator()
		{
			this.ShowBuff(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.StatusEntrenchedIcon, new Text("ENTRENCHED", new object[0]), new Text("50% stability damage reduction from all attacks.", new object[0]), this.effectIconScale, false);
		}

		/// <summary>
		/// Jumps use the straight-line distance to the jump destination and return early, so they
		/// get no entrenched or guard preview and no sticky-mask trace. Other moves measure
		/// distance along the extracted waypoints, which also feed the mask trace.
		/// </summary>
		private void ShowPreviewMoveIndicators(AbstractActor actor, MoveType moveType)
		{
			float moveDistance;
			if (moveType == MoveType.Jumping)
			{
				moveDistance = Vector3.Distance(actor.CurrentPosition, actor.JumpPathing.ResultDestination);
				this.ShowJumpIndicator(actor, moveDistance);
				this.ShowStealthIndicators(actor, actor.JumpPathing.ResultDestination);
				return;
			}
			List<WayPoint> waypoints = ActorMovementSequence.ExtractWaypointsFromPath(actor, actor.Pathing.CurrentPath, actor.Pathing.ResultDestination, actor.Pathing.CurrentMeleeTarget, actor.Pathing.MoveType);
			moveDistance = WayPoint.GetDistFromWaypointList(actor.CurrentPosition, waypoints);
			this.ShowMoveIndicators(actor, moveDistance, moveType == MoveType.Sprinting, moveType == MoveType.Melee);
			this.ShowStealthIndicators(actor, actor.Pathing.ResultDestination);
			// In interleaved turns, only walking by an actor that gains entrenchment from normal
			// moves previews ENTRENCHED. Outside them, walking previews ENTRENCHED, GUARDED and
			// BULWARK (BULWARK only when the actor has the ability).
			if (actor.Combat.TurnDirector.IsInterleaved)
			{
				if (moveType == MoveType.Walking && actor.GainsEntrenchedFromNormalMoves)
				{
					this.ShowEntrenchedIndicator();
				}
			}
			else if (moveType == MoveType.Walking || moveType == MoveType.Jumping)
			{
				this.ShowEntrenchedIndicator();
				this.ShowGuarded(actor);
				this.ShowBulwark(actor);
			}
			this.PreviewDesignMasks(waypoints);
		}

		/// <summary>
		/// Walks the path backwards, one segment per waypoint pair, rasterising each segment into
		/// grid cells with a Bresenham line. It places one warning marker per distinct sticky mask
		/// found. warningIndex is reset so markers are reused from the start of the pool, and any
		/// left over are hidden at the end. The list must hold at least one waypoint; with exactly
		/// one, no segment is traced and every marker ends up hidden.
		/// </summary>
		private void PreviewDesignMasks(List<WayPoint> waypoints)
		{
			this.pdmMasks.Clear();
			this.warningIndex = 0;
			// Cells carrying the same mask as the destination are not warned about along the path.
			this.pdmEndingMask = this.HUD.Combat.MapMetaData.GetPriorityDesignMaskAtPos(waypoints[waypoints.Count - 1].Position);
			for (int i = waypoints.Count - 1; i > 0; i--)
			{
				Point start = new Point(this.HUD.Combat.MapMetaData.GetXIndex(waypoints[i].Position.x), this.HUD.Combat.MapMetaData.GetZIndex(waypoints[i].Position.z));
				Point end = new Point(this.HUD.Combat.MapMetaData.GetXIndex(waypoints[i - 1].Position.x), this.HUD.Combat.MapMetaData.GetZIndex(waypoints[i - 1].Position.z));
				this.pdmPointsVisited = BresenhamLineUtil.BresenhamLine(start, end);
				for (int j = 0; j < this.pdmPointsVisited.Count; j++)
				{
					// The terrain grid is indexed [Z, X].
					this.pdmMask = this.HUD.Combat.MapMetaData.GetPriorityDesignMask(this.HUD.Combat.MapMetaData.mapTerrainDataCells[this.pdmPointsVisited[j].Z, this.pdmPointsVisited[j].X]);
					// Only masks with a sticky effect whose type is set qualify.
					if (this.pdmMask != null && this.pdmMask != this.pdmEndingMask && !(this.pdmMask.stickyEffect == null) && this.pdmMask.stickyEffect.effectType != EffectType.NotSet)
					{
						// pdmMasks deduplicates, so each mask is marked only at the first
						// qualifying cell met, counting back from the destination.
						if (!this.pdmMasks.Contains(this.pdmMask))
						{
							this.pdmMasks.Add(this.pdmMask);
							Vector3 worldPos = this.HUD.Combat.MapMetaData.getWorldPos(this.pdmPointsVisited[j]);
							this.maskWarning = this.GetWarningPreview();
							this.maskWarning.ForceSetPos(worldPos);
							this.maskWarning.DisplayStandaloneMask(this.pdmMask);
						}
					}
				}
			}
			this.HideUnusedWarningPreviews();
		}

		/// <summary>
		/// Side-effect-free version of the same trace. It returns the distinct sticky masks met
		/// along the path, excluding the destination's mask, and gives an empty list for null or
		/// empty waypoints.
		/// </summary>
		public static List<DesignMaskDef> GetStickyMasksForWaypoints(CombatGameState combat, List<WayPoint> waypoints)
		{
			List<DesignMaskDef> stickyMasks = new List<DesignMaskDef>();
			if (waypoints == null || waypoints.Count == 0)
			{
				return stickyMasks;
			}
			DesignMaskDef priorityDesignMaskAtPos = combat.MapMetaData.GetPriorityDesignMaskAtPos(waypoints[waypoints.Count - 1].Position);
			// Dimension 0 is the Z row count and dimension 1 the X column count, matching the [Z,
			// X] indexing below; cells outside that range are skipped.
			int zCellCount = combat.MapMetaData.mapTerrainDataCells.GetLength(0);
			int xCellCount = combat.MapMetaData.mapTerrainDataCells.GetLength(1);
			for (int i = waypoints.Count - 1; i > 0; i--)
			{
				Point start = new Point(combat.MapMetaData.GetXIndex(waypoints[i].Position.x), combat.MapMetaData.GetZIndex(waypoints[i].Position.z));
				Point end = new Point(combat.MapMetaData.GetXIndex(waypoints[i - 1].Position.x), combat.MapMetaData.GetZIndex(waypoints[i - 1].Position.z));
				List<Point> linePoints = BresenhamLineUtil.BresenhamLine(start, end);
				for (int j = 0; j < linePoints.Count; j++)
				{
					if (linePoints[j].Z >= 0 && linePoints[j].Z < zCellCount && linePoints[j].X >= 0 && linePoints[j].X < xCellCount)
					{
						DesignMaskDef priorityDesignMask = combat.MapMetaData.GetPriorityDesignMask(combat.MapMetaData.mapTerrainDataCells[linePoints[j].Z, linePoints[j].X]);
						if (priorityDesignMask != null && priorityDesignMask != priorityDesignMaskAtPos && !(priorityDesignMask.stickyEffect == null) && priorityDesignMask.stickyEffect.effectType != EffectType.NotSet)
						{
							if (!stickyMasks.Contains(priorityDesignMask))
							{
								stickyMasks.Add(priorityDesignMask);
							}
						}
					}
				}
			}
			return stickyMasks;
		}

		/// <summary>
		/// Resetting the index before hiding makes every pooled marker count as unused. It also
		/// zeroes the stealth bar.
		/// </summary>
		public void HideAllWarningPreviews()
		{
			this.warningIndex = 0;
			this.HideUnusedWarningPreviews();
			this.stealthDisplay.ShowNewActorStealth(0f, 0f);
		}

		/// <summary>
		/// True once a trace has handed out at least one marker, until the next hide or a trace
		/// that finds none.
		/// </summary>
		public bool IsShowingStickyEffect
		{
			get
			{
				return this.warningIndex > 0;
			}
		}

		/// <summary>
		/// Each call consumes the next pool slot and makes it visible. When the pool is exhausted,
		/// a new in-world module is created and kept, with its evasive pip bar switched off so only
		/// the mask display shows.
		/// </summary>
		private MoveStatusPreview GetWarningPreview()
		{
			MoveStatusPreview moveStatusPreview;
			if (this.warningIndex >= this.warningPreviews.Count)
			{
				moveStatusPreview = LazySingletonBehavior<UIManager>.Instance.CreateInWorldModule<MoveStatusPreview>("", false);
				moveStatusPreview.Init(this.HUD);
				moveStatusPreview.GetComponentInChildren<CombatHUDEvasiveBarPips>(true).gameObject.SetActive(false);
				this.warningPreviews.Add(moveStatusPreview);
			}
			else
			{
				moveStatusPreview = this.warningPreviews[this.warningIndex];
			}
			this.warningIndex++;
			moveStatusPreview.Visible = true;
			return moveStatusPreview;
		}

		private void HideUnusedWarningPreviews()
		{
			for (int i = this.warningIndex; i < this.warningPreviews.Count; i++)
			{
				this.warningPreviews[i].Visible = false;
			}
		}

		/// <summary>
		/// SetActive is called only when the state actually changes.
		/// </summary>
		private void HideEvasiveIndicator()
		{
			if (this.evasiveDisplay.gameObject.activeSelf)
			{
				this.evasiveDisplay.gameObject.SetActive(false);
			}
		}

		private void HideStealthIndicator()
		{
			if (this.stealthDisplay != null && this.stealthDisplay.gameObject.activeSelf)
			{
				this.stealthDisplay.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Converts a planned distance into evasive pips (not a jump; sprint and melee flags passed
		/// through). Nothing happens when the panel has no evasive bar.
		/// </summary>
		private void ShowMoveIndicators(AbstractActor target, float distMoved, bool isSprint, bool isMelee)
		{
			if (this.evasiveDisplay != null)
			{
				float evasivePipsResult = target.GetEvasivePipsResult(distMoved, false, isSprint, isMelee);
				this.ShowMoveIndicators(target, evasivePipsResult);
			}
		}

		/// <summary>
		/// A value above zero shows the bar, and zero or less hides it. In both cases the bar
		/// caches whether the actor is the HUD's selected target or selected actor, and receives
		/// the value as both current and new.
		/// </summary>
		private void ShowMoveIndicators(AbstractActor target, float currentEvasive)
		{
			if (currentEvasive > 0f)
			{
				this.evasiveDisplay.UpdateEvasive(currentEvasive, currentEvasive, false);
				if (!this.evasiveDisplay.gameObject.activeSelf)
				{
					this.evasiveDisplay.gameObject.SetActive(true);
				}
			}
			else if (this.evasiveDisplay.gameObject.activeSelf)
			{
				this.evasiveDisplay.gameObject.SetActive(false);
			}
			this.evasiveDisplay.CacheActorData(target, this.HUD.SelectedTarget == target, this.HUD.SelectedActor == target);
			this.evasiveDisplay.ShowNewActorEvasive(currentEvasive, currentEvasive);
		}

		/// <summary>
		/// Updates the bar with current pips against the pips the actor would have at previewPos.
		/// The bar is activated only when the preview is positive and is never deactivated here.
		/// </summary>
		private void ShowStealthIndicators(AbstractActor target, Vector3 previewPos)
		{
			if (this.stealthDisplay == null)
			{
				return;
			}
			int previewStealthPips = target.StealthPipsPreviewFromActorMovement(target, previewPos);
			if (previewStealthPips > 0)
			{
				this.stealthDisplay.UpdateStealth(target.StealthPipsCurrent, previewStealthPips, false);
				if (!this.stealthDisplay.gameObject.activeSelf)
				{
					this.stealthDisplay.gameObject.SetActive(true);
					return;
				}
			}
			else
			{
				this.stealthDisplay.UpdateStealth(target.StealthPipsCurrent, previewStealthPips, false);
			}
		}

		/// <summary>
		/// Same rules as the position overload, but the preview value is given directly.
		/// ShowActorStatuses passes the current pips, so current and preview match.
		/// </summary>
		private void ShowStealthIndicators(AbstractActor target, float previewStealth)
		{
			if (this.stealthDisplay == null)
			{
				return;
			}
			if (previewStealth > 0f)
			{
				this.stealthDisplay.UpdateStealth(target.StealthPipsCurrent, previewStealth, false);
				if (!this.stealthDisplay.gameObject.activeSelf)
				{
					this.stealthDisplay.gameObject.SetActive(true);
					return;
				}
			}
			else
			{
				this.stealthDisplay.UpdateStealth(target.StealthPipsCurrent, previewStealth, false);
			}
		}

		/// <summary>
		/// The jump flag changes how GetEvasivePipsResult turns distance into pips; the sprint and
		/// melee flags are false.
		/// </summary>
		private void ShowJumpIndicator(AbstractActor target, float distMoved)
		{
			float evasivePipsResult = target.GetEvasivePipsResult(distMoved, true, false, false);
			this.ShowMoveIndicators(target, evasivePipsResult);
		}

		/// <summary>
		/// Masks flagged hideInUI, or null, add nothing. Otherwise the mask's name and details form
		/// the tooltip at the default scale.
		/// </summary>
		public void ShowTerrainIndicator(DesignMaskDef mask, bool showAsDebuff, bool pulse = false)
		{
			if (mask != null && !mask.hideInUI)
			{
				string designMaskDetails = this.GetDesignMaskDetails(mask);
				if (showAsDebuff)
				{
					this.ShowDebuff(mask.DesignMaskIcon, new Text(mask.Description.Name, new object[0]), new Text(designMaskDetails, new object[0]), this.defaultIconScale, pulse);
				}
				else
				{
					this.ShowBuff(mask.DesignMaskIcon, new Text(mask.Description.Name, new object[0]), new Text(designMaskDetails, new object[0]), this.defaultIconScale, pulse);
				}
			}
		}

		/// <summary>
		/// Vehicles and turrets get a melee-weakness debuff; any other unit type gets none.
		/// </summary>
		private void ShowMeleeDamageMultipliers(AbstractActor actor)
		{
			if (actor.UnitType == UnitType.Vehicle)
			{
				this.ShowDebuff(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.StatusVehicleMeleeIcon, new Text("WEAK AGAINST MELEE", new object[0]), new Text("Melee attacks do double damage to vehicles.", new object[0]), this.defaultIconScale, false);
				return;
			}
			if (actor.UnitType == UnitType.Turret)
			{
				this.ShowDebuff(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.StatusTurretMeleeIcon, new Text("WEAK AGAINST MELEE", new object[0]), new Text("Melee attacks do double damage to turrets.", new object[0]), this.defaultIconScale, false);
			}
		}

		private string GetDesignMaskDetails(DesignMaskDef mask)
		{
			if (mask == null)
			{
				return "";
			}
			return mask.Description.Details;
		}

		private void ShowMechStatuses(Mech mech)
		{
			this.ShowShutDownIndicator(mech);
			this.ShowProneIndicator(mech);
			this.ShowInspiredIndicator(mech);
		}

		/// <summary>
		/// A shut-down mech shows only SHUT DOWN. OVERHEATING is considered only while the mech is
		/// running.
		/// </summary>
		private void ShowShutDownIndicator(Mech mech)
		{
			if (mech.IsShutDown)
			{
				this.ShowDebuff(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.StatusShutDownIcon, new Text("SHUT DOWN", new object[0]), new Text("This target is easier to hit, and Called Shots can be made against this target.", new object[0]), this.defaultIconScale, false);
				return;
			}
			if (mech.IsOverheated)
			{
				this.ShowDebuff(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.StatusOverheatingIcon, new Text("OVERHEATING", new object[0]), new Text("This unit takes structure damage each turn while Overheating.", new object[0]), this.defaultIconScale, false);
			}
		}

		/// <summary>
		/// Fury takes precedence over morale, and both use the same icon with different text.
		/// </summary>
		private void ShowInspiredIndicator(Mech mech)
		{
			if (mech.IsFuryInspired)
			{
				this.ShowBuff(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.StatusInspiredIcon, new Text("FOCUSED", new object[0]), new Text("When attacking, this unit ignores COVER, GUARDED, and EVASIVE, and all attacks not inside minimum range are guaranteed to hit.", new object[0]), this.defaultIconScale, false);
				return;
			}
			if (mech.IsMoraleInspired)
			{
				this.ShowBuff(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.StatusInspiredIcon, new Text("INSPIRED", new object[0]), new Text("This unit gets -1 Difficulty to all attacks.", new object[0]), this.defaultIconScale, false);
			}
		}

		private void ShowProneIndicator(Mech mech)
		{
			if (mech.IsProne)
			{
				this.ShowDebuff(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.StatusProneIcon, new Text("PRONE", new object[0]), new Text("Called Shots can be made against this target.", new object[0]), this.defaultIconScale, false);
			}
		}

		/// <summary>
		/// Rejects tag effects, effects hidden from both the status panel and target preview, and
		/// OnDamaged triggers. A NotSet filter accepts any special rule; any other filter requires
		/// an exact match.
		/// </summary>
		private bool ShouldShowEffect(EffectData effect, AbilityDef.SpecialRules specialRulesFilter)
		{
			return effect.effectType != EffectType.TagEffect && ((effect.targetingData.showInStatusPanel || effect.targetingData.showInTargetPreview) && ((specialRulesFilter == AbilityDef.SpecialRules.NotSet || effect.targetingData.specialRules == specialRulesFilter) && effect.targetingData.effectTriggerType != EffectTriggerType.OnDamaged));
		}

		/// <summary>
		/// Gathers effects currently targeting the actor, leaving out auras and OnDamaged effects
		/// that have not triggered yet. With the Aura filter, it also adds the auras the actor
		/// would receive at worldPos. Each effect id gets at most one indicator, and its tooltip is
		/// scaled by the number of entries sharing that id.
		/// </summary>
		private void ShowEffectStatuses(AbstractActor actor, AbilityDef.SpecialRules specialRulesFilter, Vector3 worldPos)
		{
			List<EffectData> effects = new List<EffectData>();
			foreach (Effect effect in this.HUD.Combat.EffectManager.GetAllEffectsTargeting(actor))
			{
				if (effect.EffectData.targetingData.specialRules != AbilityDef.SpecialRules.Aura && (effect.EffectData.targetingData.effectTriggerType != EffectTriggerType.OnDamaged || effect.triggerCount != 0))
				{
					effects.Add(effect.EffectData);
				}
			}
			if (specialRulesFilter == AbilityDef.SpecialRules.Aura)
			{
				Dictionary<string, List<EffectData>> auraEffectsById = actor.AuraCache.PreviewAurasAffectingMe(actor, worldPos, null);
				using (Dictionary<string, List<EffectData>>.KeyCollection.Enumerator auraIds = auraEffectsById.Keys.GetEnumerator())
				{
					while (auraIds.MoveNext())
					{
						List<EffectData> auraEffects = auraEffectsById[auraIds.Current];
						effects.AddRange(auraEffects);
					}
				}
			}
			// effectDict is rebuilt on every call and maps each effect id to the indicator already
			// showing it.
			this.effectDict.Clear();
			for (int i = 0; i < effects.Count; i++)
			{
				EffectData effectData = effects[i];
				string id = effectData.Description.Id;
				if (this.ShouldShowEffect(effectData, specialRulesFilter))
				{
					if (!this.effectDict.ContainsKey(id))
					{
						if (!string.IsNullOrEmpty(effects[i].Description.Icon))
						{
							// Counts every gathered entry with this id, including entries that
							// came from other sources.
							int sourceCount = effects.FindAll((EffectData x) => x.Description.Id == id).Count;
							// For weapon-targeted, non-melee stat effects the count is divided by
							// the weapon count using integer division. For example, 6 entries on
							// an actor with 3 weapons give 2, and 4 entries give 1; a count of 1
							// is left as is.
							if (effectData.statisticData != null && effectData.statisticData.targetCollection == StatisticEffectData.TargetCollection.Weapon && effectData.statisticData.targetWeaponSubType != WeaponSubType.Melee)
							{
								sourceCount = ((sourceCount > 1) ? (sourceCount / actor.Weapons.Count) : sourceCount);
							}
							// The count passed on is at least 1.
							Text text = CombatHUDStatusPanel.ProcessDetailString(effects[i], (sourceCount > 0) ? sourceCount : 1);
							CombatHUDStatusIndicator combatHUDStatusIndicator;
							if (effects[i].nature == EffectNature.Debuff)
							{
								combatHUDStatusIndicator = this.ShowDebuff(effects[i].Description.Icon, new Text(effects[i].Description.Name, new object[0]), text, this.effectIconScale, false);
							}
							else
							{
								combatHUDStatusIndicator = this.ShowBuff(effects[i].Description.Icon, new Text(effects[i].Description.Name, new object[0]), text, this.effectIconScale, false);
							}
							// Only a successfully shown indicator is recorded. If the pool was
							// full, a later entry with the same id may try again.
							if (combatHUDStatusIndicator != null)
							{
								combatHUDStatusIndicator.AddTooltipString(text, effects[i].nature);
								this.effectDict[id] = combatHUDStatusIndicator;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Translates the effect's details. Only for statistic effects it then replaces [AMT] with
		/// {0} and [INVERSE_AMT] with {1}, supplying the amount scaled by the duplicate count and
		/// its negation. For example, an Int_Add of "5" from 2 sources shows 10 and -10. Any other
		/// operation or effect type returns the translated text with no arguments, leaving
		/// placeholders as written.
		/// </summary>
		public static Text ProcessDetailString(EffectData effect, int numDuplicateEffects)
		{
			string text = Strings.T(effect.Description.Details);
			List<object> formatArgs = new List<object>();
			EffectType effectType = effect.effectType;
			if (effectType == EffectType.StatisticEffect)
			{
				switch (effect.statisticData.operation)
				{
				case StatCollection.StatOperation.Int_Add:
				{
					// modValue is parsed with the invariant culture; a value that is not a valid
					// integer makes int.Parse throw.
					int amount = int.Parse(effect.statisticData.modValue, CultureInfo.InvariantCulture);
					amount *= numDuplicateEffects;
					text = text.Replace("[AMT]", AMT_Formatting);
					formatArgs.Add(new Text(AMT_Formatting, new object[]
					{
						amount
					}));
					text = text.Replace("[INVERSE_AMT]", "{1}");
					formatArgs.Add(new Text(AMT_Formatting, new object[]
					{
						amount * -1f
					}));
					break;
				}
				case StatCollection.StatOperation.Float_Add:
				case StatCollection.StatOperation.Float_Subtract:
				{
					float amount = float.Parse(effect.statisticData.modValue, CultureInfo.InvariantCulture);
					amount *= numDuplicateEffects;
					text = text.Replace("[AMT]", AMT_Formatting);
					formatArgs.Add(new Text(AMT_Formatting, new object[]
					{
						amount
					}));
					text = text.Replace("[INVERSE_AMT]", "{1}");
					formatArgs.Add(new Text(AMT_Formatting, new object[]
					{
						amount * -1f
					}));
					break;
				}
				case StatCollection.StatOperation.Float_Multiply:
				{
					float percentChange = float.Parse(effect.statisticData.modValue, CultureInfo.InvariantCulture);
					// Shows the distance from 1 as a percentage, so 1.5 and 0.5 both read 50%.
					// This amount is not multiplied by the source count; the count is shown on a
					// separate line instead.
					percentChange = ((percentChange > 1f) ? (percentChange - 1f) : (1f - percentChange));
					percentChange *= 100f;
					string percentText = string.Format("{0}%", percentChange);
					Text arg = new Text(text.Replace("[AMT]", AMT_Formatting), new object[]
					{
						percentText
					});
					// The detail text becomes {0} of the multiplicative format and the source
					// count becomes {1}.
					return new Text(CombatHUDStatusPanel.AMT_Multipicative_Formatting, new object[]
					{
						arg,
						numDuplicateEffects
					});
				}
				}
			}
			// An empty argument array is passed when no placeholder arguments were collected.
			return new Text(text, formatArgs.Count <= 0 ? new object[0] : formatArgs.ToArray());
		}

		/// <summary>
		/// Scans from the left, or from the right when fromRight is set, for the first indicator
		/// not in use. It logs an error and returns null when every slot is taken, and callers
		/// treat null as nothing shown.
		/// </summary>
		private CombatHUDStatusIndicator GetFreeIndicator(List<CombatHUDStatusIndicator> list, bool fromRight = false)
		{
			if (fromRight)
			{
				for (int i = list.Count - 1; i >= 0; i--)
				{
					if (!list[i].IsInUse)
					{
						return list[i];
					}
				}
			}
			else
			{
				for (int j = 0; j < list.Count; j++)
				{
					if (!list[j].IsInUse)
					{
						return list[j];
					}
				}
			}
			Debug.LogError("============> Error in CombatHUDStatusPanel - need more buff/debuff indicators", this);
			return null;
		}

		/// <summary>
		/// Colours are applied only when indicators are shown, so a full rebuild is the way new
		/// frame and background colours take effect.
		/// </summary>
		public void RefreshUIColors()
		{
			this.RefreshDisplayedCombatant();
		}

		/// <summary>
		/// Its children form the buff pool; Init reads it without a null check, so it must be
		/// assigned.
		/// </summary>
		public GameObject BuffParentObject;

		/// <summary>
		/// Optional. When null, debuff indicators come from the far end of the buff pool.
		/// </summary>
		public GameObject DebuffParentObject;

		[SerializeField]
		public UIColorRef Frame;

		[SerializeField]
		public UIColorRef BG;

		private List<CombatHUDStatusIndicator> Buffs = new List<CombatHUDStatusIndicator>();

		private List<CombatHUDStatusIndicator> Debuffs = new List<CombatHUDStatusIndicator>();

		/// <summary>
		/// Shared with ShowEffectStatuses and rebuilt on each call to it.
		/// </summary>
		private Dictionary<string, CombatHUDStatusIndicator> effectDict = new Dictionary<string, CombatHUDStatusIndicator>();

		/// <summary>
		/// Init looks this up among the children, replacing any value assigned in the inspector.
		/// </summary>
		public CombatHUDEvasiveBarPips evasiveDisplay;

		private CombatHUDStealthBarPips stealthDisplay;

		private ICombatant displayedCombatant;

		/// <summary>
		/// Used for terrain, mech and melee-weakness icons.
		/// </summary>
		public Vector3 defaultIconScale = Vector3.one;

		/// <summary>
		/// Used for effect, guard, cover, sensor-lock and entrenched icons.
		/// </summary>
		public Vector3 effectIconScale = new Vector3(2f, 2f, 2f);

		/// <summary>
		/// Scratch state of PreviewDesignMasks, meaningful only during a single call.
		/// </summary>
		private DesignMaskDef pdmEndingMask;

		private List<Point> pdmPointsVisited;

		private DesignMaskDef pdmMask;

		private List<DesignMaskDef> pdmMasks = new List<DesignMaskDef>();

		/// <summary>
		/// Grows on demand and is never shrunk; markers beyond warningIndex are hidden.
		/// </summary>
		private List<MoveStatusPreview> warningPreviews = new List<MoveStatusPreview>();

		private MoveStatusPreview maskWarning;

		/// <summary>
		/// Counts the markers handed out since the last reset, and marks where the hidden tail of
		/// the pool starts.
		/// </summary>
		private int warningIndex;

		private const string AMT_Formatting = "{0}";

		/// <summary>
		/// {0} takes the formatted detail text and {1} the number of sources.
		/// </summary>
		private const string AMT_Multipicative_Formatting = "{0}\n{1} sources provide this effect";
	}
}
