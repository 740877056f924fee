using System.Collections.Generic;
using System.IO;
using System.Linq;
using BattleTech;
using BattleTech.Save;
using BattleTech.UI;
using BattleTech.UI.TMProWrapper;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using ZENVORIA;

namespace Tests
{
    public class MechLabTests
    {
        // The mech bay opened from the main menu with no custom mechs or lances saved, left to load behind its curtain.
        static SkirmishMechBayPanel OpenMechBay()
        {
            var menu = FrontEnd.StartToMainMenu();
            ActiveOrDefaultSettings.ResetSavedSettings();
            menu.ReceiveButtonPress("MechBay");
            EngineLoop.RunFrames(30);
            var bay = FrontEnd.UI.GetFirstModule<SkirmishMechBayPanel>();
            Assert.True(bay.Initialized);
            Assert.False(LoadingCurtain.IsVisible);
            return bay;
        }

        static IEnumerable<string> Listed(MechBayMechStorageWidget storage) => storage.inventory.Select(i => i.MechDef.Description.Id);

        // A stock mech (the trainer unless named) picked in the bay's mech list and copied into the lab, as its Copy button does.
        static MechLabPanel CopyIntoLab(SkirmishMechBayPanel bay, string mech = "mechdef_trainer_TRN-1")
        {
            var storage = FrontEnd.Field<MechBayMechStorageWidget>(bay, "mechStorageWidget");
            ((MechBayMechUnitElement)storage.GetInventoryItem(mech)).OnButtonClicked();
            bay.OnCopyMechClicked();
            EngineLoop.RunFrames(10);
            var lab = FrontEnd.UI.GetFirstModule<MechLabPanel>();
            Assert.True(lab.Initialized);
            return lab;
        }

        internal static MechLabInventoryWidget Storage(MechLabPanel lab) => lab.GetComponentInChildren<MechLabInventoryWidget>();

        // An item that storage shows under its tab (weapons are shown first; the equipment tab shows heat sinks).
        internal static InventoryItemElement_NotListView InStorage(MechLabPanel lab, string id)
        {
            if (id.StartsWith("Gear_")) Storage(lab).SetFiltersEquipment();
            else Storage(lab).SetFiltersWeapons();
            return Storage(lab).localInventory.Single(i => i.ComponentRef.ComponentDefID == id && i.gameObject.activeInHierarchy);
        }

        internal static MechLabItemSlotElement Mounted(MechLabLocationWidget location, string id) =>
            FrontEnd.Field<List<MechLabItemSlotElement>>(location, "localInventory").Single(i => i.ComponentRef.ComponentDefID == id);

        // A pointer picking the item up, letting go over the target, and the drag ending, as the event system sends them.
        internal static void Drag(IDragHandler item, IDropHandler target)
        {
            var pointer = new PointerEventData(EventSystem.current);
            ((IBeginDragHandler)item).OnBeginDrag(pointer);
            target.OnDrop(pointer);
            ((IEndDragHandler)item).OnEndDrag(pointer);
        }

        static string[] Fitted(MechLabPanel lab) =>
            lab.CreateMechDef().Inventory.Select(r => r.ComponentDefID + "@" + r.MountedLocation).ToArray();

        static string Warning(MechLabPanel lab) => FrontEnd.Field<LocalizableText>(lab, "warningMessageText").OriginalText;

        // The text of the popup that a press opened, closed by its only button.
        static string PopupClosed()
        {
            var popup = FrontEnd.UI.GetFirstModule<GenericPopup>();
            string shown = popup.TextContent;
            FrontEnd.Click(FrontEnd.PopupButtons(popup).Single());
            EngineLoop.RunFrames(5);
            return shown;
        }

