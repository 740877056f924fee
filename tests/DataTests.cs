using System;
using System.Collections.Generic;
using System.IO;
using BattleTech;
using BattleTech.Data;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class DataTests
    {
        public DataTests() => EngineLoop.Reset();

        // Requests one resource as the game does and runs frames until the request is done; returns its failures.
        static List<VersionManifestEntry> Load<T>(DataManager dm, BattleTechResourceType type, string id, Action<string, T> loaded)
        {
            List<VersionManifestEntry> failed = null;
            LoadRequest request = dm.CreateLoadRequest(r => failed = r.FailedRequests);
            request.AddLoadRequest(type, id, loaded);
            request.ProcessRequests(10u);
            for (int i = 0; i < 20 && failed == null; i++) { EngineLoop.RunFrame(); dm.Update(0.1f); }
            return failed;
        }

        [Fact]
        public void MechDefLoadsWithItsChassisAndWeaponsThroughTheGamesDataManager()
        {
            var go = new GameObject("UnityGameInstance");
            go.AddComponent<OnGameShutdown>();
            go.AddComponent<UnityGameInstance>();
            EngineLoop.RunFrames(5);
            Assert.True(UnityGameInstance.BattleTechGame != null, EngineLoop.LastException?.ToString());
            DataManager dm = UnityGameInstance.BattleTechGame.DataManager;

            MechDef mech = null;
            Assert.Empty(Load<MechDef>(dm, BattleTechResourceType.MechDef, "mechdef_trainer_TRN-1", (id, def) => mech = def));

            Assert.Equal("chassisdef_trainer_TRN-1", mech.Chassis.Description.Id);
            Assert.Equal(20f, mech.Chassis.Tonnage);
            Assert.Equal(120f, mech.Chassis.MovementCapDef.MaxWalkDistance);
            Assert.Equal(0.5f, mech.Chassis.PathingCapDef.MaxGrade);
            Assert.Equal("hardpointdatadef_trainer", mech.Chassis.HardpointDataDef.ID);
            WeaponDef laser = Assert.IsType<WeaponDef>(mech.Inventory[0].Def);
            Assert.Equal(25f, laser.Damage);
            Assert.True(laser.AmmoCategoryValue.Is_NotSet);
            Assert.Equal(10f, mech.RightLeg.AssignedArmor);
            Assert.Equal(8f, mech.GetChassisLocationDef(ChassisLocations.RightLeg).InternalStructure);
            Assert.True(mech.DependenciesLoaded(10u));
        }

        [Fact]
        public void MissingAndMalformedDefsFailTheRequestAndStayUnloaded()
        {
            var dm = new DataManager(new MessageCenter());
            string broken = Path.Combine(Path.GetTempPath(), "mechdef_broken.json");
            File.WriteAllText(broken, "{ \"Description\": { \"Id\": ");
            var addendum = new VersionManifestAddendum("DataTests");
            addendum.AddOrUpdate("mechdef_broken", broken, "MechDef", DateTime.Now);
            dm.ResourceLocator.ApplyAddendum(addendum);

            foreach (string id in new[] { "mechdef_nowhere", "mechdef_broken" })
            {
                bool called = false;
                VersionManifestEntry failed = Assert.Single(Load<MechDef>(dm, BattleTechResourceType.MechDef, id, (i, def) => called = true));
                Assert.Equal(id, failed.Id);
                Assert.False(called);
                Assert.False(dm.Exists(BattleTechResourceType.MechDef, id));
            }
        }

        [Fact]
        public void RebuildAppliesEachMigrationInItsSlotWhenTheNumbersLeaveAGapOrStartAtZero()
        {
            string dir = Path.Combine(Path.GetTempPath(), "DataTests_schema_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "baseline.sql"), "CREATE TABLE SchemaUpdate (SchemaUpdateID TEXT, Slot INTEGER, IsDrop TEXT, Name TEXT);");
            File.WriteAllText(Path.Combine(dir, "schema0_none.sql"), "CREATE TABLE NoSlot (x INTEGER);");
            File.WriteAllText(Path.Combine(dir, "schema2_second.sql"), "CREATE TABLE Second (x INTEGER);");
            string db = Path.Combine(dir, "mddb.sqlite");
            var sqlDB = new ZENVORIA.Data.FileBackedSQLiteDB(ZENVORIA.Logging.Logger.GetLogger("DataTests"), db, Path.Combine(dir, "baseline.sql"), dir);

            sqlDB.Rebuild(false);

            using (var connection = new Mono.Data.Sqlite.SqliteConnection("URI=file:" + db))
            {
                connection.Open();
                Assert.Equal(new[] { "1 second" }, Dapper.SqlMapper.Query<string>(connection, "SELECT Slot || ' ' || Name FROM SchemaUpdate"));
                Assert.Equal(0L, Dapper.SqlMapper.ExecuteScalar<long>(connection, "SELECT COUNT(*) FROM Second"));
            }
        }

        [Fact]
        public void AmmoCategoryQueriesReadTheShippedMetadataDatabase()
        {
            AmmoCategory_MDD notSet = MetadataDatabase.Instance.SelectAmmoCategoryByID(0);
            Assert.Equal("NotSet", notSet.Name);
            Assert.False(notSet.UsesInternalAmmo);
            Assert.Null(MetadataDatabase.Instance.SelectAmmoCategoryByID(999));
            Assert.Contains(MetadataDatabase.Instance.SelectAllAmmoCategories(), row => row.AmmoCategoryID == 0);
        }
    }
}
