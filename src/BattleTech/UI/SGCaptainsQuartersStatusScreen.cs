/*
 * Drives the captain's quarters finance screen in three layouts: a plain status view, a quarterly
 * report with a funds summary, and a picker for next period's expenditure level. Init wires the
 * buttons and radio set, then RefreshData fills every field for one expenditure level. It scales
 * ship, upgrade, mech and pilot costs by that level's modifier, lists each section largest first,
 * and totals the listed amounts. Picking a radio button while the budget section is shown calls
 * RefreshData again with a morale preview. Accept stores the picked level on the sim state, and
 * Dismiss then either completes a set report entry or resets the fader.
 */
using System.Collections.Generic;
using ZENVORIA;
using UnityEngine;
using UnityEngine.Events;
using BattleTech.UI.TMProWrapper;
using BattleTech.UI;
using System;

namespace BattleTech.UI
{
  [UIModule.PrefabNameAttr("uixPrfScrn_quarterlyReport-screenV2")]
  public class SGCaptainsQuartersStatusScreen : UIModule
  {
    /// <summary>
    /// The same prefab name is used both to spawn line items and to return them to the pool, so the
    /// two calls stay matched.
    /// </summary>
    private const string LINE_ITEM_PREFAB = "uixPrfPanl_captainsQuarters_quarterlyReportLineItem-element";

    [SerializeField]
    private LocalizableText HeaderTitle;

    /// <summary>
    /// Right-edge offset used by the report and projection layouts; the status layout uses 0
    /// instead.
    /// </summary>
    [SerializeField]
    private int POPUP_MODE_MARGIN_RIGHT = -200;

    [Header("======= Expenditure Fields =======")]
    [SerializeField]
    private LocalizableText ExpenditureLevelField;

    [SerializeField]
    private SGDifficultyIndicatorWidget ExpenditureLevelIndicatorWidget;

    [Header("======= Finance Fields =======")]
    [SerializeField]
    private SGFinancialForecastWidget FinanceWidget;

    [Header("======= Morale Fields =======")]
    [SerializeField]
    private SGMoraleBar MoralBar;

    [SerializeField]
    private LocalizableText MoraleValueField;

    [Header("====== Section One ======")]
    [SerializeField]
    private LocalizableText SectionOneExpenseLevel;

    [SerializeField]
    private Transform SectionOneExpensesList;

    [SerializeField]
    private LocalizableText SectionOneExpensesField;

    [Header("====== Section Two ======")]
    [SerializeField]
    private LocalizableText SectionTwoExpenseLevel;

    [SerializeField]
    private Transform SectionTwoExpensesList;

    [SerializeField]
    private LocalizableText SectionTwoExpensesField;

    [Header("====== Finance Summary ======")]
    [SerializeField]
    private GameObject FinancialSummary;

    [SerializeField]
    private LocalizableText EndOfQuarterFunds;

    [SerializeField]
    private LocalizableText QuarterOperatingExpenses;

    [SerializeField]
    private LocalizableText CurrentFunds;

    /// <summary>
    /// Filled by position while walking ExpenditureMoraleValue, so this list needs at least as many
    /// entries as that collection has levels.
    /// </summary>
    [SerializeField]
    private List<LocalizableText> ExpenditureLvlBtnMoraleFields = new List<LocalizableText>();

    /// <summary>
    /// Indexed in step with ExpenditureLvlBtnMoraleFields, one cost label per level button.
    /// </summary>
    [SerializeField]
    private List<LocalizableText> ExpenditureLvlBtnCostFields = new List<LocalizableText>();

    [Header("===== Expense Level Selection Section =====")]
    [SerializeField]
    private GameObject BudgetingSelectionSection;

    [SerializeField]
    private ZENVORIARadioSet BudgetingSelectionButtonSet;

    [SerializeField]
    private ZENVORIAButton NextButton;

    [SerializeField]
    private ZENVORIAButton AcceptButton;

