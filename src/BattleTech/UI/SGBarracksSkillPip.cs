/*
 * One pip in a skill track. It shows either an ability button or a plain button, depending on
 * whether an AbilityDef is given. Clicks and hover are reported to callbacks as the pip's type
 * string and index. Initialize must run first because it picks the current button that the other
 * methods use. Set maps a purchase state onto both toggles and caches its arguments, so a
 * double-click on any of the three toggles re-applies the last Set.
 */
using System.Runtime.CompilerServices;
using BattleTech.UI.TMProWrapper;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using BattleTech.UI.Tooltips;
using SVGImporter;

namespace BattleTech.UI
{
	public class SGBarracksSkillPip : MonoBehaviour
	{
		public AbilityDef Ability
		{
			get
			{
				return this.thisAbility;
			}
		}

		public bool SecondTierAbility
		{
			get
			{
				return this.isSecondTierAbility;
			}
		}

		/// <summary>
		/// Existing click and double-click listeners are removed before new ones are added, so
		/// calling this again does not stack handlers. Indices 0, 5 and 8 hide the tree connector;
		/// other indices leave it as it was.
		/// </summary>
		public void Initialize(string type, int index, int cost, bool hasPassives, UnityAction<string, int> clickCB, UnityAction<string, int> pointerEnterCB, UnityAction<string, int> pointerExitCB, AbilityDef ability = null, bool? secondTierAbility = null)
		{
			this.type = type;
			this.idx = index;
			this.clickCB = clickCB;
			this.experienceCost.SetText("{0} XP", new object[]
			{
				cost
			});
			if (this.idx == 0 || this.idx == 5 || this.idx == 8)
			{
				this.treeConnector.SetActive(false);
			}
			this.thisAbility = ability;
			// A null secondTierAbility counts as false.
			this.isSecondTierAbility = (secondTierAbility != null && secondTierAbility.Value);
			this.skillPassiveTraitDot.gameObject.SetActive(hasPassives);
			this.hasAbility = (ability != null);
			this.abilityShowing = true;
			this.skillButton.gameObject.SetActive(this.hasAbility);
			this.skillBrackets.SetActive(this.hasAbility);
			this.nonSkillButton.gameObject.SetActive(!this.hasAbility);
			this.nonSkillBrackets.SetActive(!this.hasAbility);
			this.curButton = ((!this.hasAbility) ? this.nonSkillButton : this.skillButton);
			this.curButton.OnClicked.RemoveAllListeners();
			this.curButton.OnClicked.AddListener(new UnityAction(this.OnClick));
			this.curButton.OnPointerEnterAction = new UnityAction(this.OnPointerEnter);
			this.curButton.OnPointerExitAction = new UnityAction(this.OnPointerExit);
			this.pointerEnterCB = pointerEnterCB;
			this.pointerExitCB = pointerExitCB;
			if (ability != null)
			{
				this.abilityIcon.vectorGraphics = ability.AbilityIcon;
			}
			if(this.AbilityTooltip != null && ability != null)
            {
				this.AbilityTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(ability.Description));
			}
			this.experienceGroup.OnDoubleClicked.RemoveAllListeners();
			this.nonSkillButton.OnDoubleClicked.RemoveAllListeners();
			this.skillButton.OnDoubleClicked.RemoveAllListeners();
			this.experienceGroup.OnDoubleClicked.AddListener(new UnityAction(this.OnDoubleClick));
			this.nonSkillButton.OnDoubleClicked.AddListener(new UnityAction(this.OnDoubleClick));
			this.skillButton.OnDoubleClicked.AddListener(new UnityAction(this.OnDoubleClick));
		}

		/// <summary>
		/// Does nothing when the pip has no ability or when its current button is Selected.
		/// Otherwise it swaps between the ability button and the plain button and rewires click and
		/// hover on whichever becomes current.
		/// </summary>
		public void SetActiveAbilityVisible(bool isVisible)
		{
			if (!this.hasAbility)
			{
				return;
			}
			if (this.curButton.State == ButtonState.Selected)
			{
				return;
			}
			this.abilityShowing = isVisible;
			bool showAbility = this.hasAbility && this.abilityShowing;
			this.skillButton.gameObject.SetActive(showAbility);
			this.skillBrackets.SetActive(showAbility);
			this.nonSkillButton.gameObject.SetActive(!showAbility);
			this.nonSkillBrackets.SetActive(!showAbility);
			this.curButton = ((!showAbility) ? this.nonSkillButton : this.skillButton);
			this.curButton.OnClicked.RemoveAllListeners();
			this.curButton.OnClicked.AddListener(new UnityAction(this.OnClick));
			this.curButton.OnPointerEnterAction = new UnityAction(this.OnPointerEnter);
			this.curButton.OnPointerExitAction = new UnityAction(this.OnPointerExit);
		}

