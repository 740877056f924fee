/*
 * Builds a popup that lists the mech-lab work queued on one mech. SetData pauses the sim timer,
 * fades in the popup backdrop and returns any earlier rows to the pool. It then creates one
 * TaskDetailsElement per mech-lab entry, sums their credit costs and shows a day estimate scaled
 * by MechTech skill, plus the refund. Confirm cancels the work order; both Confirm and Cancel fade
 * the backdrop out, run the close callback and pool the widget. When pooled, the widget also
 * returns its rows.
 */
using System.Collections.Generic;
using ZENVORIA;
using UnityEngine;
using UnityEngine.Events;
using Object = UnityEngine.Object;

namespace BattleTech.UI;

[UIModule.PrefabNameAttr("uixPrfPanl_SIM_WIP-Popup")]
public class TaskDetailsWidget : UIModule
{
    /// <summary>
    /// The same key is used to take rows from the data manager's pool and to give them back, so
    /// both uses must agree.
    /// </summary>
    public static string WORK_ITEM_PREFAB = "uixPrfPanl_SIM_WIP-Element";

    [SerializeField] private TMProWrapper.LocalizableText mechNicknameText;
    [SerializeField] private TMProWrapper.LocalizableText mechVariantText;
    [SerializeField] private TMProWrapper.LocalizableText costSummaryText;
    [SerializeField] private TMProWrapper.LocalizableText refundText;

    [SerializeField] private GameObject noWorkObj;
    [SerializeField] private GameObject confirmBtnObj;

    [SerializeField] private RectTransform listParent;

    /// <summary>
    /// Holds the rows currently parented under listParent; ClearWorkItems empties it.
    /// </summary>
    private readonly List<TaskDetailsElement> allWorkItems = new();
    private SimGameState sim;
    private UnityAction OnCloseCB;
    private WorkOrderEntry baseWorkOrder;

    public void SetData(SimGameState sim, MechDef mechDef, WorkOrderEntry baseWorkOrder,
        UnityAction OnCloseCB = null)
    {
        this.sim = sim;
        this.baseWorkOrder = baseWorkOrder;
        this.OnCloseCB = OnCloseCB;

        SimGameState.logger.Log("[TaskDetailsWidget.SetData] pausing timer");

        LazySingletonBehavior<UIManager>.Instance.FaderController.SetFaderColor(
            LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PopupBackfill,
            UIManagerFader.FadePosition.FadeInBack, UIManagerRootType.PopupRoot);
        sim.PauseTimer();
        // Runs after sim is assigned because ClearWorkItems pools through sim.DataManager. Without
        // it, a reopened popup would keep rows from the previous order.
        ClearWorkItems();

        mechNicknameText.SetText(mechDef.Description.Name);
        mechVariantText.SetText("{0} {1}", mechDef.Chassis.Description.Name, mechDef.Chassis.VariantName);

        var totalCost = baseWorkOrder.GetCost();
        var totalSimCost = 0;
        var refundAmount = sim.GetWorkOrderRefundAmount(baseWorkOrder);
        var mechTechSkill = sim.MechTechSkill;

        // A generic order is a container. Only sub-entries that are mech-lab entries become rows
        // and add to the credit total; others are skipped.
        if (baseWorkOrder.Type is WorkOrderType.MechLabGeneric)
        {
            for (var m = 0; m < baseWorkOrder.SubEntryCount; m++)
            {
                if (baseWorkOrder.SubEntries[m] is not WorkOrderEntry_MechLab mechLabOrder)
                {
                    continue;
                }

                totalSimCost += mechLabOrder.GetCBillCost();

                var taskDetailsElement = CreateWorkItemElement(mechLabOrder);
                taskDetailsElement.transform.SetParent(listParent, false);
                allWorkItems.Add(taskDetailsElement);
            }

            // The buttons follow SubEntryCount, not the number of rows made, so sub-entries of
            // other types still enable Confirm.
            confirmBtnObj.SetActive(baseWorkOrder.SubEntryCount > 0);
            noWorkObj.SetActive(baseWorkOrder.SubEntryCount < 1);
        }
        else
        {
            // For any other order, a row is built only when the order is itself a mech-lab entry.
            // Otherwise the buttons keep their previous state.
            if (baseWorkOrder is WorkOrderEntry_MechLab thisEntry)
            {
                totalSimCost = thisEntry.GetCBillCost();

                var taskDetailsElement = CreateWorkItemElement(thisEntry);
                taskDetailsElement.transform.SetParent(listParent, false);
                allWorkItems.Add(taskDetailsElement);
                confirmBtnObj.SetActive(true);
                noWorkObj.SetActive(false);
            }
        }

        // Divides work units by MechTech skill, rounds up and gives at least one day. For example,
        // cost 250 at skill 100 is 2.5, which shows 3 days, and cost 0 shows 1 day.
        totalCost = Mathf.Max(1, Mathf.CeilToInt(totalCost / (float)mechTechSkill));
        costSummaryText.SetText(
            "<color=#DE6729> - {0}</color> / {1} day{2}\nMechTech Rating: {3}",
            SimGameState.GetCBillString(totalSimCost),
            totalCost,
            totalCost == 1 ? "" : "s",
            mechTechSkill);
        refundText.SetText(SimGameState.GetCBillString(refundAmount));

        // Forces a layout refresh so the new rows are measured at once.
        ForceRefreshImmediate();
    }

    private void ClearWorkItems()
    {
        // Each row goes back under WORK_ITEM_PREFAB, and the list is cleared only after every row
        // is returned.
        for (var i = allWorkItems.Count - 1; i >= 0; i--)
            sim.DataManager.PoolGameObject(WORK_ITEM_PREFAB, allWorkItems[i].gameObject);
        allWorkItems.Clear();
    }

    public TaskDetailsElement CreateWorkItemElement(WorkOrderEntry_MechLab entry)
    {
        TaskDetailsElement component = null;
        // When no instance is obtained, component stays null and null is returned.
        var gameObject = sim.DataManager.PooledInstantiate(WORK_ITEM_PREFAB, BattleTechResourceType.UIModulePrefabs);
        if (gameObject != null)
        {
            component = gameObject.GetComponent<TaskDetailsElement>();
            // Rows always allow indenting under a parent and always track completion, so paid
            // entries show "Done".
            component.SetData(entry, true, true);
        }

        return component;
    }

    public void OnConfirm()
    {
        // Confirming this popup cancels the base work order.
        sim.CancelWorkOrder(baseWorkOrder, true);
        LazySingletonBehavior<UIManager>.Instance.FaderController.SetFaderColor(
            LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FadeToClear,
            UIManagerFader.FadePosition.FadeInBack, UIManagerRootType.PopupRoot, false);
        OnCloseCB?.Invoke();
        Pool();
    }

    public void OnCancel()
    {
        LazySingletonBehavior<UIManager>.Instance.FaderController.SetFaderColor(
            LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FadeToClear,
            UIManagerFader.FadePosition.FadeInBack, UIManagerRootType.PopupRoot, false);
        OnCloseCB?.Invoke();
        Pool();
    }

    /// <summary>
    /// Returns the rows to the pool before the widget's own pooling runs.
    /// </summary>
    public override void OnPooled()
    {
        ClearWorkItems();
        base.OnPooled();
    }

    public override bool HandleEscapeKeypress()
    {
        // Escape behaves like Cancel, and returning true marks the key as handled.
        OnCancel();
        return true;
    }
}
