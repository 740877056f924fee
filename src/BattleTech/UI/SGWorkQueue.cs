/*
 * Runs the work queue panel, which keeps one pooled SGWorkItem row per WorkOrderEntry. An expand
 * button animates the scroll area between its default height and the full list height. Rows are
 * created from a reuse pool or the prefab, and they go back to that pool when removed or cleared.
 * The expand arrow shows only while the rows are taller than the default. An obsolete exit menu
 * beside it polls each frame whether a manual save is allowed and enables or disables its save
 * button to match.
 */
using System.Collections.Generic;
using BattleTech.Save;
using SaveGameStructure = BattleTech.Save.SaveGameStructure;
using DG.Tweening;
using ZENVORIA;
using ZENVORIA.Util;
using InControl;
using Localize;
using SVGImporter;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_SIM_WorkQueue")]
    public class SGWorkQueue : UIModule
    {
        [SerializeField] private TMProWrapper.LocalizableText Header;
        [SerializeField] private ScrollRect ScrollRect;
        [SerializeField] private RectTransform WorkItemParent;
        [SerializeField] private HBSDOTweenToggle ExpandToggle;
        [SerializeField] private SVGImage ExpandArrow;
        [SerializeField] private SGWorkItem WorkItemPREFAB;
        [SerializeField] private Transform PooledItemParent;
        [SerializeField] private RectTransform DefaultWorkItemSize;

        [SerializeField] private float ScaleTime = 1f;

        /// <summary>
        /// Maps each shown entry to its top-level row; child rows belong to their parent row and
        /// are not listed here.
        /// </summary>
        private Dictionary<WorkOrderEntry, SGWorkItem> ActiveItems = new Dictionary<WorkOrderEntry, SGWorkItem>();
        private List<SGWorkItem> PooledItems = new List<SGWorkItem>();

        public override void OnAddedToHierarchy()
        {
            base.OnAddedToHierarchy();
        }

        /// <summary>
        /// The tween target copies the default size and changes only its height, and only when
        /// expanding with content taller than the default; otherwise the scroll area shrinks back.
        /// The base handler then runs for every button.
        /// </summary>
        public override void ReceiveButtonPress(string button)
        {
            if (button == "OnExpand")
            {
                var rt = (RectTransform)ScrollRect.transform;
                var size = DefaultWorkItemSize.sizeDelta;
                if(ExpandToggle.IsToggled() && IsContentLargerThanMin())
                {
                    size.y = GetListLength();
                }
                rt.DOSizeDelta(size, ScaleTime).Play();
            }

            base.ReceiveButtonPress(button);
        }

        /// <summary>
        /// Adds up each top-level row's length, which already includes its expanded children, plus
        /// 50 of padding; three collapsed rows 40 high give 170.
        /// </summary>
        private float GetListLength()
        {
            float length = 0;

            foreach (var item in ActiveItems.Values)
            {
                length += item.GetLength();
            }
            length += 50f; // Padding
            return length;
        }

        private bool IsContentLargerThanMin()
        {
            return GetListLength() > DefaultWorkItemSize.sizeDelta.y;
        }

        /// <summary>
        /// Only hides the expand arrow; AddEntry and RemoveEntry show it again once the list is
        /// taller than the default.
        /// </summary>
        public void Init(SimGameState simGame)
        {
            ExpandArrow.gameObject.SetActive(false);
        }

        public SGWorkItem AddEntry(WorkOrderEntry entry, int costMileStone, int defaultCost)
        {
            // A duplicate entry creates nothing and returns null.
            if (ActiveItems.ContainsKey(entry))
            {
                return null;
            }

            var newWI = CreateWorkItem();

            newWI.transform.SetParent(this.WorkItemParent);
            newWI.transform.localScale = Vector3.one;

            // The row is registered only after Initialize, and before the arrow check below, so
            // that check counts it.
            newWI.Initialize(this, entry, costMileStone, defaultCost);

            ActiveItems.Add(entry, newWI);
            
            ExpandArrow.gameObject.SetActive(IsContentLargerThanMin());

            return newWI;
        }

        public void RemoveEntry(WorkOrderEntry entry)
        {
            if (!ActiveItems.ContainsKey(entry))
            {
                return;
            }

            var item = ActiveItems[entry];
            // The entry leaves the dictionary before the arrow check, so the check sees the
            // shorter list; pooling also returns the row's children.
            ActiveItems.Remove(entry);
            item.Pool();
            ExpandArrow.gameObject.SetActive(IsContentLargerThanMin());
        }

        public SGWorkItem GetEntry(WorkOrderEntry entry)
        {
            if (!ActiveItems.ContainsKey(entry))
            {
                return null;
            }

            return ActiveItems[entry];
        }

        public SGWorkItem CreateWorkItem()
        {
            SGWorkItem result;
            // Reuses the oldest pooled row and reactivates it, or else instantiates the prefab;
            // the caller must parent and Initialize the result.
            if(PooledItems.Count <= 0)
            {
                result = GameObject.Instantiate(WorkItemPREFAB);
            }
            else
            {
                result = PooledItems[0];
                PooledItems.RemoveAt(0);
                result.gameObject.SetActive(true);
            }
            return result;
        }

        /// <summary>
        /// Hides the row and parks it under the pool parent; SGWorkItem.Pool clears the row's
        /// children before it calls here.
        /// </summary>
        public void PoolItem(SGWorkItem item)
        {
            item.gameObject.SetActive(false);
            PooledItems.Add(item);
            item.transform.SetParent(PooledItemParent);
        }

        public void ClearEntries()
        {

            // The keys are copied because RemoveEntry changes the dictionary, which cannot be
            // changed while it is being enumerated.
            var keys = new List<WorkOrderEntry>(ActiveItems.Keys);

            foreach (var key in keys)
            {
                RemoveEntry(key);
            }
        }
    }

    [UIModule.PrefabNameAttr("uixPrfPanl_simGamePlaceholderMenu")]
    [System.Obsolete("Use Sim Game Options")]
    public class SimGameExitMenu_Placeholder : UIModule
    {

        [SerializeField]
        private HBSDOTweenButton saveAndQuit;

        [SerializeField]
        private HBSDOTweenButton quit;

        [SerializeField]
        private HBSDOTweenButton loadGame;

        [SerializeField]
        private HBSDOTweenButton cancel;

        /// <summary>
        /// Last save state applied to the button; it starts false with the button disabled, so
        /// Update enables the button on the first frame that saving is allowed.
        /// </summary>
        private bool canSave;

        public override void OnAddedToHierarchy()
        {
            base.OnAddedToHierarchy();

            // The load button is disabled when no save exists.
            loadGame.SetState(UnityGameInstance.BattleTechGame.SaveManager.DoesGameInstanceSaveExist() ? ButtonState.Enabled : ButtonState.Disabled, true);

            canSave = false;
            saveAndQuit.SetState(ButtonState.Disabled);
        }

        public override void ReceiveButtonPress(string button)
        {
            base.ReceiveButtonPress(button);
            if (button == "Save_And_Quit")
            {
                // If saving is not allowed, nothing happens and the menu stays open.
                if (UnityGameInstance.BattleTechGame.Simulation.CanSave(SaveGameStructure.SaveReason.MANUAL))
                {
                    UnityGameInstance.BattleTechGame.Save(SaveGameStructure.SaveReason.MANUAL);
                    Pool(false);
                }
            }
            else if (button == "Quit")
            {
                // The simulation is captured before ClearSimulation, so LoadNextScene can still be
                // called on it.
                SimGameState sim = UnityGameInstance.BattleTechGame.Simulation;
                UnityGameInstance.BattleTechGame.ClearSimulation();
                if (sim != null)
                {
                    sim.LoadNextScene();
                }
                Pool(false);
            }
            else if (button == "Load_Campaign")
            {
                // Opens the load screen as a popup and leaves this menu open.
                UIManager i = LazySingletonBehavior<UIManager>.Instance;
                i.GetOrCreatePopupModule<SGLoadSavedGameScreen>(string.Empty);
            }
            else if (button == "Cancel")
            {
                Pool(false);
            }
        }

        protected override void Update()
        {
            base.Update();

            // Polls every frame but changes the button only when the result differs from canSave;
            // a null simulation counts as unable to save.
            bool temp = UnityGameInstance.BattleTechGame.Simulation != null && UnityGameInstance.BattleTechGame.Simulation.CanSave(SaveGameStructure.SaveReason.MANUAL);
            if (temp != canSave)
            {
                canSave = temp;
                if (canSave)
                {
                    saveAndQuit.SetState(ButtonState.Enabled);
                }
                else
                {
                    saveAndQuit.SetState(ButtonState.Disabled);
                }
            }
        }
    }
}
