/*
 * Shows the sim's mech lab work queue as a popup where entries can be reordered or cancelled, with
 * a separate row for the current ship upgrade. SetData pauses the sim timer, dims the background
 * and builds one pooled row per queue entry. The sort handlers keep the row list, the queue list
 * and the on-screen sibling order at the same indices. A cancel goes through a confirmation popup,
 * which remembers the pending row in cancelElement until Confirm is pressed. OnClosed runs the
 * caller's close callback, clears the fader, refreshes mech bay data if anything changed, and
 * pools the popup.
 */
using System.Collections.Generic;
using BattleTech.UI.TMProWrapper;
using ZENVORIA;
using Localize;
using UnityEngine;
using UnityEngine.Events;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_SIM_TaskManagement-Popup")]
    public class TaskManagementWidget : UIModule
    {
        /// <summary>
        /// Both taking rows from the pool and returning them use this same key.
        /// </summary>
        public static string WORK_ITEM_PREFAB = "uixPrfPanl_SIM_task-Element";

        [SerializeField] private GameObject noWorkObj;
        [SerializeField] private RectTransform listParent;
        [SerializeField] private GameObject noArgoUpgradeObj;
        [SerializeField] private GameObject argoUpgradeObj;
        [SerializeField] private TaskManagementElement argoUpgradeElement;
        /// <summary>
        /// Row awaiting confirmation. OnCancelWorkOrder sets it, and CancelWorkOrderConfirm uses it
        /// and then clears it.
        /// </summary>
        private TaskManagementElement cancelElement;
        private UnityAction closeCallback;

        /// <summary>
        /// Set by any reorder or mech row cancel. OnClosed refreshes the mech bay only when it is
        /// true.
        /// </summary>
        private bool modified;

        /// <summary>
        /// Rows in display order. A row's index matches its entry's index in mechLabQueue.
        /// </summary>
        private readonly List<TaskManagementElement> allMechElements = new List<TaskManagementElement>();
        /// <summary>
        /// The list taken from Sim.MechLabQueue in SetData. The sort handlers reorder it in step
        /// with the rows.
        /// </summary>
        private List<WorkOrderEntry> mechLabQueue;
        private SimGameState Sim;

        public void SetData(SimGameState sim, UnityAction closeCallback)
        {
            Sim = sim;
            mechLabQueue = Sim.MechLabQueue;
            this.closeCallback = closeCallback;
            // Reset on each open, so a refresh only reflects changes made during this visit.
            modified = false;

            SimGameState.logger.Log("[TaskManagementWidget.SetData] pausing timer");
            LazySingletonBehavior<UIManager>.Instance.FaderController.SetFaderColor(LazySingletonBehavior<UIManager>
                .Instance.UILookAndColorConstants.PopupBackfill, UIManagerFader.FadePosition.FadeInBack,
                UIManagerRootType.PopupRoot);
            // The timer stays paused while the popup is open. The timeline's TaskManagementClosed
            // callback resumes it.
            Sim.PauseTimer();

            // Rows left from an earlier open go back to the pool before the list is rebuilt, so
            // none are duplicated.
            ClearEntries();
            for (var i = 0; i < mechLabQueue.Count; i++)
            {
                var item = mechLabQueue[i];
                var taskManagementElement = CreateWorkItem();
                // Each row's cancel and sort buttons call back into this widget with the row
                // itself.
                taskManagementElement.SetData(Sim, item, true, OnCancelWorkOrder, OnSortUp, OnSortDown);
                taskManagementElement.transform.SetParent(listParent, false);
                allMechElements.Add(taskManagementElement);
            }

            // With the Leopard dropship both upgrade indicators are hidden. Otherwise either the
            // current upgrade row or its empty placeholder is shown.
            if (sim.CurDropship == DropshipType.Leopard)
            {
                argoUpgradeObj.SetActive(false);
                noArgoUpgradeObj.SetActive(false);
            }
            else if (Sim.CurrentUpgradeEntry != null)
            {
                argoUpgradeObj.SetActive(true);
                argoUpgradeElement.SetData(Sim, Sim.CurrentUpgradeEntry, true, OnCancelWorkOrder);
                // The upgrade row is not part of the sortable queue, so its arrows are hidden. It
                // still gets the cancel handler.
                argoUpgradeElement.ToggleManagementArrows(false);
                noArgoUpgradeObj.SetActive(false);
            }
            else
            {
                argoUpgradeObj.SetActive(false);
                noArgoUpgradeObj.SetActive(true);
            }

            noWorkObj.SetActive(allMechElements.Count < 1);
            ForceRefreshImmediate();
        }

        public TaskManagementElement CreateWorkItem()
        {
            // Returns null when the pool yields no object.
            var gameObject = Sim.DataManager.PooledInstantiate(WORK_ITEM_PREFAB, BattleTechResourceType.UIModulePrefabs);
            if (gameObject != null) return gameObject.GetComponent<TaskManagementElement>();

            return null;
        }

        public void ClearEntries()
        {
            // Each row goes back to the pool under the prefab key it was taken with.
            foreach (var element in allMechElements) Sim.DataManager.PoolGameObject(WORK_ITEM_PREFAB, element.gameObject);

            allMechElements.Clear();
            noWorkObj.SetActive(allMechElements.Count < 1);
        }

        public void OnSortUp(TaskManagementElement element)
        {
            // A row's index in allMechElements is also used as its index in mechLabQueue and as
            // its sibling index, so all three move together. The first row (newIndex = -1) does not
            // move.
            var newIndex = allMechElements.IndexOf(element) - 1;
            if (newIndex < 0) return;
            allMechElements.Remove(element);
            allMechElements.Insert(newIndex, element);

            mechLabQueue.Remove(element.Entry);
            mechLabQueue.Insert(newIndex, element.Entry);

            element.transform.SetSiblingIndex(newIndex);
            modified = true;
        }

        public void OnSortDown(TaskManagementElement element)
        {
            // The last row cannot move down: for example, with 4 rows, moving row 3 gives newIndex = 4,
            // which is not less than Count.
            var newIndex = allMechElements.IndexOf(element) + 1;
            if (newIndex >= allMechElements.Count) return;
            allMechElements.Remove(element);
            allMechElements.Insert(newIndex, element);

            mechLabQueue.Remove(element.Entry);
            mechLabQueue.Insert(newIndex, element.Entry);

            element.transform.SetSiblingIndex(newIndex);
            modified = true;
        }

        public void OnCancelWorkOrder(TaskManagementElement element)
        {
            cancelElement = element;
            // Only Confirm calls CancelWorkOrderConfirm. Cancel and Escape close the popup and
            // leave cancelElement set until the next cancel request overwrites it.
            GenericPopupBuilder.Create("Stop Task",
                Strings.T("Are you sure you want to stop this Task? You will be refunded <color=#DE6729> {0} </color>",
                    SimGameState.GetCBillString(Sim.GetWorkOrderRefundAmount(element.Entry))))
                .AddButton("Cancel")
                .AddButton("Confirm", CancelWorkOrderConfirm)
                .CancelOnEscape()
                .IsNestedPopupWithBuiltInFader()
                .Render();
        }

        public void CancelWorkOrderConfirm()
        {
            // A confirm with no pending row does nothing.
            if (cancelElement == null) return;
            Sim.CancelWorkOrder(cancelElement.Entry);

            // The upgrade row is a fixed serialized element, so it is hidden rather than pooled,
            // and modified stays unchanged.
            if (cancelElement == argoUpgradeElement)
            {
                argoUpgradeObj.SetActive(false);
                noArgoUpgradeObj.SetActive(true);
            }
            else
            {
                // Only the row is removed here. For the entry itself, the only action is the
                // Sim.CancelWorkOrder call above.
                allMechElements.Remove(cancelElement);
                Sim.DataManager.PoolGameObject(WORK_ITEM_PREFAB, cancelElement.gameObject);
                modified = true;
            }

            cancelElement = null;

            // Shows the "no work" placeholder once the last mech row is gone.
            noWorkObj.SetActive(allMechElements.Count < 1);
        }

        public void OnClosed()
        {
            // The callback runs first, so the timeline's timer resume and refresh happen before
            // the fader clears.
            if (closeCallback != null) closeCallback();

            LazySingletonBehavior<UIManager>.Instance.FaderController.SetFaderColor(
                LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FadeToClear,
                UIManagerFader.FadePosition.FadeInBack, UIManagerRootType.PopupRoot, false);
            if (modified) Sim.RoomManager.MechBayRoom.RefreshSelectedMechData();
            // Returns this popup to the UI pool.
            Pool(false);
        }

        public override void OnPooled()
        {
            // Rows go back to the pool when the popup itself is pooled.
            ClearEntries();
            base.OnPooled();
        }

        /// <summary>
        /// Escape and Enter both close the popup, and returning true marks the key as handled.
        /// </summary>
        public override bool HandleEscapeKeypress()
        {
            OnClosed();
            return true;
        }

        public override bool HandleEnterKeypress()
        {
            OnClosed();
            return true;
        }
    }
}
