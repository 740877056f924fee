/*
 * Holds one biome skin row from the metadata database and resolves two derived values on demand.
 * The required-mood tag set is fetched or created through the shared database instance. The skin
 * enum is cast from the numeric ID and cached.
 */
using ZENVORIA.Collections;

namespace BattleTech.Data {
    public class BiomeSkin_MDD {
        public BiomeSkin_MDD() { }

        public BiomeSkin_MDD(long id, string name, string requiredMoodTagSetID, bool isWaterIce) {
            BiomeSkinID = id;
            Name = name;
            RequiredMoodTagSetID = requiredMoodTagSetID;
            IsWaterIce = isWaterIce;
        }

        public TagSet_MDD RequiredMoodTagSetEntry {
            get {
                // Loaded on first access only, and that first read may create the tag set if none
                // exists under RequiredMoodTagSetID.
                if (_requiredMoodTagSetEntry == null) {
                    _requiredMoodTagSetEntry = MetadataDatabase.Instance.GetOrCreateTagSet(RequiredMoodTagSetID, TagSetType.BiomeRequiredMood);
                }
                return _requiredMoodTagSetEntry;
            }
        }

        public Biome.BIOMESKIN BiomeSkin {
            get {
                // This check runs before the cache, so an unnamed skin reports UNDEFINED whatever
                // its ID.
                if (string.IsNullOrEmpty(Name)) {
                    return Biome.BIOMESKIN.UNDEFINED;
                }
                if (!_biomeSkin.HasValue) {
                    _biomeSkin = (Biome.BIOMESKIN)BiomeSkinID;
                }
                return _biomeSkin.Value;

            }
        }

        public long BiomeSkinID { get; private set; }
        public string Name { get; private set; }
        public string RequiredMoodTagSetID { get; private set; }
        public bool IsWaterIce { get; private set; }

        private TagSet_MDD _requiredMoodTagSetEntry;
        private Biome.BIOMESKIN? _biomeSkin;
    }
}
