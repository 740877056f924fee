/*
 * Popup shown when a flashpoint ends. It applies the flashpoint's event results and summarises
 * them: title, item rewards, a total C-Bill payout, other result lines, mercenary board standing
 * and faction reputation changes. Show gets or creates the module from UIManager and calls
 * InitializeData. InitializeData applies the results to the sim state before InitializeWidgets
 * builds the display, so reputations read there already include those results. OnCompleted is
 * reached from the Continue press or from the rewards popup. It awards the items, runs the close
 * action and then calls Pool.
 */
using System;
using System.Collections.Generic;
using BattleTech.UI.TMProWrapper;
using UnityEngine;

namespace BattleTech.UI;

[UIModule.PrefabNameAttr("uixPrfScrn_flashpointEnd-Screen")]
public class SGFlashpointEndScreen : UIModule
{
	private SimGameState simState;

	private Flashpoint theFlashpoint;

	private ItemCollectionDef rewardCollection;

	private SimGameEventResult[] eventResults;

	[SerializeField]
	private LocalizableText flashpointTitle;

	[SerializeField]
	private AAR_OtherResultsWidget OtherResults;

	[SerializeField]
	private RewardsPopup rewardsPopup;

	[SerializeField]
	private AAR_MercBoardReputationWidget MercBoardResults;

	[SerializeField]
	private AAR_FactionReputationResultWidget FactionResults;

	[SerializeField]
	private HBSDOTweenButton AcceptButton;

	[SerializeField]
	private GameObject payoutObj;

	[SerializeField]
	private LocalizableText payoutCbillText;

	private Action closeAction;

	public static SGFlashpointEndScreen Show(SimGameState sim, Flashpoint flashpoint, ItemCollectionDef rewardCollection, SimGameEventResult[] eventResults, Action closeAction)
	{
		SGFlashpointEndScreen orCreatePopupModule = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<SGFlashpointEndScreen>();
		orCreatePopupModule.InitializeData(sim, flashpoint, rewardCollection, eventResults, closeAction);
		return orCreatePopupModule;
	}

	public void InitializeData(SimGameState sim, Flashpoint flashpoint, ItemCollectionDef rewardCollection, SimGameEventResult[] eventResults, Action closeAction)
	{
		simState = sim;
		theFlashpoint = flashpoint;
		this.rewardCollection = rewardCollection;
		// A null array becomes empty so the loops in InitializeWidgets and PruneResultText need no
		// null check. Only a non-null array is applied.
		this.eventResults = eventResults ?? new SimGameEventResult[0];
		this.closeAction = closeAction;
		if (eventResults != null)
		{
			SimGameState.ApplySimGameEventResult(new List<SimGameEventResult>(eventResults));
		}
		InitializeWidgets();
	}

	public void InitializeWidgets()
	{
		flashpointTitle.SetText(theFlashpoint.Def.Description.Name);
		rewardsPopup.InitializeData(simState, rewardCollection, 0, OnCompleted);
		// The lines come from all results; PruneResultText then removes payout and reputation
		// lines, which are shown by payoutCbillText and FactionResults instead.
		List<ResultDescriptionEntry> displayList = simState.BuildSimGameResults(eventResults, simState.Context);
		int payout = PruneResultText(eventResults, ref displayList);
		payoutCbillText.SetText(SimGameState.GetCBillString(payout));
		OtherResults.DisplayData(displayList);
		MercBoardResults.InitData(null, simState);
		MercBoardResults.FillInData();
		// Maps faction name to its change: current raw reputation minus the value stored on the
		// flashpoint. For example, stored 10 and current 25 shows +15. Factions whose value has
		// not changed get no widget.
		Dictionary<string, float> dictionary = new Dictionary<string, float>();
		foreach (KeyValuePair<string, float> factionReputation in theFlashpoint.FactionReputations)
		{
			FactionValue factionByName = FactionEnumeration.GetFactionByName(factionReputation.Key);
			float rawReputation = simState.GetRawReputation(factionByName);
			if (rawReputation != factionReputation.Value && !dictionary.ContainsKey(factionReputation.Key))
			{
				dictionary.Add(factionReputation.Key, rawReputation - factionReputation.Value);
			}
		}
		int count = dictionary.Count;
		FactionResults.InitializeData(simState, count);
		int widgetIndex = 0;
		foreach (KeyValuePair<string, float> item in dictionary)
		{
			FactionValue faction = FactionEnumeration.GetFactionByName(item.Key);
			// The cast drops the fraction toward zero, so 2.7 shows as 2.
			FactionResults.SetWidgetData(widgetIndex, faction, (int)item.Value);
			widgetIndex++;
		}
		// The accept button starts disabled; only a later SetAcceptButtonEnabled(true) enables it.
		SetAcceptButtonEnabled(enable: false);
		ForceRefreshImmediate();
	}

	/// <summary>
	/// Adds up every "Funds" stat value across all results, read as integers; "1000" and "-250"
	/// give 750. The display list is walked from the end so that RemoveAt never shifts entries not
	/// yet visited. An entry is removed if its text contains '¢' or its statName contains
	/// "reputation" in any letter case.
	/// </summary>
	private int PruneResultText(SimGameEventResult[] baseResults, ref List<ResultDescriptionEntry> displayList)
	{
		int totalFunds = 0;
		new List<SimGameEventResult>();
		for (int i = 0; i < baseResults.Length; i++)
		{
			SimGameEventResult simGameEventResult = baseResults[i];
			if (simGameEventResult.Stats == null)
			{
				continue;
			}
			for (int j = 0; j < simGameEventResult.Stats.Length; j++)
			{
				if (simGameEventResult.Stats[j].name == "Funds")
				{
					totalFunds += int.Parse(simGameEventResult.Stats[j].value);
				}
			}
		}
		for (int entryIndex = displayList.Count - 1; entryIndex >= 0; entryIndex--)
		{
			bool isPayout = false;
			bool isReputation = false;
			if (displayList[entryIndex].Text.ToString(true).IndexOf('¢') != -1)
			{
				isPayout = true;
			}
			if (displayList[entryIndex].statName.ToLowerInvariant().Contains("reputation"))
			{
				isReputation = true;
			}
			if (isPayout || isReputation)
			{
				displayList.RemoveAt(entryIndex);
			}
		}
		return totalFunds;
	}

	public override void ReceiveButtonPress(string button)
	{
		if (button == "Continue")
		{
			OnCompleted();
		}
	}

	public void OnCompleted()
	{
		rewardsPopup.AwardItems();
		if (closeAction != null)
		{
			closeAction();
		}
		Pool();
	}

	/// <summary>
	/// Enter acts like the accept button, but only through ClickButtonIfVisible.
	/// </summary>
	public override bool HandleEnterKeypress()
	{
		return ClickButtonIfVisible(AcceptButton);
	}

	public void SetAcceptButtonEnabled(bool enable)
	{
		if (AcceptButton != null)
		{
			if (enable)
			{
				AcceptButton.SetState(ButtonState.Enabled);
			}
			else
			{
				AcceptButton.SetState(ButtonState.Disabled);
			}
		}
	}
}
