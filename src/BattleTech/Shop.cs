/*
 * Keeps one star system's shop. It loads the item collections named for the shop, fills
 * ActiveInventory from them, prices items, and moves funds and items through SimGameState when
 * buying or selling. Setup runs through Rehydrate (or the full constructor) into Initialize, which
 * requests each collection asynchronously. OnItemCollectionRetrieved counts the collections off
 * and may then start RefreshShop, whose generator callbacks fill the inventory through
 * OnItemsCollected. IsPending stays true while either pending list still holds IDs, so callers can
 * wait on both stages. Only LastRefreshDay, ActiveInventory, GUID and the system ID are saved;
 * Sim, the system and the collections come back through Rehydrate.
 */
using ZENVORIA.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using BattleTech.Framework;
using BattleTech.Serialization;
using UnityEngine;

namespace BattleTech {
	[SerializableContract("Shop")]
	public class Shop : IGuid
	{
		/// <summary>
		/// How an item is bought; any type other than Normal applies the item's DiscountModifier in
		/// GetPrice and uses up one unit of stock in Purchase.
		/// </summary>
		public enum PurchaseType
		{
			Normal,
			Special,
			Salvage
		}

		/// <summary>
		/// What to do once all collections have loaded: nothing, refill only if ActiveInventory is
		/// empty, or always refill.
		/// </summary>
		public enum RefreshType
		{
			None,
			RefreshIfEmpty,
			ForceRefresh
		}

		/// <summary>
		/// Selects whose reputation adjusts prices in GetPrice: Faction uses the system's faction
		/// shop owner, BlackMarket the pirates faction, and any other value the system owner.
		/// </summary>
		public enum ShopType
		{
			UNKNOWN = -1,
			System,
			Faction,
			BlackMarket
		}

		[SerializableMember(SerializationTarget.SaveGame)]
		public int LastRefreshDay { get; private set; }
		[SerializableMember(SerializationTarget.SaveGame)]
		public List<ShopDefItem> ActiveInventory { get; private set; }
		[SerializableMember(SerializationTarget.SaveGame)]
		public string GUID { get; private set; }
		[SerializableMember(SerializationTarget.SaveGame)]
		private string attachedSystemID;

		/// <summary>
		/// Filled by the load callbacks and not saved; Initialize resets it to an empty list before
		/// requesting.
		/// </summary>
		public List<ItemCollectionDef> ItemCollections { get; private set; }
		public ShopType ThisShopType { get; private set; }

		private StarSystem system;
		private SimGameState Sim;
		/// <summary>
		/// IDs of collections requested but not yet delivered; Initialize replaces it with a copy,
		/// so removals never touch the caller's list.
		/// </summary>
		private List<string> pendingCollection = new List<string>();
		/// <summary>
		/// IDs of collections whose generated items have not yet reached OnItemsCollected.
		/// </summary>
		private List<string> pendingShopItems = new List<string>();
		private RefreshType requestedShopUpdate = RefreshType.None;

		/// <summary>
		/// True until Rehydrate has supplied Sim and Initialize has created ItemCollections, and
		/// again while any collection load or item generation is outstanding.
		/// </summary>
		public bool IsPending
		{
			get
			{
				return Sim == null || ItemCollections == null || this.pendingCollection.Count > 0 || this.pendingShopItems.Count > 0;
			}
		}

		public bool IsEmpty
		{
			get
			{
				return ActiveInventory.Count == 0;
			}
		}

		/// <summary>
		/// Leaves Sim null, so IsPending reports true until Rehydrate is called.
		/// </summary>
		public Shop() {
			this.ActiveInventory = new List<ShopDefItem>();
		}

		public Shop(SimGameState sim, StarSystem system, List<string> collections, Shop.RefreshType refreshShop, Shop.ShopType shopType) {
			this.ActiveInventory = new List<ShopDefItem>();
			this.Rehydrate(sim, system, collections, refreshShop, shopType);
		}

		/// <summary>
		/// Attaches the shop to its game state and system, then loads the collections; refreshShop
		/// takes effect only after the last collection arrives.
		/// </summary>
		public void Rehydrate(SimGameState sim, StarSystem system, List<string> collections, Shop.RefreshType refreshShop, Shop.ShopType shopType) {
			this.Sim = sim;
			this.system = system;
			this.attachedSystemID = system.ID;
			this.Initialize(collections, shopType, refreshShop);
		}

