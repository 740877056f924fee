/*
 * Keeps the company's mech bays, its stored items, the mech lab and med bay work queues, and the
 * ship upgrades. Stored things are not objects but integer company stats, one per id and kind,
 * whose value is the count held; adding and removing change that count and drop the stat at zero.
 * Mechs move from storage to a bay through ReadyMech, and reach the bay only when their ready
 * order completes. Each day UpdateMechLabWorkQueue, UpdateMedBay and UpdateArgoUpgrade spend the
 * day's points on their queues in order, apply whatever tasks are fully paid, and complete
 * finished orders through CompleteWorkOrder. Timeline entries on the screens are added and removed
 * only while UXAttached is true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BattleTech.UI;
using UnityEngine;
using ZENVORIA.Collections;

namespace BattleTech
{
    /// <summary>
    /// Mechs, storage, the mech lab and med bay work queues, and the ship and its upgrades.
    /// Stored items are company stats named "Item.&lt;DefType&gt;.&lt;id&gt;" (".DAMAGED" for damaged
    /// ones) holding the count.
    /// </summary>
    public partial class SimGameState
    {
        /// <summary>
        /// Every storage stat name begins with this prefix and then the kind, so StoredItems can
        /// find all stats of one kind by prefix.
        /// </summary>
        public const string ITEM_STAT_PREFIX = "Item.";
        /// <summary>
        /// Damaged copies are counted in their own stat, which is the undamaged stat's name plus
        /// this suffix.
        /// </summary>
        public const string DAMAGED_SUFFIX = ".DAMAGED";
        /// <summary>The kind that a mech's salvaged parts are stored under, by the mech's id.</summary>
        public const string MECH_PART_KIND = "MECHPART";

        /// <summary>Mechs in the bays, by bay index.</summary>
        public Dictionary<int, MechDef> ActiveMechs { get; private set; }
        /// <summary>Mechs being readied from storage, by the bay they will fill.</summary>
        public Dictionary<int, MechDef> ReadyingMechs { get; private set; }

        /// <summary>
        /// Served strictly first in, first out: only the head order receives tech points, and later
        /// orders wait until it completes.
        /// </summary>
        public List<WorkOrderEntry> MechLabQueue { get; private set; }
        /// <summary>
        /// A container whose sub-entries are the heal orders; their order in the list is the order
        /// in which the daily heal points are spent.
        /// </summary>
        public WorkOrderEntry_MedBayGeneric MedBayQueue { get; private set; }
        public WorkOrderEntry_Notification FinancialReportNotification { get; private set; }
        public TaskManagementElement FinancialReportItem { get; set; }
        /// <summary>
        /// At most one upgrade is built at a time. It is not in MechLabQueue; UpdateArgoUpgrade
        /// advances it and CompleteWorkOrder clears it.
        /// </summary>
        public WorkOrderEntry_ArgoUpgradeGeneric CurrentUpgradeEntry { get; private set; }
        /// <summary>
        /// Set by QueueArgoUpgrade only while the screens are attached.
        /// </summary>
        public TaskManagementElement CurrentUpgradeTimelineElement { get; set; }
        /// <summary>
        /// Parts named by pending install orders, kept so GetWorkOrderComponent can find them by
        /// SimGameUID until their task is applied.
        /// </summary>
        public List<MechComponentRef> WorkOrderComponents { get; private set; }

        public DropshipType CurDropship { get; private set; }
        public List<ShipModuleUpgrade> ShipUpgrades { get; private set; }
        public List<string> PurchasedArgoUpgrades { get; private set; }

        public int GetMaxActiveMechs()
        {
            // Bays are numbered from 0, so with 3 pods and 4 mechs per pod the valid bays are 0 to
            // 11.
            return CompanyStats.GetValue<int>(STAT_MECHBAY_PODS) * Constants.Story.MaxMechsPerPod;
        }

        public int GetFirstOccupiedMechBay()
        {
            // Only bays holding an active mech count; a bay whose mech is still being readied is
            // not returned. With no active mech the answer is -1.
            return ActiveMechs.Count > 0 ? ActiveMechs.Keys.Min() : -1;
        }

        private int GetFirstFreeMechBay()
        {
            // The limit is recomputed on every pass, and the lowest index that is neither active
            // nor being readied wins; -1 means every bay is taken.
            for (int i = 0; i < GetMaxActiveMechs(); i++)
            {
                if (!ActiveMechs.ContainsKey(i) && !ReadyingMechs.ContainsKey(i))
                {
                    return i;
                }
            }
            return -1;
        }

        public MechDef GetMechByID(string guid)
        {
            // Active mechs are searched before those being readied; null when neither holds the
            // GUID.
            return ActiveMechs.Values.FirstOrDefault(m => m.GUID == guid) ?? ReadyingMechs.Values.FirstOrDefault(m => m.GUID == guid);
        }

        /// <summary>
        /// Puts a mech in a bay (idx -1: the first free one). Without a free bay, or when
        /// storeIfFull... the mech goes to storage as a chassis.
        /// </summary>
        public void AddMech(int idx, MechDef mech, bool active = true, bool forcePlacement = false, bool displayMechPopup = false, string mechAddedHeader = null)
        {
            // A mech without a GUID could not be found by GetMechByID or tied to its work orders,
            // so one is issued here.
            if (string.IsNullOrEmpty(mech.GUID))
            {
                mech.SetGuid(GenerateSimGameUID());
            }
            // Part ids are set before the mech is placed, so it holds them whether it lands in a
            // bay or not.
            SetComponentUIDs(mech);
            // A negative, occupied or readying bay is replaced by the first free one, which may
            // itself be -1.
            if (idx < 0 || ActiveMechs.ContainsKey(idx) || ReadyingMechs.ContainsKey(idx))
            {
                idx = GetFirstFreeMechBay();
            }
            // The popup is offered only for an active mech with no free bay, when asked for and
            // when an interrupt queue exists.
            if (active && idx < 0 && displayMechPopup && InterruptQueue != null)
            {
                // No bay is free: the placement popup lets the player make room, storing or scrapping a bay's mech.
                InterruptQueue.QueueMechPlacementPopup(mech, false);
                // Nothing is stored and no added message is published here; what happens next is
                // left to the popup.
                return;
            }
            // An inactive mech, or one with no bay, is stored as one more count on its chassis
            // stat; the MechDef and its loadout are not kept.
            if (!active || idx < 0)
            {
                AddItemStat(mech.Chassis.Description.Id, typeof(MechDef), false);
            }
            else
            {
                ActiveMechs[idx] = mech;
            }
            // Published whether the mech went to a bay or to storage.
            MessageCenter.PublishMessage(new SimGameMechAddedMessage(mech, 0, false));
        }

        /// <summary>
        /// Takes a stored chassis out of storage and readies it in a bay; it joins the active
        /// mechs when its ready work order completes.
        /// </summary>
        public void ReadyMech(int baySlot, string chassisID)
        {
            // The stock mech id is the chassis id with "chassisdef" replaced by "mechdef";
            // salvaged parts are counted under that mech id.
            string mechID = chassisID.Replace("chassisdef", "mechdef");
            int parts = Constants.Story.DefaultMechPartMax;
            // A stored chassis is used first; the flag passed is true only when no undamaged copy
            // is left, so an undamaged chassis is always taken before a damaged one.
            if (GetItemCount(chassisID, typeof(MechDef), ItemCountType.ALL) > 0)
            {
                RemoveItemStat(chassisID, typeof(MechDef), GetItemCount(chassisID, typeof(MechDef), ItemCountType.UNDAMAGED_ONLY) == 0);
            }
            else if (parts > 0 && GetItemCount(mechID, MECH_PART_KIND, ItemCountType.UNDAMAGED_ONLY) >= parts)
            {
                // A whole mech's worth of salvaged parts is built into one.
                for (int i = 0; i < parts; i++)
                {
                    RemoveItemStat(mechID, MECH_PART_KIND, false);
                }
            }
            else
            {
                // With neither a chassis nor enough parts nothing changes and no bay is filled.
                return;
            }
            MechDef stock = DataManager.MechDefs.Get(mechID);
            // The stock loadout is copied when a mech def exists under the derived id; otherwise
            // the mech is built from the bare chassis. Either way it gets a fresh GUID.
            MechDef mech = stock != null ? new MechDef(stock, GenerateSimGameUID(), true) : new MechDef(DataManager.ChassisDefs.Get(chassisID), GenerateSimGameUID());
            SetComponentUIDs(mech);
            // Holding the mech here keeps GetFirstFreeMechBay from handing this bay to another
            // mech while it is readied.
            ReadyingMechs[baySlot] = mech;
            // The order joins the end of the mech lab queue; when it completes, CompleteWorkOrder
            // moves the mech into ActiveMechs at this bay.
            MechLabQueue.Add(QueueOnTimeline(new WorkOrderEntry_ReadyMech("ReadyMech-" + mech.GUID, "Readying " + mech.Description.Name, Constants.Story.MechReadyTime, baySlot, mech, Constants.Story.MechReadiedWorkOrderCompletedText)));
        }

        /// <summary>
        /// A queued order is listed on the screens' timeline (which lists the queues again when the screens attach).
        /// </summary>
        private T QueueOnTimeline<T>(T order) where T : WorkOrderEntry
        {
            // When the screens are not attached the order is only returned; it is not shown on any
            // timeline.
            if (UXAttached)
            {
                RoomManager.AddWorkQueueEntry(order);
            }
            return order;
        }

        /// <summary>
        /// A done order leaves the timeline, with its toast.
        /// </summary>
        private void LeaveTimeline(WorkOrderEntry order)
        {
            if (UXAttached)
            {
                RoomManager.RemoveWorkQueueEntry(order);
            }
        }

        /// <summary>
        /// Each part of a company mech gets its own id, by which the mech lab's work orders name it.
        /// </summary>
        private void SetComponentUIDs(MechDef mech)
        {
            // Only parts without an id get one, so ids already named by work orders stay the same
            // when a mech is added again.
            foreach (MechComponentRef component in mech.Inventory.Where(c => string.IsNullOrEmpty(c.SimGameUID)))
            {
                component.SimGameUID = GenerateSimGameUID();
            }
        }

        /// <summary>
        /// Returns a mech from its bay (or from readying) to storage.
        /// </summary>
        public void UnreadyMech(int baySlot, MechDef mech)
        {
            // The bay is emptied only when it holds this very instance; a different mech in the
            // slot stays put.
            if (baySlot >= 0 && ActiveMechs.ContainsKey(baySlot) && ActiveMechs[baySlot] == mech)
            {
                ActiveMechs.Remove(baySlot);
            }
            // The keys are copied to a list first because entries are removed while looping. The
            // matching ready orders leave the queue directly, with no refund and no timeline
            // update.
            foreach (int key in ReadyingMechs.Where(p => p.Value == mech).Select(p => p.Key).ToList())
            {
                ReadyingMechs.Remove(key);
                MechLabQueue.RemoveAll(w => w is WorkOrderEntry_ReadyMech && ((WorkOrderEntry_ReadyMech)w).Mech == mech);
            }
            // A pending mech lab order for the mech, matched by GUID, is cancelled with its
            // refund.
            WorkOrderEntry_MechLab order = GetWorkOrderEntryForMech(mech);
            if (order != null)
            {
                CancelWorkOrder(order, true);
            }
            // The chassis is stored in every case, and only the chassis: the mech's loadout is not
            // kept.
            AddItemStat(mech.Chassis.Description.Id, typeof(MechDef), false);
        }

        /// <summary>
        /// Sells a mech in a bay for scrap value.
        /// </summary>
        public void ScrapActiveMech(int baySlot, MechDef mech)
        {
            // Matched by instance as in UnreadyMech; if the bay holds another mech, nothing is
            // removed and nothing is paid.
            if (ActiveMechs.ContainsKey(baySlot) && ActiveMechs[baySlot] == mech)
            {
                ActiveMechs.Remove(baySlot);
                // The chassis' value, as the placement popup quotes it.
                AddFunds(Mathf.RoundToInt(mech.Chassis.Description.Cost * Constants.Finances.MechScrapModifier), "Scrap", true);
            }
        }

        /// <summary>
        /// Returns false, changing nothing, when not even one copy of the chassis is held; on
        /// success the undamaged stat loses one and payment is made only when pay is set.
        /// </summary>
        public bool ScrapInactiveMech(string chassisID, bool pay)
        {
            if (GetItemCount(chassisID, typeof(MechDef), ItemCountType.ALL) < 1)
            {
                return false;
            }
            RemoveItemStat(chassisID, typeof(MechDef), false);
            ChassisDef chassis;
            // Scrap value is the rounded chassis cost times the scrap modifier, for example
            // 2,000,000 times 0.5 gives 1,000,000; with no chassis def nothing is paid.
            if (pay && DataManager.ChassisDefs.TryGet(chassisID, out chassis))
            {
                AddFunds(Mathf.RoundToInt(chassis.Description.Cost * Constants.Finances.MechScrapModifier), "Scrap", true);
            }
            return true;
        }

        // ---------------------------------------------------------------- storage

        private static string ItemStatName(string id, string kind, bool damaged)
        {
            // For example id "abc", kind "WeaponDef" and damaged gives
            // "Item.WeaponDef.abc.DAMAGED".
            return ITEM_STAT_PREFIX + kind + "." + id + (damaged ? DAMAGED_SUFFIX : string.Empty);
        }

        public void AddItemStat(string id, Type type, bool damaged)
        {
            // The kind is the type's simple name, so typeof(MechDef) files the item under
            // "MechDef".
            AddItemStat(id, type.Name, damaged);
        }

        /// <summary>
        /// Stores one item filed under a kind given by name, e.g. "MECHPART" for a mech part.
        /// </summary>
        public void AddItemStat(string id, string kind, bool damaged)
        {
            string stat = ItemStatName(id, kind, damaged);
            // An existing count goes up by one; a missing stat is created holding 1.
            if (CompanyStats.ContainsStatistic(stat))
            {
                CompanyStats.ModifyStat<int>("SimGameState", -1, stat, StatCollection.StatOperation.Int_Add, 1);
            }
            else
            {
                CompanyStats.AddStatistic<int>(stat, 1);
            }
        }

        public void RemoveItemStat(string id, Type type, bool damaged)
        {
            RemoveItemStat(id, type.Name, damaged);
        }

        public void RemoveItemStat(string id, string kind, bool damaged)
        {
            string stat = ItemStatName(id, kind, damaged);
            // Removing an item that is not held does nothing.
            if (!CompanyStats.ContainsStatistic(stat))
            {
                return;
            }
            // At zero or below the stat is removed rather than kept at 0, so a missing stat is how
            // an empty count is stored: 3 becomes 2, while 1 removes the stat.
            int count = CompanyStats.GetValue<int>(stat) - 1;
            if (count <= 0)
            {
                CompanyStats.RemoveStatistic(stat);
            }
            else
            {
                CompanyStats.ModifyStat<int>("SimGameState", -1, stat, StatCollection.StatOperation.Set, count);
            }
        }

        public int GetItemCount(string id, Type type, ItemCountType countType)
        {
            return GetItemCount(id, type.Name, countType);
        }

        public int GetItemCount(DescriptionDef description, Type type, ItemCountType countType)
        {
            return GetItemCount(description.Id, type, countType);
        }

        public ItemCountType GetItemCountDamageType(MechComponentRef item)
        {
            // Only Functional counts as undamaged; every other damage level is looked up among the
            // damaged copies.
            return item.DamageLevel == ComponentDamageLevel.Functional ? ItemCountType.UNDAMAGED_ONLY : ItemCountType.DAMAGED_ONLY;
        }

        private IEnumerable<KeyValuePair<string, int>> StoredItems(string typeName)
        {
            // The trailing dot keeps a kind from matching another kind whose name merely begins
            // with it.
            string prefix = ITEM_STAT_PREFIX + typeName + ".";
            foreach (KeyValuePair<string, Statistic> pair in CompanyStats)
            {
                if (pair.Key.StartsWith(prefix))
                {
                    // The key returned is what follows the prefix, so damaged entries keep their
                    // ".DAMAGED" suffix and callers must strip or skip it. This is a lazy iterator
                    // that walks CompanyStats each time it is enumerated.
                    yield return new KeyValuePair<string, int>(pair.Key.Substring(prefix.Length), pair.Value.Value<int>());
                }
            }
        }

        /// <summary>
        /// Every stored component, one reference per item held.
        /// </summary>
        public List<MechComponentRef> GetAllInventoryItemDefs()
        {
            List<MechComponentRef> result = new List<MechComponentRef>();
            // Only these five component kinds are gathered; stored mechs and parts are not
            // component items.
            foreach (ComponentType componentType in new[] { ComponentType.Weapon, ComponentType.AmmunitionBox, ComponentType.HeatSink, ComponentType.JumpJet, ComponentType.Upgrade })
            {
                foreach (KeyValuePair<string, int> item in StoredItems(GetTypeFromComponent(componentType).Name))
                {
                    bool damaged = item.Key.EndsWith(DAMAGED_SUFFIX);
                    // The suffix is cut off to get the def id; the damage state goes into the
                    // reference instead.
                    string id = damaged ? item.Key.Substring(0, item.Key.Length - DAMAGED_SUFFIX.Length) : item.Key;
                    MechComponentDef def = GetComponentDef(ComponentTypeToBattleTechResourceType(componentType), id);
                    // When the def is missing the loop does not run, so that item is left out
                    // rather than failing.
                    for (int i = 0; def != null && i < item.Value; i++)
                    {
                        // Each call issues new UIDs, so two calls return different ids for the
                        // same stored items. Damaged copies come back as Penalized, and none has a
                        // location or slot.
                        MechComponentRef componentRef = new MechComponentRef(id, GenerateSimGameUID(), componentType, ChassisLocations.None, -1, damaged ? ComponentDamageLevel.Penalized : ComponentDamageLevel.Functional, false);
                        componentRef.DataManager = DataManager;
                        componentRef.RefreshComponentDef();
                        result.Add(componentRef);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The chassis in storage: those stored whole and those whose salvaged parts the company holds, each with its
        /// parts' count toward a whole mech.
        /// </summary>
        public List<ChassisDef> GetAllInventoryMechDefs(bool includeReadying = false)
        {
            List<ChassisDef> result = new List<ChassisDef>();
            // Part stats are keyed by mech id, so each is mapped to its mech's chassis id; parts
            // whose mech def is unknown become null and are filtered out below.
            IEnumerable<string> stored = StoredItems(typeof(MechDef).Name).Select(item => item.Key)
                .Concat(StoredItems(MECH_PART_KIND).Select(item => DataManager.MechDefs.Exists(item.Key) ? DataManager.MechDefs.Get(item.Key).ChassisID : null));
            // Damaged chassis keys are skipped, and Distinct lists a chassis once even when it is
            // held both whole and as parts.
            foreach (string id in stored.Where(id => id != null && !id.EndsWith(DAMAGED_SUFFIX)).Distinct())
            {
                ChassisDef chassis;
                if (DataManager.ChassisDefs.TryGet(id, out chassis))
                {
                    // The part count is read under the derived mech id, the same key ReadyMech
                    // spends parts from.
                    chassis.MechPartCount = GetItemCount(id.Replace("chassisdef", "mechdef"), MECH_PART_KIND, ItemCountType.UNDAMAGED_ONLY);
                    chassis.MechPartMax = Constants.Story.DefaultMechPartMax;
                    result.Add(chassis);
                }
            }
            if (includeReadying)
            {
                // Mechs being readied are added after the stored ones, so a chassis can appear
                // twice.
                result.AddRange(ReadyingMechs.Values.Select(m => m.Chassis));
            }
            return result;
        }

        public MechComponentDef GetComponentDef(BattleTechResourceType type, string id)
        {
            // Null whenever the data manager's result is not a MechComponentDef.
            return DataManager.Get(type, id) as MechComponentDef;
        }

        public MechComponentDef GetMechComponentDefFromShopItemType(ShopItemType type, string id)
        {
            return GetComponentDef(ShopTypeToBattleTechResourceType(type), id);
        }

        public static Type GetTypeFromComponent(ComponentType type)
        {
            switch (type)
            {
                case ComponentType.Weapon: return typeof(WeaponDef);
                case ComponentType.AmmunitionBox: return typeof(AmmunitionBoxDef);
                case ComponentType.HeatSink: return typeof(HeatSinkDef);
                case ComponentType.JumpJet: return typeof(JumpJetDef);
                case ComponentType.Upgrade: return typeof(UpgradeDef);
                // Any other component type maps to the common base def type.
                default: return typeof(MechComponentDef);
            }
        }

        public static BattleTechResourceType ComponentTypeToBattleTechResourceType(ComponentType type)
        {
            switch (type)
            {
                case ComponentType.Weapon: return BattleTechResourceType.WeaponDef;
                case ComponentType.AmmunitionBox: return BattleTechResourceType.AmmunitionBoxDef;
                case ComponentType.HeatSink: return BattleTechResourceType.HeatSinkDef;
                case ComponentType.JumpJet: return BattleTechResourceType.JumpJetDef;
                // Every type not listed, upgrades included, maps to UpgradeDef.
                default: return BattleTechResourceType.UpgradeDef;
            }
        }

        public static BattleTechResourceType ShopTypeToBattleTechResourceType(ShopItemType type)
        {
            switch (type)
            {
                case ShopItemType.Mech:
                // Whole mechs and mech parts are both looked up as mech defs, since parts are
                // keyed by mech id.
                case ShopItemType.MechPart: return BattleTechResourceType.MechDef;
                case ShopItemType.Chassis_DEPRECATED: return BattleTechResourceType.ChassisDef;
                case ShopItemType.Weapon: return BattleTechResourceType.WeaponDef;
                case ShopItemType.AmmunitionBox: return BattleTechResourceType.AmmunitionBoxDef;
                case ShopItemType.HeatSink: return BattleTechResourceType.HeatSinkDef;
                case ShopItemType.JumpJet: return BattleTechResourceType.JumpJetDef;
                default: return BattleTechResourceType.UpgradeDef;
            }
        }

        /// <summary>
        /// Stores a bought (or rewarded) shop item: mechs as chassis, parts as parts, components
        /// as items. Publishes the purchase for the achievements and the UI.
        /// </summary>
        public void AddFromShopDefItem(ShopDefItem item, bool isReward, int price = 0, SimGamePurchaseMessage.TransactionType transactionType = SimGamePurchaseMessage.TransactionType.Purchase)
        {
            // Rewards add item.Count copies, at least one; a purchase always adds exactly one
            // whatever the count.
            int count = Mathf.Max(1, isReward ? item.Count : 1);
            for (int i = 0; i < count; i++)
            {
                switch (item.Type)
                {
                    case ShopItemType.Mech:
                        MechDef mech;
                        // A mech is stored as its chassis and keeps the item's damaged flag; an
                        // unknown mech id adds nothing.
                        if (DataManager.MechDefs.TryGet(item.ID, out mech))
                        {
                            AddItemStat(mech.Chassis.Description.Id, typeof(MechDef), item.IsDamaged);
                        }
                        break;
                    case ShopItemType.MechPart:
                        // Parts are always stored undamaged, keyed by the item id.
                        AddItemStat(item.ID, MECH_PART_KIND, false);
                        break;
                    case ShopItemType.Chassis_DEPRECATED:
                        AddItemStat(item.ID, typeof(MechDef), false);
                        break;
                    default:
                        // Components go through the shop's component type and then its def type,
                        // which decides the kind name.
                        AddItemStat(item.ID, GetTypeFromComponent(Shop.ShopItemTypeToComponentType(item.Type)), item.IsDamaged);
                        break;
                }
            }
            // One message for the whole transaction, published after all copies are stored and
            // even when nothing was stored.
            MessageCenter.PublishMessage(new SimGamePurchaseMessage(item, price, transactionType));
        }

        /// <summary>
        /// True while the player is in the store of the current system's ship screens.
        /// </summary>
        public bool InMechLabStore()
        {
            return CurRoomState == DropshipLocation.SHOP;
        }

        // ---------------------------------------------------------------- work orders

        public bool WorkOrderIsMechTech(WorkOrderType type)
        {
            // Relies on the enum's order: every work order type declared at or after
            // MechLabGeneric counts as mech tech work.
            return type >= WorkOrderType.MechLabGeneric;
        }

        public WorkOrderEntry_MechLab GetWorkOrderEntryForMech(MechDef mech)
        {
            // The bay rows ask for each slot, empty ones (no mech) too.
            return mech != null ? MechLabQueue.OfType<WorkOrderEntry_MechLab>().FirstOrDefault(w => w.MechID == mech.GUID) : null;
        }

        /// <summary>
        /// Only parts that passed through CreateComponentInstallWorkOrder and are not yet applied
        /// can be found.
        /// </summary>
        public MechComponentRef GetWorkOrderComponent(string simGameUID)
        {
            return WorkOrderComponents.FirstOrDefault(c => c.SimGameUID == simGameUID);
        }

        public WorkOrderEntry_InstallComponent CreateComponentInstallWorkOrder(string mechSimGameUID, MechComponentRef component, ChassisLocations newLocation, ChassisLocations oldLocation)
        {
            MechLabConstantsDef lab = Constants.MechLab;
            // A target location of None means the part comes off the mech: uninstall tech points
            // are charged and no C-Bills.
            bool uninstall = newLocation == ChassisLocations.None;
            int techCost = uninstall ? lab.UninstallTechPoints : lab.OtherInstallTechPoints;
            int cbillCost = uninstall ? 0 : lab.OtherInstallCost;
            // The part is registered once, however many orders name it, and ApplyMechLabTask
            // removes it.
            if (!WorkOrderComponents.Contains(component))
            {
                WorkOrderComponents.Add(component);
            }
            // Uninstall titles name the location the part leaves. The order is built and returned
            // here but not queued.
            return new WorkOrderEntry_InstallComponent(GenerateSimGameUID(), (uninstall ? "Uninstall - " : "Install - ") + component.Def.Description.Name + ", " + Mech.GetLongChassisLocation(uninstall ? oldLocation : newLocation), mechSimGameUID, component, techCost, component.SimGameUID, newLocation, oldLocation, component.HardpointSlot, cbillCost, Constants.Story.GeneralMechWorkOrderCompletedText);
        }

        public WorkOrderEntry_RepairComponent CreateComponentRepairWorkOrder(MechComponentRef component, bool isOnMech)
        {
            MechLabConstantsDef lab = Constants.MechLab;
            // Tech points and C-Bills are the same fixed amounts whatever the part's damage level.
            return new WorkOrderEntry_RepairComponent(GenerateSimGameUID(), "Repair - " + component.Def.Description.Name, lab.ComponentRepairTechPoints, component.ComponentDefID, component.ComponentDefType, component.SimGameUID, component.DamageLevel, lab.ComponentRepairCost, Constants.Story.GeneralMechWorkOrderCompletedText);
        }

        public WorkOrderEntry_ModifyMechArmor CreateMechArmorModifyWorkOrder(string mechSimGameUID, ChassisLocations location, int armorDiff, int frontArmor, int rearArmor)
        {
            MechLabConstantsDef lab = Constants.MechLab;
            // Removing armor costs the same per point as adding it: a change of -5 at 2 tech
            // points a point costs 10.
            int points = Mathf.Abs(armorDiff);
            // Front and rear are the location's final values, set outright when the task is
            // applied, not added to what is there.
            return new WorkOrderEntry_ModifyMechArmor(GenerateSimGameUID(), "Modify armor - " + Mech.GetLongChassisLocation(location), mechSimGameUID, points * lab.ArmorInstallTechPoints, location, frontArmor, rearArmor, points * lab.ArmorInstallCost, Constants.Story.GeneralMechWorkOrderCompletedText);
        }

        public WorkOrderEntry_RepairMechStructure CreateMechRepairWorkOrder(string mechSimGameUID, ChassisLocations location, int structureCount)
        {
            MechLabConstantsDef lab = Constants.MechLab;
            // Tech points are rounded up, so 7 structure at 0.5 points each costs 4; C-Bills are
            // the plain product.
            return new WorkOrderEntry_RepairMechStructure(GenerateSimGameUID(), "Repair structure - " + Mech.GetLongChassisLocation(location), mechSimGameUID, Mathf.CeilToInt(structureCount * lab.StructureRepairTechPoints), location, structureCount, structureCount * lab.StructureRepairCost, Constants.Story.GeneralMechWorkOrderCompletedText);
        }

        /// <summary>
        /// Drops sub-orders that change nothing: those that cost nothing (but armor orders: stripping is free), an install that leaves its part where it was
        /// (a drop that the lab refused), and a location's armor orders but its latest (each carries the location's
        /// whole change). The order itself stays, empty or not: the mech lab goes on adding to it and reads its count.
        /// </summary>
        public void PruneWorkOrder(ref WorkOrderEntry_MechLab order)
        {
            if (order == null)
            {
                return;
            }
            List<WorkOrderEntry> subs = order.SubEntries;
            // A copy is walked so sub-entries can be removed during the loop.
            foreach (WorkOrderEntry sub in subs.ToList())
            {
                WorkOrderEntry_InstallComponent install = sub as WorkOrderEntry_InstallComponent;
                WorkOrderEntry_ModifyMechArmor armor = sub as WorkOrderEntry_ModifyMechArmor;
                // Since && binds tighter than ||, the test reads as three separate cases: a free
                // non-armor sub-order with no sub-entries of its own, an install to the same
                // location, or an armor order that is not the last one for its location. With two
                // armor orders on the left arm, the first is dropped.
                if (sub.GetCost() <= 0 && sub.SubEntries.Count == 0 && armor == null || install != null && install.DesiredLocation == install.PreviousLocation
                    || armor != null && subs.OfType<WorkOrderEntry_ModifyMechArmor>().Last(a => a.Location == armor.Location) != armor)
                {
                    order.RemoveSubEntry(sub);
                }
            }
        }

        /// <summary>
        /// C-Bills given back when an order is cancelled: what was paid for its unfinished tasks.
        /// </summary>
        public int GetWorkOrderRefundAmount(WorkOrderEntry order)
        {
            WorkOrderEntry_MechLab mechLab = order as WorkOrderEntry_MechLab;
            // Only mech lab orders refund anything: what their unfinished tasks cost times the
            // refund modifier, rounded, so 10,000 at 0.5 gives 5,000.
            return mechLab != null ? Mathf.RoundToInt(mechLab.GetCBillCostForIncompleteTasks() * Constants.Finances.MechLabRefundModifier) : 0;
        }

        public void CancelWorkOrder(WorkOrderEntry order, bool refund = true)
        {
            // A null order is ignored, so callers may pass a lookup result unchecked.
            if (order == null)
            {
                return;
            }
            if (refund)
            {
                // The refund is worked out before the order leaves the queue; a zero refund adds
                // no funds entry.
                int amount = GetWorkOrderRefundAmount(order);
                if (amount > 0)
                {
                    AddFunds(amount, "Refund", true);
                }
            }
            // Removing an order that is not in the queue does nothing to it.
            MechLabQueue.Remove(order);
            if (order == CurrentUpgradeEntry)
            {
                CurrentUpgradeEntry = null;
            }
            if (UXAttached)
            {
                // The whole timeline is refreshed instead of one entry removed.
                RoomManager.RefreshTimeline();
            }
            WorkOrderEntry_ReadyMech ready = order as WorkOrderEntry_ReadyMech;
            // A cancelled ready order sends its mech's chassis back to storage and frees its bay.
            if (ready != null && ReadyingMechs.ContainsKey(ready.bayIdx))
            {
                ReadyingMechs.Remove(ready.bayIdx);
                AddItemStat(ready.Mech.Chassis.Description.Id, typeof(MechDef), false);
            }
        }

        /// <summary>
        /// One day of mech techs' work, spent on the queue in order. Finished orders complete and
        /// leave the queue.
        /// </summary>
        public void UpdateMechLabWorkQueue(bool passDay)
        {
            // Without a day passing no points are spent, but tasks and orders that are already
            // paid are still applied and completed.
            int points = passDay ? MechTechSkill : 0;
            while (MechLabQueue.Count > 0)
            {
                WorkOrderEntry order = MechLabQueue[0];
                // A head order that is already paid is not charged again.
                if (!order.IsCostPaid())
                {
                    if (points <= 0)
                    {
                        break;
                    }
                    // The points go to the head order, and the returned remainder carries on to
                    // the next one: with 10 points and 6 owed, the order is paid and 4 are left.
                    points = order.PayCost(points);
                }
                // Applied on every pass, even when the order is only partly paid, so sub-tasks
                // paid so far take effect at once.
                ApplyPaidMechLabTasks(order);
                if (!order.IsCostPaid())
                {
                    // An unfinished head stops the loop, so no later order receives points that
                    // day.
                    break;
                }
                // The order leaves the queue before it completes, so nothing in CompleteWorkOrder
                // finds it still queued.
                MechLabQueue.RemoveAt(0);
                CompleteWorkOrder(order);
            }
        }

        /// <summary>
        /// The tasks of a mech lab order (its sub-orders, or the order itself when it is one task) whose tech points
        /// are paid are done: each changes the order's mech (or a stored part) once.
        /// </summary>
        private void ApplyPaidMechLabTasks(WorkOrderEntry order)
        {
            WorkOrderEntry_MechLab labOrder = order as WorkOrderEntry_MechLab;
            // The mech is looked up by GUID in the bays and among mechs being readied; when it is
            // gone, only the storage side of tasks takes effect.
            MechDef mech = labOrder != null ? GetMechByID(labOrder.MechID) : null;
            // The order's sub-entries come first and the order itself last, so a single-task order
            // is handled the same way as a container.
            foreach (WorkOrderEntry_MechLab task in order.SubEntries.Concat(new[] { order }).OfType<WorkOrderEntry_MechLab>())
            {
                // Container and ready orders change nothing here; the complete flag makes sure
                // each paid task changes the mech only once.
                if (task.Type != WorkOrderType.MechLabGeneric && task.Type != WorkOrderType.MechLabReadyMech && task.IsCostPaid() && !task.IsMechLabComplete)
                {
                    ApplyMechLabTask(task, mech);
                    task.SetMechLabComplete(true);
                }
            }
        }

        private void ApplyMechLabTask(WorkOrderEntry_MechLab task, MechDef mech)
        {
            WorkOrderEntry_InstallComponent install = task as WorkOrderEntry_InstallComponent;
            WorkOrderEntry_ModifyMechArmor armor = task as WorkOrderEntry_ModifyMechArmor;
            WorkOrderEntry_RepairMechStructure structure = task as WorkOrderEntry_RepairMechStructure;
            WorkOrderEntry_RepairComponent repair = task as WorkOrderEntry_RepairComponent;
            if (install != null)
            {
                // The part leaves its old place; fitted, it takes its new one, else it goes back to storage.
                List<MechComponentRef> inventory = mech != null ? mech.Inventory.Where(c => c.SimGameUID != install.ComponentSimGameUID).ToList() : new List<MechComponentRef>();
                if (install.DesiredLocation == ChassisLocations.None)
                {
                    // An uninstalled part returns to storage as one item, damaged unless it is
                    // Functional.
                    AddItemStat(install.MechComponentID, GetTypeFromComponent(install.ComponentType), install.DamageLevel != ComponentDamageLevel.Functional);
                }
                else
                {
                    // The copy keeps the part's UID, so later orders that name it still find it.
                    MechComponentRef part = new MechComponentRef(install.MechComponentRef, install.ComponentSimGameUID);
                    part.SetData(install.DesiredLocation, install.HardpointSlot, install.DamageLevel, false);
                    inventory.Add(part);
                }
                if (mech != null)
                {
                    mech.SetInventory(inventory.ToArray());
                }
                // Once applied, the part is no longer looked up as a work order component.
                WorkOrderComponents.Remove(install.MechComponentRef);
            }
            else if (armor != null && mech != null)
            {
                LocationLoadoutDef location = mech.GetLocationLoadoutDef(armor.Location);
                // Assigned and current armor are both set to the ordered values for front and
                // rear.
                location.AssignedArmor = location.CurrentArmor = armor.DesiredFrontArmor;
                location.AssignedRearArmor = location.CurrentRearArmor = armor.DesiredRearArmor;
            }
            else if (structure != null && mech != null)
            {
                LocationLoadoutDef location = mech.GetLocationLoadoutDef(structure.Location);
                // Structure is added but capped at the chassis maximum: 10 plus 15 with a maximum
                // of 20 gives 20.
                location.CurrentInternalStructure = Mathf.Min(location.CurrentInternalStructure + structure.StructureAmount, mech.Chassis.GetLocationDef(structure.Location).InternalStructure);
            }
            else if (repair != null)
            {
                // A part found on the mech by UID is repaired in place.
                MechComponentRef part = mech != null ? mech.Inventory.FirstOrDefault(c => c.SimGameUID == repair.ComponentSimGameUID) : null;
                if (part != null)
                {
                    part.DamageLevel = ComponentDamageLevel.Functional;
                }
                else
                {
                    // A stored part: the damaged one is replaced by a working one.
                    RemoveItemStat(repair.MechComponentID, GetTypeFromComponent(repair.ComponentType), true);
                    AddItemStat(repair.MechComponentID, GetTypeFromComponent(repair.ComponentType), false);
                }
            }
        }

        private void CompleteWorkOrder(WorkOrderEntry order)
        {
            // The order leaves the timeline before any of its effects are applied.
            LeaveTimeline(order);
            WorkOrderEntry_ReadyMech ready = order as WorkOrderEntry_ReadyMech;
            if (ready != null)
            {
                // The readied mech takes the bay it was readied for.
                ReadyingMechs.Remove(ready.bayIdx);
                ActiveMechs[ready.bayIdx] = ready.Mech;
            }
            WorkOrderEntry_ArgoUpgradeGeneric upgrade = order as WorkOrderEntry_ArgoUpgradeGeneric;
            if (upgrade != null)
            {
                ShipModuleUpgrade def;
                // The upgrade is granted only when its def exists, but the current upgrade is
                // cleared either way.
                if (DataManager.ShipUpgradeDefs.TryGet(upgrade.upgradeID, out def))
                {
                    AddArgoUpgrade(def);
                }
                CurrentUpgradeEntry = null;
            }
            WorkOrderEntry_MechLab labOrder = order as WorkOrderEntry_MechLab;
            if (labOrder != null)
            {
                // The mech passed may be null when the order's mech is no longer in a bay or being
                // readied.
                MessageCenter.PublishMessage(new SimGameMLOrderCompleteMessage(labOrder, GetMechByID(labOrder.MechID)));
            }
        }

        /// <summary>
        /// Each day the med bay heals injured pilots by the daily heal value.
        /// </summary>
        public void RefreshInjuries()
        {
            foreach (Pilot pilot in PilotRoster)
            {
                // Each injured pilot gets one heal order; pilots who already have one in the med
                // bay queue are skipped.
                if (pilot.Injuries > 0 && !MedBayQueue.SubEntries.Any(e => e is WorkOrderEntry_MedBayHeal && ((WorkOrderEntry_MedBayHeal)e).Pilot == pilot))
                {
                    // The heal order puts itself in the med bay queue.
                    QueueOnTimeline(new WorkOrderEntry_MedBayHeal(GenerateSimGameUID(), "Healing " + pilot.Callsign, GetInjuryHealCost(pilot), pilot, MedBayQueue, Constants.Story.MedBayWorkOrderCompletedText));
                }
            }
        }

        /// <summary>
        /// A day in the med bay: injured pilots healed by the daily heal value, and a pilot on time-out a day nearer his return.
        /// </summary>
        private void UpdateMedBay()
        {
            // Every pilot on time-out loses one day of it per call.
            foreach (Pilot pilot in PilotRoster.Where(p => p.pilotDef.TimeoutRemaining > 0))
            {
                pilot.pilotDef.SetTimeoutTime(pilot.pilotDef.TimeoutRemaining - 1);
            }
            int points = GetDailyHealValue();
            // A copy is walked because healed entries are removed inside the loop.
            foreach (WorkOrderEntry entry in MedBayQueue.SubEntries.ToList())
            {
                // Once the day's heal points are spent, the remaining entries wait for the next
                // day.
                if (points <= 0)
                {
                    break;
                }
                points = entry.PayCost(points);
                WorkOrderEntry_MedBayHeal heal = entry as WorkOrderEntry_MedBayHeal;
                // Only a fully paid heal order heals; its pilot's injuries are all cleared at once
                // and the order leaves the queue and the timeline. Other entries are paid but
                // stay.
                if (entry.IsCostPaid() && heal != null)
                {
                    heal.Pilot.ClearInjuries("MedBay", -1, "Healed");
                    MedBayQueue.RemoveSubEntry(entry);
                    LeaveTimeline(entry);
                }
            }
        }

        // ---------------------------------------------------------------- ship

        public void SetSimShip(DropshipType ship)
        {
            // The ship type is always recorded; the space view is updated, and the flag set, only
            // when a space controller exists.
            CurDropship = ship;
            if (SpaceController != null)
            {
                SpaceController.SetShip(ship);
                HasSimShipBeenSet = true;
            }
        }

        public bool HasShipUpgrade(string id, List<string> inOrder = null)
        {
            // Only finished upgrades count; one still being built does not.
            return PurchasedArgoUpgrades.Contains(id);
        }

        public bool HasShipUpgrade(TagSet required, List<string> inOrder = null)
        {
            // A null tag set is satisfied, and so is an empty one; otherwise every tag must be a
            // purchased upgrade id.
            return required == null || required.All(id => HasShipUpgrade(id, inOrder));
        }

        public bool UpgradeInProgress(string id)
        {
            // True only for the one upgrade being built at the moment.
            return CurrentUpgradeEntry != null && CurrentUpgradeEntry.upgradeID == id;
        }

        /// <summary>
        /// Buys an upgrade (refused without the funds) and starts building it.
        /// </summary>
        public bool QueueArgoUpgrade(ShipModuleUpgrade upgrade)
        {
            // Refused while another upgrade is being built; funds exactly equal to the cost are
            // enough.
            if (CurrentUpgradeEntry != null || upgrade.PurchaseCost > Funds)
            {
                return false;
            }
            // The full price is paid up front.
            AddFunds(-upgrade.PurchaseCost, "ArgoUpgrade", true);
            // The entry is not put in MechLabQueue; UpdateArgoUpgrade advances it with the daily
            // upgrade value.
            CurrentUpgradeEntry = new WorkOrderEntry_ArgoUpgradeGeneric(GenerateSimGameUID(), upgrade.Description.Id, upgrade.Description.Name, upgrade.TechCost, upgrade.PurchaseCost);
            if (UXAttached)
            {
                CurrentUpgradeTimelineElement = RoomManager.AddWorkQueueEntry(CurrentUpgradeEntry);
            }
            return true;
        }

        public void AddArgoUpgrade(ShipModuleUpgrade upgrade)
        {
            // A null upgrade, or one already purchased, is ignored, so its stats and tags are
            // never applied twice.
            if (upgrade == null || PurchasedArgoUpgrades.Contains(upgrade.Description.Id))
            {
                return;
            }
            PurchasedArgoUpgrades.Add(upgrade.Description.Id);
            ShipUpgrades.Add(upgrade);
            ApplyArgoUpgrade(upgrade);
        }

        private void ApplyArgoUpgrade(ShipModuleUpgrade upgrade)
        {
            // Each stat is applied to the company stats in the order listed.
            if (upgrade.Stats != null)
            {
                foreach (SimGameStat stat in upgrade.Stats)
                {
                    ApplySimGameStat(stat, CompanyStats);
                }
            }
            if (upgrade.Tags != null)
            {
                // The upgrade's tags become company tags.
                CompanyTags.AddRange(upgrade.Tags);
            }
        }

        /// <summary>
        /// Re-applies every purchased upgrade (after a load).
        /// </summary>
        public void ApplyArgoUpgrades()
        {
            // Only the list of defs is rebuilt from the purchased ids; ids with no def are left
            // out of it but stay purchased.
            ShipUpgrades.Clear();
            foreach (string id in PurchasedArgoUpgrades)
            {
                ShipModuleUpgrade def;
                if (DataManager.ShipUpgradeDefs.TryGet(id, out def))
                {
                    ShipUpgrades.Add(def);
                }
            }
        }

        /// <summary>
        /// One day of upgrade work, paid from the daily upgrade value.
        /// </summary>
        private void UpdateArgoUpgrade()
        {
            // With no upgrade being built a day passes with no upgrade work.
            if (CurrentUpgradeEntry == null)
            {
                return;
            }
            // Whatever the day's value exceeds the remaining cost is not carried over.
            CurrentUpgradeEntry.PayCost(DailyUpgradeValue);
            if (CurrentUpgradeEntry.IsCostPaid())
            {
                // Completion grants the upgrade and clears CurrentUpgradeEntry, so the next call
                // does nothing until a new one is queued.
                CompleteWorkOrder(CurrentUpgradeEntry);
            }
        }
    }
}
