using System.Linq;
using BattleTech;
using BattleTech.UI;
using Xunit;

namespace Tests
{
    /// <summary>The sim game's mech lab work orders: what their tasks do to a mech as the techs' days pay for them.</summary>
    public class WorkOrderTests : System.IDisposable
    {
        public void Dispose() => SimGameFront.Leave();

        /// <summary>The mech bay through the left nav, its mech lab opened on the selected (first) mech and loaded.</summary>
        internal static (MechBayPanel, MechLabPanel) OpenMechLab()
        {
            SimGameFront.GoTo(DropshipLocation.MECH_BAY, DropshipMenuType.MechBay);
            var bay = SimGameFront.Screen<MechBayPanel>();
            bay.OnMechLabClicked();
            FrontEnd.RunUntil(() => bay.mechLab.Initialized);
            return (bay, bay.mechLab);
        }

        [Fact]
        public void ARefitAndARepairMadeInTheSimsMechLabArePaidForAsAWorkOrderThatChangesTheMechAsTheTechsWorkOnIt()
        {
            var sim = SimGameFront.NewCareer();
            var mech = sim.ActiveMechs[0];
            var arm = mech.GetLocationLoadoutDef(ChassisLocations.LeftArm);
            // The mech came back from a contract with its left arm's structure at 3 of 8.
            arm.CurrentInternalStructure = 3;
            int funds = sim.Funds;
            var (bay, lab) = OpenMechLab();
            // The bay shows its three rows of bays, the trainer's card in the first named by its variant.
            var rows = bay.GetComponentsInChildren<MechBayRowWidget>(true);
            Assert.Equal(new[] { "Bay 1", "Bay 2", "Bay 3" }, rows.Select(r => FrontEnd.Field<BattleTech.UI.TMProWrapper.LocalizableText>(r, "bayLabel").text));
            Assert.Equal("TRN-1", FrontEnd.Field<BattleTech.UI.TMProWrapper.LocalizableText>(rows[0].MechList[0], "mechNickname").text);

            // Repair all (5 structure: 5 tech points, 500) and the laser moved to the left arm (50 tech points, 1,000),
            // confirmed on the lab's receipt.
            lab.OnRepairAll();
            MechLabTests.Drag(MechLabTests.Mounted(lab.rightArmWidget, "Weapon_Laser_SmallLaser"), lab.leftArmWidget);
            lab.OnConfirmClicked();
            // Each row of the receipt says what its task does, the costliest first.
            var receipt = SimGameFront.Screen<MechLabWorkReceiptWidget>();
            string Shown(TaskDetailsElement row, string text) => FrontEnd.Field<BattleTech.UI.TMProWrapper.LocalizableText>(row, text).text.Trim();
            Assert.Equal(new[] { ("Install", "Small Laser, LEFT ARM"), ("Repair structure", "LEFT ARM") },
                FrontEnd.Field<UnityEngine.RectTransform>(receipt, "listParent").GetComponentsInChildren<TaskDetailsElement>().Select(r => (Shown(r, "workTitleText"), Shown(r, "workDetailsText"))));
            receipt.OnConfirm();

            Assert.Null(bay.mechLab);
            Assert.Equal(funds - 1500, sim.Funds);
            var order = Assert.IsType<WorkOrderEntry_MechLab>(Assert.Single(sim.MechLabQueue));
            Assert.Same(order, sim.GetWorkOrderEntryForMech(mech));
            Assert.Equal(3, arm.CurrentInternalStructure);
            Assert.Equal(new[] { "Weapon_Laser_SmallLaser@RightArm" }, Fitted(mech));

            SimGameFront.RunDays(sim, 1);
            Assert.Equal(8, arm.CurrentInternalStructure);
            Assert.Equal(new[] { "Weapon_Laser_SmallLaser@LeftArm" }, Fitted(mech));
            Assert.Empty(sim.MechLabQueue);
            SimGameFront.AssertNoFaults();
        }