        [Fact]
        public void ACopiedMechTakesItemsWhereTheRulesAllowAndLosesThoseDraggedBackToStorage()
        {
            try
            {
                var lab = CopyIntoLab(OpenMechBay());
                Assert.Equal(new[] { "Weapon_Laser_SmallLaser@RightArm" }, Fitted(lab));
                // Storage's rows show their items' names.
                Assert.Equal("Burner Laser", InStorage(lab, "Weapon_Laser_Burner").itemName.text);
                Assert.Equal("Double Heat Sink", InStorage(lab, "Gear_HeatSink_Double").itemName.text);
                Assert.False(lab.Modified);

                // The left arm has a free energy hardpoint; the torso has room for two slots of heat sink.
                Drag(InStorage(lab, "Weapon_Laser_SmallLaser"), lab.leftArmWidget);
                Drag(InStorage(lab, "Gear_HeatSink_Double"), lab.leftTorsoWidget);
                Assert.Equal(new[] { "Weapon_Laser_SmallLaser@RightArm", "Weapon_Laser_SmallLaser@LeftArm", "Gear_HeatSink_Double@LeftTorso" }, Fitted(lab));
                Assert.True(lab.Modified);

                // The right arm's laser leaves one of its two slots free; the leg has room but no hardpoint.
                Drag(InStorage(lab, "Gear_HeatSink_Double"), lab.rightArmWidget);
                Assert.Equal("Cannot add Double Heat Sink to RIGHT ARM: Not enough free slots.", Warning(lab));
                Drag(InStorage(lab, "Weapon_Laser_SmallLaser"), lab.leftLegWidget);
                Assert.Equal("Cannot add Small Laser to LEFT LEG: There are no available Energy hardpoints.", Warning(lab));
                Assert.Equal(3, Fitted(lab).Length);
                Drag(Mounted(lab.leftTorsoWidget, "Gear_HeatSink_Double"), Storage(lab));
                Assert.Equal(new[] { "Weapon_Laser_SmallLaser@RightArm", "Weapon_Laser_SmallLaser@LeftArm" }, Fitted(lab));
                Assert.Null(lab.DragItem);
            }
            finally
            {
                FreshProcess.ClearStore();
            }
        }

        [Fact]
        public void MechBayListsStockMechsAndLancesAndSavesANamedMechThatTheLanceConfiguratorOffers()
        {
            try
            {
                var bay = OpenMechBay();
                var storage = FrontEnd.Field<MechBayMechStorageWidget>(bay, "mechStorageWidget");
                Assert.Equal(new[] { "mechdef_trainer_TRN-1", "mechdef_jumper_JMP-1" }, Listed(storage));
                // Each card shows its chassis's variant.
                Assert.Equal(new[] { "TRN-1", "JMP-1" }, storage.inventory.Select(c => FrontEnd.Field<LocalizableText>(c, "mechNickname").text));
                Assert.Equal(new[] { "lancedef_skirmish_trainer", "lancedef_skirmish_jumper" }, FrontEnd.Field<List<SkirmishLanceElement>>(bay, "lanceElements").Select(e => e.lance.Description.Id));

                // The trainer weighs 19.6 of its 20 tons: a second laser makes it overweight, and the save is refused.
                var lab = CopyIntoLab(bay);
                Drag(InStorage(lab, "Weapon_Laser_SmallLaser"), lab.leftArmWidget);
                lab.OnConfirmClicked();
                Assert.Contains("OVERWEIGHT: 'Mech weight exceeds maximum tonnage", PopupClosed());
                Drag(Mounted(lab.rightArmWidget, "Weapon_Laser_SmallLaser"), Storage(lab));

                var name = FrontEnd.Field<ZENVORIA_InputField>(lab.GetComponentInChildren<MechLabMechInfoWidget>(), "mechNickname");
                name.SetText(" ");
                lab.OnConfirmClicked();
                Assert.Equal("Your 'Mech name cannot be blank.", PopupClosed());
                Assert.Same(lab, FrontEnd.UI.GetFirstModule<MechLabPanel>());

                name.SetText("Lefty");
                lab.OnConfirmClicked();
                EngineLoop.RunFrames(5);
                Assert.Null(FrontEnd.UI.GetFirstModule<MechLabPanel>());

                // Read back from the user's settings as they were stored.
                var stored = CachedSettings.Settings.CloudSettings.customUnitsAndLances.GetValidatedMechs(bay.dataManager, out _).Single();
                Assert.Equal("Lefty", stored.Description.Name);
                Assert.Equal(new[] { "Weapon_Laser_SmallLaser@LeftArm" }, stored.Inventory.Select(r => r.ComponentDefID + "@" + r.MountedLocation));
                Assert.Equal(10f, stored.Head.AssignedArmor);
                Assert.Equal(new[] { "mechdef_trainer_TRN-1", stored.Description.Id, "mechdef_jumper_JMP-1" }, Listed(storage));

                // The stock Jumper's copy, confirmed as it is, is saved too: the stock mech is within its tonnage.
                CopyIntoLab(bay, "mechdef_jumper_JMP-1").OnConfirmClicked();
                EngineLoop.RunFrames(5);
                Assert.Null(FrontEnd.UI.GetFirstModule<MechLabPanel>());
                Assert.Equal(2, CachedSettings.Settings.CloudSettings.customUnitsAndLances.GetValidatedMechs(bay.dataManager, out _).Count);

                // A lance of the named mech, then the trainer's and the Jumper's copies, saved.
                bay.OnNewLanceClicked();
                EngineLoop.RunFrames(10);
                var configurator = FrontEnd.UI.GetFirstModule<LanceConfiguratorPanel>();
                configurator.OnButtonDoubleClicked(configurator.pilotListWidget.GetPilot("pilot_skirmish_lead"));
                configurator.OnButtonDoubleClicked(configurator.mechListWidget.GetInventoryItem(stored.Description.Id));
                FrontEnd.Enter();
                EngineLoop.RunFrames(10);
                foreach (var mech in new[] { "mechdef_trainer_TRN-1", "mechdef_jumper_JMP-1" })
                {
                    CopyIntoLab(bay, mech).OnConfirmClicked();
                    EngineLoop.RunFrames(5);
                }
                var mechs = Listed(storage).ToArray();
                Assert.Equal(6, mechs.Length);

                // Quit → YES writes the player's prefs, the settings' cache among them (past 64K characters): the next start
                // shows no first launch's message and keeps the quality, with the mechs and the lance listed.
                FrontEnd.RunUntilSaved();
                bay.OnBackClicked();
                int quality = QualitySettings.GetQualityLevel();
                FrontEnd.UI.GetFirstModule<MainMenu>().ReceiveButtonPress("Quit");
                FrontEnd.Click(FrontEnd.PopupButtons()[1]);
                FrontEnd.StartToMainMenu(again: true).ReceiveButtonPress("MechBay");
                Assert.False(FrontEnd.FirstLaunchShown);
                Assert.Equal(quality, QualitySettings.GetQualityLevel());
                EngineLoop.RunFrames(30);
                bay = FrontEnd.UI.GetFirstModule<SkirmishMechBayPanel>();
                Assert.Equal(mechs, Listed(FrontEnd.Field<MechBayMechStorageWidget>(bay, "mechStorageWidget")));
                Assert.Contains("Custom Lance", FrontEnd.Field<List<SkirmishLanceElement>>(bay, "lanceElements").Select(e => e.lance.Description.Name));
            }
            finally
            {
                ActiveOrDefaultSettings.ResetSavedSettings();
                FreshProcess.ClearStore();
                FreshProcess.ClearQuit();
            }
        }

