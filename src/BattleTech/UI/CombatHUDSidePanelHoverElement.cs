/*
 * Supplies tooltip text to the combat info side panel for the HUD element it sits on. Init caches
 * the HUD and fetches or creates the side panel module, and both must exist before the other
 * members run. The InitFor and SetTitleDescAndWarning methods first clear the three texts, then
 * fill them, mostly from combat UI constants. Pointer enter sends the texts to the side panel,
 * pointer exit stops the hover, and a right click shows the panel at once.
 */
using BattleTech.Data;
using ZENVORIA;
using Localize;
using UnityEngine;
using UnityEngine.EventSystems;

namespace BattleTech.UI
{
  public class CombatHUDSidePanelHoverElement : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
  {
    public Localize.Text Title;
    public Localize.Text Description;
    public Localize.Text WarningText;
    /// <summary>
    /// When set, hovering and right-clicking do not show the tooltip, while exit and ResetToolTip
    /// still reach the panel.
    /// </summary>
    public bool isTutorialSuppressed;

    private CombatHUDInfoSidePanel sidePanel { get; set; }

    public CombatHUD HUD { get; private set; }

    public bool IsInitialized { get; private set; }

    /// <summary>
    /// Must run before the pointer handlers and the InitFor methods, which use sidePanel and HUD
    /// without checks.
    /// </summary>
    public void Init(CombatHUD HUD)
    {
      this.HUD = HUD;
      this.sidePanel = LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<CombatHUDInfoSidePanel>("");
      this.IsInitialized = true;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
      // A missing title or description suppresses the tooltip completely, even when a warning text
      // is present.
      if (Localize.Text.IsNullOrEmpty(this.Title) || Localize.Text.IsNullOrEmpty(this.Description))
        return;
      // Nothing is shown while the UI toggle is off or the element is inactive in the hierarchy.
      if (!LazySingletonBehavior<UIManager>.Instance.ToggleUINode || !this.gameObject.activeInHierarchy)
        return;
      if (!this.isTutorialSuppressed)
        this.sidePanel.SetNewToolTipHovering(this.Title, this.Description, this.WarningText, this);
    }

    public void ResetToolTip() => this.sidePanel.ResetToolTip(this);

    public void OnPointerExit(PointerEventData eventData)
    {
      // An exit arriving before Init, with no side panel yet, is ignored.
      if (!(this.sidePanel != null))
        return;
      this.sidePanel.StopHovering(this);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
      // Only a right click opens the panel immediately.
      if (eventData.button != PointerEventData.InputButton.Right || this.isTutorialSuppressed)
        return;
      this.sidePanel.ShowImmediately();
    }

    private void ClearTextFields()
    {
      // Resets all three texts so nothing from a previous setup remains, mainly WarningText, which
      // most setups leave unset.
      this.Title = new Localize.Text();
      this.Description = new Localize.Text();
      this.WarningText = new Localize.Text();
    }

    public void InitForDoneWithMech(bool sprintedLastRound, bool hasBulwarkAbility)
    {
      this.ClearTextFields();
      // Sprinting takes precedence over Bulwark, so when both are true the NoBrace text is shown.
      if (sprintedLastRound)
      {
        this.Title = new Localize.Text(this.HUD.Combat.Constants.CombatUIConstants.DoneDescriptionNoBrace.Name);
        this.Description = new Localize.Text(this.HUD.Combat.Constants.CombatUIConstants.DoneDescriptionNoBrace.Details);
      }
      else if (hasBulwarkAbility)
      {
        this.Title = new Localize.Text(this.HUD.Combat.Constants.CombatUIConstants.DoneDescriptionBulwark.Name);
        this.Description = new Localize.Text(this.HUD.Combat.Constants.CombatUIConstants.DoneDescriptionBulwark.Details);
      }
      else
      {
        this.Title = new Localize.Text(this.HUD.Combat.Constants.CombatUIConstants.DoneDescription.Name);
        this.Description = new Localize.Text(this.HUD.Combat.Constants.CombatUIConstants.DoneDescription.Details);
      }
    }

    public void InitForAbility(Ability ability)
    {
      this.ClearTextFields();
      if (ability != null)
      {
        this.Title = new Localize.Text(ability.Def.Description.Name);
        // The description is passed through ProcessDetailString rather than taken raw from the
        // ability def.
        this.Description = Ability.ProcessDetailString(ability);
      }
      else
      {
        this.Title = new Localize.Text("");
        this.Description = new Localize.Text("");
      }
    }

