/*
 * Shows a reward box built from an item collection and adds its items to the simulation when it
 * closes. Show gets the popup, and InitializeData resolves the collection, either by ID through an
 * async request or as a given def. PopulateItems then asks the generator for items.
 * OnItemsCollected expands the result into one SalvageDef per unit, puts the first in the rare
 * container and the sorted rest in the standard one, and plays the show animation. Pressing
 * Complete runs OnClose, which awards the generated shop items, plays the hide animation, calls
 * the caller's close action and pools the popup.
 */
using System.Collections.Generic;
using System;
using DG.Tweening;
using InControl;
using ZENVORIA;
using ZENVORIA.Logging;
using ZENVORIA.Util;
using BattleTech.UI.TMProWrapper;
using BattleTech.UI.Tooltips;
using Localize;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using Random = UnityEngine.Random;


namespace BattleTech.UI {
	[UIModule.PrefabNameAttr("uixPrfPanl_BASE_rewardUnlockNotification-Widget")]
public class RewardsPopup : UIModule {
		[NonSerialized]
			[fastJSON.JsonIgnore]
			public static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("UI", ZENVORIA.Logging.LogLevel.Warning);

		public static RewardsPopup Show(SimGameState sim, string itemCollectionID, int itemCount, Action closeAction){
			// The two Show overloads differ only in how the collection is supplied; InitializeData
			// does the work.
			RewardsPopup rewardsPopup = LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<RewardsPopup>("");
			rewardsPopup.InitializeData(sim,itemCollectionID,itemCount,closeAction);
			return rewardsPopup;
		}

		public static RewardsPopup Show(SimGameState sim, ItemCollectionDef collection, int itemCount, Action closeAction){
			RewardsPopup rewardsPopup = LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<RewardsPopup>("");
			rewardsPopup.InitializeData(sim,collection,itemCount,closeAction);
			return rewardsPopup;
		}

		[SerializeField]
			private LocalizableText rewardType;

		[SerializeField]
			private DOTweenAnimation popupAnimator;

		[SerializeField]
			private ZENVORIAListView rareItemContainer;
		[SerializeField]
			private ZENVORIAListView standardItemContainer;

		[SerializeField]
			private LocalizableText rareItemLabel;
		[SerializeField]
			private LocalizableText standardItemLabel;

		private List<ShopDefItem> allShopDefItems = new List<ShopDefItem>();
		private List<SalvageDef> allSalvageDefs = new List<SalvageDef>();
		private List<ListElementController_BASE_NotListView> AllSalvageControllers = new List<ListElementController_BASE_NotListView>();

		private ItemCollectionDef collection;
		private int itemCount;

		private SalvageDef rarestSalvageDef = null;

		private SimGameState sim;
		private Data.DataManager dm;

		private Action closeAction;

		public void InitializeData(SimGameState sim, string itemCollectionID, int itemCount, Action closeAction){
			this.closeAction = closeAction;
			// The animator is rewound first, so a new showing starts from the beginning of the
			// animation.
			popupAnimator.DORewind();
			this.sim=sim;
			dm=sim.DataManager;
			this.itemCount=itemCount;
			if(!string.IsNullOrEmpty(itemCollectionID)){
				// OnItemCollectionReady continues once the collection def is available.
				sim.RequestItem<ItemCollectionDef>(itemCollectionID,OnItemCollectionReady,BattleTechResourceType.ItemCollectionDef);
			}
			else{
				logger.LogError("No itemCollectionID set! This will not generate any rewards!");
				// With no ID, PopulateItems shows the no-rewards state unless a collection is
				// already set.
				PopulateItems(itemCount);
			}

		}

		public void InitializeData(SimGameState sim, ItemCollectionDef collection, int itemCount, Action closeAction){
			this.closeAction = closeAction;
			popupAnimator.DORewind();
			// A null collection is rejected before sim and dm are assigned.
			if(collection==null){
				logger.LogError("Rewards Screen had a null itemCollection!");
				ShowNoRewards();
				return;
			}
			this.sim=sim;
			dm=sim.DataManager;
			this.collection=collection;
			rewardType.SetText(collection.CollectionType);
			this.itemCount=itemCount;
			PopulateItems(itemCount);
		}