    [SerializeField]
    private ZENVORIAButton BackButton;

    private SimGameState simState;

    /// <summary>
    /// When this is non-null, Dismiss completes it instead of resetting a fader.
    /// </summary>
    private SimGameInterruptManager.FinancialReportEntry thisEntry;

    /// <summary>
    /// The level Accept commits; RefreshData overwrites it on every call, including the one from
    /// Init.
    /// </summary>
    private EconomyScale selectedExpenditureLevel;

    public enum ScreenMode
    {
      DefaultStatus,
      QuarterlyReport,
      NextQuarterProjections
    }

    /// <summary>
    /// Listeners are cleared before being added, so calling Init again does not stack duplicate
    /// handlers. The finance widget and morale bar are initialised before RefreshData because
    /// RefreshData calls into both. The first refresh shows the sim's current level without a
    /// morale preview.
    /// </summary>
    public void Init(SimGameState sim)
    {
      this.simState = sim;
      this.AcceptButton.OnClicked.RemoveAllListeners();
      this.AcceptButton.OnClicked.AddListener(new UnityAction(this.OnExpenditureLevelConfirmed));
      this.BackButton.OnClicked.RemoveAllListeners();
      this.BackButton.OnClicked.AddListener(new UnityAction(this.Dismiss));
      this.NextButton.OnClicked.RemoveAllListeners();
      this.NextButton.OnClicked.AddListener(new UnityAction(this.OnQuarterlyNextClicked));
      this.BudgetingSelectionButtonSet.radioSetUpdateCB = new OnRadioSetUpdated(this.OnExpenditureLevelChanged);
      this.FinanceWidget.InitData(this.simState);
      this.MoralBar.Init(this.simState);
      this.RefreshData(sim.ExpenditureLevel, false);
    }

    public void SetFinancialReportEntry(SimGameInterruptManager.FinancialReportEntry entry)
    {
      this.thisEntry = entry;
    }

    /// <summary>
    /// The margin starts at 0, so the status layout and any unlisted mode leave the right edge
    /// unshifted.
    /// </summary>
    public void SetScreenMode(SGCaptainsQuartersStatusScreen.ScreenMode mode)
    {
      int rightMargin = 0;
      switch (mode)
      {
        case SGCaptainsQuartersStatusScreen.ScreenMode.DefaultStatus:
          this.FinancialSummary.SetActive(false);
          this.BudgetingSelectionSection.SetActive(false);
          this.BackButton.gameObject.SetActive(true);
          this.SetField(this.HeaderTitle, "Financial Status");
          break;
        case SGCaptainsQuartersStatusScreen.ScreenMode.QuarterlyReport:
          rightMargin = this.POPUP_MODE_MARGIN_RIGHT;
          this.FinancialSummary.SetActive(true);
          this.BudgetingSelectionSection.SetActive(false);
          this.BackButton.gameObject.SetActive(false);
          this.SetField(this.HeaderTitle, "Financial Report");
          break;
        case SGCaptainsQuartersStatusScreen.ScreenMode.NextQuarterProjections:
          rightMargin = this.POPUP_MODE_MARGIN_RIGHT;
          this.FinancialSummary.SetActive(false);
          this.BudgetingSelectionSection.SetActive(true);
          this.BackButton.gameObject.SetActive(false);
          this.SetField(this.HeaderTitle, "Next Month's Budget");
          break;
      }
      // Only the x of offsetMax changes. With the default of -200, the right edge moves 200 units
      // inward and the top offset is kept.
      RectTransform rectTransform = (RectTransform)base.representation.transform;
      rectTransform.offsetMax = new Vector2(rightMargin, rectTransform.offsetMax.y);
    }