		/// <summary>
		/// Purchased maps to Unavailable and Selected to Selected. Otherwise the state is Disabled
		/// when the pip can't be clicked or XP is needed, and Enabled if not. For example,
		/// Unselected with needXP true gives Disabled and a locked button. The button is unlocked
		/// and reset to Enabled first, so the final state is set on an unlocked toggle before the
		/// lock is reapplied.
		/// </summary>
		public void Set(SGBarracksSkillPip.PurchaseState purchaseState, bool canClick, bool showXP, bool needXP, bool isLocked)
		{
			ButtonState state = ButtonState.Enabled;
			if (purchaseState == SGBarracksSkillPip.PurchaseState.Purchased)
			{
				state = ButtonState.Unavailable;
			}
			else if (purchaseState == SGBarracksSkillPip.PurchaseState.Selected)
			{
				state = ButtonState.Selected;
			}
			else if (!canClick || needXP)
			{
				state = ButtonState.Disabled;
			}
			// The XP group shows when XP is shown or the pip is locked. The lock icon needs both a
			// locked pip and no click. The cost text hides whenever the pip is locked.
			this.experienceGroup.gameObject.SetActive(showXP || isLocked);
			this.skillBrackets.SetActive(showXP);
			this.nonSkillBrackets.SetActive(showXP);
			this.lockIcon.gameObject.SetActive(!canClick && isLocked);
			this.experienceCost.gameObject.SetActive(showXP && !isLocked);
			this.curButton.SetLocked(false);
			this.curButton.SetState(ButtonState.Enabled, true);
			this.experienceGroup.SetState(ButtonState.Enabled, true);
			this.curButton.SetState(state, true);
			this.curButton.SetLocked(!canClick || needXP);
			this.experienceGroup.SetState(state, true);
			this.cachedPurchaseState = purchaseState;
			this.cachedCanClick = canClick;
			this.cachedShowXP = showXP;
			this.cachedNeedXP = needXP;
			this.cachedIsLocked = isLocked;
		}

		private void OnClick()
		{
			if (this.clickCB != null)
			{
				this.clickCB(this.type, this.idx);
			}
		}

		/// <summary>
		/// Re-applies the last Set. Before any Set call, the cached values are Unselected with
		/// every flag false.
		/// </summary>
		private void OnDoubleClick()
		{
			this.Set(this.cachedPurchaseState, this.cachedCanClick, this.cachedShowXP, this.cachedNeedXP, this.cachedIsLocked);
		}

		private void OnPointerEnter()
		{
			if (this.pointerEnterCB != null)
			{
				this.pointerEnterCB(this.type, this.idx);
			}
		}

		private void OnPointerExit()
		{
			if (this.pointerExitCB != null)
			{
				this.pointerExitCB(this.type, this.idx);
			}
		}

		[SerializeField]
		private HBSDOTweenToggle nonSkillButton;

		[SerializeField]
		private HBSDOTweenToggle skillButton;

		[SerializeField]
		private SVGImage skillPassiveTraitDot;

		[SerializeField]
		private SVGImage abilityIcon;

		[SerializeField]
		private SVGImage lockIcon;

		[SerializeField]
		private LocalizableText experienceCost;

		[SerializeField]
		private HBSDOTweenToggle experienceGroup;

		[SerializeField]
		private GameObject treeConnector;

		[SerializeField]
		private GameObject nonSkillBrackets;

		[SerializeField]
		private GameObject skillBrackets;

		private HBSDOTweenToggle curButton;

		[SerializeField]
		private BattleTech.UI.Tooltips.ZENVORIATooltip AbilityTooltip;

		private string type;

		private int idx;

		private bool hasAbility;

		private bool abilityShowing;

		private bool isSecondTierAbility;

		private UnityAction<string, int> clickCB;

		private UnityAction<string, int> pointerEnterCB;

		private UnityAction<string, int> pointerExitCB;

		private AbilityDef thisAbility;

		private SGBarracksSkillPip.PurchaseState cachedPurchaseState;

		private bool cachedCanClick;

		private bool cachedShowXP;

		private bool cachedNeedXP;

		private bool cachedIsLocked;

		/// <summary>
		/// The purchase states that Set maps onto toggle button states.
		/// </summary>
		public enum PurchaseState
		{
			Unselected,
			Purchased,
			Selected
		}
	}
}
