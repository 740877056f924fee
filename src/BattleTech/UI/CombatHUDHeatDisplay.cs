/*
 * Drives the heat bar for the displayed mech. RefreshInfo shows the bar only when the local player
 * may see the mech, fills it to the current heat ratio and toggles the overheated icon. Each frame
 * in which predicted info was flagged, Update checks the predicted heat ratio against the shutdown
 * and overheat thresholds and toggles the matching warning objects. It plays each warning sound
 * once per episode, after the player commits to an action. GetProjectedHeat supplies the predicted
 * heat and is public static, taking the HUD as an argument.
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
	public class CombatHUDHeatDisplay : CombatHUDFilledBarBase
	{
		/// <summary>
		/// The bar's danger mark sits at the overheat threshold as a fraction of maximum heat.
		/// </summary>
		protected override float DangerLevel
		{
			get
			{
				return this.displayedMech.OverheatLevel / (float)this.displayedMech.MaxHeat;
			}
		}

		public override void Init(float dangerLevel)
		{
			base.Init(dangerLevel);
			this.DisplayingBars = true;
			this.overheatWarningAudioPlayed = false;
			this.shutdownWarningAudioPlayed = false;
			if (this.displayedMech != null)
			{
				// Width scales with maximum heat against a base of 100, so MaxHeat 150 makes the
				// bar 1.5 times origWidth.
				float widthScale = this.displayedMech.MaxHeat / 100f;
				this.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, this.origWidth * widthScale);
			}
		}

		public void RefreshInfo()
		{
			bool hasMech = this.displayedMech != null;
			// The bar shows when the mech is forced visible, on a friendly team, or seen at
			// exactly LOSFull; with no mech it is hidden.
			bool shouldShow = hasMech && (this.displayedActor.IsForcedVisible || this.Combat.LocalPlayerTeam.IsFriendly(this.displayedMech.team) || this.Combat.LocalPlayerTeam.VisibilityToTarget(this.displayedMech) == VisibilityLevel.LOSFull);
			if (base.gameObject.activeSelf != shouldShow)
			{
				base.gameObject.SetActive(shouldShow);
			}
			if (hasMech)
			{
				float heatRatio = this.displayedMech.CurrentHeatAsRatio;
				this.TargetLevel = heatRatio;
				bool isOverheated = this.displayedMech.IsOverheated;
				if (this.OverHeatedIcon.activeSelf != isOverheated)
				{
					this.OverHeatedIcon.SetActive(isOverheated);
				}
			}
		}

		protected override void Update()
		{
			base.Update();
			if (this.showingPredictedInfo)
			{
				// A predicted ratio of 0.999 or more counts as reaching maximum heat and raises
				// the shutdown warning.
				bool showShutdownWarning = this.PredictedTargetLevel >= 0.999f;
				if (this.predictiveShutdownWarning != null)
				{
					if (this.predictiveShutdownWarning.activeSelf != showShutdownWarning)
					{
						this.predictiveShutdownWarning.SetActive(showShutdownWarning);
					}
				}
				if (showShutdownWarning)
				{
					// The sound waits until the selected action consumes firing, or consumes
					// movement with its position locked. The played flag resets when the warning
					// clears, so a later warning sounds again.
					bool actionCommitted = this.HUD.SelectionHandler.ActiveState != null && (this.HUD.SelectionHandler.ActiveState.ConsumesFiring || (this.HUD.SelectionHandler.ActiveState.ConsumesMovement && this.HUD.SelectionHandler.ActiveState.IsPositionLocked));
					if (!this.shutdownWarningAudioPlayed && actionCommitted)
					{
						this.shutdownWarningAudioPlayed = true;
						WwiseManager.PostEvent<AudioEventList_ui>(AudioEventList_ui.ui_overheat_shutdown_imminent, WwiseManager.GlobalAudioObject, null, null);
					}
				}
				else
				{
					this.shutdownWarningAudioPlayed = false;
				}
				// The overheat warning shows only when the shutdown warning does not and the
				// prediction passes the same threshold DangerLevel uses.
				bool showOverheatWarning = !showShutdownWarning && this.PredictedTargetLevel > this.displayedMech.OverheatLevel / (float)this.displayedMech.MaxHeat;
				if (this.predictiveOverheatWarning != null)
				{
					if (this.predictiveOverheatWarning.activeSelf != showOverheatWarning)
					{
						this.predictiveOverheatWarning.SetActive(showOverheatWarning);
					}
				}
				if (showOverheatWarning)
				{
					bool actionCommitted = this.HUD.SelectionHandler.ActiveState != null && (this.HUD.SelectionHandler.ActiveState.ConsumesFiring || (this.HUD.SelectionHandler.ActiveState.ConsumesMovement && this.HUD.SelectionHandler.ActiveState.IsPositionLocked));
					if (!this.overheatWarningAudioPlayed && actionCommitted)
					{
						this.overheatWarningAudioPlayed = true;
						WwiseManager.PostEvent<AudioEventList_ui>(AudioEventList_ui.ui_overheat_imminent, WwiseManager.GlobalAudioObject, null, null);
					}
				}
				else
				{
					this.overheatWarningAudioPlayed = false;
				}
			}
			else
			{
				if (this.predictiveShutdownWarning != null && this.predictiveShutdownWarning.gameObject.activeSelf)
				{
					this.predictiveShutdownWarning.SetActive(false);
				}
				this.shutdownWarningAudioPlayed = false;
				if (this.predictiveOverheatWarning != null && this.predictiveOverheatWarning.gameObject.activeSelf)
				{
					this.predictiveOverheatWarning.SetActive(false);
				}
				this.overheatWarningAudioPlayed = false;
			}
			// Cleared every frame, so predicted warnings stay up only while something sets the
			// flag again on each frame.
			this.showingPredictedInfo = false;
		}

		protected override float GetPredictedLevel()
		{
			return this.GetProjectedHeat(this.displayedMech) / (float)this.displayedMech.MaxHeat;
		}

		private int GetProjectedHeat(Mech mech)
		{
			return CombatHUDHeatDisplay.GetProjectedHeat(mech, this.HUD);
		}

		/// <summary>
		/// Adds current and temporary heat and the heat the selected state would add. It adds
		/// end-of-move heat if the mech has not moved this round, and subtracts heatsink capacity
		/// if the sinks have not yet applied. For example, 30 current, 20 from the state, 5
		/// end-move and 15 capacity gives 40, which is 0.4 of MaxHeat 100. The result is not
		/// clamped and can be negative.
		/// </summary>
		public static int GetProjectedHeat(Mech mech, CombatHUD hud)
		{
			int projectedHeat = mech.CurrentHeat + mech.TempHeat;
			projectedHeat += hud.SelectionHandler.ProjectedHeatForState;
			if (!mech.HasMovedThisRound)
			{
				projectedHeat += mech.StatCollection.GetValue<int>("EndMoveHeat");
			}
			if (!mech.HasAppliedHeatSinks)
			{
				projectedHeat -= mech.AdjustedHeatsinkCapacity;
			}
			return projectedHeat;
		}

		public GameObject OverHeatedIcon;

		public GameObject predictiveOverheatWarning;

		public GameObject predictiveShutdownWarning;

		private bool overheatWarningAudioPlayed;

		private bool shutdownWarningAudioPlayed;
	}
}
