/*
 * Maps unit, lance, pilot and dynamic-lance-difficulty rows of the metadata database to objects,
 * and keeps those rows in step with game definitions. Each Update* extension first gets or creates
 * the row, which also creates its empty tag sets under IDs derived from the definition ID. It then
 * writes the definition's tags into those sets, updates the row's columns with SQL, and copies the
 * same values into the returned object through its Update method. Row objects load their tag sets
 * lazily through the shared database instance and cache them.
 */
using System;
using ZENVORIA.Collections;
using System.Collections.Generic;
using System.Linq;
using ZENVORIA.Data;

namespace BattleTech.Data {
    /// <summary>
    /// One UnitDef row. TagSetID and RequiredToSpawnCompanyTagSetID name the tag sets that
    /// GetOrCreateUnit creates alongside the row.
    /// </summary>
    public class UnitDef_MDD {
        private UnitType_MDD _unitType;
        private TagSet_MDD _tagSet;
        private TagSet_MDD _requiredToSpawnCompanyTagSetEntry;

        public UnitDef_MDD() { }

        public UnitDef_MDD(string unitDefID, long unitTypeID, string tagSetID, string requiredToSpawnCompanyTagSetID, DateTime? minAppearanceDate) {
            UnitDefID = unitDefID;
            UnitTypeID = unitTypeID;
            TagSetID = tagSetID;
            RequiredToSpawnCompanyTagSetID = requiredToSpawnCompanyTagSetID;
            // Dates are kept as nullable Unix seconds, matching the column the update query
            // writes; GetDate converts them back.
            MinAppearanceDate = MetadataDatabase.DateTimeToUnixSeconds(minAppearanceDate);
        }

        /// <summary>
        /// Changes only this object, not the database. UpdateUnitDef calls it after its UPDATE so
        /// the returned object mirrors the row, and it returns this so the call can end a return
        /// statement.
        /// </summary>
        public UnitDef_MDD Update(string friendlyName, string iconID, long cost, DateTime? minAppearanceDate) {
            FriendlyName = friendlyName;
            IconID = iconID;
            Cost = cost;
            MinAppearanceDate = MetadataDatabase.DateTimeToUnixSeconds(minAppearanceDate);
            return this;
        }

        public DateTime? GetDate() {
            return MetadataDatabase.UnixSecondsToDateTime(MinAppearanceDate);
        }

        public UnitType_MDD UnitTypeEntry {
            get {
                if (_unitType == null) {
                    RefreshUnitType();
                }
                return _unitType;
            }

        }

        /// <summary>
        /// Builds the entry from the enum alone, without a database read, so the name passed in is
        /// the enum member's name. An ID with no matching member gives the number as text, so 7
        /// becomes "7".
        /// </summary>
        public void RefreshUnitType() {
            UnitType unitType = (UnitType)UnitTypeID;
            _unitType = new UnitType_MDD(UnitTypeID, unitType.ToString());
        }

        public TagSet_MDD TagSetEntry {
            get {
                // Fetched on first access and cached; the first read may create the tag set if
                // TagSetID has none.
                if (_tagSet == null) {
                    _tagSet = MetadataDatabase.Instance.GetOrCreateTagSet(TagSetID, TagSetType.UnitDef);
                }
                return _tagSet;
            }
        }

        public TagSet_MDD RequiredToSpawnCompanyTagSetEntry {
            get {
                if (_requiredToSpawnCompanyTagSetEntry == null) {
                    _requiredToSpawnCompanyTagSetEntry = MetadataDatabase.Instance.GetOrCreateTagSet(RequiredToSpawnCompanyTagSetID, TagSetType.UnitDef_RequiredToSpawnCompany);
                }
                return _requiredToSpawnCompanyTagSetEntry;
            }
        }

        /// <summary>
        /// Goes through RequiredToSpawnCompanyTagSetEntry, so the first call can load or create the
        /// tag set.
        /// </summary>
        public TagSet GetRequiredToSpawnCompanyTagSet() {
            return RequiredToSpawnCompanyTagSetEntry.TagSet;
        }

