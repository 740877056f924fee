/*
 * Maps a manifest entry's type string to the BattleTechResourceType enum, caching each parsed
 * value in a static dictionary keyed by that string.
 */
namespace BattleTech.Data {
    using System;
    using System.Collections.Generic;

    public static class BTVersionManifestEntryExtensions {

        private static Dictionary<string, BattleTechResourceType> btResourceTypeCache = new Dictionary<string, BattleTechResourceType>();

        public static BattleTechResourceType BattleTechResourceType(this VersionManifestEntry entry) {
            BattleTechResourceType resourceType;
            if (!btResourceTypeCache.TryGetValue(entry.Type, out resourceType)) {
                // Enum.Parse is case-sensitive here and throws for a string naming no enum member,
                // so such a type string fails on every call and is never cached.
                resourceType = (BattleTechResourceType)Enum.Parse(typeof(BattleTechResourceType), entry.Type);
                btResourceTypeCache[entry.Type] = resourceType;
            }

            return resourceType;
        }
    }
}
