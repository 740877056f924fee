/*
 * Shows the career-mode total score modifier as two-decimal text and a fill bar, with two warning
 * icons. Init draws a zero modifier, hides both icons and starts a load of three description defs.
 * When that load completes, its callback fills the three tooltips from those defs. RefreshInfo can
 * then be called with any requested modifier; it picks the value to show and which warning, if
 * any, to raise.
 */
using UnityEngine;
using BattleTech.UI.Tooltips;

namespace BattleTech.UI
{

	using ZENVORIA;

	

public class PreGameCareerModeSettingsTotalScoreDescAndBar : MonoBehaviour
{

	[SerializeField]
	public TMProWrapper.LocalizableText TotalScoreModifierLabel;

	[SerializeField]
	public TMProWrapper.LocalizableText TotalScoreModifierValue;

	[SerializeField]
	public UnityEngine.UI.Image DifficultyFillBar;

	[SerializeField]
	public GameObject AboveMaxModifierWarningObj;

	[SerializeField]
	public GameObject AttemptedToRaiseModifierWarningObj;

	[Header("TooltipReferences")]

	[SerializeField]
	private Tooltips.ZENVORIATooltip OverallTooltip;

	[SerializeField]
	private Tooltips.ZENVORIATooltip AboveMaxModifierWarningTip;

	[SerializeField]
	private Tooltips.ZENVORIATooltip AttemptToRaiseDifficultyWarningTip;


	/// <summary>
	/// With no simulation running, RefreshInfo(0f) clamps up to 0.05, so the bar never starts fully
	/// empty.
	/// </summary>
	public void Init()
	{
		this.RefreshInfo(0f);
		this.ShowAboveMaxWarningIcon(false);
		this.ShowAttemptedToRaiseDifficultyWarningIcon(false);

		SetupTooltip();
	}

	public void RefreshInfo(float newMod)
	{

		float shownModifier = 0;
		bool attemptedToRaise = false;

		// When a simulation exists and the request is above its raw career modifier, the
		// simulation's clamped modifier is shown instead and the attempted raise is flagged.
		// Otherwise the request is clamped to 0.05..1. For example, with no simulation, 1.3 shows
		// 1.00 and 0.02 shows 0.05.
		SimGameState simulation = UnityGameInstance.BattleTechGame.Simulation;
		if (simulation != null && simulation.DifficultySettings.GetRawCareerModifier() < newMod)
		{
			shownModifier = simulation.DifficultySettings.GetClampCareerModifier();
			attemptedToRaise = true;
		}
		else 
		{
			shownModifier = Mathf.Clamp(newMod, 0.05f, 1f);
		}

		bool hasExceededMax = newMod > 1f;
		bool isOnMax = Mathf.Approximately(newMod, 1f);

		bool attemptedToRaiseWarning = attemptedToRaise;
		this.ShowAttemptedToRaiseDifficultyWarningIcon(attemptedToRaiseWarning);

		// The above-max icon appears only for requests over 1 that are not approximately 1, and
		// never together with the attempted-raise icon. For example, 1.3 with no simulation raises
		// it.
		bool aboveMaxWarning = !attemptedToRaiseWarning && (hasExceededMax && !isOnMax);
		this.ShowAboveMaxWarningIcon(aboveMaxWarning);

		// Dividing by 1 keeps the fill equal to the shown modifier, so 0.75 fills three quarters
		// of the bar.
		float fillAmount = shownModifier / 1f;

		this.DifficultyFillBar.fillAmount = fillAmount;

		this.TotalScoreModifierValue.SetText("{0:n2}", new object[]
			{
				shownModifier
			});
	}

	private void SetupTooltip()
	{
        // If any tooltip reference is missing, the method logs an error and returns before the
        // load starts, so none of the three tooltips gets text.
        if (OverallTooltip == null)
        {
            Debug.LogError("Overall Tooltip Ref for the Career Mode ingame score tracker diff bar, let Robin know if you see this");
            return;
        }

        if (AboveMaxModifierWarningTip == null)
        {
            Debug.LogError("Above Max Modifier Tooltip for Pregame Career Mode difficulty settings failed, let Robin know if you see this");
            return;
        }
        if (AttemptToRaiseDifficultyWarningTip == null)
        {
            Debug.LogError("Attempt To Raise Dificulty Modifier Tooltip for Pregame Career Mode difficulty settings failed, let Robin know if you see this");
            return;
        }

        var basePartTooltipStringsLoadRequestRequest = UnityGameInstance.BattleTechGame.DataManager.CreateLoadRequest(OnAllLoadRequestsComplete, false);

        // These IDs must match the ones looked up in OnAllLoadRequestsComplete, or the lookups
        // there will not find the loaded defs.
        basePartTooltipStringsLoadRequestRequest.AddBlindLoadRequest(BattleTechResourceType.BaseDescriptionDef, "TooltipScoreTotalMultiplier", false);
        basePartTooltipStringsLoadRequestRequest.AddBlindLoadRequest(BattleTechResourceType.BaseDescriptionDef, "TooltipScoreModifierAboveMaxValueWarning", false);
        basePartTooltipStringsLoadRequestRequest.AddBlindLoadRequest(BattleTechResourceType.BaseDescriptionDef, "TooltipScoreAttemptedRaiseModifierWarning", false);


        basePartTooltipStringsLoadRequestRequest.ProcessRequests(10u);
    }

    private void OnAllLoadRequestsComplete(BattleTech.Data.LoadRequest request)
    {
        var scoreModRef = UnityGameInstance.BattleTechGame.DataManager.BaseDescriptionDefs.Get("TooltipScoreTotalMultiplier");
        OverallTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(scoreModRef));

        var aboveMaxWarningRef = UnityGameInstance.BattleTechGame.DataManager.BaseDescriptionDefs.Get("TooltipScoreModifierAboveMaxValueWarning");
        AboveMaxModifierWarningTip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(aboveMaxWarningRef));

        var attemptedToRaiseWarningRef = UnityGameInstance.BattleTechGame.DataManager.BaseDescriptionDefs.Get("TooltipScoreAttemptedRaiseModifierWarning");
        AttemptToRaiseDifficultyWarningTip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(attemptedToRaiseWarningRef));
    }

    public void ShowAboveMaxWarningIcon(bool show)
	{
		this.AboveMaxModifierWarningObj.SetActive(show);
	}

	public void ShowAttemptedToRaiseDifficultyWarningIcon(bool show)
	{
		this.AttemptedToRaiseModifierWarningObj.SetActive(show);
	}
}
}