    public void RefreshData(EconomyScale expenditureLevel, bool showMoraleChange = false)
    {
      this.selectedExpenditureLevel = expenditureLevel;
      var mechCostModifier = this.simState.GetExpenditureCostModifier(expenditureLevel);
      // Levels map to 1–5 and are doubled, so Spartan gives 2 and Normal gives 6.
      this.ExpenditureLevelIndicatorWidget.SetDifficulty(this.GetExpendetureLevelIndexNormalized(expenditureLevel) * 2);
      this.SetField(this.ExpenditureLevelField, string.Format("{0}", expenditureLevel));
      this.SetField(this.SectionOneExpenseLevel, string.Format("{0}", expenditureLevel));
      this.SetField(this.SectionTwoExpenseLevel, string.Format("{0}", expenditureLevel));
      this.FinanceWidget.RefreshData(expenditureLevel);
      int moraleChange = this.simState.ExpenditureMoraleValue[expenditureLevel];
      // Only positive values get a sign prefix: 2 shows "+2", -3 shows "-3" and 0 shows "0".
      this.SetField(this.MoraleValueField, string.Format("{0}{1}", (moraleChange > 0) ? "+" : "", moraleChange));

      // The preview runs from current morale to morale plus the level's change; with morale 25 and
      // a change of -5, the bar shows 25 going to 20.
      if (showMoraleChange)
      {
        int morale = this.simState.Morale;
        this.MoralBar.ShowMoraleChange(morale, morale + moraleChange);
      }
      else
      {
        this.MoralBar.ShowCurrentMorale();
      }
      this.ClearListLineItems(this.SectionOneExpensesList);
      List<KeyValuePair<string, int>> list = new List<KeyValuePair<string, int>>();
      int ongoingUpgradeCosts = 0;
      // The first row is labelled by dropship type and is costed from the ship's base maintenance.
      string key = this.simState.CurDropship == DropshipType.Leopard ? Localize.Strings.T("Bank Loan Interest Payment") : Localize.Strings.T("Argo Operating Costs");
      // Costs are scaled and then rounded per row; a modifier of 1.5 on 100000 gives 150000.
      int value = Mathf.RoundToInt(mechCostModifier * this.simState.GetShipBaseMaintenanceCost());
      list.Add(new KeyValuePair<string, int>(key, value));
      foreach (ShipModuleUpgrade item in this.simState.ShipUpgrades)
      {
        // Upgrade rows appear only on the Argo, and only for upgrades with a positive extra cost.
        if (this.simState.CurDropship == DropshipType.Argo && item.AdditionalCost > 0)
        {
          key = item.Description.Name;
          value = Mathf.RoundToInt(mechCostModifier * item.AdditionalCost);
          list.Add(new KeyValuePair<string, int>(key, value));
        }
      }
      // Each active mech is charged the same per-quarter constant, scaled by the level's modifier.
      foreach (MechDef mechDef in this.simState.ActiveMechs.Values)
      {
        key = mechDef.Name;
        value = Mathf.RoundToInt(mechCostModifier * this.simState.Constants.Finances.MechCostPerQuarter);
        list.Add(new KeyValuePair<string, int>(key, value));
      }
      // Sorts by cost, highest first.
      list.Sort((KeyValuePair<string, int> a, KeyValuePair<string, int> b) => b.Value.CompareTo(a.Value));
      list.ForEach(delegate (KeyValuePair<string, int> entry)
      {
        // The total adds the already-rounded row values, so the displayed total always equals the
        // sum of the listed rows. Despite its name, it covers the ship, upgrades and mechs.
        ongoingUpgradeCosts += entry.Value;
        this.AddListLineItem(this.SectionOneExpensesList, entry.Key, SimGameState.GetCBillString(entry.Value));
      });
      this.SetField(this.SectionOneExpensesField, SimGameState.GetCBillString(ongoingUpgradeCosts));
      // The same list is reused for the pilot section.
      list.Clear();
      this.ClearListLineItems(this.SectionTwoExpensesList);
      int ongoingMechWariorCosts = 0;
      foreach (Pilot pilot in this.simState.PilotRoster)
      {
        key = pilot.pilotDef.Description.DisplayName;
        // Pilot costs round up rather than to nearest: a modifier of 0.85 on 1001 gives 850.85,
        // which becomes 851.
        value = Mathf.CeilToInt(mechCostModifier * this.simState.GetMechWarriorValue(pilot.pilotDef));
        list.Add(new KeyValuePair<string, int>(key, value));
      }
      list.Sort((KeyValuePair<string, int> a, KeyValuePair<string, int> b) => b.Value.CompareTo(a.Value));
      list.ForEach(delegate (KeyValuePair<string, int> entry)
      {
        ongoingMechWariorCosts += entry.Value;
        this.AddListLineItem(this.SectionTwoExpensesList, entry.Key, SimGameState.GetCBillString(entry.Value));
      });
      this.SetField(this.SectionTwoExpensesField, SimGameState.GetCBillString(ongoingMechWariorCosts));
      // These three summary fields call GetExpenditures without the level argument, so they do not
      // follow the level passed in here.
      this.SetField(this.EndOfQuarterFunds, SimGameState.GetCBillString(this.simState.Funds + this.simState.GetExpenditures(false)));
      this.SetField(this.QuarterOperatingExpenses, SimGameState.GetCBillString(this.simState.GetExpenditures(false)));
      this.SetField(this.CurrentFunds, SimGameState.GetCBillString(this.simState.Funds));
      // Buttons are filled in the enumeration order of ExpenditureMoraleValue, with i as the
      // shared index into both label lists.
      var i = 0;
      foreach (var level in this.simState.ExpenditureMoraleValue)
      {
        this.ExpenditureLvlBtnMoraleFields[i].SetText(string.Format("{0}", level.Value), new object[0]);
        this.ExpenditureLvlBtnCostFields[i].SetText(SimGameState.GetCBillString(this.simState.GetExpenditures(level.Key, false)), new object[0]);
        ++i;
      }
    }

