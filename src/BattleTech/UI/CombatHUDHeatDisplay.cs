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
		/// This is the fraction of max heat where overheating starts. For example, OverheatLevel 90
		/// with MaxHeat 150 gives 0.6.
		/// </summary>
		protected override float DangerLevel
		{
			get
			{
				return (float)this.displayedMech.OverheatLevel / (float)this.displayedMech.MaxHeat;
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
				// The bar width scales with MaxHeat against a base of 100. For example, MaxHeat
				// 150 gives 1.5 times origWidth. This happens only if a mech is set when Init
				// runs.
				float num = this.displayedMech.MaxHeat / 100f;
				this.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, this.origWidth * num);
			}
		}

		public void RefreshInfo()
		{
			bool flag = this.displayedMech != null;
			// The display shows only for a mech that is forced visible, friendly, or seen at
			// exactly LOSFull. With no mech, it is hidden.
			bool flag2 = flag && (this.displayedActor.IsForcedVisible || this.Combat.LocalPlayerTeam.IsFriendly(this.displayedMech.team) || this.Combat.LocalPlayerTeam.VisibilityToTarget(this.displayedMech) == VisibilityLevel.LOSFull);
			if (base.gameObject.activeSelf != flag2)
			{
				base.gameObject.SetActive(flag2);
			}
			if (flag)
			{
				float num = this.displayedMech.CurrentHeatAsRatio;
				this.TargetLevel = num;
				bool flag3 = this.displayedMech.IsOverheated;
				if (this.OverHeatedIcon.activeSelf != flag3)
				{
					this.OverHeatedIcon.SetActive(flag3);
				}
			}
		}

		protected override void Update()
		{
			base.Update();
			if (this.showingPredictedInfo)
			{
				// A predicted ratio of 0.999 or more counts as full heat and shows the shutdown
				// warning.
				bool flag = this.PredictedTargetLevel >= 0.999f;
				if (this.predictiveShutdownWarning != null)
				{
					if (this.predictiveShutdownWarning.activeSelf != flag)
					{
						this.predictiveShutdownWarning.SetActive(flag);
					}
				}
				if (flag)
				{
					// The sound plays only while the active state commits to firing, or to
					// movement with a locked position. It plays once, and is re-armed only after
					// the prediction drops back.
					bool flag2 = this.HUD.SelectionHandler.ActiveState != null && (this.HUD.SelectionHandler.ActiveState.ConsumesFiring || (this.HUD.SelectionHandler.ActiveState.ConsumesMovement && this.HUD.SelectionHandler.ActiveState.IsPositionLocked));
					if (!this.shutdownWarningAudioPlayed && flag2)
					{
						this.shutdownWarningAudioPlayed = true;
						WwiseManager.PostEvent<AudioEventList_ui>(AudioEventList_ui.ui_overheat_shutdown_imminent, WwiseManager.GlobalAudioObject, null, null);
					}
				}
				else
				{
					this.shutdownWarningAudioPlayed = false;
				}
				// Excluding the shutdown case means the overheat and shutdown warnings never show
				// together.
				bool flag3 = !flag && this.PredictedTargetLevel > (float)this.displayedMech.OverheatLevel / (float)this.displayedMech.MaxHeat;
				if (this.predictiveOverheatWarning != null)
				{
					if (this.predictiveOverheatWarning.activeSelf != flag3)
					{
						this.predictiveOverheatWarning.SetActive(flag3);
					}
				}
				if (flag3)
				{
					bool flag4 = this.HUD.SelectionHandler.ActiveState != null && (this.HUD.SelectionHandler.ActiveState.ConsumesFiring || (this.HUD.SelectionHandler.ActiveState.ConsumesMovement && this.HUD.SelectionHandler.ActiveState.IsPositionLocked));
					if (!this.overheatWarningAudioPlayed && flag4)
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
			// Cleared every frame, so predicted warnings last only while the flag is set again
			// before each Update.
			this.showingPredictedInfo = false;
		}

		protected override float GetPredictedLevel()
		{
			return (float)this.GetProjectedHeat(this.displayedMech) / (float)this.displayedMech.MaxHeat;
		}

		private int GetProjectedHeat(Mech mech)
		{
			return CombatHUDHeatDisplay.GetProjectedHeat(mech, this.HUD);
		}

		/// <summary>
		/// Projected heat is current plus temporary heat, plus the selected action, plus
		/// EndMoveHeat if the mech has not moved, minus heatsink capacity if sinks are not yet
		/// applied. For example, 30 + 0 + 20 + 5 - 15 = 40. The result can be negative.
		/// </summary>
		public static int GetProjectedHeat(Mech mech, CombatHUD hud)
		{
			int num = mech.CurrentHeat + mech.TempHeat;
			num += hud.SelectionHandler.ProjectedHeatForState;
			if (!mech.HasMovedThisRound)
			{
				num += mech.StatCollection.GetValue<int>("EndMoveHeat");
			}
			if (!mech.HasAppliedHeatSinks)
			{
				num -= mech.AdjustedHeatsinkCapacity;
			}
			return num;
		}

		public GameObject OverHeatedIcon;

		public GameObject predictiveOverheatWarning;

		public GameObject predictiveShutdownWarning;

		private bool overheatWarningAudioPlayed;

		private bool shutdownWarningAudioPlayed;
	}
}
