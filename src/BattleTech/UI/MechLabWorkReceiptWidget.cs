/*
 * Shows a popup receipt of pending 'Mech lab work. It lists each lab work item as a pooled row,
 * totals the C-Bill cost and days, and raises alerts from 'Mech validation. SetData must be called
 * before the popup is shown: it clears the previous rows, builds and sorts new ones, fills the
 * cost summary, refreshes the alerts and scrolls the list to the top. Confirming or cancelling, by
 * button or by Enter or Escape, runs the matching stored callback and then pools the widget.
 * OnPooled returns every row to the data manager's pool and clears the popup fader.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BattleTech.Data;
using BattleTech.UI.TMProWrapper;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using ZENVORIA;

namespace BattleTech.UI
{
	[UIModule.PrefabNameAttr("uixPrfPanl_SIM_WorkReceipt-Popup")]
	public class MechLabWorkReceiptWidget : UIModule
	{
		/// <summary>
		/// Rebuilds the whole receipt for one 'Mech and its work order. Calling it again first
		/// pools the rows left from the previous call.
		/// </summary>
		public void SetData(SimGameState sim, MechDef mechDef, WorkOrderEntry baseWorkOrder, bool allowRename, UnityAction OnConfirmCB = null, UnityAction OnCancelCB = null)
		{
			this.OnConfirmCB = OnConfirmCB;
			this.OnCancelCB = OnCancelCB;
			this.dataManager = sim.DataManager;
			// Dims the popup background behind the receipt. OnPooled fades it back to clear.
			LazySingletonBehavior<UIManager>.Instance.FaderController.SetFaderColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PopupBackfill, UIManagerFader.FadePosition.FadeInBack, UIManagerRootType.PopupRoot, true);
			this.ClearWorkItems();
			this.mechNicknameText.SetText(mechDef.Description.Name, Array.Empty<object>());
			this.mechVariantText.SetText("{0} {1}", new object[]
			{
				mechDef.Chassis.Description.Name,
				mechDef.Chassis.VariantName
			});
			int workDays = 0;
			int cBillCost = 0;
			int mechTechSkill = 1;
			if (sim != null)
			{
				mechTechSkill = sim.MechTechSkill;
			}
			// With no sub entries, the confirm button and the damage notice are hidden and the
			// empty-list message is shown instead. The rename case below may show the confirm
			// button again.
			this.confirmBtnObj.SetActive(baseWorkOrder.SubEntryCount > 0);
			this.noWorkObj.SetActive(baseWorkOrder.SubEntryCount < 1);
			this.destroyedComponentsNotice.SetActive(baseWorkOrder.SubEntryCount > 0);
			this.noWorkText.SetText("NO TASKS SCHEDULED", Array.Empty<object>());
			// Days are summed over every sub entry, but C-Bills and rows come only from
			// WorkOrderEntry_MechLab entries. Other entry types therefore add time without
			// appearing in the list.
			for (int i = 0; i < baseWorkOrder.SubEntryCount; i++)
			{
				WorkOrderEntry workOrderEntry = baseWorkOrder.SubEntries[i];
				workDays += workOrderEntry.GetCost();
				WorkOrderEntry_MechLab workOrderEntry_MechLab = workOrderEntry as WorkOrderEntry_MechLab;
				if (workOrderEntry_MechLab != null)
				{
					cBillCost += workOrderEntry_MechLab.GetCBillCost();
					TaskDetailsElement item = this.CreateWorkItemElement(workOrderEntry_MechLab);
					item.transform.SetParent(this.listParent, false);
					this.allWorkItems.Add(item);
				}
			}
			this.ApplySorting();
			// Raw days are divided by the MechTech skill and rounded up. For example, 7 days at
			// skill 2 gives 3.5, which is shown as 4.
			workDays = Mathf.Max(0, Mathf.CeilToInt(workDays / (float)mechTechSkill));
			// A rename-only receipt has no tasks, so confirm is allowed and the cost shows zero
			// days.
			if (baseWorkOrder.SubEntryCount < 1 && allowRename)
			{
				this.confirmBtnObj.SetActive(true);
				this.noWorkText.SetText("RENAME 'MECH\nNO OTHER TASKS", Array.Empty<object>());
				workDays = 0;
			}
			// The third argument makes the unit plural: a count of 1 gives "day", and any other
			// count, including 0, gives "days".
			this.costSummaryText.SetText("<color=#DE6729> - {0}</color> / {1} day{2}\nMechTech Rating: {3}", new object[]
			{
				SimGameState.GetCBillString(cBillCost),
				workDays,
				(workDays == 1) ? "" : "s",
				mechTechSkill
			});
			this.RefreshWarnings(mechDef, baseWorkOrder);
			// Layout is rebuilt before scrolling so that the scroll position applies to the final
			// list size. The coroutine is started only while the object is active in the
			// hierarchy, because Unity cannot run coroutines on inactive objects.
			base.ForceRefreshImmediate();
			if (base.gameObject.activeInHierarchy)
			{
				base.StartCoroutine(this.EndOfFrameScrollBarMovement());
			}
		}

		/// <summary>
		/// Returns every row to the pool under WORK_ITEM_PREFAB, the same key used to create it,
		/// then empties the tracking list.
		/// </summary>
		private void ClearWorkItems()
		{
			for (int i = this.allWorkItems.Count - 1; i >= 0; i--)
			{
				this.dataManager.PoolGameObject(MechLabWorkReceiptWidget.WORK_ITEM_PREFAB, this.allWorkItems[i].gameObject);
			}
			this.allWorkItems.Clear();
		}

		/// <summary>
		/// Takes a row object from the data manager's pool and fills it from the entry. Returns
		/// null when the pool yields no object.
		/// </summary>
		public TaskDetailsElement CreateWorkItemElement(WorkOrderEntry_MechLab entry)
		{
			TaskDetailsElement result = null;
			GameObject gameObject = this.dataManager.PooledInstantiate(MechLabWorkReceiptWidget.WORK_ITEM_PREFAB, BattleTechResourceType.UIModulePrefabs, null, null, null);
			if (gameObject != null)
			{
				result = gameObject.GetComponent<TaskDetailsElement>();
				result.SetData(entry, false, true);
			}
			return result;
		}

		/// <summary>
		/// Validates the 'Mech at lab level, passing the work order as overrides when it is a lab
		/// entry and null otherwise. It then shows one alert per problem category, and the alert
		/// container is shown when any category has errors.
		/// </summary>
		private void RefreshWarnings(MechDef mechDef, WorkOrderEntry baseWorkOrder)
		{
			WorkOrderEntry_MechLab mechLabOverrides = baseWorkOrder as WorkOrderEntry_MechLab;
			Dictionary<MechValidationType, List<Localize.Text>> mechStats = MechValidationRules.ValidateMechDef(MechValidationLevel.MechLab, this.dataManager, mechDef, mechLabOverrides);
			List<Localize.Text> manifestErrors = MechValidationRules.GetValidationErrors(mechStats, new List<MechValidationType>
			{
				MechValidationType.ValidManifest
			});
			List<Localize.Text> overweightErrors = MechValidationRules.GetValidationErrors(mechStats, new List<MechValidationType>
			{
				MechValidationType.Overweight
			});
			List<Localize.Text> underweightErrors = MechValidationRules.GetValidationErrors(mechStats, new List<MechValidationType>
			{
				MechValidationType.Underweight
			});
			List<Localize.Text> missingWeaponErrors = MechValidationRules.GetValidationErrors(mechStats, new List<MechValidationType>
			{
				MechValidationType.WeaponsMissing
			});
			List<Localize.Text> missingAmmoErrors = MechValidationRules.GetValidationErrors(mechStats, new List<MechValidationType>
			{
				MechValidationType.AmmoMissing
			});
			List<Localize.Text> unneededAmmoErrors = MechValidationRules.GetValidationErrors(mechStats, new List<MechValidationType>
			{
				MechValidationType.AmmoUnneeded
			});
			// A single inventory alert covers slot, hardpoint and jump jet problems together.
			List<Localize.Text> inventoryErrors = MechValidationRules.GetValidationErrors(mechStats, new List<MechValidationType>
			{
				MechValidationType.InvalidInventorySlots,
				MechValidationType.InvalidHardpoints,
				MechValidationType.InvalidJumpjets
			});
			List<Localize.Text> structureDamagedErrors = MechValidationRules.GetValidationErrors(mechStats, new List<MechValidationType>
			{
				MechValidationType.StructureDamaged
			});
			List<Localize.Text> structureDestroyedErrors = MechValidationRules.GetValidationErrors(mechStats, new List<MechValidationType>
			{
				MechValidationType.StructureDestroyed
			});
			this.genericAlert.SetActive(manifestErrors.Count > 0);
			this.overweightAlert.SetActive(overweightErrors.Count > 0);
			this.underweightAlert.SetActive(underweightErrors.Count > 0);
			this.missingWeaponAlert.SetActive(missingWeaponErrors.Count > 0);
			this.noAmmoAlert.SetActive(missingAmmoErrors.Count > 0);
			this.unneededAmmoAlert.SetActive(unneededAmmoErrors.Count > 0);
			this.inventoryAlert.SetActive(inventoryErrors.Count > 0);
			this.damagedAlert.SetActive(structureDamagedErrors.Count > 0);
			this.destroyedAlert.SetActive(structureDestroyedErrors.Count > 0);
			this.alertContainerObj.SetActive(manifestErrors.Count > 0 || overweightErrors.Count > 0 || underweightErrors.Count > 0 || missingWeaponErrors.Count > 0 || missingAmmoErrors.Count > 0 || unneededAmmoErrors.Count > 0 || inventoryErrors.Count > 0 || structureDamagedErrors.Count > 0 || structureDestroyedErrors.Count > 0);
		}

		/// <summary>
		/// The callback runs before the widget is pooled, so it runs while the widget is still
		/// live.
		/// </summary>
		public void OnConfirm()
		{
			if (this.OnConfirmCB != null)
			{
				this.OnConfirmCB.Invoke();
			}
			base.Pool(false);
		}

		public void OnCancel()
		{
			if (this.OnCancelCB != null)
			{
				this.OnCancelCB.Invoke();
			}
			base.Pool(false);
		}

		/// <summary>
		/// Runs when the widget returns to its pool: rows are released and the background fader is
		/// cleared before the base cleanup.
		/// </summary>
		public override void OnPooled()
		{
			this.ClearWorkItems();
			LazySingletonBehavior<UIManager>.Instance.FaderController.SetFaderColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FadeToClear, UIManagerFader.FadePosition.FadeInBack, UIManagerRootType.PopupRoot, false);
			base.OnPooled();
		}

		/// <summary>
		/// Sorts rows ascending by days, then by C-Bills, then moves each row to the front of the
		/// list in that order. The last row moved, the costliest, therefore ends up on top: rows of
		/// 1, 3 and 2 days display as 3, 2, 1.
		/// </summary>
		public void ApplySorting()
		{
			this.allWorkItems.Sort(new Comparison<TaskDetailsElement>(this.SortByCosts));
			for (int i = 0; i < this.allWorkItems.Count; i++)
			{
				this.allWorkItems[i].gameObject.transform.SetAsFirstSibling();
			}
		}

		private IEnumerator EndOfFrameScrollBarMovement()
		{
			yield return new WaitForEndOfFrame();
			this.scrollRect.verticalNormalizedPosition = 1f;
			yield break;
		}

		/// <summary>
		/// Ties in days fall back to C-Bill cost, so rows with equal days are ordered by price.
		/// </summary>
		private int SortByCosts(TaskDetailsElement a, TaskDetailsElement b)
		{
			if (a.daysCost == b.daysCost)
			{
				return a.cBillCost.CompareTo(b.cBillCost);
			}
			return a.daysCost.CompareTo(b.daysCost);
		}

		public override bool HandleEscapeKeypress()
		{
			this.OnCancel();
			return true;
		}

		/// <summary>
		/// Enter confirms only when the confirm button is showing; otherwise it cancels. In either
		/// case the key is reported as handled.
		/// </summary>
		public override bool HandleEnterKeypress()
		{
			if (this.confirmBtnObj.activeInHierarchy)
			{
				this.OnConfirm();
			}
			else
			{
				this.OnCancel();
			}
			return true;
		}

		[SerializeField]
		private LocalizableText mechNicknameText;

		[SerializeField]
		private LocalizableText mechVariantText;

		[SerializeField]
		private LocalizableText costSummaryText;

		[SerializeField]
		private GameObject destroyedComponentsNotice;

		[SerializeField]
		private GameObject noWorkObj;

		[SerializeField]
		private LocalizableText noWorkText;

		[SerializeField]
		private GameObject confirmBtnObj;

		[SerializeField]
		private ScrollRect scrollRect;

		[SerializeField]
		private RectTransform listParent;

		[SerializeField]
		private GameObject alertContainerObj;

		[SerializeField]
		private GameObject genericAlert;

		[SerializeField]
		private GameObject overweightAlert;

		[SerializeField]
		private GameObject underweightAlert;

		[SerializeField]
		private GameObject missingWeaponAlert;

		[SerializeField]
		private GameObject noAmmoAlert;

		[SerializeField]
		private GameObject unneededAmmoAlert;

		[SerializeField]
		private GameObject inventoryAlert;

		[SerializeField]
		private GameObject damagedAlert;

		[SerializeField]
		private GameObject destroyedAlert;

		private DataManager dataManager;

		/// <summary>
		/// Rows currently shown, kept so they can be returned to the pool when cleared.
		/// </summary>
		private List<TaskDetailsElement> allWorkItems = new List<TaskDetailsElement>();

		private UnityAction OnConfirmCB;

		private UnityAction OnCancelCB;

		/// <summary>
		/// Pool key for each row. Both instantiation and pooling must use this key.
		/// </summary>
		public static string WORK_ITEM_PREFAB = "uixPrfPanl_SIM_workReceipt-Element";
	}
}