        [Fact]
        public void ARefusedDropAndRepeatedArmorClicksAreChargedForWhatTheyChangeAndTheOrderShowsOnTheTimeline()
        {
            var sim = SimGameFront.NewCareer();
            int Lasers() => sim.GetItemCount("Weapon_Laser_SmallLaser", typeof(WeaponDef), SimGameState.ItemCountType.ALL);
            // A laser bought in the system store is in storage.
            SimGameFront.GoTo(DropshipLocation.SHOP, DropshipMenuType.Shop);
            SimGameFront.Buy();
            Assert.Equal(1, Lasers());
            int funds = sim.Funds;
            var (bay, lab) = OpenMechLab();

            // The stored laser dropped on the left leg, which has no energy hardpoint: refused, so the receipt (cancelled)
            // says that no tasks are scheduled.
            MechLabTests.Drag(MechLabTests.InStorage(lab, "Weapon_Laser_SmallLaser"), lab.leftLegWidget);
            lab.OnConfirmClicked();
            var receipt = SimGameFront.Screen<MechLabWorkReceiptWidget>();
            var noWork = FrontEnd.Field<BattleTech.UI.TMProWrapper.LocalizableText>(receipt, "noWorkText");
            Assert.True(noWork.gameObject.activeInHierarchy && noWork.text == "NO TASKS SCHEDULED");
            receipt.OnCancel();
            // Then the head's front armor taken down by two clicks of 5: 10 points, at 50 each and a tech point each; the
            // receipt with its row no longer says so.
            lab.headWidget.OnFrontArmorSubtract();
            lab.headWidget.OnFrontArmorSubtract();
            lab.OnConfirmClicked();
            receipt = SimGameFront.Screen<MechLabWorkReceiptWidget>();
            Assert.False(FrontEnd.Field<BattleTech.UI.TMProWrapper.LocalizableText>(receipt, "noWorkText").gameObject.activeInHierarchy);
            receipt.OnConfirm();

            Assert.Equal(funds - 500, sim.Funds);
            var order = Assert.IsType<WorkOrderEntry_MechLab>(Assert.Single(sim.MechLabQueue));
            var armor = Assert.IsType<WorkOrderEntry_ModifyMechArmor>(Assert.Single(order.SubEntries));
            Assert.Equal((10, 0), (armor.GetCost(), armor.DesiredFrontArmor));
            // The timeline lists the order under way.
            var timeline = SimGameFront.Screen<TaskTimelineWidget>();
            Assert.NotNull(timeline.GetEntry(order));
            Assert.Equal("Timeline (1)", FrontEnd.Field<BattleTech.UI.TMProWrapper.LocalizableText>(timeline, "Header").text);

            SimGameFront.RunDays(sim, 1);
            Assert.Equal(0f, sim.ActiveMechs[0].Head.CurrentArmor);
            Assert.Equal(1, Lasers());
            Assert.Null(timeline.GetEntry(order));
            SimGameFront.AssertNoFaults();
        }

        [Fact]
        public void ArmorStrippedInTheSimsMechLabComesOffFreeOfCharge()
        {
            var sim = SimGameFront.NewCareer();
            int funds = sim.Funds;
            var (bay, lab) = OpenMechLab();
            lab.OnStripArmor();
            lab.OnConfirmClicked();
            SimGameFront.Screen<MechLabWorkReceiptWidget>().OnConfirm();

            Assert.Equal(funds, sim.Funds);
            SimGameFront.RunDays(sim, 1);
            var mech = sim.ActiveMechs[0];
            Assert.Equal((0f, 0f, 0f), (mech.Head.CurrentArmor, mech.CenterTorso.CurrentArmor, mech.CenterTorso.CurrentRearArmor));
            SimGameFront.AssertNoFaults();
        }

        [Fact]
        public void MaxArmorOnAMechWithoutArmorIsOrderedAndChargedForTheArmorItPutsOnAndLeavesTheMechFullyArmored()
        {
            // The mech's armor taken off by a Strip Armor order, done in a day.
            var sim = SimGameFront.NewCareer();
            var (bay, lab) = OpenMechLab();
            lab.OnStripArmor();
            lab.OnConfirmClicked();
            SimGameFront.Screen<MechLabWorkReceiptWidget>().OnConfirm();
            SimGameFront.RunDays(sim, 1);
            int funds = sim.Funds;

            // Max Armor gives each of the eight locations its 10 points: 80 points, at 50 each and a tech point each.
            (bay, lab) = OpenMechLab();
            lab.OnMaxArmor();
            lab.OnConfirmClicked();
            SimGameFront.Screen<MechLabWorkReceiptWidget>().OnConfirm();
            Assert.Equal(funds - 4000, sim.Funds);
            Assert.Equal(8, Assert.Single(sim.MechLabQueue).SubEntries.OfType<WorkOrderEntry_ModifyMechArmor>().Count());

            SimGameFront.RunDays(sim, 1);
            Assert.All(SimGameTests.Damage(sim.ActiveMechs[0]), d => Assert.Equal((10f, 8f), d));
            Assert.Empty(sim.MechLabQueue);
            SimGameFront.AssertNoFaults();
        }

