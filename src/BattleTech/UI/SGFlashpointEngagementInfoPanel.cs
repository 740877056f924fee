/*
 * Fills a panel with a flashpoint's engagement details: drop tonnage limits, engagement length,
 * refit rule, reward type, and the opposing faction with its image, tooltip and mini reputation
 * bar. Init caches the target faction and its FactionDef from the flashpoint's Def. It then calls
 * RefreshWidget for the flashpoint-driven fields and SetTooltips once for the fixed concept
 * tooltips. RefreshWidget can be called again to redraw, and it does nothing when the flashpoint
 * has no Def.
 */
using BattleTech.UI.TMProWrapper;
using BattleTech.UI.Tooltips;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI;

public class SGFlashpointEngagementInfoPanel : MonoBehaviour
{
	[Header("====== Text Fields ======")]
	[SerializeField]
	private LocalizableText weightText;

	[SerializeField]
	private LocalizableText missionTypeText;

	[SerializeField]
	private LocalizableText engagementLengthText;

	[SerializeField]
	private LocalizableText rewardText;

	[SerializeField]
	private LocalizableText refitText;

	[SerializeField]
	private LocalizableText targetNameText;

	[Header("====== Images ======")]
	[SerializeField]
	private Image targetImage;

	[SerializeField]
	private GameObject noRefitObject;

	[SerializeField]
	private GameObject refitOKObject;

	[Header("====== Widget References ======")]
	[SerializeField]
	private SGFactionReputationBarAndIcons miniRepBar;

	[SerializeField]
	private SGMechTonnageIconsWidget dropWeightWidget;

	[Header("====== Tooltip References ======")]
	[SerializeField]
	private ZENVORIATooltip opforTooltip;

	[SerializeField]
	private ZENVORIATooltip engagementLengthTooltip;

	[SerializeField]
	private ZENVORIATooltip refitTooltip;

	[SerializeField]
	private ZENVORIATooltip bonusTooltip;

	[SerializeField]
	private ZENVORIATooltip tonnageReqTooltip;

	private Flashpoint theFlashpoint;

	private SimGameState simState;

	private FactionValue TargetFaction;

	private FactionDef TargetFactionDef;

	private bool HasTargetFactionDef;

	/// <summary>
	/// The four ids name BaseDescriptionDefs used by SetTooltips. SetTooltips repeats them as
	/// string literals, so a change to one must be made in both places.
	/// </summary>
	private const string TONNAGE_RESTRICTION_DESC_ID = "ConceptFPTonnageRestrictions";

	private const string BONUS_REWARD_DESC_ID = "ConceptFPBonusReward";

	private const string CONSECUTIVE_DEPLOYMENT_DESC_ID = "ConceptFPConsecutiveDeployment";

	private const string ENGAGEMENT_LENGTH_DESC_ID = "ConceptFPEngagementLength";

	public void Init(SimGameState sim, Flashpoint theFlashpoint)
	{
		simState = sim;
		this.theFlashpoint = theFlashpoint;
		// Init reads Def without a check. RefreshWidget's null check only guards later calls.
		TargetFaction = theFlashpoint.Def.TargetFactionValue;
		TargetFactionDef = simState.GetFactionDef(TargetFaction.Name);
		HasTargetFactionDef = TargetFactionDef != null;
		if (miniRepBar != null)
		{
			miniRepBar.Init(sim, TargetFaction, 0);
		}
		RefreshWidget();
		SetTooltips();
	}

	public void RefreshWidget()
	{
		FlashpointDef def = theFlashpoint.Def;
		if (def == null)
		{
			return;
		}
		// Both hints None gives "No Restriction". Both non-zero and different gives Mixed, and
		// equal gives that value. Otherwise the unit hint is shown, unless it is None, in which
		// case the lance hint is shown.
		if (def.UnitDropTonnageHint == DropTonnageTypes.None && def.LanceDropTonnageHint == DropTonnageTypes.None)
		{
			weightText.SetText("No Restriction");
		}
		else if (def.UnitDropTonnageHint != 0 && def.LanceDropTonnageHint != 0)
		{
			if (def.UnitDropTonnageHint != def.LanceDropTonnageHint)
			{
				weightText.SetText(DropTonnageTypes.Mixed.ToString());
			}
			else
			{
				weightText.SetText(def.UnitDropTonnageHint.ToString());
			}
		}
		else if (def.UnitDropTonnageHint == DropTonnageTypes.None)
		{
			weightText.SetText(def.LanceDropTonnageHint.ToString());
		}
		else
		{
			weightText.SetText(def.UnitDropTonnageHint.ToString());
		}
		if (dropWeightWidget != null)
		{
			// The icon widget gets both hints as they are, not the single label chosen above.
			dropWeightWidget.DisplayIconsForWeightValues_Flashpoint(simState, def.UnitDropTonnageHint, def.LanceDropTonnageHint);
		}
		// FlashpointLength is cast to int before it is turned into display text.
		engagementLengthText.SetText(simState.GetFlashpointLengthString((int)def.FlashpointLength));
		if (def.AllowRefitTime)
		{
			refitText.SetText(simState.Constants.Flashpoints.AbleToRefitString);
		}
		else
		{
			refitText.SetText(simState.Constants.Flashpoints.CannotRefitString);
		}
		rewardText.SetText(theFlashpoint.GetRewardType());
		// The mission type label is the same for every flashpoint.
		missionTypeText.SetText("OpFor");
		// Without a FactionDef the name shows "Undefined" and the tooltip is cleared, but the
		// image keeps whatever sprite it already had.
		if (HasTargetFactionDef)
		{
			targetImage.sprite = TargetFactionDef.GetSprite();
			targetNameText.SetText(TargetFactionDef.ShortName);
			if (opforTooltip != null)
			{
				opforTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(TargetFactionDef));
			}
		}
		else
		{
			targetNameText.SetText("Undefined");
			if (opforTooltip != null)
			{
				opforTooltip.ClearObjects();
			}
		}
		if (miniRepBar != null)
		{
			miniRepBar.UpdateData(TargetFaction);
		}
	}

	/// <summary>
	/// Each tooltip is filled only when its reference is assigned and its description def exists in
	/// the DataManager. Otherwise it keeps its current state. Only Init calls this.
	/// </summary>
	private void SetTooltips()
	{
		if (engagementLengthTooltip != null && simState.DataManager.Exists(BattleTechResourceType.BaseDescriptionDef, "ConceptFPEngagementLength"))
		{
			BaseDescriptionDef def = simState.DataManager.BaseDescriptionDefs.Get("ConceptFPEngagementLength");
			engagementLengthTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(def));
		}
		if (bonusTooltip != null && simState.DataManager.Exists(BattleTechResourceType.BaseDescriptionDef, "ConceptFPBonusReward"))
		{
			BaseDescriptionDef def = simState.DataManager.BaseDescriptionDefs.Get("ConceptFPBonusReward");
			bonusTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(def));
		}
		if (refitTooltip != null && simState.DataManager.Exists(BattleTechResourceType.BaseDescriptionDef, "ConceptFPConsecutiveDeployment"))
		{
			BaseDescriptionDef def = simState.DataManager.BaseDescriptionDefs.Get("ConceptFPConsecutiveDeployment");
			refitTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(def));
		}
		if (tonnageReqTooltip != null && simState.DataManager.Exists(BattleTechResourceType.BaseDescriptionDef, "ConceptFPTonnageRestrictions"))
		{
			BaseDescriptionDef def = simState.DataManager.BaseDescriptionDefs.Get("ConceptFPTonnageRestrictions");
			tonnageReqTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(def));
		}
	}
}
