using System.Collections.Generic;
using BattleTech;
using BattleTech.Rendering;
using BattleTech.Save;
using BattleTech.Save.Core;
using BattleTech.Serialization;
using ZENVORIA.Collections;
using ZENVORIA.FSM;
using ZENVORIA.Util;
using Xunit;

namespace Tests
{
    public class SaveTests
    {
        enum Phase { Idle, Moving, Firing, Done }

        [Fact]
        public void StateMachineSavedThroughSerializationStreamLoadsBackItsStates()
        {
            var machine = new BasicMachine(typeof(Phase));
            machine.SetState((int)Phase.Moving);
            machine.SetState((int)Phase.Firing);
            var bytes = new byte[machine.Size()];
            machine.Save(new SerializationStream(bytes));

            var loaded = new BasicMachine(typeof(Phase));
            loaded.Load(new SerializationStream(bytes));

            Assert.Equal((int)Phase.Firing, loaded.GetActiveState());
            Assert.Equal((int)Phase.Moving, loaded.GetPreviousState());
        }

        [Fact]
        public void VehicleChassisSavedThroughSerializationStreamLoadsBackItsRadius()
        {
            VehicleChassisDef Chassis(float radius) => new VehicleChassisDef(new DescriptionDef("chassis_ap", "Vehicle", "", "", 0, 0f, false, "", "", ""),
                "vehicle_ap", "ap", 20f, WeightClass.LIGHT, 0, 5, 2, VehicleMovementType.Wheeled, 1f, 1f, 1f, 1f, radius, new VehicleLocationDef[0]);
            var chassis = Chassis(6.5f);
            var bytes = new byte[chassis.Size()];
            chassis.Save(new SerializationStream(bytes));

            var loaded = Chassis(0f);
            loaded.Load(new SerializationStream(bytes));

            Assert.Equal(6.5f, loaded.Radius);
        }

        [Fact]
        public void OrderBoxSavedThroughSerializationStreamLoadsBackTheOrderAssignedToIt()
        {
            var box = new AIOrderBox { CargoVTwo = new TaggedUnitTargetPriorityAIOrder(new TagSet(new[] { "unit_lance" }), 3, true) };
            var bytes = new byte[box.Size()];
            box.Save(new SerializationStream(bytes));

            var loaded = new AIOrderBox();
            loaded.Load(new SerializationStream(bytes));

            var order = Assert.IsType<TaggedUnitTargetPriorityAIOrder>(loaded.CargoVTwo);
            Assert.Equal((true, 3, true), (order.TargetTagSet.Contains("unit_lance"), order.Priority, order.MustMatchAllTags));
        }

        [Fact]
        public void TargetPriorityOrderSavedThroughSerializationStreamKeepsItsTarget()
        {
            var order = new UnitTargetPriorityAIOrder(new Mech { GUID = "unit_7" }, 3);
            var bytes = new byte[order.Size()];
            order.Save(new SerializationStream(bytes));

            var loaded = new UnitTargetPriorityAIOrder();
            loaded.Load(new SerializationStream(bytes));

            Assert.Equal(("unit_7", 3), (loaded.TargetUnitGUID, loaded.Priority));
        }

        [Fact]
        public void UserSettingsWrittenAsSaveBlockReadBackEqualThroughTheirDataContracts()
        {
            var settings = new LocalUserSettings { resolution = "1280x720", gamma = 0.25f, windowed = true, monitorNumber = "TWO",
                advancedSettings = new AdvancedGraphicsSettings { ShadowQuality = 3, TextureQuality = 0 },
                loadedMods = new Dictionary<string, bool> { { "modA", true }, { "modB", false } } };
            Serializer.PrepareSerializer(); // as UnityGameInstance.Awake does before any save
            var block = new SaveBlock<LocalUserSettings>(SerializationTarget.SaveGame);

            var loaded = block.GetSaveData(block.ToBlockBytes(settings));

            Assert.Equal(("1280x720", 0.25f, true, "TWO"), (loaded.resolution, loaded.gamma, loaded.windowed, loaded.monitorNumber));
            Assert.Equal((3, 0), (loaded.advancedSettings.ShadowQuality, loaded.advancedSettings.TextureQuality));
            Assert.Equal(settings.loadedMods, loaded.loadedMods);
        }

        [Fact]
        public void SaveBlockRefusesABlockOfAnotherTypeAndTamperedData()
        {
            Serializer.PrepareSerializer();
            var bytes = new SaveBlock<LocalUserSettings>(SerializationTarget.SaveGame).ToBlockBytes(new LocalUserSettings());

            var wrongType = Assert.Throws<SaveBlockException>(() => new SaveBlock<CloudUserSettings>(SerializationTarget.SaveGame).GetSaveData(bytes));
            bytes[bytes.Length - 1] ^= 0xFF;
            var tampered = Assert.Throws<SaveBlockException>(() => new SaveBlock<LocalUserSettings>(SerializationTarget.SaveGame).GetSaveData(bytes));

            Assert.Equal(SaveBlockError.INVALID_TYPE, wrongType.BlockError);
            Assert.Equal(SaveBlockError.CORRUPT_FILE, tampered.BlockError);
        }
    }
}