        [Fact]
        public void AStoredChassisDraggedOntoAFreeBayIsReadiedThereOverTheDaysItTakes()
        {
            var sim = SimGameFront.NewCareer();
            // A chassis in storage.
            sim.AddItemStat("chassisdef_trainer_TRN-1", typeof(MechDef), false);
            SimGameFront.GoTo(DropshipLocation.MECH_BAY, DropshipMenuType.MechBay);
            var bay = SimGameFront.Screen<MechBayPanel>();

            var card = bay.GetComponentsInChildren<MechBayChassisUnitElement>().Single();
            Assert.Equal("chassisdef_trainer_TRN-1", card.ChassisDef.Description.Id);
            MechLabTests.Drag(card, bay.GetComponentsInChildren<MechBayDragDropSlot>().First(s => s.BaySlot == 1));

            Assert.Equal(0, sim.GetItemCount("chassisdef_trainer_TRN-1", typeof(MechDef), SimGameState.ItemCountType.ALL));
            var order = Assert.IsType<WorkOrderEntry_ReadyMech>(Assert.Single(sim.MechLabQueue));
            Assert.Same(order.Mech, sim.ReadyingMechs[1]);
            // The readying time's 200 tech points take two days, which its row on the timeline counts down.
            var row = SimGameFront.Screen<TaskTimelineWidget>().GetEntry(order);
            string Days() => FrontEnd.Field<BattleTech.UI.TMProWrapper.LocalizableText>(row, "daysText").text;
            Assert.Equal("2 Days", Days());
            SimGameFront.RunDays(sim, 1);
            Assert.False(sim.ActiveMechs.ContainsKey(1));
            Assert.Equal("1 Day", Days());
            SimGameFront.RunDays(sim, 1);
            Assert.Same(order.Mech, sim.ActiveMechs[1]);
            Assert.Empty(sim.MechLabQueue);
            SimGameFront.AssertNoFaults();
        }

        [Fact]
        public void AWholeMechsSalvagedPartsAreListedCompleteInStorageAndReadiedOntoAFreeBayFromThem()
        {
            // The career contract won: the enemy, taken out through its pilot, leaves three parts of its trainer.
            var sim = SimGameFront.NewCareer();
            SimGameFront.TakeContract(sim);
            SkirmishCombat.DestroyTheEnemy();
            SimGameFront.ReturnFromContract(sim);
            Assert.Equal(3, sim.GetItemCount("mechdef_trainer_TRN-1", "MECHPART", SimGameState.ItemCountType.ALL));

            // Storage lists the trainer complete (3 of 3), and its card dragged onto a free bay readies it from the parts.
            SimGameFront.GoTo(DropshipLocation.MECH_BAY, DropshipMenuType.MechBay);
            var bay = SimGameFront.Screen<MechBayPanel>();
            var card = bay.GetComponentsInChildren<MechBayChassisUnitElement>().Single();
            Assert.Equal(("chassisdef_trainer_TRN-1", 3, 3, true), (card.ChassisDef.Description.Id, card.PartsCount, card.PartsMax, card.AllowDrag));
            MechLabTests.Drag(card, bay.GetComponentsInChildren<MechBayDragDropSlot>().First(s => s.BaySlot == 1));
            Assert.Equal(0, sim.GetItemCount("mechdef_trainer_TRN-1", "MECHPART", SimGameState.ItemCountType.ALL));
            var order = Assert.IsType<WorkOrderEntry_ReadyMech>(Assert.Single(sim.MechLabQueue));
            SimGameFront.RunDays(sim, 2);
            Assert.Same(order.Mech, sim.ActiveMechs[1]);
            SimGameFront.AssertNoFaults();
        }

        /// <summary>The upgrade's pip on the engineering screen clicked, and its window's confirm button; the name, cost and days that the window showed.</summary>
        static string[] Buy(string upgrade)
        {
            var screen = SimGameFront.Screen<SGEngineeringScreen>();
            screen.GetComponentsInChildren<SGEngineeringShipUpgradePip>(true).Single(p => p.UpgradeModule.Description.Id == upgrade).OnClick();
            var window = SimGameFront.Screen<SGShipModuleUpgradeViewPopulator>();
            var shown = new[] { "NameFields", "PurchaseCostFields", "TechCostFields" }
                .Select(texts => FrontEnd.Field<System.Collections.Generic.List<BattleTech.UI.TMProWrapper.LocalizableText>>(window, texts).Single().text).ToArray();
            FrontEnd.Click(FrontEnd.Field<System.Collections.Generic.List<ZENVORIAButton>>(window, "ConfirmButtons")[0]);
            UnityEngine.EngineLoop.RunFrames(5);
            return shown;
        }

