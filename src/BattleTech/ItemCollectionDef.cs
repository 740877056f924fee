/*
 * Turns a CSV table into a named list of item entries. The first row is a header (ID, optional
 * collection type, icon, url and weight override); each later row is one entry (item id, shop item
 * type, count, weight). ShopDefItem can be built from an entry, and a count of zero or less
 * becomes an infinite item there. ItemCollectionResult carries resolved shop items, a GUID, a
 * parent GUID, a pending count and an optional completion callback.
 */
using fastJSON;
using ZENVORIA.Logging;
using System;
using System.Collections.Generic;

namespace BattleTech
{
    public class ItemCollectionResult
    {
        public string itemCollectionID;
        public string GUID;
        public List<ShopDefItem> items;
        public string parentGUID;
        public int pendingCount;

        public Action<ItemCollectionResult> callback;

        /// <summary>
        /// Does nothing when no callback was assigned; otherwise hands this same result object to
        /// it.
        /// </summary>
        public void ExecuteCallback()
        {
            if(callback != null)
            {
                callback(this);
            }
        }
    }

    public class ItemCollectionDef
    {
        [NonSerialized]
        [JsonIgnore]
        private static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("ItemCollectionDef");

        private List<ItemCollectionDef.Entry> entries = new List<ItemCollectionDef.Entry>();
        /// <summary>
        /// Null means the header gave no weight override, or gave one that failed to parse;
        /// HasWeightOverride reports exactly this.
        /// </summary>
        private WeightedListType? weightOverride;


        public string ID { get; private set; }
        public BaseDescriptionDef Description
        {
            get;
            private set;
        }

        public string CollectionType { get; private set; }

        /// <summary>
        /// Returns the live list rather than a copy, and FromCSV appends to it, so parsing twice
        /// into one instance keeps the earlier entries.
        /// </summary>
        public List<ItemCollectionDef.Entry> Entries
        {
            get
            {
                return this.entries;
            }
        }

        public bool HasWeightOverride
        {
            get
            {
                return weightOverride.HasValue;
            }
        }

        public WeightedListType? WeightOverride
        {
            get
            {
                return weightOverride;
            }
        }


        public void FromCSV(CSVReader csv)
        {
            List<List<string>> csvlist = csv.ReadToEnd();

            // Reading the ID needs at least one row with at least one cell; an empty table throws
            // here.
            this.ID = csvlist[0][0];

            // Header columns 1 to 3 are optional; a missing or empty cell falls back to
            // "Collection" for the type, icon and url alike.
            if (csvlist[0].Count > 1 && !string.IsNullOrEmpty(csvlist[0][1]))
            {
                this.CollectionType = csvlist[0][1];
            }
            else
            {
                this.CollectionType = "Collection";
            }

            string icon;
            if (csvlist[0].Count > 2 && !string.IsNullOrEmpty(csvlist[0][2]))
            {
                icon = csvlist[0][2];
            }
            else
            {
                icon = "Collection";
            }

            string url;
            if (csvlist[0].Count > 3 && !string.IsNullOrEmpty(csvlist[0][3]))
            {
                url = csvlist[0][3];
            }
            else
            {
                url = "Collection";
            }

            if( csvlist[0].Count > 4 && !string.IsNullOrEmpty(csvlist[0][4]))
            {
                try
                {
                    // Parsed case-insensitively; any exception from the parse is swallowed and
                    // leaves the collection with no override.
                    this.weightOverride = ((WeightedListType)Enum.Parse(typeof(WeightedListType), csvlist[0][4], true));
                }
                catch
                {
                    this.weightOverride = null;
                }
            }
            else
            {
                this.weightOverride = null;
            }

            this.Description = new BaseDescriptionDef(this.ID, icon, url, null);


            // Starts at index 1 because row 0 is the header already consumed above.
            for (int i = 1; i < csvlist.Count; i++)
            {
                List<string> row = csvlist[i];

                string itemID = row[0];

                ShopItemType itemType;

                try
                {
                    // Unlike the header override, this parse is case-sensitive. A type that fails
                    // to parse is logged and the row is skipped.
                    itemType = (ShopItemType)Enum.Parse(typeof(ShopItemType), row[1]);
                }
                catch
                {
                    logger.LogError($"Invalid ShopType ({row[1]}) for Item ({itemID}). Skipping.");
                    continue;
                }

                // Empty count or weight cells skip the row. A non-empty but non-numeric value is
                // not caught, so Int32.Parse's exception leaves FromCSV.
                if (string.IsNullOrEmpty(row[2]) || string.IsNullOrEmpty(row[3]))
                {
                    logger.LogError($"Invalid Count ({row[2]}) or Weight({row[3]}) for Item ({itemID}). Skipping.");
                    continue;
                }
                
                int count = Int32.Parse(row[2]);
                int weight = Int32.Parse(row[3]);

                // The count is stored as written, including zero or negative values, which
                // ShopDefItem later reads as infinite stock.
                Entry collectionEntry = new Entry(itemID, itemType, count, weight);
                this.Entries.Add(collectionEntry);
            }
        }


        public ItemCollectionDef()
        {
            
        }

        public class Entry
        {
            public string ID;
            public ShopItemType Type;
            public int Count;
            public int Weight;

            public Entry()
            {
            }

            public Entry(string id, ShopItemType type, int count, int weight)
            {
                this.ID = id;
                this.Type = type;
                this.Count = count;
                this.Weight = weight;
            }

            public Entry(Entry original)
            {
                this.ID = original.ID;
                this.Type = original.Type;
                this.Count = original.Count;
                this.Weight = original.Weight;
            }

            /// <summary>
            /// Equality means the same ID (a CompareTo result of 0) and the same Type; Count and
            /// Weight are ignored. This entry's ID must be non-null.
            /// </summary>
            public bool Matches(Entry original)
            {
                int result = this.ID.CompareTo(original.ID);

                return result == 0 && this.Type == original.Type;
            }
        }
    }
}