        /// <summary>
        /// Cast on every read rather than cached, unlike UnitTypeEntry.
        /// </summary>
        public UnitType UnitType {
            get { return (UnitType)UnitTypeID; }
        }
        public string UnitDefID { get; private set; }
        public string FriendlyName { get; private set; }
        public string IconID { get; private set; }
        public long UnitTypeID { get; private set; }
        public string TagSetID { get; private set; }
        public long Cost { get; private set; }
        public string RequiredToSpawnCompanyTagSetID { get; private set; }
        /// <summary>
        /// Unix seconds, or null when the unit has no minimum date; new rows start as NULL.
        /// </summary>
        public long? MinAppearanceDate { get; private set; }

    }

    /// <summary>
    /// One LanceDef row; Update mirrors the columns that UpdateLanceDef writes.
    /// </summary>
    public class LanceDef_MDD {
        private TagSet_MDD _tagSet;

        public LanceDef_MDD() { }

        public LanceDef_MDD(string lanceDefID, string tagSetID) {
            LanceDefID = lanceDefID;
            TagSetID = tagSetID;
        }

        public LanceDef_MDD Update(string friendlyName, long difficulty, long cost) {
            FriendlyName = friendlyName;
            Difficulty = difficulty;
            Cost = cost;
            return this;
        }

        public TagSet_MDD TagSetEntry {
            get {
                if (_tagSet == null) {
                    _tagSet = MetadataDatabase.Instance.GetOrCreateTagSet(TagSetID, TagSetType.LanceDef);
                }
                return _tagSet;
            }
        }

        public string LanceDefID { get; private set; }
        public string FriendlyName { get; private set; }
        public long Difficulty { get; private set; }
        public string TagSetID { get; private set; }
        public long Cost { get; private set; }
    }

    public class PilotDef_MDD {

        private TagSet_MDD _tagSet;

        public PilotDef_MDD() { }
        public PilotDef_MDD(string pilotDefID, string tagSetID) {
            PilotDefID = pilotDefID;
            TagSetID = tagSetID;
        }


        /// <summary>
        /// IsRonin is kept as 1 or 0 rather than bool. This is the same encoding UpdatePilotDef
        /// writes to the IsRonin column and GetRoninPilotDefs filters on.
        /// </summary>
        public PilotDef_MDD Update(string friendlyName, string iconID, bool isRonin) {
            FriendlyName = friendlyName;
            IconID = iconID;
            IsRonin = isRonin ? 1 : 0;
            return this;
        }

        public TagSet_MDD TagSetEntry {
            get {
                if (_tagSet == null) {
                    _tagSet = MetadataDatabase.Instance.GetOrCreateTagSet(TagSetID, TagSetType.PilotDef);
                }
                return _tagSet;
            }
        }
        
        public string PilotDefID { get; private set; }
        public string FriendlyName { get; private set; }
        public string IconID { get; private set; }
        public string TagSetID { get; private set; }
        public int IsRonin { get; private set; }
    }

    /// <summary>
    /// Plain row holder for one difficulty entry, with the counts and pilot tag string given to the
    /// constructor; GetDynamicLanceDifficultyListByDifficulty returns these.
    /// </summary>
    public class DynamicLanceDifficulty_MDD {

        public DynamicLanceDifficulty_MDD() { }
        public DynamicLanceDifficulty_MDD(long dynamicLanceDifficultyID, long difficulty, long noUnitCount, long lightUnitCount, 
            long mediumUnitCount, long heavyUnitCount, long assaultUnitCount, string pilotTags) {
            DynamicLanceDifficultyID = dynamicLanceDifficultyID;
            Difficulty = difficulty;
            NoUnitCount = noUnitCount;
            LightUnitCount = lightUnitCount;
            MediumUnitCount = mediumUnitCount;
            HeavyUnitCount = heavyUnitCount;
            AssaultUnitCount = assaultUnitCount;
            PilotTags = pilotTags;
        }


        public long DynamicLanceDifficultyID { get; private set; }
        public long Difficulty { get; private set; }
        public long NoUnitCount { get; private set; }
        public long LightUnitCount { get; private set; }
        public long MediumUnitCount { get; private set; }
        public long HeavyUnitCount { get; private set; }
        public long AssaultUnitCount { get; private set; }
        public string PilotTags { get; private set; }
    }

