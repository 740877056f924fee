/*
 * Builds lists of shop items by drawing weighted entries from an ItemCollectionDef and merging
 * duplicate items by ID and type. A Reference entry names another collection, which is generated
 * as a child result, and the child's items are merged into the parent. Parents wait in
 * _pendingCollectionResults under their GUID, and a pendingCount on each tracks how many children
 * are outstanding. A collection not yet in the DataManager is requested once per ID, and the
 * entries waiting for it are held in _pendingGenerateRequests until OnCollectionDefRetrieved
 * arrives. The caller's callback runs at once when there are no references, and otherwise after
 * the last child finishes.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using BattleTech.UI;
using BattleTech.Data;
using ZENVORIA.Data;
using ZENVORIA.Collections;
using Localize;

namespace BattleTech
{
    public class ItemCollectionResultGenerator
    {
        /// <summary>
        /// Maps a parent result's GUID to the result that is still waiting on its child
        /// collections.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, ItemCollectionResult> _pendingCollectionResults;
        /// <summary>
        /// Maps a collection ID being loaded to each waiting entry paired with its parent GUID, so
        /// one load can serve several parents.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<ItemCollectionDef.Entry, string>>> _pendingGenerateRequests;
        private readonly SimGameState _simGame;

        public ItemCollectionResultGenerator(SimGameState simGame)
        {
            this._pendingCollectionResults = new System.Collections.Generic.Dictionary<string, ItemCollectionResult>();
            this._pendingGenerateRequests = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<ItemCollectionDef.Entry, string>>>();
            this._simGame = simGame;
        }

        /// <summary>
        /// This function will consume the ShopDefItem and add it to the container list if it is not a dupe.
        /// If it is a dupe, it is merged into the existing entry, which stays unchanged if it is already infinite.
        /// </summary>
        public void InsertShopDefItem(ShopDefItem item, List<ShopDefItem> items)
        {
            // A duplicate is an item with the same ID and the same Type. A new item is added as
            // the object itself, so later merges change that same instance.
            ShopDefItem entryToModify = items.FirstOrDefault(i => { return item.ID.CompareTo(i.ID) == 0 && i.Type == item.Type; });

            if (entryToModify != null)
            {
                // If entry is infinite, do not change the count
                if (entryToModify.IsInfinite == false)
                {
                    // For example, an existing count of 2 plus an incoming count of 3 gives 5. An
                    // infinite incoming item makes the entry infinite, and an entry that is
                    // already infinite keeps its count.
                    if (item.IsInfinite)
                    {
                        entryToModify.IsInfinite = true;
                    }
                    else
                    {
                        entryToModify.Count += item.Count;
                    }
                }
            }
            else
            {
                items.Add(item);
            }
        }

        /// <summary>
        /// Takes all the Shopdef items and ensures that if they have dupes when adding to the item container they will be joined.
        /// </summary>
        public void InsertShopDefItem(List<ShopDefItem> itemsToAdd, List<ShopDefItem> itemContainer)
        {
            if (itemsToAdd == null || itemContainer == null)
            {
                return;
            }
            for (int i = 0; i < itemsToAdd.Count; i++)
            {
                this.InsertShopDefItem(itemsToAdd[i], itemContainer);
            }
        }

        public ItemCollectionResult GenerateItemCollection(ItemCollectionDef collection, int count, System.Action<ItemCollectionResult> cb, string parentGUID = null)
        {
            int lastCount;
            WeightedListType type;
            WeightedList<ItemCollectionDef.Entry> weightedList;
            List<ShopDefItem> shopItems = new List<ShopDefItem>();
            // A weight override decides the list type. Otherwise a positive count uses
            // WeightedRandom, and a count of 0 or less uses WeightedRandomUseOnce.
            if (collection.HasWeightOverride)
            {
                type = collection.WeightOverride.Value;
            }
            else if (count > 0)
            {
                type = WeightedListType.WeightedRandom;
            }
            else
            {
                type = WeightedListType.WeightedRandomUseOnce;
            }
            if (count > 0)
            {
                lastCount = count;
            }
            else
            {
                // -1 means no draw limit, so drawing continues until the active list is empty.
                lastCount = -1;
            }
            weightedList = new WeightedList<ItemCollectionDef.Entry>(type);
            this.AddCollectionToActiveList(collection, weightedList);
            List<ItemCollectionDef.Entry> queuedReferences = new List<ItemCollectionDef.Entry>();
            MetadataDatabase metadataDatabase = MetadataDatabase.Instance;
            System.DateTime currentDate = UnityGameInstance.BattleTechGame.Simulation.CurrentDate;
            TagSet simGameTags = new TagSet(UnityGameInstance.BattleTechGame.Simulation.CompanyTags);
            while (weightedList.ActiveListCount > 0 && (lastCount > 0 || lastCount == -1))
            {
                ItemCollectionDef.Entry next = weightedList.GetNext(true);
                // An entry counts only when it is None or Reference or its resource exists. An
                // entry with a missing resource consumes no count and adds nothing.
                if (next.Type == ShopItemType.None || next.Type == ShopItemType.Reference || this._simGame.DataManager.ResourceLocator.EntryByID(next.ID, SimGameState.ShopTypeToBattleTechResourceType(next.Type), true) != null)
                {
                    if (next.Type == ShopItemType.Mech || next.Type == ShopItemType.MechPart)
                    {
                        UnitDef_MDD unitDefByUnitDefID = metadataDatabase.GetUnitDefByUnitDefID(next.ID);
                        // Mechs and mech parts that cannot be randomly selected on the current
                        // date with the company tags are removed and consume no count.
                        if (!metadataDatabase.CanRandomlySelectUnitDef(unitDefByUnitDefID, new System.DateTime?(currentDate), simGameTags))
                        {
                            weightedList.Remove(next);
                            continue;
                        }
                    }
                    // Math.Max keeps the unlimited marker fixed: 3 becomes 2, 1 becomes 0, which
                    // ends the loop, and -1 becomes -2, which is clamped back to -1.
                    lastCount = System.Math.Max(-1, lastCount - 1);
                    if (next.Type == ShopItemType.Reference)
                    {
                        queuedReferences.Add(next);
                    }
                    else if (next.Type != ShopItemType.None)
                    {
                        this.InsertItemCollectionEntry(next, shopItems);
                    }
                }
            }
            ItemCollectionResult itemCollectionResult = new ItemCollectionResult
            {
                itemCollectionID = collection.ID,
                items = shopItems,
                GUID = this._simGame.GenerateSimGameUID(),
                parentGUID = parentGUID,
                pendingCount = queuedReferences.Count,
                callback = cb
            };
            // With no references, the callback, which must not be null, runs synchronously and the
            // result is returned. Otherwise null is returned and the result arrives only through
            // the callback.
            if (queuedReferences.Count == 0)
            {
                cb(itemCollectionResult);
                return itemCollectionResult;
            }
            this.ProcessQueuedReferenceCollections(queuedReferences, itemCollectionResult);
            return null;
        }
        private void ProcessQueuedReferenceCollections(List<ItemCollectionDef.Entry> queuedReferences, ItemCollectionResult result)
        {
            // The parent is registered before any child is generated, because children that are
            // already loaded finish synchronously and OnCollectionComplete must find the parent.
            this._pendingCollectionResults.Add(result.GUID, result);
            for (int i = 0; i < queuedReferences.Count; i++)
            {
                ItemCollectionDef.Entry entry = queuedReferences[i];
                if (((IDataItemStore<string>)this._simGame.DataManager.ItemCollectionDefs).Exists(entry.ID))
                {
                    // The child is drawn using the reference entry's Count, and if the child has
                    // references of its own it registers itself as a parent in the same way.
                    this.GenerateItemCollection(this._simGame.DataManager.ItemCollectionDefs.Get(entry.ID), entry.Count, new System.Action<ItemCollectionResult>(this.OnCollectionComplete), result.GUID);
                }
                else
                {
                    bool loadAlreadyRequested = true;
                    if (!this._pendingGenerateRequests.ContainsKey(entry.ID))
                    {
                        this._pendingGenerateRequests.Add(entry.ID, new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<ItemCollectionDef.Entry, string>>());
                        loadAlreadyRequested = false;
                    }
                    this._pendingGenerateRequests[entry.ID].Add(new System.Collections.Generic.KeyValuePair<ItemCollectionDef.Entry, string>(entry, result.GUID));
                    // Only the first entry waiting for an ID issues the request; later entries
                    // just join that ID's list.
                    if (!loadAlreadyRequested)
                    {
                        this._simGame.RequestItem<ItemCollectionDef>(entry.ID, new System.Action<ItemCollectionDef>(this.OnCollectionDefRetrieved), BattleTechResourceType.ItemCollectionDef);
                    }
                }
            }
        }

        private void AddCollectionToActiveList(ItemCollectionDef collection, WeightedList<ItemCollectionDef.Entry> activeList)
        {
            for (int i = 0; i < collection.Entries.Count; i++)
            {
                // Each entry is copied, so changes made through the weighted list do not touch the
                // def's own entries.
                ItemCollectionDef.Entry entry = new ItemCollectionDef.Entry(collection.Entries[i]);
                activeList.Add(entry, entry.Weight);
            }
        }
        private void OnCollectionComplete(ItemCollectionResult collectionResult)
        {
            if (string.IsNullOrEmpty(collectionResult.parentGUID))
            {
                return;
            }
            if (!this._pendingCollectionResults.ContainsKey(collectionResult.parentGUID))
            {
                return;
            }
            ItemCollectionResult itemCollectionResult = this._pendingCollectionResults[collectionResult.parentGUID];
            for (int i = 0; i < collectionResult.items.Count; i++)
            {
                this.InsertShopDefItem(collectionResult.items[i], itemCollectionResult.items);
            }
            // For example, with two references, pendingCount goes from 2 to 1 and then to 0, and
            // only then is the parent removed and its callback run.
            itemCollectionResult.pendingCount--;
            if (itemCollectionResult.pendingCount <= 0)
            {
                this._pendingCollectionResults.Remove(collectionResult.parentGUID);
                itemCollectionResult.ExecuteCallback();
            }
        }
        private void OnCollectionDefRetrieved(ItemCollectionDef def)
        {
            if (def == null)
            {
                return;
            }
            if (!this._pendingGenerateRequests.ContainsKey(def.ID))
            {
                return;
            }
            System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<ItemCollectionDef.Entry, string>> pendingRequests = this._pendingGenerateRequests[def.ID];
            // The pending list is removed before generating from it, so its entries are processed
            // only once.
            this._pendingGenerateRequests.Remove(def.ID);
            for (int i = 0; i < pendingRequests.Count; i++)
            {
                System.Collections.Generic.KeyValuePair<ItemCollectionDef.Entry, string> request = pendingRequests[i];
                ItemCollectionDef.Entry entry = request.Key;
                this.GenerateItemCollection(def, entry.Count, new System.Action<ItemCollectionResult>(this.OnCollectionComplete), request.Value);
            }
        }
        private void InsertItemCollectionEntry(ItemCollectionDef.Entry entry, List<ShopDefItem> items)
        {
            ShopDefItem item = new ShopDefItem(entry);
            this.InsertShopDefItem(item, items);
        }
    }
}
