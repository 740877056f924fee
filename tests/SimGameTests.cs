using System;
using System.Collections.Generic;
using System.Linq;
using BattleTech;
using BattleTech.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class SimGameTests : IDisposable
    {
        public void Dispose() => SimGameFront.Leave();

        [Fact]
        public void CareerNewAndCampaignNewReachTheDifficultyChoiceAndStartASimGameWithItsSceneRoomsAndCharacterCreation()
        {
            foreach (var (start, mode) in new (Func<SimGameState>, SimGameState.SimGameType)[] { (() => SimGameFront.NewCareer(), SimGameState.SimGameType.CAREER), (() => SimGameFront.NewCampaign(), SimGameState.SimGameType.KAMEA_CAMPAIGN) })
            {
                var sim = start();
                Assert.Equal(mode, sim.SimGameMode);
                Assert.Equal("SimGame", SceneManager.GetActiveScene().name);
                Assert.Equal(DropshipLocation.SHIP, sim.CurRoomState);
                Assert.NotNull(SimGameFront.Screen<SGLeftNavDrawer>());
                Assert.NotNull(SimGameFront.Screen<SGTimePlayPause>());
                Assert.NotNull(sim.Starmap);
                // The commander that the character creation made, the creation done.
                Assert.True(sim.Commander.pilotDef.PilotTags.Contains("commander_player"));
                Assert.False(sim.CharacterCreation.isActiveAndEnabled);
                Assert.Equal((500000, "starsystemdef_Alpha"), (sim.Funds, sim.CurSystem.ID));
                Assert.Equal(DropshipType.Argo, sim.SpaceController.currentShip);
                Assert.Equal("mechdef_trainer_TRN-1", Assert.Single(sim.ActiveMechs).Value.Description.Id);
                SimGameFront.Leave();
            }
        }

        /// <summary>The difficulty screen's Ironman toggle clicked.</summary>
        internal static void Ironman(SimGameDifficultySettingsModule settings) =>
            FrontEnd.Click(FrontEnd.Field<HBSDOTweenToggle>(FrontEnd.Field<SGDSToggle>(settings, "ironManModeToggle"), "toggle"));

        [Fact]
        public void IronmanChosenOnTheDifficultyScreenLeavesTheCareerNoManualSave()
        {
            // The setting's option overrides the story constant that makes a campaign ironman.
            var sim = SimGameFront.NewCareer(choose: Ironman);
            Assert.True(sim.IsIronmanCampaign);
            SimGameFront.Screen<SGOptionsMenuWidget>().ReceiveButtonPress("Settings");
            var options = SimGameFront.Screen<SimGameOptionsMenu>();
            Assert.Equal(ButtonState.Disabled, FrontEnd.Field<HBSDOTweenButton>(options, "saveGame").State);
            // Its Save pressed all the same and the name accepted: the game refuses the manual save.
            int files = Steamworks.SteamRemoteStorage.GetFileCount();
            options.ReceiveButtonPress("Save");
            SimGameFront.Accept();
            SimGameFront.WaitForSave();
            Assert.Equal(files, Steamworks.SteamRemoteStorage.GetFileCount());

            // Back to the main menu: its Quit writes the career's Ironman save first.
            SimGameFront.Screen<SGOptionsMenuWidget>().ReceiveButtonPress("Settings");
            SimGameFront.Screen<SimGameOptionsMenu>().ReceiveButtonPress("Main_Menu");
            FrontEnd.Click(FrontEnd.PopupButtons()[1]);
            SimGameFront.Accept();
            FrontEnd.RunUntil(() => SimGameFront.Screen<MainMenu>() != null && UnityGameInstance.BattleTechGame.Simulation == null);
            Assert.True(Steamworks.SteamRemoteStorage.GetFileCount() > files);
            SimGameFront.AssertNoFaults();
        }

        [Fact]
        public void PlayOnTheTimeControlPassesDaysWithTheirCostsAndTheBudgetSetAtTheQuarterlyReportChangesThem()
        {
            var sim = SimGameFront.NewCareer();
            int funds = sim.Funds;

            // The quarter's end stops time, which the control shows, and its report comes up.
            SimGameFront.PlayUntilTimeStops();
            Assert.Equal(30, sim.DaysPassed);
            // Ship upkeep 60,000 (the career's ship is the Argo), one mech 10,000, the rookie's salary 10 points x 500.
            Assert.Equal(funds - 75000, sim.Funds);
            Assert.False(SimGameFront.Screen<SGTimePlayPause>().TimeMoving);
            var report = FrontEnd.UI.GetComponentsInChildren<SGCaptainsQuartersStatusScreen>(true).Single(s => s.Visible);
            // While it shows, a manual save is refused; its own autosave is queued behind it.
            Assert.False(UnityGameInstance.BattleTechGame.CanSave(BattleTech.Save.SaveGameStructure.SaveReason.MANUAL, false));

            // Enter takes it to its next page, which sets the coming quarter's budget: spartan, accepted by Enter, halves the
            // costs and costs 5 morale.
            int morale = sim.Morale;
            PressEnter();
            FrontEnd.Click(FrontEnd.Field<ZENVORIARadioSet>(report, "BudgetingSelectionButtonSet").RadioButtons[0]);
            PressEnter();
            Assert.Equal((EconomyScale.Spartan, morale - 5), (sim.ExpenditureLevel, sim.Morale));
            FrontEnd.RunUntil(() => !sim.InterruptQueueOpen);

            SimGameFront.PlayUntilTimeStops();
            Assert.Equal(60, sim.DaysPassed);
            Assert.Equal(funds - 75000 - 37500, sim.Funds);
            SimGameFront.AssertNoFaults();

            // The first report's autosave, written as it closed, is the newest save that a new process finds: its Continue resumes it.
            SimGameFront.Leave();
            var resumed = SimGameFront.Continue(SimGameFront.StartToMainMenu(again: true), campaign: false);
            Assert.Equal(BattleTech.Save.SaveGameStructure.SaveReason.SIM_GAME_QUARTERLY_REPORT, UnityGameInstance.BattleTechGame.SaveManager.GameInstanceSaves.MostRecentCareerSave.SaveReason);
            Assert.Equal((30, funds - 75000, EconomyScale.Spartan), (resumed.DaysPassed, resumed.Funds, resumed.ExpenditureLevel));
            // Its next report, taken through by Enter with no level chosen, keeps the budget.
            SimGameFront.PlayUntilTimeStops();
            PressEnter();
            PressEnter();
            Assert.Equal((60, EconomyScale.Spartan), (resumed.DaysPassed, resumed.ExpenditureLevel));
            SimGameFront.AssertNoFaults();
        }

        /// <summary>Enter pressed, as the engine's keyboard gives it to the next frame.</summary>
        static void PressEnter()
        {
            Input.PressKey(KeyCode.Return);
            EngineLoop.RunFrame();
        }

        /// <summary>The visible quarterly report, closed by Enter on its two pages (Next, then Accept: the budget kept).</summary>
        static void CloseTheQuarterlyReport(SimGameState sim)
        {
            PressEnter();
            PressEnter();
            FrontEnd.RunUntil(() => !sim.InterruptQueueOpen);
        }

        [Fact]
        public void TravelSetOnTheNavigationScreenIsPaidAndArrivesAndIsRefusedWithoutTheFunds()
        {
            var sim = SimGameFront.NewCareer();
            var gamma = sim.StarSystemDictionary["starsystemdef_Gamma"];
            // The course is set on the quarter's last day but one.
            SimGameFront.RunDays(sim, 29);
            int funds = sim.Funds;
            SimGameFront.GoTo(DropshipLocation.NAVIGATION, DropshipMenuType.Navigation);
            FrontEnd.RunUntil(() => sim.RoomManager.NavRoom.navigationScreen.Visible);

            // Gamma picked on the map: two jumps of 20,000; one C-bill short, Set Course does nothing.
            sim.AddFunds(39999 - funds);
            sim.Starmap.SetSelectedSystem(gamma);
            var popup = SimGameFront.Screen<SGNavigationTravelPopup>();
            Assert.True(popup.Visible);
            FrontEnd.Click(popup.BtnSetCourse);
            Assert.Equal((39999, SimGameTravelStatus.IN_SYSTEM), (sim.Funds, sim.TravelState));
            Assert.Null(sim.Starmap.ActivePath);
            FrontEnd.Click(popup.BtnBack);

            sim.AddFunds(funds - 39999);
            sim.Starmap.SetSelectedSystem(gamma);
            FrontEnd.Click(popup.BtnSetCourse);
            Assert.Equal((funds - 40000, DropshipLocation.SHIP), (sim.Funds, sim.CurRoomState));
            // No day passes while the camera returns to the ship; aboard, time runs the journey.
            FrontEnd.RunUntil(() => !SimGameCameraController.TransitionInProgress);
            Assert.Equal((29, true), (sim.DaysPassed, sim.TimeMoving));
            // The quarter ends on the way: its report shows aboard and its own buttons close it.
            SimGameFront.PlayUntilTimeStops();
            Assert.Equal((30, SimGameTravelStatus.TRANSIT_TO_JUMP), (sim.DaysPassed, sim.TravelState));
            CloseTheQuarterlyReport(sim);
            SimGameFront.PlayUntilTimeStops();
            Assert.Same(gamma, sim.CurSystem);
            Assert.Equal((39, SimGameTravelStatus.IN_SYSTEM), (sim.DaysPassed, sim.TravelState));
            Assert.Contains("starsystemdef_Beta", sim.VisitedStarSystems);

            // The queue goes on: the next quarter's report comes, and then an event.
            SimGameFront.PlayUntilTimeStops();
            Assert.Equal(60, sim.DaysPassed);
            CloseTheQuarterlyReport(sim);
            EventTests.PlayUntilThePatronCalls(sim);
            SimGameFront.AssertNoFaults();
        }

        [Fact]
        public void APilotInTheHiringHallIsHiredOnceAtHisPriceAndRefusedWithoutTheFunds()
        {
            var sim = SimGameFront.NewCareer();
            int funds = sim.Funds;

            sim.AddFunds(19999 - funds);
            SimGameFront.HireFromHall();
            Assert.Equal((19999, 1), (sim.Funds, sim.PilotRoster.Count));

            sim.AddFunds(funds - 19999);
            SimGameFront.GoTo(DropshipLocation.SHIP, DropshipMenuType.INVALID_UNSET);
            SimGameFront.HireFromHall();
            Assert.Equal(funds - 20000, sim.Funds);
            Assert.Equal(new[] { "pilot_sim_starter_rookie", "pilot_campaign_veteran" }, sim.PilotRoster.Select(p => p.pilotDef.Description.Id));
            Assert.Empty(sim.CurSystem.AvailablePilots);
            SimGameFront.AssertNoFaults();
        }

        [Fact]
        public void ABarracksPilotIsUpgradedWithHisExperienceAndDismissed()
        {
            var sim = SimGameFront.NewCareer();
            SimGameFront.GoTo(DropshipLocation.BARRACKS, DropshipMenuType.Mechwarrior);
            var barracks = SimGameFront.Screen<SGBarracksWidget>();
            var details = FrontEnd.Field<SGBarracksMWDetailPanel>(barracks, "mechWarriorDetails");
            SGBarracksRosterSlot Slot() => FrontEnd.UI.GetComponentsInChildren<SGBarracksRosterSlot>(true).FirstOrDefault(s => s.isActiveAndEnabled && s.Pilot.pilotDef.Description.Id == "pilot_sim_starter_rookie");
            FrontEnd.RunUntil(() => Slot() != null);
            barracks.PilotClicked(Slot());

            // Gunnery 3 to 4 costs 4 x 4 x 100 of his 1,000 experience.
            var gunnery = FrontEnd.Field<List<SGBarracksSkillPip>>(FrontEnd.Field<SGBarracksAdvancementPanel>(details, "advancement"), "gunPips")[3];
            FrontEnd.Click(FrontEnd.Field<ZENVORIAButton>(gunnery, "curButton"));
            FrontEnd.Click(FrontEnd.Field<ZENVORIAButton>(details, "advancementConfirm"));
            var rookie = Assert.Single(sim.PilotRoster);
            Assert.Equal((4, 100), (rookie.Gunnery, rookie.UnspentXP));

            FrontEnd.RunUntil(() => Slot() != null);
            FrontEnd.Click(FrontEnd.Field<ZENVORIAButton>(FrontEnd.Field<SGBarracksDossierPanel>(details, "dossier"), "dismissButton"));
            SimGameFront.Accept();
            Assert.Empty(sim.PilotRoster);

            // The patron's drills need a MechWarrior: a rich company without one is not called, and the quarter ends.
            sim.AddFunds(10000000);
            SimGameFront.GoTo(DropshipLocation.SHIP, DropshipMenuType.INVALID_UNSET);
            SimGameFront.PlayUntilTimeStops();
            Assert.Equal(30, sim.DaysPassed);
            Assert.False(sim.InterruptQueue.ContainsPopupOfType(SimGameInterruptManager.InterruptType.EventPopup));
            SimGameFront.AssertNoFaults();
        }

        [Fact]
        public void TheBarracksCustomizeOpensTheSelectedPilotWhoseNewCallsignItsSaveKeeps()
        {
            var sim = SimGameFront.NewCareer();
            SimGameFront.GoTo(DropshipLocation.BARRACKS, DropshipMenuType.Mechwarrior);
            var barracks = SimGameFront.Screen<SGBarracksWidget>();
            SGBarracksRosterSlot Slot() => FrontEnd.UI.GetComponentsInChildren<SGBarracksRosterSlot>(true).FirstOrDefault(s => s.isActiveAndEnabled && s.Pilot == sim.Commander);
            FrontEnd.RunUntil(() => Slot() != null);
            barracks.PilotClicked(Slot());
            // Customize opens the popup on the commander, selected; a new callsign saved by Enter renames him in the roster.
            barracks.ReceiveButtonPress("Customize");
            var popup = SimGameFront.Screen<SGBarracksMWCustomizationPopup>();
            FrontEnd.RunUntil(() => popup.Visible);
            Assert.Same(sim.Commander, popup.pilot);
            var names = FrontEnd.Field<SGCharacterCreationNamePanel>(popup, "namePanel");
            Assert.Equal(sim.Commander.Callsign, names.callsign.text);
            names.callsign.SetText("Kestrel");
            SimGameFront.Press(KeyCode.Return);
            FrontEnd.RunUntil(() => !popup.Visible);
            Assert.Equal("Kestrel", sim.Commander.Callsign);
            FrontEnd.RunUntil(() => Slot()?.Pilot.Callsign == "Kestrel");
            SimGameFront.AssertNoFaults();
        }

        [Fact]
        public void TheShopBuysAndSellsAndRefusesAPurchaseThatTheFundsCannotCover()
        {
            var sim = SimGameFront.NewCareer();
            int Lasers() => sim.GetItemCount("Weapon_Laser_SmallLaser", typeof(WeaponDef), SimGameState.ItemCountType.ALL);
            SimGameFront.GoTo(DropshipLocation.SHOP, DropshipMenuType.Shop);
            var shop = SimGameFront.Screen<SG_Shop_Screen>();
            // The laser, selected first, shows the weapon's details alone.
            Assert.Equal(new[] { "WeaponDetailPanel" }, new[] { "FullMechDetailPanel", "MechPartDetailPanel", "WeaponDetailPanel", "GearDetailPanel" }
                .Where(panel => FrontEnd.Field<Component>(shop, panel).gameObject.activeInHierarchy));

            // The system store lists its laser first: bought (Enter, the Buy button) for 10,000, sold back for half.
            SimGameFront.Buy();
            Assert.Equal((490000, 1), (sim.Funds, Lasers()));
            shop.ReceiveButtonPress("SELL");
            SimGameFront.Buy();
            Assert.Equal((495000, 0), (sim.Funds, Lasers()));

            // Short of its price, the Buy button is disabled: Enter buys nothing and asks nothing.
            shop.ReceiveButtonPress("BUY");
            sim.AddFunds(9999 - sim.Funds);
            EngineLoop.RunFrames(30);
            FrontEnd.Enter();
            Assert.Equal(ButtonState.Disabled, FrontEnd.Field<HBSDOTweenButton>(shop, "BuyButton").State);
            Assert.Null(FrontEnd.UI.GetFirstModule<GenericPopup>());
            Assert.Equal((9999, 0), (sim.Funds, Lasers()));
            SimGameFront.AssertNoFaults();
        }

        /// <summary>
        /// The captain's quarters' reputation screen, opened through the left nav: each faction that it shows, with its
        /// score, its standing and its icon's level; closed by Escape.
        /// </summary>
        internal static string[] ReputationScreen()
        {
            SimGameFront.GoTo(DropshipLocation.CPT_QUARTER, DropshipMenuType.Reputation);
            var screen = SimGameFront.Screen<SGCaptainsQuartersReputationScreen>();
            var shown = screen.GetComponentsInChildren<SGFactionReputationWidget>().Select(widget => string.Join("|",
                new[] { "factionNameField", "factionScoreField", "factionScoreClassificationField" }.Select(f => FrontEnd.Field<BattleTech.UI.TMProWrapper.LocalizableText>(widget, f).text)
                .Append(Levels(widget, "ReputationRatingWidget")))).ToArray();
            Input.PressKey(KeyCode.Escape);
            EngineLoop.RunFrame();
            Assert.False(screen.Visible);
            return shown;
        }

        /// <summary>Which of a reputation icon's seven level images show.</summary>
        static string Levels(Component owner, string icon) =>
            string.Concat(FrontEnd.Field<List<UnityEngine.UI.Image>>(FrontEnd.Field<SGReputationRatingIcon>(owner, icon), "ReputationImages").Select(i => i.gameObject.activeSelf ? 1 : 0));

        internal static (float, float)[] Damage(MechDef mech) =>
            new[] { mech.Head, mech.CenterTorso, mech.LeftTorso, mech.RightTorso, mech.LeftArm, mech.RightArm, mech.LeftLeg, mech.RightLeg }.Select(l => (l.CurrentArmor, l.CurrentInternalStructure)).ToArray();

        /// <summary>
        /// A career contract lost, its mech standing under the enemy's fire until it is destroyed: what the after-action
        /// screens showed reaches the company. Taken at once, the recovery roll fails and the mech is gone; taken four
        /// days on, the wreck is recovered and the mech lab's repair mends it.
        /// </summary>
        [Theory]
        [InlineData(0, true)]
        [InlineData(4, false)]
        public void ALostContractsWreckAndInjuriesReachTheCompanyAndTheMechLabAndMedBayMendThem(int daysBefore, bool lost)
        {
            var sim = SimGameFront.NewCareer();
            if (daysBefore > 0) SimGameFront.RunDays(sim, daysBefore);
            var combat = SimGameFront.TakeContract(sim);
            Contract contract = sim.SelectedContract;
            SimGameFront.StandUntilDestroyed(combat);
            // The salvage screen, confirmed, lists each part received once (the lost mech's intact parts are received).
            string experienceShown = SimGameFront.ReturnFromContract(sim, confirmed: chosen => Assert.Equal(contract.SalvageResults.Select(s => s.RewardID).OrderBy(id => id),
                chosen.LeftoverInventory.Select(row => row.controller.salvageDef.RewardID).OrderBy(id => id)));
            UnitResult result = Assert.Single(contract.PlayerUnitResults);
            Assert.Equal((MissionResult.Defeat, lost), (contract.TheMissionResult, result.mechLost));

            // The rookie has the failure's experience that the units screen showed (half of 500) and his injuries; the
            // med bay's heal order is on the timeline.
            var rookie = Assert.Single(sim.PilotRoster);
            Assert.Equal(("+250XP", 1250, result.pilot.Injuries), (experienceShown, rookie.UnspentXP, rookie.Injuries));
            Assert.True(rookie.Injuries > 0);
            var heal = Assert.IsType<WorkOrderEntry_MedBayHeal>(Assert.Single(sim.MedBayQueue.SubEntries));
            Assert.NotNull(sim.RoomManager.GetWorkQueueEntry(heal));
            if (lost)
            {
                Assert.Empty(sim.ActiveMechs);
            }
            else
            {
                // The wreck is in its bay as the combat left it; Repair All and Max Armor in the mech lab, confirmed, mend
                // its structure and armor.
                var mech = sim.ActiveMechs[0];
                Assert.Equal(Damage(result.mech), Damage(mech));
                Assert.Equal(0f, mech.CenterTorso.CurrentInternalStructure);
                var (bay, lab) = WorkOrderTests.OpenMechLab();
                lab.OnRepairAll();
                lab.OnMaxArmor();
                lab.OnConfirmClicked();
                // Where the fight's rolls shot its laser off, the lab warns that it can't be fielded, and is confirmed past
                // the warning.
                if (FrontEnd.UI.GetFirstModule<GenericPopup>() != null) SimGameFront.Accept();
                SimGameFront.Screen<MechLabWorkReceiptWidget>().OnConfirm();
                SimGameFront.RunDays(sim, 1);
                Assert.Empty(sim.MechLabQueue);
                Assert.All(Damage(mech), d => Assert.Equal((10f, 8f), d));
            }
            // The med bay's 200 points a day heal his injuries in the days it shows; his service record keeps the
            // deployment and the injuries that he took.
            SimGameFront.RunDays(sim, sim.GetInjuryTime(rookie));
            Assert.Equal(0, rookie.Injuries);
            Assert.Empty(sim.MedBayQueue.SubEntries);
            Assert.Equal(("1", "0", result.pilot.Injuries.ToString(), "0"), SimGameFront.RookiesRecordShown());
            SimGameFront.AssertNoFaults();
            if (lost)
            {
                // Career → New in the same process starts the rookie at his data's experience, not at this career's.
                SimGameFront.QuitToMainMenu().ReceiveButtonPress("Career");
                SimGameFront.Screen<MainMenu>().ReceiveButtonPress("Career_New");
                sim = SimGameFront.SaveDifficulty();
                Assert.Equal(1000, Assert.Single(sim.PilotRoster).UnspentXP);
                Assert.Equal(1000, sim.DataManager.PilotDefs.Get("pilot_sim_starter_rookie").ExperienceUnspent);
            }
        }

        /// <summary>
        /// A pilot killed in a contract (the debug console's SetSimConstant makes an incapacitated pilot's death certain):
        /// back aboard, his death is announced, and the notice's Memorial Wall opens the barracks' wall, which lists him
        /// with his days of service (hired on day 0, killed on day 4) and the cause of his death and, selected, his record.
        /// </summary>
        [Fact]
        public void APilotKilledInAContractIsAnnouncedAndTheNoticeOpensTheMemorialWallThatListsHimWithHisRecord()
        {
            var sim = SimGameFront.NewCareer();
            SimGameState_Debug.SimDebug_SetSimGameConstant("Pilot", "IncapacitatedDeathChance", "1");
            SimGameState_Debug.SimDebug_SetSimGameConstant("Pilot", "GutsDeathReduction", "0");
            SimGameFront.RunDays(sim, 4);
            var combat = SimGameFront.TakeContract(sim);
            SimGameFront.StandUntilDestroyed(combat);
            SimGameFront.ReturnFromContract(sim);
            var rookie = Assert.Single(sim.Graveyard);
            Assert.Empty(sim.PilotRoster);

            var notice = SimGameFront.Screen<GenericPopup>();
            Assert.True(notice.Visible);
            Assert.Equal(("MECHWARRIOR KILLED", "Rookie was killed by Trainer TRN-1"), (notice.Title, notice.TextContent));
            SimGameFront.Accept();
            FrontEnd.RunUntil(() => sim.CurRoomState == DropshipLocation.BARRACKS && !SimGameCameraController.TransitionInProgress);
            EngineLoop.RunFrames(10);
            var wall = SimGameFront.Screen<SGMemorialWallWidget>();
            Assert.True(wall.Visible);
            string Text(Component owner, string field) => FrontEnd.Field<BattleTech.UI.TMProWrapper.LocalizableText>(owner, field).text;
            var row = Assert.Single(wall.GetComponentsInChildren<SGMemorialWallListItem>());
            Assert.Equal(("Rookie", "Days : 0 - 4", "killed by Trainer TRN-1"), (Text(row, "callsign"), Text(row, "TimeSpentInCompany"), Text(row, "CauseOfDeath")));
            var details = FrontEnd.Field<SGMemorialWallDetailPanel>(wall, "detailPanel");
            Assert.Equal(("1", rookie.pilotDef.LifetimeInjuries.ToString(), "0"), (Text(details, "deploymentsText"), Text(details, "injuriesText"), Text(details, "ejectionsText")));
            Assert.True(rookie.pilotDef.LifetimeInjuries > 0);
            // His Details opens his memorial: his biography, closed by the day of his death.
            FrontEnd.Click(FrontEnd.Field<HBSDOTweenButton>(details, "detailsButton"));
            var memorial = SimGameFront.Screen<SGMemorialWallAdditionalDetailsPanel>();
            Assert.True(memorial.Visible);
            Assert.EndsWith("On day 4, Rookie was killed by Trainer TRN-1", Text(memorial, "biographyText"));
            // Escape closes it, then the wall; his injuries' healing left the med bay with him, days later too.
            SimGameFront.Press(KeyCode.Escape);
            Assert.False(memorial.Visible);
            SimGameFront.Press(KeyCode.Escape);
            SimGameFront.RunDays(sim, 1);
            Assert.DoesNotContain(SimGameFront.Screen<TaskTimelineWidget>().GetComponentsInChildren<TaskManagementElement>(true), e => e.Entry is WorkOrderEntry_MedBayHeal);
            Assert.Empty(sim.MedBayQueue.SubEntries);
            SimGameFront.AssertNoFaults();
        }

        [Fact]
        public void TheSystemStoreRestocksOnceItsRefreshDaysHavePassed()
        {
            var sim = SimGameFront.NewCareer();
            int Stocked() => sim.CurSystem.SystemShop.ActiveInventory.Where(i => i.ID == "Weapon_Laser_SmallLaser").Sum(i => i.Count);
            SimGameFront.GoTo(DropshipLocation.SHOP, DropshipMenuType.Shop);
            Assert.Equal(3, Stocked());
            SimGameFront.Buy();
            Assert.Equal(2, Stocked());

            // The default refresh rate is ten days.
            SimGameFront.RunDays(sim, 9);
            Assert.Equal(2, Stocked());
            SimGameFront.RunDays(sim, 1);
            Assert.Equal(3, Stocked());
            SimGameFront.AssertNoFaults();
        }

        /// <summary>
        /// The heraldry screen that a player opened (here the captain's quarters' Heraldry; the main menu's profile's in
        /// UITests), once its pickers have reported and its colours are listed again: its colour selectors, its crests and
        /// its name field.
        /// </summary>
        internal static (HeraldryCreatorPanel, HeraldryColorPickerWidget, HeraldryCrestElement[], BattleTech.UI.TMProWrapper.ZENVORIA_InputField) Heraldry(string nameWidget)
        {
            var panel = SimGameFront.Screen<HeraldryCreatorPanel>();
            var colours = FrontEnd.Field<HeraldryColorPickerWidget>(panel, "colorPicker");
            FrontEnd.RunUntil(() => FrontEnd.Field<bool>(panel, "crestPickerReady") && FrontEnd.Field<bool>(panel, "colorPickerReady")
                && FrontEnd.Field<BattleTech.Rendering.MechCustomization.ColorSwatch[]>(FrontEnd.Field<HorizontalScrollSelectorColor>(colours, "accentColorPicker"), "colors") != null);
            return (panel, colours, panel.GetComponentsInChildren<HeraldryCrestElement>(),
                FrontEnd.Field<BattleTech.UI.TMProWrapper.ZENVORIA_InputField>(FrontEnd.Field<HeraldryNameWidget>(panel, nameWidget), "nameInput"));
        }

        /// <summary>A colour selector's slot clicked: the colour that it shows, as many places from the selected one as it lies from the middle slot.</summary>
        internal static void ClickColour(HeraldryColorPickerWidget colours, string selector, int slot) =>
            FrontEnd.Click(FrontEnd.Field<HorizontalScrollSelectorColor>(colours, selector).GetComponentsInChildren<ZENVORIAButton>()[slot]);

        static (string, string, string, string, string) Kept(HeraldryDef heraldry) =>
            (heraldry.Description.Name, heraldry.textureLogoID, heraldry.primaryMechColorID, heraldry.secondaryMechColorID, heraldry.tertiaryMechColorID);

        [Fact]
        public void TheCompanysHeraldryMadeInTheCaptainsQuartersIsShownInTheHeaderAndKeptThroughASaveThatANewStartContinues()
        {
            var sim = SimGameFront.NewCareer();
            var header = SimGameFront.Screen<SGHeaderWidget>();
            string Header() => FrontEnd.Field<BattleTech.UI.TMProWrapper.LocalizableText>(header, "companyName").text;
            // A new company flies the company heraldry, named in the header.
            Assert.Equal("Company", Header());

            // Two colours changed (the selectors list red, gold, blue, black, each at red), a crest and the name: saved.
            SimGameFront.GoTo(DropshipLocation.CPT_QUARTER, DropshipMenuType.CharCustomization);
            var (panel, colours, crests, name) = Heraldry("nameWidget");
            Assert.Equal(new[] { "envTxrHrld_set01_01", "envTxrHrld_set01_02", "envTxrHrld_set01_03" }, crests.Select(c => c.crestId));
            ClickColour(colours, "primaryColorPicker", 3);
            ClickColour(colours, "accentColorPicker", 1);
            crests[1].OnClicked();
            name.text = "Iron Wolves";
            panel.OnSaveClicked();
            FrontEnd.RunUntil(() => Header() == "Iron Wolves");
            var made = sim.Player1sMercUnitHeraldryDef;
            var expected = ("Iron Wolves", "envTxrHrld_set01_02", "Heraldry_Gold", "Heraldry_Red", "Heraldry_Black");
            Assert.Equal(expected, Kept(made));
            Assert.Equal(Color.black, made.TertiaryMechColor.paintLayer.paintColor);
            Assert.False(panel.Visible);

            // Opened again, a blank name is refused with its message.
            SimGameFront.GoTo(DropshipLocation.CPT_QUARTER, DropshipMenuType.CharCustomization);
            (panel, colours, crests, name) = Heraldry("nameWidget");
            Assert.Equal("Iron Wolves", name.text);
            name.text = " ";
            panel.OnSaveClicked();
            var refusal = SimGameFront.Screen<GenericPopup>();
            Assert.Equal("Your company name cannot be blank.", refusal.TextContent);
            FrontEnd.Click(FrontEnd.PopupButtons(refusal)[0]);
            Assert.Same(made, sim.Player1sMercUnitHeraldryDef);
            // A colour changed, and the screen left by Escape: the heraldry is as it was.
            ClickColour(colours, "primaryColorPicker", 4);
            Input.PressKey(KeyCode.Escape);
            EngineLoop.RunFrames(5);
            Assert.False(panel.Visible);
            Assert.Same(made, sim.Player1sMercUnitHeraldryDef);
            Assert.Equal(expected, Kept(made));

            // Saved, the career is continued by a new start with its heraldry, named in the header.
            CareerSaveTests.Save(UnityGameInstance.BattleTechGame);
            SimGameFront.AssertNoFaults();
            SimGameFront.Leave();
            var loaded = SimGameFront.Continue(SimGameFront.StartToMainMenu(again: true), campaign: false);
            Assert.Equal(expected, Kept(loaded.Player1sMercUnitHeraldryDef));
            header = SimGameFront.Screen<SGHeaderWidget>();
            FrontEnd.RunUntil(() => Header() == "Iron Wolves");
            SimGameFront.AssertNoFaults();
        }

        [Fact]
        public void AContractIsListedNegotiatedAndAcceptedIntoTheLanceConfiguratorAndItsSimulatedBattleResolves()
        {
            // The development build's debug career offers its contracts' battles to be simulated.
            var sim = SimGameFront.NewCareer(debug: true);
            SimGameFront.GoTo(DropshipLocation.CMD_CENTER, DropshipMenuType.Contract);
            var listed = Assert.Single(FrontEnd.UI.GetComponentsInChildren<SGContractsListItem>(true), i => i.isActiveAndEnabled);
            Assert.Equal("Hold the Ridge", listed.Contract.Name);
            // The employer bar's icons show the employer's level (indifferent, the fourth of seven) and the next one.
            var bar = FrontEnd.Field<SGFactionReputationBarAndIcons>(SimGameFront.Screen<SGContractsWidget>(), "employerReputationBar");
            Assert.Equal(("0001000", "0000100"), (Levels(bar, "CurrentReputationRating"), Levels(bar, "NextReputationRating")));

            // Negotiated to three quarters of the pay; salvage takes the rest.
            SimGameFront.NegotiateAndAccept(listed, "AcceptAndSimulateButton");
            var contract = sim.SelectedContract;
            Assert.Equal((0.75f, 0.25f), (contract.PercentageContractValue, contract.PercentageContractSalvage));

            Assert.True(sim.RoomManager.CmdCenterRoom.lanceConfigOpen);
            // The contract details' indicator shows no level until the header's Contract Details shows the employer's.
            var lance = sim.RoomManager.CmdCenterRoom.lanceConfigBG.LC;
            FrontEnd.RunUntil(() => lance.Initialized);
            var details = FrontEnd.Field<LanceContractDetailsWidget>(lance, "contractDetailsWidget");
            Assert.Equal("0000000", Levels(details, "EmployerFactionRepIndicator"));
            FrontEnd.Field<LanceHeaderWidget>(lance, "headerWidget").OnContractDetailsClicked();
            Assert.Equal("0001000", Levels(details, "EmployerFactionRepIndicator"));
            // Enter closes the contract details; then it deploys the lance.
            FrontEnd.Enter();
            Assert.False(details.gameObject.activeSelf);
            SimGameFront.DeployStarterLance(sim);
            FrontEnd.RunUntil(() => sim.BattleSimPanel.Visible);

            // A complete success pays the negotiated share of its 100,000 and the career's scaled bonus.
            FrontEnd.Field<List<SGSimBattleButton>>(sim.BattleSimPanel, "buttonList")[0].OnButtonPress("");
            Assert.Equal((Contract.ContractState.Complete, MissionResult.Victory), (contract.State, contract.TheMissionResult));
            Assert.Equal(500000 + contract.MoneyResults, sim.Funds);
            Assert.Equal(80000, contract.MoneyResults);
            Assert.Empty(sim.CurSystem.SystemContracts);
            // The reputation screen shows the career's factions: the employer's new standing, and the pirates, who gain none.
            Assert.Equal(new[] { "Locals|4|INDIFFERENT|0001000", "Pirates|||0000000" }, ReputationScreen());
            SimGameFront.AssertNoFaults();
        }
    }
}