		public void Initialize(List<string> collections, Shop.ShopType shopType, Shop.RefreshType refreshShop = Shop.RefreshType.None)
		{
			this.ItemCollections = new List<ItemCollectionDef>();
			// With no collections the shop keeps an empty ItemCollections plus its previous
			// ThisShopType and refresh request, so RefreshShop would generate nothing.
			if (collections == null || collections.Count == 0)
			{
				return;
			}
			this.pendingCollection = new List<string>(collections);
			this.requestedShopUpdate = refreshShop;
			this.ThisShopType = shopType;
			// pendingCollection is filled above, before these requests, so a callback that runs at
			// once still finds its ID to remove.
			foreach (string id in collections)
			{
				this.Sim.RequestItem<ItemCollectionDef>(id, new Action<ItemCollectionDef>(this.OnItemCollectionRetrieved), BattleTechResourceType.ItemCollectionDef);
			}
		}

		private void OnItemCollectionRetrieved(ItemCollectionDef def)
		{
			ItemCollections.Add(def);
			if (this.pendingCollection.Contains(def.ID))
			{
				this.pendingCollection.Remove(def.ID);
			}
			// Refresh waits for the last collection so generation sees all of them; resetting the
			// request to None first limits it to one refresh per Initialize. Example:
			// RefreshIfEmpty with three items already in stock leaves the inventory untouched.
			if (this.pendingCollection.Count == 0 && (this.requestedShopUpdate == Shop.RefreshType.ForceRefresh || (this.requestedShopUpdate == Shop.RefreshType.RefreshIfEmpty && this.ActiveInventory.Count == 0)))
			{
				this.requestedShopUpdate = Shop.RefreshType.None;
				this.RefreshShop();
			}
		}

		/// <summary>
		/// Stamps the current day, empties the stock, then asks the generator for fresh items from
		/// every loaded collection; the inventory fills later, as each result reaches
		/// OnItemsCollected.
		/// </summary>
		public void RefreshShop() {
			this.LastRefreshDay = this.Sim.DaysPassed;
			Clear();
			if (ItemCollections == null) return;
			foreach (ItemCollectionDef def in ItemCollections) {
				pendingShopItems.Add(def.ID);
				// Each ID is added to pendingShopItems before its generation starts, so IsPending
				// is already true if the result comes back at once.
				Sim.ItemCollectionResultGen.GenerateItemCollection(def, 0, OnItemsCollected, null);
			}
		}

		private void OnItemsCollected(ItemCollectionResult result) {
			this.pendingShopItems.Remove(result.itemCollectionID);
			// Hands the generated items to the generator's InsertShopDefItem to merge into
			// ActiveInventory.
			Sim.ItemCollectionResultGen.InsertShopDefItem(result.items, ActiveInventory);
		}

		public void Clear() {
			this.ActiveInventory.Clear();
		}

		/// <summary>
		/// Copies every entry of src into dst as new ShopDefItem objects and returns their weights
		/// in the same order; a zero Count becomes 1 on the copy only, after its weight is taken.
		/// </summary>
		private List<int> CopyInventory(List<ShopDefItem> src, List<ShopDefItem> dst)
		{
			List<int> list = new List<int>();
			foreach (ShopDefItem one in src)
			{
				ShopDefItem source = new ShopDefItem(one);
				dst.Add(source);
				list.Add(source.Weight);
				if (source.Count == 0)
				{
					source.Count = 1;
				}
			}
			return list;
		}