    /// <summary>
    /// The pooled item is parented under the given list. Its scale is then forced to one before its
    /// key and value text are set.
    /// </summary>
    private void AddListLineItem(Transform list, string key, string value)
    {
      GameObject gameObject = this.simState.DataManager.PooledInstantiate(LINE_ITEM_PREFAB, BattleTechResourceType.UIModulePrefabs, null, null, list);
      SGKeyValueView component = gameObject.GetComponent<SGKeyValueView>();
      gameObject.transform.localScale = Vector3.one;
      component.SetData(key, value);
    }

    /// <summary>
    /// Children are gathered first so the container is not enumerated while its items are handed
    /// back to the pool.
    /// </summary>
    private void ClearListLineItems(Transform container)
    {
      List<GameObject> list = new List<GameObject>();
      foreach (object child in container)
      {
        Transform transform = (Transform)child;
        list.Add(transform.gameObject);
      }
      while (list.Count > 0)
      {
        GameObject gameObject = list[0];
        this.simState.DataManager.PoolGameObject(LINE_ITEM_PREFAB, gameObject);
        list.Remove(gameObject);
      }
    }

    private void OnQuarterlyNextClicked()
    {
      this.SetScreenMode(SGCaptainsQuartersStatusScreen.ScreenMode.NextQuarterProjections);
    }

    /// <summary>
    /// Ignored unless the budget section is showing. Radio indexes 0–4 map from Spartan up to
    /// Extravagant. Any other index, such as -1 for a button outside the set, keeps the sim's
    /// current level.
    /// </summary>
    private void OnExpenditureLevelChanged(ZENVORIAButton selectedButton)
    {
      if (this.BudgetingSelectionSection.activeSelf)
      {
        EconomyScale economyScale = this.simState.ExpenditureLevel;
        switch (this.BudgetingSelectionButtonSet.RadioButtons.IndexOf(selectedButton))
        {
          case 0:
            economyScale = EconomyScale.Spartan;
            break;
          case 1:
            economyScale = EconomyScale.Restrictive;
            break;
          case 2:
            economyScale = EconomyScale.Normal;
            break;
          case 3:
            economyScale = EconomyScale.Generous;
            break;
          case 4:
            economyScale = EconomyScale.Extravagant;
            break;
        }
        this.selectedExpenditureLevel = economyScale;
        this.RefreshData(this.selectedExpenditureLevel, true);
      }
    }

