/*
 * Maps rows of the ContentPack and ContentPackItem tables to objects, and adds MetadataDatabase
 * extension methods that look rows up, insert them when missing and update them. Both Update
 * methods first call the matching GetOrCreate method so a row with that ID exists, then rewrite
 * every column of the row keyed by that ID. A newly inserted pack starts at Version 1 and not
 * owned. A newly inserted item has an empty pack ID and item type until UpdateContentPackItem
 * fills them in.
 */
using System.Collections.Generic;
using System.Linq;

namespace BattleTech.Data
{
    public class ContentPack_MDD
    {
        public ContentPack_MDD() { }

        public ContentPack_MDD(string contentPackID, long version)
        {
            this.ContentPackID = contentPackID;
            this.Version = version;
        }

        public string ContentPackID { get; private set; }
        public long Version { get; private set; }

        /// <summary>
        /// Ownership is kept as an integer, and IsContentPackOwned treats any positive value as
        /// owned, so 1 gives true and 0 gives false.
        /// </summary>
        protected long IsOwned { get; set; }

        public bool IsContentPackOwned { get { return this.IsOwned > 0; } }
    }

    public class ContentPackItem_MDD
    {
        public static string MAP_ITEM_TYPE = "Map";

        public ContentPackItem_MDD() { }

        public ContentPackItem_MDD(string contentPackItemID, string contentPackID, string itemType)
        {
            this.ContentPackItemID = contentPackItemID;
            this.ContentPackID = contentPackID;
            this.ItemType = itemType;
        }

        public string ContentPackItemID { get; private set; }
        public string ContentPackID { get; private set; }
        public string ItemType { get; private set; }
    }

    public static class ContentPack_MDDExtensions
    {
        public static ContentPack_MDD GetOrCreateContentPack(this MetadataDatabase mdd, string packName)
        {
            // FirstOrDefault returns null when no row matches and the first row when several do.
            ContentPack_MDD item = mdd.Query<ContentPack_MDD>("SELECT * FROM ContentPack WHERE ContentPackID=@ContentPackName", new { ContentPackName = packName }).FirstOrDefault();
            if (item == null)
            {
                mdd.Execute("INSERT INTO ContentPack (ContentPackID,Version,IsOwned) VALUES (@ContentPackID, @Version, @IsOwned)",
                    new { ContentPackID = packName, Version = 1L, IsOwned = 0L });

                // The row is read back after the insert so the caller gets the stored values; if
                // it still cannot be read, null is returned.
                item = mdd.Query<ContentPack_MDD>("SELECT * FROM ContentPack WHERE ContentPackID=@ContentPackName", new { ContentPackName = packName }).FirstOrDefault();
            }

            return item;
        }

        public static void UpdateContentPack(this MetadataDatabase mdd, ContentPackDef packDef, bool isOwned)
        {
            ContentPack_MDD item = mdd.GetOrCreateContentPack(packDef.Name);
            if (item != null)
            {
                // Version and ownership come from the caller, with isOwned written as 1 or 0 to
                // match the integer column.
                mdd.Execute("UPDATE ContentPack SET ContentPackID=@ContentPackID, Version=@Version, IsOwned=@IsOwned WHERE ContentPackID=@ContentPackID",
                    new { ContentPackID = packDef.Name, Version = packDef.Version, IsOwned = isOwned ? 1L : 0L });
            }
        }

        public static ContentPackItem_MDD GetOrCreateContentPackItem(this MetadataDatabase mdd, string resourceId)
        {
            ContentPackItem_MDD item = mdd.Query<ContentPackItem_MDD>("SELECT * FROM ContentPackItem WHERE ContentPackItemID=@ResourceId", new { ResourceId = resourceId }).FirstOrDefault();
            if (item == null)
            {
                // Placeholder row with empty pack ID and item type, kept until an update sets
                // them.
                mdd.Execute("INSERT INTO ContentPackItem (ContentPackItemID,ContentPackID,ItemType) VALUES (@ContentPackItemID, @ContentPackID,@ItemType)",
                    new { ContentPackItemID = resourceId, ContentPackID = string.Empty, ItemType = string.Empty });

                item = mdd.Query<ContentPackItem_MDD>("SELECT * FROM ContentPackItem WHERE ContentPackItemID=@ResourceId", new { ResourceId = resourceId }).FirstOrDefault();
            }

            return item;
        }

        public static List<ContentPackItem_MDD> GetContentPackItemsByType(this MetadataDatabase mdd, string resourceType)
        {
            // Matches ItemType exactly; an unknown type yields an empty list, not null.
            List<ContentPackItem_MDD> list = mdd.Query<ContentPackItem_MDD>("SELECT * FROM ContentPackItem WHERE ItemType=@ItemType", new { ItemType = resourceType }).ToList();

            return list;
        }

        public static void UpdateContentPackItem(this MetadataDatabase mdd, string resourceType, string resourceId, string contentPackName)
        {
            // Ensures the row exists so the following UPDATE has a row to change; if it still
            // cannot be read back, nothing is updated.
            ContentPackItem_MDD item = mdd.GetOrCreateContentPackItem(resourceId);
            if (item != null)
            {
                mdd.Execute("UPDATE ContentPackItem SET ContentPackItemID=@ContentPackItemID, ContentPackID=@ContentPackID, ItemType=@ItemType WHERE ContentPackItemID=@ContentPackItemID",
                    new { ContentPackItemID = resourceId, ContentPackID = contentPackName, ItemType = resourceType });
            }
        }
    }
}
