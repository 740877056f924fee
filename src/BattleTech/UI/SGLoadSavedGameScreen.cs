/*
 * Drives the load-save screen by connecting a campaign list panel to a slot list panel and
 * handling deleting and loading saves. When added to the hierarchy, it takes the save structure
 * from the game's save manager and fills both panels. Deletes go to the save structure and then to
 * the panels, and any that leave no saves of the current kind show a popup. That popup's Ok sends
 * "cancel", which runs exitAction and pools the screen. Loading is handed to the LoadTransitioning
 * singleton, whose result callback either shows this screen again or pools it.
 */
using System;
using BattleTech.Save;
using BattleTech.Save.SaveGameStructure;
using Harmony;
using ZENVORIA;
using UnityEngine;
using static BattleTech.Save.SaveGameStructure.SaveGameSerializer;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfScrn_LoadSave-Screen")]
    public class SGLoadSavedGameScreen : UIModule
    {
        /// <summary>
        /// Campaign list. Its current selection is what selectedInstance reads.
        /// </summary>
        [SerializeField] protected SGSaveGameInstancesPanel instancesPanel;
        /// <summary>
        /// Lists the save slots of the selected campaign, or skirmish saves in the skirmish
        /// subclass.
        /// </summary>
        [SerializeField] protected SGSaveGameSlotsPanel selectedInstanceSlotsPanel;
        [SerializeField] private UIColorRef screenFadeColor;

        [SerializeField] private ZENVORIAButton backButton;

        public ZENVORIAButton BackButton { get { return backButton; } }

        private GameInstance gameInstance;
        private SaveManager saveManager;
        public SaveGameStructure saveStructure { get; private set; }

        private InstanceModel selectedInstance { get { return instancesPanel.selectedInstance; } }

        /// <summary>
        /// Callback run when the screen is cancelled. It is cleared on pooling and on a load that
        /// cannot keep state, so a reused or replaced screen never runs an old callback.
        /// </summary>
        public Action exitAction;
        /// <summary>
        /// Set to true by the skirmish subclass in Awake, before OnAddedToHierarchy runs, so
        /// InitPanels and CloseIfEmpty follow the skirmish path.
        /// </summary>
        public bool skirmish = false;

        public override void Init()
        {
            base.Init();
        }

        public override void OnAddedToHierarchy()
        {
            base.OnAddedToHierarchy();
            // The services are fetched again on every add to the hierarchy, so a pooled screen
            // picks up the current save structure before InitPanels uses it.
            gameInstance = UnityGameInstance.BattleTechGame;
            saveManager = gameInstance.SaveManager;

            saveStructure = saveManager.GameInstanceSaves;

            Visible = true;
            InitPanels();
        }

        protected virtual void InitPanels()
        {
            // Skirmish screens skip the campaign panels entirely, and the subclass fills the slot
            // panel itself after calling this.
            if (skirmish)
            {
                return;
            }

            // Links the slot panel back to the instances panel before the list is filled. This
            // matters because InitializeList selects the most recent campaign, which drives the
            // slot panel.
            selectedInstanceSlotsPanel.SetInstancePanel(instancesPanel);
            if (!instancesPanel.InitializeList(saveStructure, selectedInstanceSlotsPanel)) ShowNoSavesFoundPopup();
        }

        public override void OnPooled()
        {
            exitAction = null;
        }

        public void DeleteSave(SlotModel slot)
        {
            selectedInstanceSlotsPanel.SelectSlot(slot);
            var instance = saveStructure.GetInstance(slot.InstanceGUID);
            // True only when the slot is the last save of a campaign. For example, a campaign with
            // one slot gives SlotsCount() 1 <= 1, so deleting it deletes the whole campaign.
            var isYeetingCampaign = instance.IsCampaign && instance.SlotsCount() <= 1;
            // There are three outcomes: delete at once when the slot panel does not ask for a
            // warning, delete the whole campaign after two confirmations when this is its last
            // slot, or ask for one confirmation.
            if (selectedInstanceSlotsPanel != null && !selectedInstanceSlotsPanel.WarnOnDelete && !isYeetingCampaign)
            {
                DeleteSlotAction(slot);
            }
            else if (isYeetingCampaign)
            {
                DeleteCampaign(instance);
            }
            else
            {
                GenericPopupBuilder popup = GenericPopupBuilder.Create("Delete Save", "Are you sure?");
                popup.CancelOnEscape()
                    .AddButton("Cancel", BringToFront)
                    .AddButton("Confirm", () => { DeleteSlotAction(slot); })
                    .IsNestedPopupWithBuiltInFader()
                    .Render();
            }
        }

        private void DeleteSlotAction(SlotModel slot)
        {
            BringToFront();
            // The slot is removed from the save structure first and then from the visible list,
            // and only after that is the remaining-save check made.
            saveStructure.Delete(slot);
            selectedInstanceSlotsPanel.RemoveSlot(slot);
            CloseIfEmpty();
        }

        public void DeleteCampaign(InstanceModel instance)
        {
            instancesPanel.SelectInstance(instance);
            GenericPopupBuilder popup = GenericPopupBuilder.Create("Delete Save", "Are you sure?");
            popup.CancelOnEscape()
                .AddButton("Cancel", BringToFront)
                .AddButton("Confirm", () =>
                {
                    // A second, stronger confirmation is needed because this deletes every slot of
                    // the campaign through instancesPanel.DeleteInstance.
                    GenericPopupBuilder confirmPopup = GenericPopupBuilder.Create("Are You Really Sure?",
                        "This will delete all the saves associated with this campaign.");
                    confirmPopup.CancelOnEscape()
                        .AddButton("Cancel", BringToFront)
                        .AddButton("Confirm", () =>
                        {
                            BringToFront();
                            instancesPanel.DeleteInstance(instance);
                            CloseIfEmpty();
                        })
                        .IsNestedPopupWithBuiltInFader()
                        .Render();
                })
                .IsNestedPopupWithBuiltInFader()
                .Render();
        }

        private void CloseIfEmpty()
        {
            // && binds tighter than ||, so this reads as (skirmish with no skirmish saves) or
            // (campaign mode with no campaign saves). It shows the popup instead of closing
            // directly.
            if (skirmish && !saveStructure.DoesSkirmishSaveExist() || !skirmish && !saveStructure.DoesCampaignSaveExist())
                ShowNoSavesFoundPopup();
        }

        private void BringToFront()
        {
        }

        protected virtual void RefreshLists(MessageCenterMessage message)
        {
        }

        protected void ShowNoSavesFoundPopup()
        {
            var popup = GenericPopupBuilder.Create(GenericPopupType.Info, "No existing save games.");
            // Ok goes through the same cancel path as the back button, so exitAction runs and the
            // screen is pooled.
            popup.AddButton("Ok", () => { ReceiveButtonPress("cancel"); });
            popup.IsNestedPopupWithBuiltInFader();
            popup.SetAlwaysOnTop();
            popup.Render();
        }

        public void LoadSelectedSlot()
        {
            BeginLoad(selectedInstanceSlotsPanel.SelectedSlot);
        }

        public void BeginLoad(SlotModel slot)
        {
            // Nothing happens for a missing slot or one that CanLoad rejects, for example a save
            // from a newer build.
            if (slot == null) return;
            if (!slot.CanLoad()) return;

            var loadTransitioning = LazySingletonBehavior<LoadTransitioning>.Instance;

            // Subscribes before calling Load so the result is not missed. OnLoadResult removes
            // itself once it has been called.
            loadTransitioning.OnLoadResult += OnLoadResult;
            // Hides this screen once the loading curtain covers it.
            loadTransitioning.OnLoadingCurtainOpened += () => { Visible = false; };

            loadTransitioning.Load(slot);
        }

        private void OnLoadResult(bool success, bool canMaintainState)
        {
            // Unsubscribes first so a later load started from this screen does not call this
            // handler twice.
            LazySingletonBehavior<LoadTransitioning>.Instance.OnLoadResult -= OnLoadResult;

            if (success)
                Debug.Log("On Load Successful!");
            else
                Debug.LogError("On Load Failed!");

            // When state can be kept, the screen is shown again, for example after a failed load.
            // Otherwise it is pooled without running exitAction.
            if (canMaintainState)
            {
                Visible = true;
                BringToFront();
            }
            else
            {
                exitAction = null;
                Pool(false);
            }
        }

        public override void ReceiveButtonPress(string button)
        {
            base.ReceiveButtonPress(button);
            // Only "cancel" closes the screen. It runs the exit callback first and then pools.
            if ("cancel" == button)
            {
                if (exitAction != null)
                {
                    exitAction();
                }

                Pool(false);
            }
        }

        public override bool HandleEnterKeypress()
        {
            if (selectedInstanceSlotsPanel.SelectedSlot != null)
            {
                LoadSelectedSlot();
            }

            // Returns true even when no slot is selected, so Enter is always used up by this
            // screen.
            return true;
        }

        public override bool HandleEscapeKeypress()
        {
            // The first Escape only closes open slot-panel dropdowns, and a second Escape cancels
            // the screen.
            if (anyDropdownsOpen)
            {
                HideAllDropdowns();
            }
            else
            {
                ReceiveButtonPress("cancel");
            }

            return true;
        }

        bool anyDropdownsOpen
        {
            get { return selectedInstanceSlotsPanel.anyDropdownsOpen; }
        }

        void HideAllDropdowns()
        {
            selectedInstanceSlotsPanel.HideAllDropdowns();
        }
    }
}
