/*
 * Drives the stability gauge for the displayed mech on top of CombatHUDFilledBarBase. The danger
 * mark sits at the mech's unsteady threshold as a fraction of its maximum stability. If a
 * CombatHUDStabilityBarPips child exists, it shows the value and the plain bars are turned off;
 * otherwise the bars are used. RefreshInfo sets visibility, the target level and the unsteady and
 * entrenched indicators. Update pushes stability to the pips each frame, using projected stability
 * only in a frame where showingPredictedInfo was set, and then clears that flag.
 */
using System.Collections.Generic;
using BattleTech;
using BattleTech.UI;
using DG.Tweening;
using UnityEngine;

namespace BattleTech.UI;

public class CombatHUDStabilityDisplay : CombatHUDFilledBarBase
{
	public GameObject StabilityIcon;

	public List<GameObject> additionalUnsteadyElements = new List<GameObject>();

	public GameObject EntrenchedIndicator;

	private CombatHUDStabilityBarPips PipBar { get; set; }

	/// <summary>
	/// Falls back to 0.4 when no mech is displayed; otherwise it is the unsteady threshold divided
	/// by maximum stability.
	/// </summary>
	protected override float DangerLevel
	{
		get
		{
			if (displayedMech == null)
			{
				return 0.4f;
			}
			return displayedMech.UnsteadyThreshold / displayedMech.MaxStability;
		}
	}

	public override void Init(CombatGameState Combat, CombatHUD HUD)
	{
		base.Init(Combat, HUD);
		// This calls the base class's float overload directly, so the pip reset in this class's
		// Init(float) override does not run from here.
		base.Init(DangerLevel);
		// The pip bar is looked up once, inactive children included, and then cached.
		if (PipBar == null)
		{
			PipBar = GetComponentInChildren<CombatHUDStabilityBarPips>(true);
		}
		if (PipBar != null)
		{
			PipBar.Init(HUD);
			DisplayingBars = false;
		}
		else
		{
			DisplayingBars = true;
		}
	}

	/// <summary>
	/// After the base setup, loads the pip bar with the displayed mech's minimum, current and
	/// maximum stability when both exist.
	/// </summary>
	public override void Init(float dangerLevel)
	{
		base.Init(dangerLevel);
		if (PipBar != null && displayedMech != null)
		{
			PipBar.ShowNewActorStability(displayedMech.MinStability, displayedMech.CurrentStability, displayedMech.MaxStability);
		}
	}

	public void RefreshInfo()
	{
		bool hasMech = displayedMech != null;
		// Shown only for a mech that is forced visible, friendly to the local player, or fully
		// visible to the local team.
		bool shouldShow = hasMech && (displayedActor.IsForcedVisible || Combat.LocalPlayerTeam.IsFriendly(displayedMech.team) || Combat.LocalPlayerTeam.VisibilityToTarget(displayedMech) == VisibilityLevel.LOSFull);
		// SetActive is called only when the state actually changes.
		if (base.gameObject.activeSelf != shouldShow)
		{
			base.gameObject.SetActive(shouldShow);
		}
		if (hasMech)
		{
			float stabilityPercentage = displayedMech.StabilityPercentage;
			TargetLevel = stabilityPercentage;
			bool isUnsteady = displayedMech.IsUnsteady;
			ShowUnsteadyElements(isUnsteady);
			bool isEntrenched = displayedMech.IsEntrenched;
			if (EntrenchedIndicator.activeSelf != isEntrenched)
			{
				EntrenchedIndicator.SetActive(isEntrenched);
			}
		}
		else
		{
			ShowUnsteadyElements(isUnsteady: false);
		}
	}

	protected override void Update()
	{
		base.Update();
		if (PipBar != null && displayedMech != null)
		{
			if (showingPredictedInfo)
			{
				PipBar.UpdateStability(displayedMech.MinStability, displayedMech.CurrentStability, HUD.SelectionHandler.ProjectedStabilityForState);
			}
			else
			{
				PipBar.UpdateStability(displayedMech.MinStability, displayedMech.CurrentStability, displayedMech.CurrentStability);
			}
		}
		// Cleared every frame, so a predicted value shows only while something keeps setting
		// showingPredictedInfo each frame.
		showingPredictedInfo = false;
	}

	/// <summary>
	/// Projected stability for the selected state, as a fraction of maximum stability.
	/// </summary>
	protected override float GetPredictedLevel()
	{
		return HUD.SelectionHandler.ProjectedStabilityForState / displayedMech.MaxStability;
	}

	/// <summary>
	/// Toggles the unsteady icon and every extra element together; null entries in the list are
	/// skipped.
	/// </summary>
	private void ShowUnsteadyElements(bool isUnsteady)
	{
		if (StabilityIcon.activeSelf != isUnsteady)
		{
			StabilityIcon.SetActive(isUnsteady);
		}
		for (int i = 0; i < additionalUnsteadyElements.Count; i++)
		{
			if (additionalUnsteadyElements[i] != null && additionalUnsteadyElements[i].activeSelf != isUnsteady)
			{
				additionalUnsteadyElements[i].SetActive(isUnsteady);
			}
		}
	}
}
