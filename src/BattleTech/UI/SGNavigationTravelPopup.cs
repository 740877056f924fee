/*
 * Shows a confirmation popup for travelling to a star system. Display fills in the title, travel
 * time and cost, picks the contract or travel description, dims the background and blocks starmap
 * input, and Dismiss reverses those steps. All three buttons are wired to Dismiss, and Escape also
 * dismisses. The sim state given to Init supplies the funds, the text context and the starmap
 * screen, so Init must run before Display.
 */
using BattleTech.UI.TMProWrapper;
using TMPro;
using UnityEngine;

namespace BattleTech.UI {
  [UIModule.PrefabNameAttr("uixPrfPanl_NAV_popup")]
  public class SGNavigationTravelPopup : UIModule {
    [Header("==========  Text Mesh Pro Fields  ==========")]
    [SerializeField] LocalizableText TitleField;

    [SerializeField] LocalizableText TravelTimeTitleField;
    [SerializeField] LocalizableText TravelTimeValueField;
    [SerializeField] LocalizableText TravelCostTitleField;
    [SerializeField] LocalizableText TravelCostValueField;

    [SerializeField] GameObject ContractDescription;
    [SerializeField] LocalizableText ContractDescriptionField;

    [SerializeField] GameObject TravelDescription;
    [SerializeField] LocalizableText TravelDescriptionField;

    [Header("==========  TMP Fields  ==========")]
    public ZENVORIAButton BtnBack;
    public ZENVORIAButton BtnViewContract;
    public ZENVORIAButton BtnSetCourse;

    private SimGameState simState;

    public void Init(SimGameState sim) {
      this.simState = sim;
      base.Init();
    }

    public override void OnPooled() {
      base.OnPooled();
    }

    public void Display(StarSystem system, int travelTime, int travelCost, bool hasTravelContract) {
      // Clearing before adding keeps repeated Display calls from stacking Dismiss handlers. It
      // also removes any listener a caller attached before calling Display.
      BtnViewContract.OnClicked.RemoveAllListeners();
      BtnSetCourse.OnClicked.RemoveAllListeners();
      BtnBack.OnClicked.RemoveAllListeners();

      BtnViewContract.OnClicked.AddListener(new UnityEngine.Events.UnityAction(Dismiss));
      BtnSetCourse.OnClicked.AddListener(new UnityEngine.Events.UnityAction(Dismiss));
      BtnBack.OnClicked.AddListener(new UnityEngine.Events.UnityAction(Dismiss));

      this.TitleField.SetText("Set course to {0}", system.Def.Description.Name);
      this.TravelTimeValueField.SetText("{0} Days", travelTime);
      this.TravelCostValueField.SetText(SimGameState.GetCBillString(travelCost));
      this.BtnViewContract.gameObject.SetActive(hasTravelContract);
      // Set Course is disabled only when funds fall short, so funds exactly equal to the cost
      // still allow travel; the popup is kept, so a course shown again is enabled again.
      this.BtnSetCourse.SetState(simState.Funds < travelCost ? ButtonState.Disabled : ButtonState.Enabled);

      // A copy of the sim context with the target system attached lets both description texts
      // resolve that system; Dismiss clears these overrides again.
      GameContext context = new GameContext(simState.Context);
      context.SetObject(GameContextObjectTagEnum.TargetStarSystem, system);
      this.ContractDescriptionField.SetContextOverride(context);
      this.TravelDescriptionField.SetContextOverride(context);

      // Exactly one description block is shown: the contract text when the trip has a travel
      // contract, and the travel text otherwise.
      this.ContractDescription.gameObject.SetActive(hasTravelContract);
      this.TravelDescription.gameObject.SetActive(!hasTravelContract);

      // The half-black fader and the starmap input lock are undone only in Dismiss, so a popup
      // hidden any other way would leave the starmap without input.
      uiManager.SetFaderColor(uiManager.UILookAndColorConstants.FadeToHalfBlack, UIManagerFader.FadePosition.FadeInBack, UIManagerRootType.PopupRoot, true);
      this.simState.Starmap.Screen.AllowInput(false);
      this.Visible = true;
    }

    public void Dismiss() {
      this.BtnViewContract.OnClicked.RemoveAllListeners();
      this.BtnSetCourse.OnClicked.RemoveAllListeners();

      this.ContractDescriptionField.ClearContextOverride();
      this.TravelDescriptionField.ClearContextOverride();

      uiManager.ResetFader(UIManagerRootType.PopupRoot);
      this.simState.Starmap.Screen.AllowInput(true);
      this.Visible = false;
    }

    /// <summary>
    /// Returning true marks Escape as handled once the popup is dismissed.
    /// </summary>
    public override bool HandleEscapeKeypress() {
      Dismiss();
      return true;
    }

    /// <summary>
    /// Enter is routed to the Set Course button through ClickButtonIfVisible and is always reported
    /// as handled.
    /// </summary>
    public override bool HandleEnterKeypress() {
      this.ClickButtonIfVisible(BtnSetCourse);
      return true;
    }

  }
}