    public void InitForSelectionState(SelectionType SelectionType, AbstractActor actor)
    {
      this.ClearTextFields();
      CombatGameConstants constants = this.HUD.Combat.Constants;
      switch (SelectionType)
      {
        case SelectionType.None:
          break;
        case SelectionType.Move:
          this.Title = new Localize.Text(constants.CombatUIConstants.MoveDescription.Name);
          this.Description = new Localize.Text(constants.CombatUIConstants.MoveDescription.Details);
          break;
        case SelectionType.Sprint:
          this.Title = new Localize.Text(constants.CombatUIConstants.SprintDescription.Name);
          Mech mech = actor as Mech;
          if (mech != null)
          {
            // Only mechs get the dodge argument: an EvasiveDodgeChance of 0.25 gives 25, which
            // fills the description's format slot.
            int dodgePercent = Mathf.RoundToInt(constants.ResolutionConstants.EvasiveDodgeChance * 100f);
            this.Description = new Localize.Text(constants.CombatUIConstants.SprintDescription.Details, dodgePercent);
          }
          else
            this.Description = new Localize.Text(constants.CombatUIConstants.SprintDescription.Details);
          // A warning is set only for mechs that cannot sprint. Unsteady is checked before legged,
          // and any other reason leaves the warning empty.
          if (mech != null && !actor.CanSprint)
          {
            if (mech.IsUnsteady)
            {
              this.WarningText = new Localize.Text("UNAVAILABLE - UNSTEADY UNITS CANNOT SPRINT");
              break;
            }
            if (mech.IsLegged)
            {
              this.WarningText = new Localize.Text("UNAVAILABLE - DESTROYED LEG PREVENTS SPRINTING");
              break;
            }
            break;
          }
          break;
        case SelectionType.Jump:
          this.Title = new Localize.Text(constants.CombatUIConstants.JumpDescription.Name);
          this.Description = new Localize.Text(constants.CombatUIConstants.JumpDescription.Details);
          break;
        case SelectionType.Fire:
          this.Title = new Localize.Text(constants.CombatUIConstants.FireDescription.Name);
          this.Description = new Localize.Text(constants.CombatUIConstants.FireDescription.Details);
          break;
        case SelectionType.FireMorale:
          this.Title = new Localize.Text(constants.CombatUIConstants.MoraleAttackDescription.Name);
          if (actor == null)
          {
            this.Description = new Localize.Text(constants.CombatUIConstants.MoraleAttackDescription.Details);
            break;
          }
          // Fury contracts always append the Fury cost text; otherwise the low-morale text is
          // checked first, then the high-morale text, then the default.
          bool usesFury = this.HUD.Combat.EncounterLayerData.SupportedContractTypeValue.UsesFury;
          // The "{0}{1}" format joins the base details and the cost line into one string.
          this.Description = new Localize.Text("{0}{1}", constants.CombatUIConstants.MoraleAttackDescription.Details, usesFury ? constants.CombatUIConstants.MoraleCostAttackDescriptionFury.Details : (actor.HasLowMorale ? constants.CombatUIConstants.MoraleCostAttackDescriptionLow.Details : (actor.HasHighMorale ? constants.CombatUIConstants.MoraleCostAttackDescriptionHigh.Details : (object) constants.CombatUIConstants.MoraleCostAttackDescription.Details)));
          break;
        case SelectionType.FireMulti:
          this.Title = new Localize.Text(constants.CombatUIConstants.FireMultiDescription.Name);
          this.Description = new Localize.Text(constants.CombatUIConstants.FireMultiDescription.Details);
          break;
        case SelectionType.Backward:
          this.Title = new Localize.Text(constants.CombatUIConstants.BackwardDescription.Name);
          this.Description = new Localize.Text(constants.CombatUIConstants.BackwardDescription.Details);
          break;
        case SelectionType.ConfirmMorale:
          this.Title = new Localize.Text(constants.CombatUIConstants.MoraleDefendDescription.Name);
          if (actor == null)
          {
            this.Description = new Localize.Text(constants.CombatUIConstants.MoraleDefendDescription.Details);
            break;
          }
          // Same morale ordering as the attack case, but without a Fury branch.
          this.Description = new Localize.Text("{0}{1}", constants.CombatUIConstants.MoraleDefendDescription.Details, actor.HasLowMorale ? constants.CombatUIConstants.MoraleCostDefendDescriptionLow.Details : (actor.HasHighMorale ? constants.CombatUIConstants.MoraleCostDefendDescriptionHigh.Details : (object) constants.CombatUIConstants.MoraleCostDefendDescription.Details));
          break;
        case SelectionType.ConfirmEject:
          this.Title = new Localize.Text(this.HUD.Combat.Constants.CombatUIConstants.EjectDescription.Name);
          this.Description = new Localize.Text(this.HUD.Combat.Constants.CombatUIConstants.EjectDescription.Details);
          break;
        case SelectionType.DoneWithMech:
          // Because && binds tighter than ||, this reads as fired this round, or moved this round
          // and sprinted last round. Unlike the morale cases, actor must be non-null here.
          if (actor.HasFiredThisRound || actor.HasMovedThisRound && actor.SprintedLastRound)
          {
            this.Title = new Localize.Text(this.HUD.Combat.Constants.CombatUIConstants.DoneDescriptionNoBrace.Name);
            this.Description = new Localize.Text(this.HUD.Combat.Constants.CombatUIConstants.DoneDescriptionNoBrace.Details);
            break;
          }
          if (actor.HasBulwarkAbility)
          {
            this.Title = new Localize.Text(this.HUD.Combat.Constants.CombatUIConstants.DoneDescriptionBulwark.Name);
            this.Description = new Localize.Text(this.HUD.Combat.Constants.CombatUIConstants.DoneDescriptionBulwark.Details);
            break;
          }
          this.Title = new Localize.Text(this.HUD.Combat.Constants.CombatUIConstants.DoneDescription.Name);
          this.Description = new Localize.Text(this.HUD.Combat.Constants.CombatUIConstants.DoneDescription.Details);
          break;
      }
    }

    public void SetTitleDescAndWarning(string title, string description, string warning)
    {
      // All three fields are cleared, then each is replaced with the given string.
      this.ClearTextFields();
      this.Title = new Localize.Text(title);
      this.Description = new Localize.Text(description);
      this.WarningText = new Localize.Text(warning);
    }
  }
}