    public static class UnitsAndLances_MDDExtensions {
        /// <summary>
        /// Each public overload passes its definition's own tag set field and unit type into the
        /// shared private overload; the three differ only in those two arguments.
        /// </summary>
        public static UnitDef_MDD UpdateUnitDef(this MetadataDatabase mdd, MechDef unit) {
            return UpdateUnitDef(mdd, UnitType.Mech, unit.Description.Id, unit.Description.Name, unit.Description.Icon,
                unit.Description.Details, unit.MechTags, unit.Description.Cost, unit.RequiredToSpawnCompanyTags, unit.MinAppearanceDate);
        }

        public static UnitDef_MDD UpdateUnitDef(this MetadataDatabase mdd, VehicleDef unit) {
            return UpdateUnitDef(mdd, UnitType.Vehicle, unit.Description.Id, unit.Description.Name, unit.Description.Icon,
                unit.Description.Details, unit.VehicleTags, unit.Description.Cost, unit.RequiredToSpawnCompanyTags, unit.MinAppearanceDate);
        }

        public static UnitDef_MDD UpdateUnitDef(this MetadataDatabase mdd, TurretDef unit) {
            return UpdateUnitDef(mdd, UnitType.Turret, unit.Description.Id, unit.Description.Name, unit.Description.Icon,
                unit.Description.Details, unit.TurretTags, unit.Description.Cost, unit.RequiredToSpawnCompanyTags, unit.MinAppearanceDate);
        }

        /// <summary>
        /// Order matters: GetOrCreateUnit must run first, so the row and both tag sets exist before
        /// their tags are written and the row is updated.
        /// </summary>
        private static UnitDef_MDD UpdateUnitDef(this MetadataDatabase mdd, UnitType btUnitType, string id, string friendlyName,
            string iconID, string description, TagSet tags, int cost, TagSet requiredToSpawnCompanyTags, DateTime? minAppearanceDate) {

            UnitDef_MDD unitdef = mdd.GetOrCreateUnit(id, btUnitType);
            // Converted once for the SQL parameter; Update converts the DateTime again itself for
            // the in-memory copy.
            long? minDate = MetadataDatabase.DateTimeToUnixSeconds(minAppearanceDate);

            mdd.UpdateTagSet(unitdef.TagSetID, tags);
            mdd.UpdateTagSet(unitdef.RequiredToSpawnCompanyTagSetID, requiredToSpawnCompanyTags);
            // Matches on both ID and unit type, the same key GetOrCreateUnit uses, so a row with
            // this ID under another unit type is left untouched.
            mdd.Execute("UPDATE UnitDef SET FriendlyName=@FriendlyName, IconID=@IconID, Cost=@Cost, MinAppearanceDate=@MinAppearanceDate WHERE UnitDefID=@UnitDefID AND UnitTypeID=@UnitTypeID",
                new { FriendlyName = friendlyName, IconID = iconID, Cost = cost, MinAppearanceDate = minDate, UnitDefID = id, UnitTypeID = unitdef.UnitTypeID });

            return unitdef.Update(friendlyName, iconID, cost, minAppearanceDate);

        }
        /// <summary>
        /// Matches on ID only. If rows under several unit types share the ID, the result is
        /// whichever row the query yields first; it is null when there is none.
        /// </summary>
        public static UnitDef_MDD GetUnitDefByUnitDefID(this MetadataDatabase mdd, string fileID) {
            return mdd.Query<UnitDef_MDD>("SELECT * FROM UnitDef WHERE UnitDefID=@UnitDefID", new { UnitDefID = fileID }).FirstOrDefault();
        }

