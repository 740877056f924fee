using System.Linq;
using System.Reflection;
using BattleTech;
using BattleTech.UI;
using BattleTech.UI.TMProWrapper;
using Host;
using Steamworks;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using ZENVORIA;

namespace Tests
{
    public class MechLabTests
    {
        // The program started with the store owning the game, then the mech lab opened for the trainer as the skirmish
        // mech bay's edit button opens it, and left to load behind its curtain.
        static MechLabPanel OpenMechLab()
        {
            EngineLoop.Reset();
            Main.ShuttingDown = false;
            SteamAPI.SimulateRunningClient(637090);
            try
            {
                MainScene.Load();
                MainScene.Run(120, realTime: false);
            }
            finally
            {
                FreshProcess.ClearStore();
            }
            int failures = EngineLoop.ExceptionCount;
            var dataManager = UnityGameInstance.BattleTechGame.DataManager;
            MechDef trainer = null;
            var request = dataManager.CreateLoadRequest(null, false);
            request.AddLoadRequest<MechDef>(BattleTechResourceType.MechDef, "mechdef_trainer_TRN-1", (id, def) => trainer = def);
            request.ProcessRequests();
            EngineLoop.RunFrames(5);

            var lab = LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<MechLabPanel>("", true);
            lab.SetData(trainer, dataManager, null, null, false);
            EngineLoop.RunFrames(10);
            Assert.True(EngineLoop.ExceptionCount == failures, EngineLoop.LastException?.ToString());
            Assert.True(lab.Initialized);
            Assert.False(LoadingCurtain.IsVisible);
            return lab;
        }

        static InventoryItemElement_NotListView InStorage(MechLabPanel lab, string id) =>
            lab.GetComponentInChildren<MechLabInventoryWidget>().localInventory.Single(i => i.ComponentRef.ComponentDefID == id);

        // A pointer picking the item up in storage, letting go over the location, and the drag ending, as the event system
        // sends them.
        static void Drag(InventoryItemElement_NotListView item, MechLabLocationWidget location)
        {
            var pointer = new PointerEventData(EventSystem.current);
            item.OnBeginDrag(pointer);
            location.OnDrop(pointer);
            item.OnEndDrag(pointer);
        }

        static string[] Fitted(MechLabPanel lab) =>
            lab.CreateMechDef().Inventory.Select(r => r.ComponentDefID + "@" + r.MountedLocation).ToArray();

        [Fact]
        public void ALaserDraggedFromStorageOntoAnArmWithAFreeEnergyHardpointIsFittedThere()
        {
            var lab = OpenMechLab();
            Assert.Equal(new[] { "Weapon_Laser_SmallLaser@RightArm" }, Fitted(lab));
            Assert.False(lab.Modified);

            Drag(InStorage(lab, "Weapon_Laser_SmallLaser"), lab.leftArmWidget);

            Assert.Equal(new[] { "Weapon_Laser_SmallLaser@RightArm", "Weapon_Laser_SmallLaser@LeftArm" }, Fitted(lab));
            Assert.True(lab.Modified);
            Assert.Null(lab.DragItem);
        }

        [Fact]
        public void ADropIsRefusedWithTheRuleItBreaksAndTheMechKeepsItsLoadout()
        {
            var lab = OpenMechLab();
            var warning = (LocalizableText)typeof(MechLabPanel).GetField("warningMessageText", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(lab);

            // Two slots of heat sink; the right arm's laser leaves one of its two free.
            Drag(InStorage(lab, "Gear_HeatSink_Double"), lab.rightArmWidget);
            Assert.Contains("Cannot add Double Heat Sink", warning.OriginalText);
            Assert.Contains("Not enough free slots.", warning.OriginalText);
            Assert.Equal(new[] { "Weapon_Laser_SmallLaser@RightArm" }, Fitted(lab));

            // The leg has room but no hardpoint for a weapon.
            Drag(InStorage(lab, "Weapon_Laser_SmallLaser"), lab.leftLegWidget);
            Assert.Contains("There are no available Energy hardpoints.", warning.OriginalText);
            Assert.Equal(new[] { "Weapon_Laser_SmallLaser@RightArm" }, Fitted(lab));

            Assert.False(lab.Modified);
            Assert.Null(lab.DragItem);
            // The refused items are still there to drag.
            Assert.NotNull(InStorage(lab, "Gear_HeatSink_Double"));
        }
    }
}
