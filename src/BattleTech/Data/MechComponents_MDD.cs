/*
 * Row classes for weapon categories, ammo categories and weapon definitions, plus extension
 * methods that read, create and update the matching database tables. Lookup rows for weapon types,
 * subtypes, component types and mech component types are created on demand from enum values.
 * Because of this, the type and subtype IDs written into def rows have lookup rows behind them.
 * Update methods first make sure a placeholder def row exists, then overwrite it with the game
 * definition's values and read it back. Query methods filter defs by an exact list of rarity
 * values, and the weapon queries also filter by subtype. The ownership variants keep only items in
 * owned content packs or in no pack at all.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dapper;
namespace BattleTech.Data {
    /// <summary>
    /// Holds a weapon category's flags, stat names, damage multipliers, firing angle limits and UI
    /// data. Its enum value row is fetched on demand through the shared MetadataDatabase instance.
    /// </summary>
    public class WeaponCategory_MDD {
        private EnumValue_MDD enumValueRow;
        public long WeaponCategoryID { get; private set; }
        public bool IsBallistic { get; private set; }
        public bool IsMissile { get; private set; }
        public bool IsEnergy { get; private set; }
        public bool IsSupport { get; private set; }
        public bool IsMelee { get; private set; }
        public bool CanUseInMelee { get; private set; }
        public bool IsAffectedByEvasive { get; private set; }
        public bool ForceLightHitReact { get; private set; }
        public string DamageReductionMultiplierStat { get; private set; }
        public string ToBeHitStat { get; private set; }
        public string DesignMaskString { get; private set; }
        public float TurretDamageMultiplier { get; private set; }
        public float VehicleDamageMultiplier { get; private set; }
        public float MinHorizontalAngle { get; private set; }
        public float MaxHorizontalAngle { get; private set; }
        public float MinVerticalAngle { get; private set; }
        public float MaxVerticalAngle { get; private set; }
        public string UIColorRef { get; private set; }
        public string FallbackUIColor { get; private set; }
        public string Icon { get; private set; }
        public string HardpointPrefabText { get; private set; }
        public bool UseHardpointPrefabTextAsSuffix { get; private set; }
        public EnumValue_MDD EnumValueRow {
            get {
                // Lazy load enumValue data
                if(enumValueRow == null || enumValueRow.EnumValueID != WeaponCategoryID) {
                    enumValueRow = MetadataDatabase.Instance.SelectEnumValueByEnumValueID("WeaponCategory", (int)WeaponCategoryID);
                }
                return enumValueRow;
            }
        }
    }

	/// <summary>
	/// Holds an ammo category's weapon-class flags, internal-ammo flag, UI data and out-of-ammo
	/// audio event. Its enum value row is loaded lazily, in the same way as the weapon category's.
	/// </summary>
	public class AmmoCategory_MDD {
		private EnumValue_MDD enumValueRow;
		public long AmmoCategoryID { get; private set; }
		public bool IsBallistic { get; private set; }
		public bool IsMissile { get; private set; }
		public bool IsEnergy { get; private set; }
		public bool IsSupport { get; private set; }
		public bool UsesInternalAmmo { get; private set; }
		public string UIColorRef { get; private set; }
		public string FallbackUIColor { get; private set; }
		public string Icon { get; private set; }
		public string OutOfAmmoAudioVOEvent { get; private set; }
		public string Name {
			// Returns the literal INVALID_UNSET when no enum row is found, so callers get a string
			// rather than null. FriendlyName below uses the same fallback.
			get { return EnumValueRow != null ? EnumValueRow.Name : "INVALID_UNSET"; }
		}
		public string FriendlyName {
			get { return EnumValueRow != null ? EnumValueRow.FriendlyName : "INVALID_UNSET"; }
		}


		public EnumValue_MDD EnumValueRow {
			get {
				// Lazy load enumValue data
				if (enumValueRow == null || enumValueRow.EnumValueID != AmmoCategoryID) {
					enumValueRow = MetadataDatabase.Instance.SelectEnumValueByEnumValueID("AmmoCategory", (int)AmmoCategoryID);
				}
				return enumValueRow;
			}
		}

		public AmmoCategory_MDD() { }

		/// <summary>
		/// FallbackUIColor is not a parameter, so it stays null for instances built with this
		/// constructor.
		/// </summary>
		public AmmoCategory_MDD(long id, bool isBallistic, bool isMissile, bool isEnergy, bool isSupport, bool usesInternalAmmo, string uiColorRef,
			string icon, string outOfAmmoAudioVOEvent) {
			this.AmmoCategoryID = id;
			this.IsBallistic = isBallistic;
			this.IsMissile = isMissile;
			this.IsEnergy = isEnergy;
			this.IsSupport = isSupport;
			this.UsesInternalAmmo = usesInternalAmmo;
			this.UIColorRef = uiColorRef;
			this.Icon = icon;
			this.OutOfAmmoAudioVOEvent = outOfAmmoAudioVOEvent;
		}
	}


	/// <summary>
	/// A weapon definition row. It holds foreign IDs for category, type, subtype and ammo category,
	/// plus cost and rarity, and builds type and subtype entries from enum casts when they are
	/// first read.
	/// </summary>
	public class WeaponDef_MDD {
		private WeaponType_MDD _weaponType;
		private WeaponSubType_MDD _weaponSubType;
		public string WeaponDefID { get; private set; }
		public string FriendlyName { get; private set; }
		public long WeaponCategoryID { get; private set; }
		public long WeaponTypeID { get; private set; }
		public long WeaponSubTypeID { get; private set; }
		public long AmmoCategoryID { get; private set; }
		public long Cost { get; private set; }
		public float Rarity { get; private set; }
		/// <summary>
		/// Built from the enum cast of WeaponTypeID rather than read from the database, and cached
		/// after the first read.
		/// </summary>
		public WeaponType_MDD WeaponTypeEntry {
			get {
				if (_weaponType == null) {
					RefreshWeaponType();
				}
				return _weaponType;
			}
		}

		/// <summary>
		/// Enum ToString gives the member name, or the number itself when the ID is not a defined
		/// member; for example, an ID of 99 with no matching member becomes "99". Calling this
		/// again rebuilds the cached entry from the current ID.
		/// </summary>
		public void RefreshWeaponType() {
			WeaponType wt = (WeaponType)WeaponTypeID;
			_weaponType = new WeaponType_MDD(WeaponTypeID, wt.ToString());
		}

		public WeaponSubType_MDD WeaponSubTypeEntry {
			get {
				if (_weaponSubType == null) {
					RefreshWeaponSubType();
				}
				return _weaponSubType;
			}
		}

		/// <summary>
		/// Uses the same enum-cast scheme as RefreshWeaponType, applied to WeaponSubTypeID.
		/// </summary>
		public void RefreshWeaponSubType() {
			WeaponSubType wt = (WeaponSubType)WeaponSubTypeID;
			_weaponSubType = new WeaponSubType_MDD(WeaponSubTypeID, wt.ToString());
		}
		public WeaponDef_MDD() { }
		/// <summary>
		/// GetOrCreateWeaponDef uses this constructor to return an object that mirrors the
		/// placeholder row it has just inserted.
		/// </summary>
		public WeaponDef_MDD(string weaponDefID, string name, long weaponCategoryID, long weaponTypeID, long weaponSubTypeID, long ammoCategoryID, long cost, float rarity) {
			WeaponDefID = weaponDefID;
			FriendlyName = name;
			WeaponCategoryID = weaponCategoryID;
			WeaponTypeID = weaponTypeID;
			WeaponSubTypeID = weaponSubTypeID;
			AmmoCategoryID = ammoCategoryID;
			Cost = cost;
			Rarity = rarity;
		}

	}

	/// <summary>
	/// Provides access to querying and modifying records in the component tables.
	/// </summary>
	public static class MechComponents_MDDExtensions {
		/// <summary>
		/// Fetches an existing WeaponType row from the database or creates
		/// the record first if it doesn't exist.
		/// </summary>
		public static WeaponType_MDD GetOrCreateWeaponType(this MetadataDatabase mdd, WeaponType weaponType) {
			// The enum's numeric value becomes the row ID and its ToString name becomes the Name
			// column.
			long intWT = (int)weaponType;
			// FirstOrDefault yields null when no row has this ID, and a null result triggers the
			// insert below.
			WeaponType_MDD wtType = mdd.Query<WeaponType_MDD>("SELECT * FROM WeaponType WHERE WeaponTypeID=@WeaponTypeID", new { WeaponTypeID = intWT }).FirstOrDefault();
			if (wtType == null) {
				wtType = new WeaponType_MDD(intWT, weaponType.ToString());
				// The object returned is the one built here, not a fresh read from the table.
				mdd.Execute("INSERT INTO WeaponType (WeaponTypeID, Name) VALUES(@WeaponTypeID, @Name)", new { wtType.WeaponTypeID, wtType.Name });
			}
			return wtType;
		}

		/// <summary>
		/// Fetches an existing WeaponSubType row from the database or creates
		/// the record first if it doesn't exist.
		/// </summary>
		public static WeaponSubType_MDD GetOrCreateWeaponSubType(this MetadataDatabase mdd, WeaponSubType weaponSubType) {
			// Follows the same lookup-or-insert scheme as GetOrCreateWeaponType, keyed by the
			// subtype's numeric enum value.
			long intWST = (int)weaponSubType;
			WeaponSubType_MDD wstType = mdd.Query<WeaponSubType_MDD>("SELECT * FROM WeaponSubType WHERE WeaponSubTypeID=@WeaponSubTypeID", new { WeaponSubTypeID = intWST }).FirstOrDefault();
			if (wstType == null) {
				wstType = new WeaponSubType_MDD(intWST, weaponSubType.ToString());
				mdd.Execute("INSERT INTO WeaponSubType (WeaponSubTypeID, Name) VALUES(@WeaponSubTypeID, @Name)", new { wstType.WeaponSubTypeID, wstType.Name });
			}
			return wstType;
		}

		/// <summary>
		/// Fetches an existing ComponentType row from the database or creates
		/// the record first if it doesn't exist.
		/// </summary>
		public static ComponentType_MDD GetOrCreateComponentType(this MetadataDatabase mdd, ComponentType componentType) {
			// Follows the same lookup-or-insert scheme, storing the ComponentType's numeric value
			// and name.
			Int64 ct = (int)componentType;
			ComponentType_MDD ctType = mdd.Query<ComponentType_MDD>("SELECT * FROM ComponentType WHERE ComponentTypeID=@ComponentTypeID", new { ComponentTypeID = ct }).FirstOrDefault();
			if (ctType == null) {
				ctType = new ComponentType_MDD(ct, componentType.ToString());
				mdd.Execute("INSERT INTO ComponentType (ComponentTypeID, Name) VALUES(@ComponentTypeID, @Name)", new { ctType.ComponentTypeID, ctType.Name });
			}
			return ctType;
		}

		/// <summary>
		/// Fetches an existing MechComponentType row from the database or creates
		/// the record first if it doesn't exist.
		/// </summary>
		public static MechComponentType_MDD GetOrCreateMechComponentType(this MetadataDatabase mdd, MechComponentType mechComponentType) {
			// Follows the same lookup-or-insert scheme for MechComponentType, whose ID
			// GetOrCreateUpgradeDef later stores as a component subtype.
			Int64 mct = (int)mechComponentType;
			MechComponentType_MDD mctType = mdd.Query<MechComponentType_MDD>("SELECT * FROM MechComponentType WHERE MechComponentTypeID=@MechComponentTypeID", new { MechComponentTypeID = mct }).FirstOrDefault();
			if (mctType == null) {
				mctType = new MechComponentType_MDD(mct, mechComponentType.ToString());
				mdd.Execute("INSERT INTO MechComponentType (MechComponentTypeID, Name) VALUES(@MechComponentTypeID, @Name)", new { mctType.MechComponentTypeID, mctType.Name });
			}
			return mctType;
		}

		/// <summary>
		/// Fetches an existing WeaponDef row from the database or creates
		/// the record first if it doesn't exist.
		/// </summary>
		public static WeaponDef_MDD GetOrCreateWeaponDef(this MetadataDatabase mdd, string weaponDefID) {
			// An existing row is returned as stored, and none of its fields are changed.
			WeaponDef_MDD wd = mdd.GetWeaponDef(weaponDefID);
			if (wd == null) {
				// The placeholder row uses the NotSet weapon category, NotSet type and subtype
				// (their lookup rows are created if missing), ammo category 0, an empty name, and
				// cost and rarity of 0.
				long wc = WeaponCategoryEnumeration.GetNotSetValue().ID;
				long wt = mdd.GetOrCreateWeaponType(WeaponType.NotSet).WeaponTypeID;
				long wst = mdd.GetOrCreateWeaponSubType(WeaponSubType.NotSet).WeaponSubTypeID;
				// Ammo category 0 is looked up through SelectAmmoCategoryByID and is not created
				// here, unlike the type and subtype rows above.
				long ac = mdd.SelectAmmoCategoryByID(0).AmmoCategoryID;
				mdd.Execute("INSERT INTO WeaponDef (WeaponDefID, FriendlyName, WeaponCategoryID, WeaponTypeID, WeaponSubTypeID, AmmoCategoryID, Cost, Rarity) VALUES (@WeaponDefID, '', @WeaponCategoryID, @WeaponTypeID, @WeaponSubTypeID, @AmmoCategoryID, 0, 0)", new { weaponDefID, WeaponCategoryID = wc, WeaponTypeID = wt, WeaponSubTypeID = wst, AmmoCategoryID = ac });
				// Mirrors exactly the values just inserted, so the caller gets them without
				// another query.
				wd = new WeaponDef_MDD(weaponDefID, "", wc, wt, wst, ac, 0, 0);
			}
			return wd;
		}

		/// <summary>
		/// Fetches an existing WeaponDef row from the database and overwrites
		/// it with the BattleTech.WeaponDef.  Creates a record if it doesn't exist.
		/// </summary>
		public static WeaponDef_MDD UpdateWeaponDef(this MetadataDatabase mdd, WeaponDef def) {
			string weaponDefID = def.Description.Id;
			// Makes sure a row exists so the UPDATE below has a row to match. The returned
			// placeholder is not needed.
			GetOrCreateWeaponDef(mdd, weaponDefID);
			// Category and ammo IDs are taken straight from the def. Type and subtype go through
			// GetOrCreate, so their lookup rows exist before the def references them.
			long wc = def.WeaponCategoryValue.ID;
			long wt = mdd.GetOrCreateWeaponType(def.Type).WeaponTypeID;
			long wst = mdd.GetOrCreateWeaponSubType(def.WeaponSubType).WeaponSubTypeID;
			long ac = def.AmmoCategoryValue.AmmoCategoryID;
			mdd.Execute("UPDATE WeaponDef SET FriendlyName=@FriendlyName, WeaponCategoryID=@WeaponCategoryID, WeaponTypeID=@WeaponTypeID," +
				"WeaponSubTypeID=@WeaponSubTypeID, AmmoCategoryID=@AmmoCategoryID, Cost=@Cost,Rarity=@Rarity WHERE WeaponDefID=@WeaponDefID",
					new {
						WeaponDefID = weaponDefID,
						FriendlyName = def.Description.Name,
						WeaponCategoryID = wc,
						WeaponTypeID = wt,
						WeaponSubTypeID = wst,
						AmmoCategoryID = ac,
						Cost = def.Description.Cost,
						Rarity = def.Description.Rarity
					});
			// Reads the row back, so the result reflects what the table now stores rather than the
			// values passed in.
			return mdd.Query<WeaponDef_MDD>("SELECT * from WeaponDef ed where ed.WeaponDefID = @WeaponDefID",
				new {
					WeaponDefID = weaponDefID
				}).FirstOrDefault();
		}

		/// <summary>
		/// Fetches an existing UpgradeDef row from the database or creates
		/// the record first if it doesn't exist.
		/// </summary>
		public static UpgradeDef_MDD GetOrCreateUpgradeDef(this MetadataDatabase mdd, string upgradeDefID) {
			UpgradeDef_MDD ud = mdd.GetUpgradeDef(upgradeDefID);
			if (ud == null) {
				// Placeholder upgrades get NotSet component type and subtype, created if missing,
				// with an empty name and cost and rarity of 0.
				long ct = mdd.GetOrCreateComponentType(ComponentType.NotSet).ComponentTypeID;
				long mct = mdd.GetOrCreateMechComponentType(MechComponentType.NotSet).MechComponentTypeID;
				// The MechComponentType ID is stored in the ComponentSubTypeID column.
				mdd.Execute("INSERT INTO UpgradeDef (UpgradeDefID, FriendlyName, ComponentTypeID, ComponentSubTypeID, Cost, Rarity) VALUES (@UpgradeDefID, '', @ComponentTypeID, @ComponentSubTypeID, 0, 0)", new { UpgradeDefID = upgradeDefID, ComponentTypeID = ct, ComponentSubTypeID = mct });
				ud = new UpgradeDef_MDD(upgradeDefID, "", ct, mct, 0, 0);
			}
			return ud;
		}

		/// <summary>
		/// Fetches an existing UpgradeDef row from the database and overwrites
		/// it with the BattleTech.UpgradeDef.  Creates a record if it doesn't exist.
		/// </summary>
		public static UpgradeDef_MDD UpdateUpgradeDef(this MetadataDatabase mdd, UpgradeDef def) {
			string upgradeDefID = def.Description.Id;
			// As in UpdateWeaponDef, this creates the row first so the UPDATE has a row to
			// overwrite.
			GetOrCreateUpgradeDef(mdd, upgradeDefID);
			long ct = mdd.GetOrCreateComponentType(def.ComponentType).ComponentTypeID;
			// The def's ComponentSubType is resolved as a MechComponentType and written to
			// ComponentSubTypeID.
			long mct = mdd.GetOrCreateMechComponentType(def.ComponentSubType).MechComponentTypeID;
			mdd.Execute("UPDATE UpgradeDef SET FriendlyName=@FriendlyName, ComponentTypeID=@ComponentTypeID, " +
				"ComponentSubTypeID=@ComponentSubTypeID, Cost=@Cost,Rarity=@Rarity WHERE UpgradeDefID=@UpgradeDefID",
					new {
						UpgradeDefID = upgradeDefID,
						FriendlyName = def.Description.Name,
						ComponentTypeID = ct,
						ComponentSubTypeID = mct,
						Cost = def.Description.Cost,
						Rarity = def.Description.Rarity
					});
			return mdd.Query<UpgradeDef_MDD>("SELECT * from UpgradeDef ed where ed.UpgradeDefID = @UpgradeDefID",
				new {
					UpgradeDefID = upgradeDefID
				}).FirstOrDefault();
		}

		/// <summary>
		/// Fetches an existing WeaponDef row by weaponDefId.
		/// </summary>
		public static WeaponDef_MDD GetWeaponDef(this MetadataDatabase mdd, string weaponDefID) {
			// Returns null when no def has this ID, and GetOrCreateWeaponDef relies on that to
			// decide whether to insert.
			return mdd.Query<WeaponDef_MDD>("SELECT * FROM WeaponDef WHERE WeaponDefID=@WeaponDefID", new { WeaponDefID = weaponDefID }).FirstOrDefault();
		}

		/// <summary>
		/// Fetches an existing UpgradeDef row by upgradeDefId.
		/// </summary>
		public static UpgradeDef_MDD GetUpgradeDef(this MetadataDatabase mdd, string upgradeDefID) {
			return mdd.Query<UpgradeDef_MDD>("SELECT * FROM UpgradeDef WHERE UpgradeDefID=@UpgradeDefID", new { UpgradeDefID = upgradeDefID }).FirstOrDefault();
		}

		/// <summary>
		/// Fetches a group of weapons of a given type & applicable rarity groups.
		/// </summary>
		public static List<WeaponDef_MDD> GetWeaponsByTypeAndRarity(this MetadataDatabase mdd, WeaponSubType type, float[] rarityList) {
			// Resolving the subtype inserts its lookup row if missing, so this read query can also
			// write to the database.
			Int64 wst = mdd.GetOrCreateWeaponSubType(type).WeaponSubTypeID;
			string query = "SELECT wd.* from WeaponDef wd ";
			// Rarity is matched by exact float equality against each listed value. For example,
			// {1, 2} keeps defs with rarity 1 or 2 but not 1.5. The parameter mapper expands the
			// array into the IN list.
			query += "WHERE wd.WeaponSubTypeID=@WeaponSubTypeID AND wd.Rarity in @RarityList";
			return mdd.Query<WeaponDef_MDD>(query, new {
				WeaponSubTypeID = wst,
				RarityList = rarityList
			}).ToList<WeaponDef_MDD>();
		}

		/// <summary>
		/// Fetches a group of upgrades of applicable rarity groups.
		/// </summary>
		public static List<UpgradeDef_MDD> GetUpgradesByRarity(this MetadataDatabase mdd, float[] rarityList) {
			string query = "SELECT ud.* from UpgradeDef ud ";
			query += "WHERE ud.Rarity in @RarityList";
			// Applies the same exact rarity matching as the weapon query, with no type filter.
			return mdd.Query<UpgradeDef_MDD>(query, new { RarityList = rarityList }).ToList<UpgradeDef_MDD>();
		}

		/// <summary>
		/// Fetches a group of weapons owned by the player of a given type & applicable rarity groups.
		/// </summary>
		public static List<WeaponDef_MDD> GetWeaponsByTypeAndRarityAndOwnership(this MetadataDatabase mdd, WeaponSubType type, float[] rarityList) {
			Int64 wst = mdd.GetOrCreateWeaponSubType(type).WeaponSubTypeID;
			// The LEFT JOINs keep defs that have no content pack entry, and those rows get a NULL
			// IsOwned value.
			string query = "SELECT wd.* from WeaponDef wd LEFT JOIN ContentPackItem as cpi ON wd.WeaponDefID = cpi.ContentPackItemID " +
				"LEFT JOIN ContentPack as cp ON cpi.ContentPackID = cp.ContentPackID ";
			query += "WHERE wd.WeaponSubTypeID=@WeaponSubTypeID AND wd.Rarity in @RarityList";
			// Keeps defs in owned packs and defs with NULL IsOwned. A def listed in several owned
			// packs produces one row per such pack.
			query += " AND(cp.IsOwned = 1 OR cp.IsOwned IS NULL)";
			return mdd.Query<WeaponDef_MDD>(query, new {
				WeaponSubTypeID = wst,
				RarityList = rarityList
			}).ToList<WeaponDef_MDD>();
		}

		/// <summary>
		/// Fetches a group of upgrades owned by the player of applicable rarity groups.
		/// </summary>
		public static List<UpgradeDef_MDD> GetUpgradesByRarityAndOwnership(this MetadataDatabase mdd, float[] rarityList) {
			// Uses the same ownership join and filter as the weapon query, keyed by UpgradeDefID.
			string query = "SELECT ud.* from UpgradeDef ud LEFT JOIN ContentPackItem as cpi ON ud.UpgradeDefID = cpi.ContentPackItemID LEFT JOIN ContentPack as cp ON cpi.ContentPackID = cp.ContentPackID ";
			query += "WHERE ud.Rarity in @RarityList";
			query += " AND(cp.IsOwned = 1 OR cp.IsOwned IS NULL)";
			return mdd.Query<UpgradeDef_MDD>(query, new { RarityList = rarityList }).ToList<UpgradeDef_MDD>();
		}
	}
}