		private void ClearItems(){
			// Each tracked widget goes back to the data manager's pool under the inventory element
			// prefab name.
			for(int i=AllSalvageControllers.Count-1;i>=0;i--){
				dm.PoolGameObject(ListElementController_BASE_NotListView.INVENTORY_ELEMENT_PREFAB_NotListView,AllSalvageControllers[i].ItemWidget.gameObject);
			}
			AllSalvageControllers = new List<ListElementController_BASE_NotListView>();
			// Fresh lists are assigned instead of calling Clear because, after OnItemsCollected,
			// allShopDefItems is the generator's own result list, and clearing it would empty that
			// list too.
			allShopDefItems = new List<ShopDefItem>();
			allSalvageDefs = new List<SalvageDef>();
			rarestSalvageDef = null;
		}

		private void PopulateItems(int itemCount){
			ClearItems();
			if(collection==null){
				logger.LogError("No itemCollectionDef found for rewards screen");
				ShowNoRewards();
				return;
			}

			// Generation reports back through OnItemsCollected instead of returning items here.
			sim.ItemCollectionResultGen.GenerateItemCollection(collection, itemCount,OnItemsCollected);

		}

		private void PlayAnimation(bool isForward)
		{
			popupAnimator.DORewind();
			// Forward plays the show sequence and the reward sound; backward plays only the hide
			// sequence.
			popupAnimator.DOPlayForwardById(isForward ? "showAll-Start" : "hideAll-Start");
			if (isForward)
			{
				WwiseManager.PostEvent(AudioEventList_ui.ui_sim_rewardbox1, WwiseManager.GlobalAudioObject);
			}
		}

		private void ShowNoRewards(){
			rewardType.SetText("No Rewards");
			ClearItems();
			PlayAnimation(true);
		}

		private void OnItemCollectionReady(ItemCollectionDef def){
			collection=def;
			rewardType.SetText(def.CollectionType);
			PopulateItems(itemCount);
		}

		private void OnItemsCollected(ItemCollectionResult result){

			allShopDefItems = result.items;
			foreach (var item in allShopDefItems)
			{
				// Each unit becomes its own entry: a shop item with Count 3 yields three
				// SalvageDefs, each shown with quantity 1.
				for (int i = 0; i < item.Count; i++)
				{
					SalvageDef salvageDef = new SalvageDef();
					item.ToSalvageDef(ref salvageDef);
					// ToSalvageDef takes the def by ref, so the result is checked before it is
					// kept.
					if (salvageDef != null)
					{
						allSalvageDefs.Add(salvageDef);
					}
				}
			}

			// ShowNoRewards also clears allShopDefItems, so nothing is awarded on close.
			if (allSalvageDefs.Count < 1)
			{
				logger.LogError("item list had no entries");
				ShowNoRewards();
				return;
			}

			GetFirstItem();
			// GetFirstItem has already removed the featured def from allSalvageDefs, so it appears
			// only in the rare container.
			CreateItemEntry(rarestSalvageDef,rareItemContainer);
			foreach(SalvageDef salvageDef in allSalvageDefs){
				CreateItemEntry(salvageDef,standardItemContainer);
			}
			AllItemsReady();
		}

		private void GetFirstItem(){

			// The featured item is the first generated entry, taken before sorting; for example,
			// entries of rarity 1, 4 and 2 feature the rarity-1 item and list 4 then 2.
			rarestSalvageDef = allSalvageDefs[0];
			allSalvageDefs.RemoveAt(0);
			allSalvageDefs.Sort(SortBy_RarityThenCBills);
			SetLabelText();

		}

		private void GetRarestItem(){ //This actually sorts the first item to be the "rarest" item. We need it for placement purposes.
			// Here sorting comes first, so the picked def has the highest rarity, then the highest
			// cost.
			allSalvageDefs.Sort(SortBy_RarityThenCBills);
			rarestSalvageDef=allSalvageDefs[0];
			allSalvageDefs.RemoveAt(0);
			SetLabelText();
		}

		private void SetLabelText(){
			// Component types not listed, such as Special, keep whatever rare label was set
			// before.
			switch (rarestSalvageDef.ComponentType)
			{
				case ComponentType.Weapon:
					rareItemLabel.SetText("Rare Weapon");
					break;
				case ComponentType.MechPart:
					if (rarestSalvageDef.Type == SalvageDef.SalvageType.MECH_PART)
					{
						rareItemLabel.SetText("Rare 'Mech Part");
					}
					else
					{
						rareItemLabel.SetText("Rare 'Mech");
					}
					break;
				case ComponentType.AmmunitionBox:
				case ComponentType.HeatSink:
				case ComponentType.JumpJet:
				case ComponentType.Upgrade:
					rareItemLabel.SetText("Rare Component");
					break;
			}
			standardItemLabel.SetText("Additional Items");
		}

