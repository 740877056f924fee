/*
 * Defines rows that pair a numeric id with a name and expose the id cast to a matching enum. The
 * four type rows cache that cast in a nullable field on first read, but return NotSet whenever
 * Name is null or empty, whatever the id. UpgradeDef_MDD keeps two raw ids and lazily builds type
 * rows from them, naming each row with the enum's ToString. Its Refresh methods rebuild those rows
 * on demand.
 */
namespace BattleTech.Data {
    public class WeaponType_MDD {
        /// <summary>
        /// Stays null until WeaponType is read on a row with a non-empty Name; after that the first
        /// cast is reused.
        /// </summary>
        private WeaponType? _weaponType = null;
        public long WeaponTypeID { get; private set; }
        public string Name { get; private set; }


        /// <summary>
        /// The parameterless constructor leaves Name null, and the setters are private, so such a
        /// row reports WeaponType.NotSet.
        /// </summary>
        public WeaponType_MDD() { }
        public WeaponType_MDD(long id, string name) {
            this.WeaponTypeID = id;
            this.Name = name;
        }

        public WeaponType WeaponType {
            get {
                // This check runs before the cache, so a nameless row never fills it and always
                // reports NotSet.
                if (string.IsNullOrEmpty(Name))
                    return WeaponType.NotSet;

                if (!_weaponType.HasValue)
                    _weaponType = (WeaponType)WeaponTypeID;
                return _weaponType.Value;
            }
        }
    }
    public class WeaponSubType_MDD {
        private WeaponSubType? _weaponSubType = null;
        public long WeaponSubTypeID { get; private set; }
        public string Name { get; private set; }


        public WeaponSubType_MDD() { }
        public WeaponSubType_MDD(long id, string name) {
            this.WeaponSubTypeID = id;
            this.Name = name;
        }

        public WeaponSubType WeaponSubType {
            get {
                if (string.IsNullOrEmpty(Name))
                    return WeaponSubType.NotSet;

                // The cast is cached once; WeaponSubTypeID cannot change afterwards because its
                // setter is private.
                if (!_weaponSubType.HasValue)
                    _weaponSubType = (WeaponSubType)WeaponSubTypeID;
                return _weaponSubType.Value;
            }
        }
    }
    public class ComponentType_MDD {
        private ComponentType? _componentType = null;
        public long ComponentTypeID { get; private set; }
        public string Name { get; private set; }


        public ComponentType_MDD() { }
        public ComponentType_MDD(long id, string name) {
            this.ComponentTypeID = id;
            this.Name = name;
        }

        public ComponentType ComponentType {
            get {
                if (string.IsNullOrEmpty(Name))
                    return ComponentType.NotSet;

                // As with the other rows, the id is read as ComponentType without checking that
                // such a member exists.
                if (!_componentType.HasValue)
                    _componentType = (ComponentType)ComponentTypeID;
                return _componentType.Value;
            }
        }
    }
    public class MechComponentType_MDD {
        private MechComponentType? _componentType = null;
        public long MechComponentTypeID { get; private set; }
        public string Name { get; private set; }


        public MechComponentType_MDD() { }
        public MechComponentType_MDD(long id, string name) {
            this.MechComponentTypeID = id;
            this.Name = name;
        }

        public MechComponentType ComponentType {
            get {
                if (string.IsNullOrEmpty(Name))
                    return MechComponentType.NotSet;

                if (!_componentType.HasValue)
                    _componentType = (MechComponentType)MechComponentTypeID;
                return _componentType.Value;
            }
        }
    }
    public class UpgradeDef_MDD {
        /// <summary>
        /// Both cached rows stay null until their Entry property is first read or their Refresh
        /// method is called.
        /// </summary>
        private ComponentType_MDD _componentType = null;
        private MechComponentType_MDD _componentSubType = null;

        public string UpgradeDefID { get; private set; }
        public string FriendlyName { get; private set; }
        public long ComponentTypeID { get; private set; }
        public long ComponentSubTypeID { get; private set; }
        public long Cost { get; private set; }
        public float Rarity { get; private set; }


        public UpgradeDef_MDD() { }
        public UpgradeDef_MDD(string upgradeDefID, string friendlyName, long componentTypeID, long componentSubTypeID, long cost, float rarity) {
            this.UpgradeDefID = upgradeDefID;
            this.FriendlyName = friendlyName;
            this.ComponentTypeID = componentTypeID;
            this.ComponentSubTypeID = componentSubTypeID;
            this.Cost = cost;
            this.Rarity = rarity;
        }

        public ComponentType_MDD ComponentTypeEntry {
            get {
                if (this._componentType == null)
                    RefreshComponentType();
                return this._componentType;
            }
        }
        /// <summary>
        /// This replaces any cached row unconditionally, so a row returned earlier is not updated
        /// by this call.
        /// </summary>
        public void RefreshComponentType() {
            ComponentType tID = (ComponentType)ComponentTypeID;
            // ToString gives the member's name, or the number's digits when no member matches, so
            // Name is non-empty and the row's ComponentType returns the cast rather than NotSet.
            this._componentType = new ComponentType_MDD(ComponentTypeID, tID.ToString());
        }

        public MechComponentType_MDD ComponentSubTypeEntry {
            get {
                if (this._componentSubType == null)
                    RefreshComponentSubType();
                return this._componentSubType;
            }
        }
        public void RefreshComponentSubType() {
            // The subtype id is read as MechComponentType, not ComponentType, so the same number
            // can name different members in the two Entry rows.
            MechComponentType stID = (MechComponentType)ComponentSubTypeID;
            this._componentSubType = new MechComponentType_MDD(ComponentSubTypeID, stID.ToString());
        }
    }
}