	/// <summary>
	/// Price = round(cost + cost × system shop discount) + reputation factor × cost, rounded up and
	/// clamped to 0..1e9. Non-Normal purchases first scale cost by DiscountModifier, which also
	/// scales the reputation term. Example: cost 1000, discount 0.1, Normal gives 1000 + 100 =
	/// 1100; a reputation factor of -0.05 adds -50 for a price of 1050.
	/// </summary>
	public int GetPrice(ShopDefItem item, Shop.PurchaseType purchaseType, Shop.ShopType shopType)
	{
		DescriptionDef itemDescription = this.GetItemDescription(item);
		// An item whose definition is not found is priced 0 rather than throwing.
		if (itemDescription == null)
		{
			Debug.LogError(string.Concat(new string[]
			{
				"Error :: Shop.GetPrice() GetItemDescription on: ",
				item.ID,
				" returned a NULL"
			}));
			return 0;
		}
		float cost = itemDescription.Cost;
		float discount = this.system.Discount.Shop;
		if (purchaseType != Shop.PurchaseType.Normal)
		{
			cost *= item.DiscountModifier;
		}
		int discountedPrice = Mathf.RoundToInt(cost + cost * discount);
		// The initial 1 is overwritten by every branch below.
		float reputationAdjustment = 1f;
		switch (shopType)
		{
		case Shop.ShopType.Faction:
			reputationAdjustment = this.Sim.GetReputationShopAdjustment(this.system.Def.FactionShopOwnerValue) * cost;
			break;
		case Shop.ShopType.BlackMarket:
			reputationAdjustment = this.Sim.GetReputationShopAdjustment(FactionEnumeration.GetAuriganPiratesFactionValue()) * cost;
			break;
		default:
			reputationAdjustment = this.Sim.GetReputationShopAdjustment(this.system.Def.OwnerValue) * cost;
			break;
		}

        // Clamping keeps a large negative reputation term from giving a price below zero.
        return Mathf.CeilToInt(Mathf.Clamp(discountedPrice + reputationAdjustment, 0f, 1E+09f));
	}

	/// <summary>
	/// Looks up the item's description in the data manager list for its type; a missing ID gives
	/// null, which GetPrice turns into a 0 price.
	/// </summary>
	public DescriptionDef GetItemDescription(ShopDefItem item)
	{
		DescriptionDef result;
		switch (item.Type)
		{
		case ShopItemType.Mech:
			// Mech items fall back to a chassis definition with the same ID.
			if (this.Sim.DataManager.MechDefs.Exists(item.ID))
			{
				result = this.Sim.DataManager.MechDefs.Get(item.ID).Description;
			}
			else if (this.Sim.DataManager.ChassisDefs.Exists(item.ID))
			{
				result = this.Sim.DataManager.ChassisDefs.Get(item.ID).Description;
			}
			else
			{
				result = null;
			}
			break;
		case ShopItemType.Chassis_DEPRECATED:
			if (this.Sim.DataManager.ChassisDefs.Exists(item.ID))
			{
				result = this.Sim.DataManager.ChassisDefs.Get(item.ID).Description;
			}
			else
			{
				result = null;
			}
			break;
		case ShopItemType.Weapon:
			if (this.Sim.DataManager.WeaponDefs.Exists(item.ID))
			{
				result = this.Sim.DataManager.WeaponDefs.Get(item.ID).Description;
			}
			else
			{
				result = null;
			}
			break;
		case ShopItemType.AmmunitionBox:
			if (this.Sim.DataManager.AmmoBoxDefs.Exists(item.ID))
			{
				result = this.Sim.DataManager.AmmoBoxDefs.Get(item.ID).Description;
			}
			else
			{
				result = null;
			}
			break;
		case ShopItemType.HeatSink:
			if (this.Sim.DataManager.HeatSinkDefs.Exists(item.ID))
			{
				result = this.Sim.DataManager.HeatSinkDefs.Get(item.ID).Description;
			}
			else
			{
				result = null;
			}
			break;
		case ShopItemType.JumpJet:
			if (this.Sim.DataManager.JumpJetDefs.Exists(item.ID))
			{
				result = this.Sim.DataManager.JumpJetDefs.Get(item.ID).Description;
			}
			else
			{
				result = null;
			}
			break;
		case ShopItemType.Upgrade:
			if (this.Sim.DataManager.UpgradeDefs.Exists(item.ID))
			{
				result = this.Sim.DataManager.UpgradeDefs.Get(item.ID).Description;
			}
			else
			{
				result = null;
			}
			break;
		// Mech parts reuse the mech's description under a "Mech Part" name, with
		// SimGameMechPartCost as the cost, so they are priced per part.
		case ShopItemType.MechPart:
		{
			MechDef mechDef = this.Sim.DataManager.MechDefs.Get(item.ID);
			DescriptionDef description = mechDef.Description;
			result = new DescriptionDef(description.Id, string.Format("{0} Mech Part", description.Name), description.Details, description.Icon, mechDef.SimGameMechPartCost, description.Rarity, description.Purchasable, description.Manufacturer, description.Model, description.UIName);
			break;
		}
		default:
			// Types with no case here, such as Unset, throw.
			throw new Exception("Unknown type");
		}
		return result;
	}