		private int SortBy_RarityThenCBills(SalvageDef a, SalvageDef b)
		{
			// Nulls sort to the end of the list.
			if (a == null) return 1;
			if (b == null) return -1;

			// Comparing b to a orders descending: rarity 3 comes before 1, and at equal rarity a
			// cost of 50000 comes before 20000.
			int compareValue = b.Description.Rarity.CompareTo(a.Description.Rarity);

			if (compareValue != 0) return compareValue;

			return (b.Description.Cost.CompareTo(a.Description.Cost));
		}

		private void CreateItemEntry(SalvageDef salvageDef, ZENVORIAListView container){
			// Each widget is made non-interactive, parented to the given container and tracked so
			// ClearItems can pool it.
			switch (salvageDef.ComponentType)
			{

				case ComponentType.Weapon:
					ListElementController_SalvageWeapon_NotListView item = new ListElementController_SalvageWeapon_NotListView();
					item.InitAndCreate(salvageDef, sim, dm, null, 1, false);
					item.SetItemButtonClickable(false);
					item.SetItemDraggable(false);
					item.ItemWidget.gameObject.transform.SetParent(container.transform);

					AllSalvageControllers.Add(item);
					break;
				case ComponentType.MechPart:
					// A chassis salvage shows as a full 'Mech; every other MechPart shows as a
					// part.
					if (salvageDef.Type == SalvageDef.SalvageType.CHASSIS)
					{
						ListElementController_SalvageFullMech_NotListView mech = new ListElementController_SalvageFullMech_NotListView();
						mech.InitAndCreate(salvageDef, sim, dm, null, 1, false);
						mech.SetItemButtonClickable(false);
						mech.SetItemDraggable(false);
						mech.ItemWidget.gameObject.transform.SetParent(container.transform);
						AllSalvageControllers.Add(mech);
						break;
					}
					ListElementController_SalvageMechPart_NotListView mechPart = new ListElementController_SalvageMechPart_NotListView();
					mechPart.InitAndCreate(salvageDef, sim, dm, null, 1, false);
					mechPart.SetItemButtonClickable(false);
					mechPart.SetItemDraggable(false);
					mechPart.ItemWidget.gameObject.transform.SetParent(container.transform);
					AllSalvageControllers.Add(mechPart);
					break;
				case ComponentType.AmmunitionBox:
				case ComponentType.HeatSink:
				case ComponentType.JumpJet:
				case ComponentType.Upgrade:
					ListElementController_SalvageGear_NotListView gear = new ListElementController_SalvageGear_NotListView();
					gear.InitAndCreate(salvageDef, sim, dm, null, 1, false);
					gear.SetItemButtonClickable(false);
					gear.SetItemDraggable(false);
					gear.ItemWidget.gameObject.transform.SetParent(container.transform);

					AllSalvageControllers.Add(gear);
					break;
				case ComponentType.Special:
				// Special and unknown types get no widget, but their shop items are still awarded
				// from allShopDefItems.
				default:
					break;
			}
		}

		private void AllItemsReady(){
			Visible = true;
			PlayAnimation(true);
		}

		private void AddItemsToInventory(){
			foreach (var item in allShopDefItems)
			{
				// Awarding uses the shop items, not the expanded salvage defs, so it does not
				// depend on which entries got a widget.
				sim.AddFromShopDefItem(item, true, 0);
			}
		}

		public void AwardItems()
		{
			AddItemsToInventory();
			PlayAnimation(false);
		}

		public override void ReceiveButtonPress(string button)
		{
			base.ReceiveButtonPress(button);
			// Only the Complete button closes the popup; other names reach just the base handler.
			if (button == "Complete")
			{
				OnClose();
			}
		}

		public void OnClose(){
			// Items are awarded before closeAction runs, and pooling comes last.
			AwardItems();
			if(closeAction!=null)closeAction();
			Pool(false);
		}

		public override void OnPooled()
		{
			base.OnPooled();
		}





	}

}