        [Fact]
        public void DevMechLabWritesTheEditedMechUnderDevMechLabDefs()
        {
            try
            {
                var menu = FrontEnd.StartToMainMenu();
                var written = Path.Combine(Application.persistentDataPath, "DevMechLabDefs", "mechdef_Trainer TRN-1.json");
                File.Delete(written);
                menu.ReceiveButtonPress("Dev_MechLab");
                EngineLoop.RunFrames(30);
                var selector = FrontEnd.UI.GetFirstModule<DebugMechSelectorElement>();
                var list = FrontEnd.Field<MechBayMechStorageWidget>(selector, "mechSelectionWidget");
                ((MechBayMechUnitElement)list.GetInventoryItem("mechdef_trainer_TRN-1")).OnButtonClicked();
                selector.OnSelectMechClicked();
                EngineLoop.RunFrames(10);
                var lab = FrontEnd.UI.GetFirstModule<MechLabPanel>();
                Drag(Mounted(lab.rightArmWidget, "Weapon_Laser_SmallLaser"), Storage(lab));
                Drag(InStorage(lab, "Weapon_Laser_SmallLaser"), lab.leftArmWidget);
                lab.OnConfirmClicked();
                EngineLoop.RunFrames(5);

                var mech = new MechDef();
                mech.FromJSON(File.ReadAllText(written));
                Assert.Equal(new[] { "Weapon_Laser_SmallLaser@LeftArm" }, mech.Inventory.Select(r => r.ComponentDefID + "@" + r.MountedLocation));
                Assert.Equal(10f, mech.Head.AssignedArmor);
            }
            finally
            {
                FreshProcess.ClearStore();
            }
        }
    }
}