        [Fact]
        public void AShipUpgradeOnTheEngineeringScreenIsRefusedWithoutTheFundsAndOtherwiseBoughtAndBuiltOverTheDaysItCosts()
        {
            var sim = SimGameFront.NewCareer();
            SimGameFront.GoTo(DropshipLocation.ENGINEERING, DropshipMenuType.ShipUpgrade);

            // The tech bench costs 100,000: the funds must be above it.
            sim.AddFunds(100000 - sim.Funds);
            Assert.Equal(new[] { "Tech Bench", "¢100,000", "2 Days" }, Buy("argoUpgrade_techBench"));
            var popup = SimGameFront.Screen<GenericPopup>();
            Assert.Equal("INSUFFICIENT FUNDS", FrontEnd.Field<BattleTech.UI.TMProWrapper.LocalizableText>(popup, "_titleText").text);
            Assert.Equal(100000, sim.Funds);
            Assert.Null(sim.CurrentUpgradeEntry);
            popup.Pool(false);

            sim.AddFunds(1);
            Buy("argoUpgrade_techBench");
            Assert.Equal(1, sim.Funds);
            Assert.Equal("argoUpgrade_techBench", sim.CurrentUpgradeEntry.upgradeID);
            Assert.NotNull(SimGameFront.Screen<TaskTimelineWidget>().GetEntry(sim.CurrentUpgradeEntry));
            SimGameFront.Screen<PauseNotification>().ReceiveButtonPress("Continue");
            // Its 200 tech points take two days at 100 a day; then the techs work at 150 a day.
            SimGameFront.RunDays(sim, 1);
            Assert.Equal(100, sim.MechTechSkill);
            SimGameFront.RunDays(sim, 1);
            Assert.Equal(150, sim.MechTechSkill);
            Assert.True(sim.HasShipUpgrade("argoUpgrade_techBench"));
            SimGameFront.AssertNoFaults();
        }

        static string[] Fitted(MechDef mech) => mech.Inventory.Select(c => c.ComponentDefID + "@" + c.MountedLocation).ToArray();

        [Fact]
        public void AMechLabOrdersTasksChangeTheMechOnlyOnceTheirTechPointsArePaidAndTheOrderLeavesTheQueueWhenAllAre()
        {
            var sim = SimGameFront.NewCareer();
            var mech = sim.ActiveMechs[0];
            var laser = mech.Inventory.Single();
            var arm = mech.GetLocationLoadoutDef(ChassisLocations.LeftArm);
            arm.CurrentInternalStructure = 3;
            laser.DamageLevel = ComponentDamageLevel.Penalized;
            // As the lab builds it: the arm's structure repaired (5 points), the laser moved from the right arm to the
            // left (50) and a repair of the laser (50), 105 tech points against the techs' 100 a day.
            var order = new WorkOrderEntry_MechLab(WorkOrderType.MechLabGeneric, "MechLab-BaseWorkOrder", "Modify", mech.GUID, 0);
            order.AddSubEntry(sim.CreateMechRepairWorkOrder(mech.GUID, ChassisLocations.LeftArm, 5));
            order.AddSubEntry(sim.CreateComponentInstallWorkOrder(mech.GUID, laser, ChassisLocations.LeftArm, ChassisLocations.RightArm));
            order.AddSubEntry(sim.CreateComponentRepairWorkOrder(laser, true));
            sim.MechLabQueue.Add(order);

            SimGameFront.RunDays(sim, 1);
            Assert.Equal(8, arm.CurrentInternalStructure);
            Assert.Equal(new[] { "Weapon_Laser_SmallLaser@LeftArm" }, Fitted(mech));
            Assert.Equal(ComponentDamageLevel.Penalized, mech.Inventory.Single().DamageLevel);
            Assert.Same(order, Assert.Single(sim.MechLabQueue));

            SimGameFront.RunDays(sim, 1);
            Assert.Equal(ComponentDamageLevel.Functional, mech.Inventory.Single().DamageLevel);
            Assert.Empty(sim.MechLabQueue);
        }
    }
}