	/// <summary>
	/// Buys one of the item matching both id and type at the shop's own ThisShopType price. Returns
	/// false if no such item is stocked or funds are short; otherwise charges Sim and adds the
	/// item.
	/// </summary>
	public bool Purchase(string id, Shop.PurchaseType purchaseType, ShopItemType itemType)
	{
		List<ShopDefItem> activeInventory = this.ActiveInventory;
		ShopDefItem shopDefItem = activeInventory.Find((ShopDefItem cachedItem) => cachedItem.ID == id && cachedItem.Type == itemType);
		if (shopDefItem == null)
		{
			return false;
		}
		// Special and Salvage purchases use up one unit and drop the entry at zero; Normal
		// purchases leave stock as it is here.
		if (purchaseType != Shop.PurchaseType.Normal)
		{
			shopDefItem.Count--;
			if (shopDefItem.Count < 1)
			{
				activeInventory.Remove(shopDefItem);
			}
		}
		int price = this.GetPrice(shopDefItem, purchaseType, ThisShopType);
		if (price > this.Sim.Funds)
		{
			return false;
		}
		//add funds
		this.Sim.AddFunds(-price, null, true);
		//add the item
		this.Sim.AddFromShopDefItem(shopDefItem, false, price, SimGamePurchaseMessage.TransactionType.Purchase);
		return true;
	}

	/// <summary>
	/// Mech and MechPart both map to ComponentType.MechPart, so converting back gives MechPart, not
	/// Mech.
	/// </summary>
	public static ComponentType ShopItemTypeToComponentType(ShopItemType type)
	{
		switch (type)
		{
		case ShopItemType.Mech:
		case ShopItemType.MechPart:
			return ComponentType.MechPart;
		case ShopItemType.Weapon:
			return ComponentType.Weapon;
		case ShopItemType.AmmunitionBox:
			return ComponentType.AmmunitionBox;
		case ShopItemType.HeatSink:
			return ComponentType.HeatSink;
		case ShopItemType.JumpJet:
			return ComponentType.JumpJet;
		case ShopItemType.Upgrade:
			return ComponentType.Upgrade;
		default:
			throw new Exception(string.Format("Cannot conver {0} to ComponentType", type));
		}
	}

	/// <summary>
	/// Inverse of ShopItemTypeToComponentType for the six component types; any other ComponentType
	/// throws.
	/// </summary>
	public static ShopItemType ComponentTypeToShopItemType(ComponentType type)
	{
		switch (type)
		{
		case ComponentType.MechPart:
			return ShopItemType.MechPart;
		case ComponentType.Weapon:
			return ShopItemType.Weapon;
		case ComponentType.AmmunitionBox:
			return ShopItemType.AmmunitionBox;
		case ComponentType.HeatSink:
			return ShopItemType.HeatSink;
		case ComponentType.JumpJet:
			return ShopItemType.JumpJet;
		case ComponentType.Upgrade:
			return ShopItemType.Upgrade;
		default:
			throw new Exception(string.Format("Cannot conver {0} to ComponentType", type));
		}
	}

	public void SetGuid(string newGuid)
	{
		GUID = newGuid;
	}

