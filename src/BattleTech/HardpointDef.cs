/*
 * Describes one weapon hardpoint as a weapon category plus an omni flag. The category is kept as a
 * name string (weaponMountID) and resolved to a WeaponCategoryValue only when WeaponMountValue is
 * read. Data that set only the obsolete WeaponMount enum is upgraded on that first read. Save,
 * Load and Size share one layout: the category name, then the omni bool.
 */
using System.Text;
using fastJSON;
using ZENVORIA.Util;

namespace BattleTech
{
    public struct HardpointDef : ISaveable
    {
        [JsonSerialized]
        [System.Obsolete("Use WeaponMountValue instead")]
        readonly WeaponCategory WeaponMount;

        [JsonSerialized]
        private string weaponMountID;

        private WeaponCategoryValue weaponMountValue;
        public WeaponCategoryValue WeaponMountValue {
            get {
                // An empty ID means only the legacy enum was filled in, so its name becomes the ID
                // before the lookup.
                if (string.IsNullOrEmpty(this.weaponMountID)) {
                    this.UpgradeToDataDrivenEnums();
                }
                // Re-resolve when nothing is cached or the cached Name differs from the ID, for
                // example after Load has set a new ID.
                if (this.weaponMountValue == null || this.weaponMountValue.Name != this.weaponMountID) {
                    this.weaponMountValue = WeaponCategoryEnumeration.GetWeaponCategoryByName(this.weaponMountID);
                }
                return this.weaponMountValue;
            }

            private set {
                this.weaponMountValue = value;
                weaponMountID = weaponMountValue.Name;
            }
        }

        private void UpgradeToDataDrivenEnums() {
#pragma warning disable CS0618 // Type or member is obsolete
            if (string.IsNullOrEmpty(this.weaponMountID)) {
                this.weaponMountID = this.WeaponMount.ToString();
            }
#pragma warning restore CS0618 // Type or member is obsolete
        }

        public readonly bool Omni;

        /// <summary>
        /// weaponMountValue must not be null because its Name is read. A struct constructor must
        /// assign every field, so the readonly legacy enum is set to NotSet here.
        /// </summary>
        public HardpointDef(WeaponCategoryValue weaponMountValue, bool omni) {
#pragma warning disable CS0618 // Type or member is obsolete
            WeaponMount = WeaponCategory.NotSet;
#pragma warning restore CS0618 // Type or member is obsolete
            this.weaponMountID = weaponMountValue.Name;
            this.weaponMountValue = weaponMountValue;
            this.Omni = omni;
        }

        public override string ToString() {
            StringBuilder builder = new StringBuilder();
            builder.Append("[HardpointDef: WeaponMount:");
            builder.Append(this.WeaponMountValue.Name);
            builder.Append(", Omni:");
            builder.Append(this.Omni);
            return builder.ToString();
        }
        #region Save/Load
        public int Size() {
            // Measures the same two items that Save writes, in the same order.
            return ZENVORIA.Util.Serialization.StorageSpaceString(this.WeaponMountValue.Name)
                + ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL;
        }

        public bool ShouldSave() {
            return true;
        }

        public void Save(SerializationStream stream) {
            stream.PutString(this.WeaponMountValue.Name);
            stream.PutBool(Omni);
        }

        public void Load(SerializationStream stream) {
            this.weaponMountID = stream.GetString();
            this.weaponMountValue = WeaponCategoryEnumeration.GetWeaponCategoryByName(this.weaponMountID);
            bool omni = stream.GetBool();
            // Omni and WeaponMount are readonly, so the loaded values are applied by replacing the
            // whole struct through the constructor.
            this = new HardpointDef(this.weaponMountValue, omni);
        }

        public void LoadComplete() {
        }
        #endregion
    }
}