        public static UnitDef_MDD GetOrCreateUnit(this MetadataDatabase mdd, string fileID, UnitType btUnitType) {

            // May insert the UnitType row as a side effect before the unit is looked up.
            long unitTypeId = mdd.GetOrCreateUnitType(btUnitType).UnitTypeID;

            UnitDef_MDD unitDef = mdd.Query<UnitDef_MDD>("SELECT * FROM UnitDef WHERE UnitDefID=@UnitDefID AND UnitTypeID=@UnitTypeID",
                new { UnitDefID = fileID, UnitTypeID = unitTypeId }).FirstOrDefault();

            if (unitDef == null) {

                // Tag set IDs carry the definition ID but not the unit type. For example, fileID
                // "mech_a" gives "Unit.mech_a" and "Unit.mech_a.RequiredToSpawnCompanyTags", so
                // the same fileID under two unit types would share tag sets.
                string tagSetID =$"Unit.{fileID}";
                string requiredTagSetID = $"{tagSetID}.RequiredToSpawnCompanyTags";

                // Both tag sets are created empty before the UnitDef row that refers to them is
                // inserted.
                mdd.GetOrCreateTagSet(tagSetID, new TagSet(), TagSetType.UnitDef);
                mdd.GetOrCreateTagSet(requiredTagSetID, new TagSet(), TagSetType.UnitDef_RequiredToSpawnCompany);

                // The new object leaves FriendlyName and IconID null while the row stores empty
                // strings; they agree only after Update runs.
                unitDef = new UnitDef_MDD(fileID, unitTypeId, tagSetID, requiredTagSetID, null);
                mdd.Execute(
                    "INSERT INTO UnitDef (UnitDefID, FriendlyName, IconID, UnitTypeID, TagSetID, Cost, RequiredToSpawnCompanyTagSetID, MinAppearanceDate)" +
                    "VALUES (@UnitDefID, '', '', @UnitTypeID, @TagSetID, 0, @RequiredToSpawnCompanyTagSetID, NULL)",
                    new {
                        UnitDefID = fileID,
                        UnitTypeID = unitTypeId,
                        TagSetID = tagSetID,
                        RequiredToSpawnCompanyTagSetID = requiredTagSetID
                    });
            }

            return unitDef;
        }

        public static UnitType_MDD GetOrCreateUnitType(this MetadataDatabase mdd, UnitType unitType) {

            // Matched by Name, like TagSetType, so the row is found only if its Name equals the
            // enum member's name.
            UnitType_MDD unitTypeTable = mdd.Query<UnitType_MDD>("SELECT * FROM UnitType WHERE Name=@Name", new { Name = unitType.ToString() }).FirstOrDefault();
            if (unitTypeTable == null) {
                unitTypeTable = new UnitType_MDD((long) unitType, unitType.ToString());
                mdd.Execute("INSERT INTO UnitType (UnitTypeID, Name) VALUES (@UnitTypeID, @Name)", new {
                    UnitTypeID = unitTypeTable.UnitTypeID,
                    Name = unitTypeTable.Name
                });
            }

            return unitTypeTable;
        }

        /// <summary>
        /// Same sequence as the unit path: get or create the row and its tag set, write the pilot's
        /// tags, update the columns, then mirror them in the returned object.
        /// </summary>
        public static PilotDef_MDD UpdatePilotDef(this MetadataDatabase mdd, PilotDef pilot) {

            PilotDef_MDD pilotDef = mdd.GetOrCreatePilotDef(pilot.Description.Id);

            mdd.UpdateTagSet(pilotDef.TagSetID, pilot.PilotTags);
            mdd.Execute("UPDATE PilotDef SET FriendlyName=@FriendlyName, IconID=@IconID, IsRonin=@IsRonin WHERE PilotDefID=@PilotDefID",
                new { FriendlyName = pilot.Description.Name, IconID = pilot.Description.Icon, IsRonin = pilot.IsRonin ? 1 : 0, PilotDefID = pilotDef.PilotDefID });

            return pilotDef.Update(pilot.Description.Name, pilot.Description.Icon, pilot.IsRonin);
        }

        public static PilotDef_MDD GetPilotDefByPilotDefID(this MetadataDatabase mdd, string pilotID) {
            return mdd.Query<PilotDef_MDD>("SELECT * FROM PilotDef WHERE PilotDefID=@PilotID",
                new { PilotID = pilotID }).FirstOrDefault();
        }

        /// <summary>
        /// With checkOwnership, the left joins keep pilots that belong to no content pack (IsOwned
        /// is NULL) or to an owned pack. They drop pilots found only in unowned packs, and a pilot
        /// matched by several content pack items comes back once per match.
        /// </summary>
        public static List<PilotDef_MDD> GetRoninPilotDefs(this MetadataDatabase mdd, bool checkOwnership) {
            string query;
            if (checkOwnership) {
                query = "SELECT p.* FROM PilotDef AS p LEFT JOIN ContentPackItem as cpi ON p.PilotDefID = cpi.ContentPackItemID LEFT JOIN ContentPack as cp ON cpi.ContentPackID = cp.ContentPackID WHERE IsRonin=1 AND(cp.IsOwned = 1 OR cp.IsOwned IS NULL)";
            }
            else {
               query = "SELECT * FROM PilotDef WHERE IsRonin=1";
            }
            return mdd.Query<PilotDef_MDD>(query, null).ToList();
        }