    /// <summary>
    /// Unlisted levels fall back to 3, the same value as Normal.
    /// </summary>
    private int GetExpendetureLevelIndexNormalized(EconomyScale expenditureLevel)
    {
      int result = 3;
      switch (expenditureLevel)
      {
        case EconomyScale.Spartan:
          result = 1;
          break;
        case EconomyScale.Restrictive:
          result = 2;
          break;
        case EconomyScale.Normal:
          result = 3;
          break;
        case EconomyScale.Generous:
          result = 4;
          break;
        case EconomyScale.Extravagant:
          result = 5;
          break;
      }
      return result;
    }

    /// <summary>
    /// Commits the previewed level, then closes through the usual Dismiss path.
    /// </summary>
    private void OnExpenditureLevelConfirmed()
    {
      this.simState.SetExpenditureLevel(this.selectedExpenditureLevel, true);
      this.Dismiss();
    }

    /// <summary>
    /// There are three exits: complete the report entry; otherwise, while on the ship, reset the
    /// popup fader; otherwise, notify the quarters room and reset the UI fader.
    /// </summary>
    public void Dismiss()
    {
      this.Visible = false;
      if (this.thisEntry != null)
      {
        this.thisEntry.Complete();
        return;
      }
      if (this.simState.CurRoomState == DropshipLocation.SHIP)
      {
        this.uiManager.ResetFader(UIManagerRootType.PopupRoot);
        return;
      }
      this.simState.RoomManager.CptQuartersRoom.OnMenuClosed();
      this.uiManager.ResetFader(UIManagerRootType.UIRoot);
    }

    private void SetField(List<LocalizableText> fields, string text)
    {
      fields.ForEach(delegate (LocalizableText field)
      {
        this.SetField(field, text);
      });
    }

    /// <summary>
    /// A null field, or null or empty text, leaves the field's previous text in place.
    /// </summary>
    private void SetField(LocalizableText field, string text)
    {
      if (field != null && !string.IsNullOrEmpty(text))
      {
        field.SetText(text, new object[0]);
      }
    }

    /// <summary>
    /// Escape acts as Back only while that button is shown, and the key is always reported as
    /// handled.
    /// </summary>
    public override bool HandleEscapeKeypress()
    {
      if (this.BackButton.gameObject.activeInHierarchy)
      {
        this.BackButton.OnClicked.Invoke();
      }
      return true;
    }

    /// <summary>
    /// Tries Next, then Accept, then Back, stopping at the first visible one. The trailing true
    /// makes Enter always count as handled.
    /// </summary>
    public override bool HandleEnterKeypress()
    {
      return this.ClickButtonIfVisible(this.NextButton) || this.ClickButtonIfVisible(this.AcceptButton) || this.ClickButtonIfVisible(this.BackButton) || true;
    }

    /// <summary>
    /// While the screen is visible, releasing pan left or pan right steps the budget radio set back
    /// or forward.
    /// </summary>
    protected override void Update()
    {
      base.Update();
      if (this.Visible)
      {
        if (BTInput.Instance.DynamicActions.CameraPanLeft.WasReleased)
        {
          this.BudgetingSelectionButtonSet.SelectPreviousButton(true);
        }
        if (BTInput.Instance.DynamicActions.CameraPanRight.WasReleased)
        {
          this.BudgetingSelectionButtonSet.SelectNextButton(true);
        }
      }
    }
  }
}