	/// <summary>
	/// Builds the player's sell list: one entry per owned mech at its full count, and for each
	/// inventory component ref an entry for either its undamaged or its broken count, priced with
	/// the matching sell modifier.
	/// </summary>
	public List<ShopDefItem> GetAllInventoryShopItems()
	{
		List<ShopDefItem> list = new List<ShopDefItem>();
		foreach (ChassisDef one in this.Sim.GetAllInventoryMechDefs(false))
		{
			ShopDefItem source = new ShopDefItem();
			source.ID = one.Description.Id;
			source.Count = this.Sim.GetItemCount(one.Description, typeof(MechDef), SimGameState.ItemCountType.ALL);
			// Sell price is the description cost scaled by ShopSellModifier and floored; for
			// example, cost 1000 with a modifier of 0.5 gives 500.
			source.SellCost = Mathf.FloorToInt(one.Description.Cost * this.Sim.Constants.Finances.ShopSellModifier);
			source.Type = ShopItemType.Mech;
			list.Add(source);
		}
		foreach (MechComponentRef componentRef in this.Sim.GetAllInventoryItemDefs())
		{
			int undamagedCount = 0;
			int damagedCount = 0;
			// A non-functional ref counts only damaged copies and any other ref only undamaged
			// ones, so at most one of the two counts below is non-zero.
			if (componentRef.DamageLevel == ComponentDamageLevel.NonFunctional)
			{
				damagedCount = this.Sim.GetItemCount(componentRef.Def.Description, componentRef.Def.GetType(), SimGameState.ItemCountType.DAMAGED_ONLY);
			}
			else
			{
				undamagedCount = this.Sim.GetItemCount(componentRef.Def.Description, componentRef.Def.GetType(), SimGameState.ItemCountType.UNDAMAGED_ONLY);
			}
			float cost = componentRef.Def.Description.Cost;
            ShopDefItem shopDefItem = new ShopDefItem();
            shopDefItem.ID = componentRef.Def.Description.Id;
            shopDefItem.Type = ComponentTypeToShopItemType(componentRef.Def.ComponentType);
            if (undamagedCount > 0)
            {
                shopDefItem.SellCost = Mathf.FloorToInt(cost * this.Sim.Constants.Finances.ShopSellModifier);
                shopDefItem.Count = undamagedCount;
                list.Add(shopDefItem);
            }
            if (damagedCount > 0)
            {
                // Copied so the damaged entry has its own SellCost and IsDamaged instead of
                // changing the undamaged one.
                shopDefItem = new ShopDefItem(shopDefItem);
                shopDefItem.SellCost = Mathf.FloorToInt(cost * this.Sim.Constants.Finances.ShopSellDamagedModifier);
                shopDefItem.IsDamaged = true;
                shopDefItem.Count = damagedCount;
                list.Add(shopDefItem);
                }
            }
            return list;
	}

	/// <summary>
	/// Sells at the price stored on the entry and publishes a Sell message only when the sale went
	/// through.
	/// </summary>
	public bool SellInventoryItem(ShopDefItem item)
	{
		int sellCost = item.SellCost;
		bool sold = this.SellInventoryItem(item.ID, item.Type, item.IsDamaged, sellCost);
		if (sold)
		{
			SimGamePurchaseMessage message = new SimGamePurchaseMessage(item, sellCost, SimGamePurchaseMessage.TransactionType.Sell);
			this.Sim.MessageCenter.PublishMessage(message);
		}
		return sold;
	}

	public bool SellInventoryItem(string id, ShopItemType type, bool isDamaged, int cost)
	{
		// Mech parts cannot be sold here.
		if (type == ShopItemType.MechPart)
		{
			return false;
		}
		Type defType;
		// Unset is treated as a mech.
		if (type == ShopItemType.Mech || type == ShopItemType.Unset)
		{
			defType = typeof(MechDef);
		}
		else
		{
			defType = SimGameState.GetTypeFromComponent(Shop.ShopItemTypeToComponentType(type));
		}
		// Refuses when no copy in the requested damage state is owned; damaged and undamaged
		// copies are counted separately.
		if (this.Sim.GetItemCount(id, defType, (!isDamaged) ? SimGameState.ItemCountType.UNDAMAGED_ONLY : SimGameState.ItemCountType.DAMAGED_ONLY) < 1)
		{
			return false;
		}
		this.Sim.AddFunds(cost, "Store", true);
		this.Sim.RemoveItemStat(id, defType, isDamaged);
		return true;
	}