        public static PilotDef_MDD GetOrCreatePilotDef(this MetadataDatabase mdd, string pilotID) {
            PilotDef_MDD pilotDef = mdd.GetPilotDefByPilotDefID(pilotID);

            if (pilotDef == null) {
                // The tag set ID is "Pilot." plus the pilot ID. The row starts with an empty name
                // and icon and IsRonin 0, so a new pilot is not ronin until UpdatePilotDef sets
                // it.
                string tagSetID =$"Pilot.{pilotID}";
                mdd.GetOrCreateTagSet(tagSetID, new TagSet(),TagSetType.PilotDef);

                pilotDef = new PilotDef_MDD(pilotID, tagSetID);
                mdd.Execute(
                    "INSERT INTO PilotDef (PilotDefID, FriendlyName, IconID, TagSetID, IsRonin) VALUES (@PilotID, '', '', @TagSetID, 0)", 
                    new { PilotID = pilotID, TagSetID = tagSetID });
            }

            return pilotDef;

        }

        /// <summary>
        /// Writes the lance's tags and columns, then mirrors name, difficulty and cost into the
        /// returned object.
        /// </summary>
        public static LanceDef_MDD UpdateLanceDef(this MetadataDatabase mdd, LanceDef lance) {
            LanceDef_MDD lanceDef = mdd.GetOrCreateLanceDef(lance.Description.Id);

            mdd.UpdateTagSet(lanceDef.TagSetID, lance.LanceTags);
            mdd.Execute("UPDATE LanceDef SET FriendlyName=@FriendlyName, Difficulty=@Difficulty, Cost=@Cost WHERE LanceDefID=@LanceDefID",
                new { FriendlyName = lance.Description.Name, Difficulty = lance.Difficulty, Cost = lance.Description.Cost, LanceDefID = lanceDef.LanceDefID });

            return lanceDef.Update(lance.Description.Name, lance.Difficulty, lance.Description.Cost);
        }

        public static LanceDef_MDD GetOrCreateLanceDef(this MetadataDatabase mdd, string lanceDefID) {
            LanceDef_MDD lanceDef = mdd.Query<LanceDef_MDD>("SELECT * FROM LanceDef WHERE LanceDefID=@LanceDefID",
                new {LanceDefID = lanceDefID}).FirstOrDefault();

            if (lanceDef == null) {
                // The tag set ID is "Lance." plus the lance ID; the new row starts with an empty
                // name, difficulty 0 and cost 0.
                string tagSetID = $"Lance.{lanceDefID}";
                mdd.GetOrCreateTagSet(tagSetID, new TagSet(), TagSetType.LanceDef);

                lanceDef = new LanceDef_MDD(lanceDefID, tagSetID);
                mdd.Execute("INSERT INTO LanceDef (LanceDefID, FriendlyName, Difficulty, TagSetID, Cost) " +
                            "VALUES (@LanceDefID, '', 0, @TagSetID, 0)",
                            new { LanceDefID = lanceDefID, TagSetID = tagSetID });
            }

            return lanceDef;
        }

        public static List<DynamicLanceDifficulty_MDD> GetDynamicLanceDifficultyListByDifficulty(this MetadataDatabase mdd, long difficulty) {
            
            // Two separate queries find the range of stored difficulties, and the requested value
            // is clamped into it before the exact-match query.
            long minDifficulty = mdd.Query<long>("SELECT MIN(Difficulty) FROM DynamicLanceDifficulty", null).FirstOrDefault();
            long maxDifficulty = mdd.Query<long>("SELECT MAX(Difficulty) FROM DynamicLanceDifficulty", null).FirstOrDefault();

            if (difficulty < minDifficulty) {
                difficulty = minDifficulty;
            }

            if (difficulty > maxDifficulty) {
                difficulty = maxDifficulty;
            }

            // Exact match after clamping. With stored difficulties 1 to 10, a request of 12
            // becomes 10 and 0 becomes 1. A value inside the range with no row of its own, such as
            // 3 when only 2 and 5 exist, returns an empty list.
            return mdd.Query<DynamicLanceDifficulty_MDD>("SELECT * FROM DynamicLanceDifficulty WHERE Difficulty=@Difficulty", new { Difficulty = difficulty }).ToList();
        }
    }
}
