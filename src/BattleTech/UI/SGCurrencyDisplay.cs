/*
 * Displays the current funds from the sim state and plays a tween that shows a gain or a loss.
 * Init must store the state before the widget is added to the hierarchy, because UpdateMoney runs
 * at that point; without a state it shows a fixed error text instead. FireMoneyAnim only animates
 * the delta and does not refresh the total.
 */
using DG.Tweening;
using ZENVORIA;
using UnityEngine;
using TMPro;
using BattleTech.UI.TMProWrapper;

namespace BattleTech.UI
{
  [UIModule.PrefabNameAttr("uixPrfPanl_SIM_currency-Widget")]
  public class SGCurrencyDisplay : UIModule
  {
    [SerializeField]
    private LocalizableText theCBills;
    [SerializeField]
    private LocalizableText theLabel;
    [SerializeField]
    private LocalizableText plusCBillsText;
    [SerializeField]
    private DOTweenAnimation plusCBillAnimation;
    [SerializeField]
    private LocalizableText minusCBillsText;
    [SerializeField]
    private DOTweenAnimation minusCBillAnimation;
    private SimGameState simState;

    public void Init(SimGameState sim)
    {
      base.Init();
      this.simState = sim;
    }

    public override void OnAddedToHierarchy()
    {
      base.OnAddedToHierarchy();
      this.UpdateMoney();
    }

    public void UpdateMoney()
    {
      if (this.simState != null)
        this.theCBills.SetText("{0}", new object[1]{ SimGameState.GetCBillString(this.simState.Funds) });
      else
        this.theCBills.SetText("SIMSTATE IS NULL");
    }

    public void FireMoneyAnim(int moneyDelta)
    {
      // A negative delta uses the minus text and tween, and a positive one uses the plus pair. A
      // zero delta returns without playing either. For example, -500 is formatted through
      // GetCBillString(-500), and then minusCbillsStart plays.
      if (moneyDelta < 0)
      {
        this.minusCBillsText.SetText("{0}", new object[1]
        {
          SimGameState.GetCBillString(moneyDelta)
        });
        // The id string must match an id set on the tween component, or no animation plays.
        this.minusCBillAnimation.DOPlayForwardById("minusCbillsStart");
      }
      else
      {
        if (moneyDelta <= 0)
          return;
        this.plusCBillsText.SetText("{0}", new object[1]
        {
          SimGameState.GetCBillString(moneyDelta)
        });
        this.plusCBillAnimation.DOPlayForwardById("plusCbillsStart");
      }
    }
  }
}