	/// <summary>
	/// Replaces the stock with a fixed test list and stamps the refresh day; it always returns
	/// true.
	/// </summary>
	public bool DebugUpdateShop()
	{
		this.LastRefreshDay = this.Sim.DaysPassed;
		this.ActiveInventory.Clear();
		//mechs
		ShopDefItem template = new ShopDefItem();
		template.Count = 1;
		template.DiscountModifier = 1f;
		template.Type = ShopItemType.Mech;

		template.ID = "mechdef_locust_LCT-1S";
		template.Count = 1;
		this.ActiveInventory.Add(template);

		// Each entry is a copy of the previous one, so Type, DiscountModifier and IsInfinite carry
		// forward unless set again.
		template = new ShopDefItem(template);
		template.ID = "mechdef_atlas_AS7-D";
		template.Count = 1;
		this.ActiveInventory.Add(template);

		// This entry keeps the atlas ID and changes only its Type, to MechPart.
		template = new ShopDefItem(template);
		template.Count = 1;
		template.Type = ShopItemType.MechPart;
		this.ActiveInventory.Add(template);

		template = new ShopDefItem(template);
		template.ID = "mechdef_awesome_AWS-8Q";
		template.Count = 1;
		template.IsInfinite = true;
		this.ActiveInventory.Add(template);

		template = new ShopDefItem(template);
		template.ID = "mechdef_zeus_ZEU-6S";
		template.Count = 1;
		template.IsInfinite = true;
		this.ActiveInventory.Add(template);

		//weapons
		template = new ShopDefItem(template);
		// From here every entry is infinite, inherited through the copies.
		template.Type = ShopItemType.Weapon;
		template.IsInfinite = true;

		template.ID = "Weapon_Autocannon_AC2_0-STOCK";
		template.Count = 1;
		this.ActiveInventory.Add(template);

		template = new ShopDefItem(template);
		template.IsInfinite = true;
		template.ID = "Weapon_Autocannon_AC5_0-STOCK";
		template.Count = 1;
		this.ActiveInventory.Add(template);

		template = new ShopDefItem(template);
		template.IsInfinite = true;
		template.ID = "Weapon_Flamer_Flamer_0-STOCK";
		template.Count = 1;
		this.ActiveInventory.Add(template);

		template = new ShopDefItem(template);
		template.IsInfinite = true;
		template.ID = "Weapon_LRM_LRM10_0-STOCK";
		template.Count = 1;
		this.ActiveInventory.Add(template);

		template = new ShopDefItem(template);
		template.IsInfinite = true;
		template.ID = "Weapon_LRM_LRM5_0-STOCK";
		template.Count = 1;
		this.ActiveInventory.Add(template);

		template = new ShopDefItem(template);
		template.IsInfinite = true;
		template.ID = "Weapon_Laser_MediumLaser_0-STOCK";
		template.Count = 1;
		this.ActiveInventory.Add(template);

		template = new ShopDefItem(template);
		template.IsInfinite = true;
		template.ID = "Weapon_Laser_SmallLaser_0-STOCK";
		template.Count = 1;
		this.ActiveInventory.Add(template);

		template = new ShopDefItem(template);
		template.IsInfinite = true;
		template.ID = "Weapon_MachineGun_MachineGun_0-STOCK";
		template.Count = 1;
		this.ActiveInventory.Add(template);

		template = new ShopDefItem(template);
		template.IsInfinite = true;
		template.ID = "Weapon_SRM_SRM4_0-STOCK";
		template.Count = 1;
		this.ActiveInventory.Add(template);

		template = new ShopDefItem(template);
		template.Type = ShopItemType.AmmunitionBox;
		template.IsInfinite = true;
		template.ID = "Ammo_AmmunitionBox_Generic_AC5";
		template.Count = 1;
		this.ActiveInventory.Add(template);

		template = new ShopDefItem(template);
		template.Type = ShopItemType.HeatSink;
		template.IsInfinite = true;
		template.ID = "Gear_HeatSink_Generic_Standard";
		template.Count = 1;
		this.ActiveInventory.Add(template);

		template = new ShopDefItem(template);
		template.Type = ShopItemType.JumpJet;
		template.IsInfinite = true;
		template.ID = "Gear_JumpJet_Generic_Standard";
		template.Count = 1;
		this.ActiveInventory.Add(template);

		template = new ShopDefItem(template);
		template.Type = ShopItemType.Upgrade;
		template.IsInfinite = true;
		template.ID = "Gear_Actuator_Coventry_B40-Extended";
		template.Count = 1;
		this.ActiveInventory.Add(template);
		return true;
	}
    }
}
