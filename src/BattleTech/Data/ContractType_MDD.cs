/*
 * Holds one contract type row's flags and settings, and gets its Name and FriendlyName from the
 * matching "ContractType" enum value row in MetadataDatabase.Instance, which is fetched on first
 * use and cached. Equality, hashing and ordering use ContractTypeID alone, so two objects with the
 * same ID but different flags count as equal and sort together.
 */
using System;
using Ionic.Zip;
using Ionic.Zlib;
using fastJSON;

namespace BattleTech.Data {
    public class ContractType_MDD : IComparable {
        /// <summary>
        /// Cache for EnumValueRow, refreshed whenever its ID stops matching ContractTypeID.
        /// </summary>
        private EnumValue_MDD enumValueRow = null;

        public long ContractTypeID { get; private set; }
        public long Version { get; private set; }
        public bool IsSinglePlayerProcedural { get; private set; }
        public bool IsStory { get; private set; }
        public bool IsRestoration { get; private set; }
        public string CustomMusic { get; private set; }
        public bool IsMultiplayer { get; private set; }
        public bool UsesFury { get; private set; }
        public bool UsesSecondScaledStructureValues { get; private set; }
        public float ContractRewardMultiplier { get; private set; }
        public string Illustration { get; private set; }
        public string Icon { get; private set; }
        public bool IsPublished { get; private set; }

        /// <summary>
        /// Derived from IsStory and IsRestoration, so it is left out of fastJSON serialization.
        /// </summary>
        [JsonIgnore]
        public bool IsStoryOrRestoration {
            get {
                return this.IsStory || this.IsRestoration;
            }
        }
        public string Name {
            get {
                // Falls back to "INVALID_UNSET" when no enum value row is found; FriendlyName does
                // the same.
                return this.EnumValueRow == null ? "INVALID_UNSET" : this.EnumValueRow.Name;
            }
        }
        public string FriendlyName {
            get {
                return this.EnumValueRow == null ? "INVALID_UNSET" : this.EnumValueRow.FriendlyName;
            }
        }

        public ContractType_MDD() {
            // Starts the multiplier at 1 instead of the float default of 0.
            this.ContractRewardMultiplier = 1f;
        }

        /// <summary>
        /// UsesSecondScaledStructureValues has no parameter here and stays false.
        /// </summary>
        public ContractType_MDD(long id, long version, bool isSinglePlayerProcedural, bool isStory, bool isRestoration, string customMusic, bool isMultiplayer, bool usesFury, float contractRewardMultiplier, string illustration, string icon, bool isPublished) {
            this.ContractTypeID = id;
            this.Version = version;
            this.IsSinglePlayerProcedural = isSinglePlayerProcedural;
            this.IsStory = isStory;
            this.IsRestoration = isRestoration;
            this.CustomMusic = customMusic;
            this.IsMultiplayer = isMultiplayer;
            this.UsesFury = usesFury;
            this.ContractRewardMultiplier = contractRewardMultiplier;
            this.Illustration = illustration;
            this.Icon = icon;
            this.IsPublished = isPublished;
        }

        public EnumValue_MDD EnumValueRow {
            get {
                // Looks up again when nothing is cached or the cached row belongs to another ID,
                // for example after ContractTypeID changes; the ID is cast to int for the lookup.
                if (this.enumValueRow == null || this.enumValueRow.EnumValueID != this.ContractTypeID) {
                    this.enumValueRow = Enums_MDDExtensions.SelectEnumValueByEnumValueID(MetadataDatabase.Instance, "ContractType", (int)this.ContractTypeID);
                }
                return this.enumValueRow;
            }
        }

        public int CompareTo(object obj) {
            var other = obj as ContractType_MDD;
            // A null or non-ContractType_MDD argument sorts before this one, since 1 is returned.
            if (other == null)
                return 1;
            // Otherwise orders by ID: ID 3 against ID 5 gives a negative result, so 3 sorts first.
            return ContractTypeID.CompareTo(other.ContractTypeID);
        }

        public override bool Equals(object obj) {
            ContractType_MDD other = obj as ContractType_MDD;
            if (other != null && other.ContractTypeID == this.ContractTypeID) {
                return true;
            }
            return false;
        }

        public override int GetHashCode() {
            return this.ContractTypeID.GetHashCode();
        }
    }
}
