using System.Linq;
using System.Reflection;
using BattleTech;
using Host;
using Steamworks;
using UnityEngine;
using Xunit;
using ZENVORIA;

namespace Tests
{
    public class CampaignTests : System.IDisposable
    {
        public void Dispose() => SimGameFront.Leave();

        static SimGameState NewCareer() => SimGameFront.NewCareer();

        [Fact]
        public void ASystemWhoseDifficultyNoContractIsWithinTheVarianceOfOffersNone()
        {
            var sim = NewCareer();
            var gamma = sim.StarSystemDictionary["starsystemdef_Gamma"];

            // As the command center asks on a first visit: Gamma's difficulty 3 is two above the only contract's.
            gamma.GenerateInitialContracts(null);

            Assert.Empty(gamma.SystemContracts);
            Assert.Single(sim.CurSystem.SystemContracts);
        }

        /// <summary>
        /// Campaign → New with Skip Prologue off: the prologue's tutorial mission is chosen at once, its lance configured
        /// now, the commander not yet made. In combat, as round one begins, its prompt shows (and moves on to its second
        /// stage once a unit is selected), its slides show, and its special tutorial holds the player's units to melee moves
        /// for that round; the trainer's blow deals damage. From round two the unit moves and fires freely, and its shot wins
        /// the mission, which takes the story on to the company's founding (no summary shows for a mission fought), which
        /// brings up the character creation: its background questions of two answers each, name and appearance, the
        /// summary, confirmed → the ship, with that commander.
        /// </summary>
        [Fact]
        public void ACampaignsPrologueIsItsTutorialMissionWhosePromptSlidesAndSpecialTutorialShowInCombatAndOnceWonItsFoundingMakesTheCommanderInTheCreation()
        {
            var sim = SimGameFront.NewCampaign(skipPrologue: false);
            Assert.True(sim.SelectedContract.IsTutorial && sim.IsSelectedContractForced && sim.RoomManager.CmdCenterRoom.lanceConfigOpen);
            Assert.Empty(sim.ConsumedMilestones);
            Assert.False(sim.CharacterCreation.isActiveAndEnabled);
            SimGameFront.DeployStarterLance(sim);
            var combat = SkirmishCombat.BeginMission();
            // The trigger's messages reach the HUD one a frame, the special tutorial's last.
            var mech = (Mech)combat.LocalPlayerTeam.units.Single();
            SkirmishCombat.RunUntil(() => mech.ForceMeleeMovesOnly, 60);
            Assert.True(mech.ForceMeleeMovesOnly);

            var ui = combat.Constants.CombatUIConstants;
            var prompt = SimGameFront.Screen<BattleTech.UI.CombatHUDTutorialPanel>();
            Assert.True(prompt.Visible);
            Assert.Equal((ui.MovementTutorialDesc.Name, ui.MovementTutorialDesc.Details), (prompt.Title.text, prompt.Description.text));
            var slides = SimGameFront.Screen<BattleTech.UI.Story2TutorialPopup1>();
            var pages = (System.Collections.Generic.List<GameObject>)typeof(BattleTech.UI.SimpleMultiSlideTutorialPopup).GetField("TutorialSlides", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(slides);
            Assert.True(slides.Visible && pages[0].activeSelf && !pages[1].activeSelf);
            // Next shows the second slide; Done, on the last, closes them.
            slides.ReceiveButtonPress("Continue");
            Assert.True(!pages[0].activeSelf && pages[1].activeSelf);
            slides.ReceiveButtonPress("Continue");
            Assert.Null(SimGameFront.Screen<BattleTech.UI.Story2TutorialPopup1>());
            var hud = SkirmishCombat.Select(combat, mech);
            Assert.Equal(ui.MovementStageTwoTutorialDesc.Details, prompt.Description.text);

            // Round one: a move to open ground is refused. The enemy clicked from Move, the unit walks beside it and strikes
            // (the roll seeded): the blow deals the trainer's melee damage.
            var enemy = (Mech)combat.AllActors.Single(a => a.team != combat.LocalPlayerTeam);
            var move = Assert.IsType<BattleTech.UI.SelectionStateMove>(hud.SelectionHandler.ActiveState);
            SkirmishCombat.RunUntil(() => mech.Pathing.ArePathGridsComplete);
            Vector3 aside = mech.CurrentPosition + new Vector3(-24f, 0f, 0f);
            SkirmishCombat.ClickGround(hud, aside);
            SkirmishCombat.ClickGround(hud, aside);
            EngineLoop.RunFrames(30);
            Assert.False(mech.HasMovedThisRound);
            move.ProcessMousePos(enemy.CurrentPosition);
            OrdersTests.ClickUnit(enemy);
            float health = OrdersTests.Health(enemy);
            OrdersTests.Fire(hud, 4);
            SkirmishCombat.RunUntil(() => mech.HasActivatedThisRound);
            Assert.True(health - OrdersTests.Health(enemy) == mech.MeleeWeapon.DamagePerShot && mech.MeleeWeapon.DamagePerShot > 0, "the blow took " + (health - OrdersTests.Health(enemy)));

            // From round two the unit moves freely: it walks aside, turned toward the enemy as the ground is clicked again,
            // then fires (the roll seeded), and the shot destroys the enemy.
            SkirmishCombat.RunUntil(() => combat.TurnDirector.CurrentRound == 2);
            hud = SkirmishCombat.Select(combat, mech);
            SkirmishCombat.RunUntil(() => mech.Pathing.ArePathGridsComplete);
            aside = mech.CurrentPosition + Vector3.Cross(enemy.CurrentPosition - mech.CurrentPosition, Vector3.up).normalized * 24f;
            SkirmishCombat.ClickGround(hud, aside);
            SkirmishCombat.ClickGround(hud, enemy.CurrentPosition);
            SkirmishCombat.RunUntil(() => hud.SelectionHandler.ActiveState is BattleTech.UI.SelectionStateFire);
            Assert.True(mech.HasMovedThisRound);
            OrdersTests.ClickUnit(enemy);
            OrdersTests.Fire(hud, 4);
            SimGameFront.ReturnFromContract(sim);
            Assert.True(enemy.IsDead);
            Assert.Equal(1, sim.CompanyStats.GetValue<int>(SimGameState.STAT_CONTRACTS_COMPLETED));
            Assert.Contains("story_character_creation", sim.ConsumedMilestones);
            Assert.False(SimGameFront.Screen<BattleTech.UI.UISummaryScreenOverlay>().Visible);
            Assert.DoesNotContain(sim.CurSystem.SystemContracts, c => c.IsTutorial);

            // The founding brings up the creation's background questions.
            var questions = SimGameFront.Screen<BattleTech.UI.SGCharacterCreationCampaignBackgroundSelectionPanel>();
            FrontEnd.RunUntil(() => questions.Visible);
            string Answer() => questions.optionsPanel.buttons.Single(b => b.button.gameObject.activeSelf && b.button.State == BattleTech.UI.ButtonState.Enabled).text.text;
            var answers = new System.Collections.Generic.List<string>();
            foreach (var question in new[] { "Where did you grow up?", "The road to the cockpit", "Who taught you to fight?", "A company of your own" })
            {
                Assert.Equal(question, questions.backgroundQuestion.text);
                if (questions.optionsPanel.gameObject.activeSelf)
                {
                    // Two answers: S steps to the other.
                    string first = Answer();
                    SimGameFront.Press(KeyCode.S);
                    Assert.NotEqual(first, Answer());
                    answers.Add(Answer());
                }
                // On a question without answers, S changes nothing.
                else SimGameFront.Press(KeyCode.S);
                SimGameFront.Press(KeyCode.Return);
            }

            // Name and appearance: Next waits for the names.
            var names = SimGameFront.Screen<BattleTech.UI.SGCharacterCreationNameAndAppearanceScreen>();
            FrontEnd.RunUntil(() => names.Visible && !names.portraitRenderPanel.showingDefaultPortrait);
            Assert.True(CharacterCreationTests.Refused(names));
            SimGameFront.TypeNames(names, "Jane", "Doe", "Hawk");
            SimGameFront.Press(KeyCode.Return);

            // The summary shows the commander and the backgrounds; confirmed, the ship.
            var summary = SimGameFront.Screen<BattleTech.UI.SGCharacterCreationSummaryScreen>();
            Assert.True(summary.Visible);
            Assert.Equal(("Hawk", CharacterCreationTests.SkillsOf(answers)[3].ToString()), (summary.pilotDescription.callsign.text, summary.pilotDescription.tacticsSkillValue.text));
            for (int i = 0; i < answers.Count; i++) Assert.StartsWith(CharacterCreationTests.Background(sim, answers[i]).Description.Details, summary.backgroundPanels[i].descriptionText.text);
            SimGameFront.Press(KeyCode.Return);
            FrontEnd.RunUntil(() => !sim.CharacterCreation.isActiveAndEnabled);
            Assert.Equal(("Jane", "Doe", "Hawk"), (sim.Commander.FirstName, sim.Commander.LastName, sim.Commander.Callsign));
            Assert.Equal(CharacterCreationTests.SkillsOf(answers), CharacterCreationTests.SkillsOf(sim.Commander));
            Assert.Equal(DropshipLocation.SHIP, sim.CurRoomState);
            SimGameFront.AssertNoFaults();
        }

        /// <summary>
        /// Campaign → New with Skip Prologue: the campaign starts past its tutorial mission, with the summary of what was
        /// skipped, and its story goes on to the company's founding: closed, the summary leaves the character creation,
        /// where the commander is made. Its first contract is then fought, and its event and milestones follow.
        /// </summary>
        [Fact]
        public void ACampaignPastItsPrologueShowsWhatWasSkippedThenItsFirstContractIsFoughtWithItsStartingLanceAndItsEventAndMilestonesFollow()
        {
            (string, string) summary = default;
            var sim = SimGameFront.NewCampaign(summary: overlay => summary = (Text(overlay, "titleText"), Text(overlay, "bodyText")));
            Assert.Equal("The Prologue", summary.Item1);
            Assert.StartsWith("Raiders ambushed the convoy", summary.Item2);
            Assert.Equal(new[] { "story_character_creation" }, sim.ConsumedMilestones);
            Assert.Equal("Hawk", sim.Commander.Callsign);
            Assert.Null(sim.SelectedContract);
            var combat = SimGameFront.TakeContract(sim);
            Contract contract = sim.SelectedContract;
            SkirmishCombat.DestroyTheEnemy();
            string experienceShown = SimGameFront.ReturnFromContract(sim);
            Assert.Equal(MissionResult.Victory, contract.TheMissionResult);
            Assert.Equal(1, sim.CompanyStats.GetValue<int>(SimGameState.STAT_CONTRACTS_COMPLETED));
            // The rookie has the experience that the units screen showed; the employer's reputation rose by the contract's
            // base (difficulty 1 x 2 + 2; the negotiated share of the rest was none).
            Assert.Equal(("+500XP", 1500), (experienceShown, Assert.Single(sim.PilotRoster).UnspentXP));
            Assert.Equal(4, sim.GetRawReputation(FactionEnumeration.GetFactionByName("Locals")));
            // The review board's rating rose by the contract's difficulty, in full for a success.
            Assert.Equal(contract.Override.finalDifficulty, sim.GetRawReputation(FactionEnumeration.GetMercenaryReviewBoardFactionValue()));
            // The captain's quarters' reputation screen shows the campaign's factions: the employer's score and level, and
            // the pirates, who gain none.
            Assert.Equal(new[] { "Locals|4|INDIFFERENT|0001000", "Pirates|||0000000" }, SimGameTests.ReputationScreen());

            // With a contract behind it, the broker calls as days pass; heard out, he brings the founded company its ship.
            SimGameFront.PlayUntilTimeStops();
            EventTests.Choose(SimGameFront.Screen<BattleTech.UI.SGEventPanel>(), "event_co_broker.hear");
            Assert.Equal(new[] { "story_argo_rising", "story_character_creation" }, sim.ConsumedMilestones.OrderBy(m => m));
            SimGameFront.AssertNoFaults();
        }

        /// <summary>
        /// The prologue lost by its pilot's ejection: the story mission's failure offers Restart Mission, which starts the
        /// prologue's combat again with the Rookie and the trainer.
        /// </summary>
        [Fact]
        public void ALostPrologueShowsRestartMissionWhichStartsItsCombatAgain()
        {
            var sim = SimGameFront.NewCampaign(skipPrologue: false);
            SimGameFront.DeployStarterLance(sim);
            var combat = SkirmishCombat.BeginMission();
            AchievementTests.Eject(combat, 1);
            var end = SimGameFront.Screen<BattleTech.UI.CombatHUDMissionEnd>();
            var restart = FrontEnd.Field<BattleTech.UI.HBSDOTweenButton>(end, "restartMissionButton");
            Assert.True(restart.gameObject.activeInHierarchy && restart.State == BattleTech.UI.ButtonState.Enabled);
            end.ReceiveButtonPress("RestartMission");
            FrontEnd.RunUntil(() => UnityGameInstance.BattleTechGame.Combat != combat && SimGameFront.Screen<BattleTech.UI.Briefing>()?.Visible == true);
            // The prologue's combat anew: the Rookie, unhurt, in the trainer, held to melee moves by its tutorial again.
            var again = SkirmishCombat.BeginMission();
            var mech = (Mech)again.LocalPlayerTeam.units.Single();
            SkirmishCombat.RunUntil(() => mech.ForceMeleeMovesOnly, 60);
            Assert.Equal(("pilot_sim_starter_rookie", "mechdef_trainer_TRN-1", 0, false, true), (mech.GetPilot().pilotDef.Description.Id, mech.MechDef.Description.Id, mech.GetPilot().Injuries, mech.IsDead, mech.ForceMeleeMovesOnly));
            Assert.Same(sim, UnityGameInstance.BattleTechGame.Simulation);
            SimGameFront.AssertNoFaults();
        }

        /// <summary>
        /// A new career left from its character creation: Back asks "Quit to main menu", Yes goes there; Career → New
        /// starts again, with the creation again, and its loading curtain closes.
        /// </summary>
        [Fact]
        public void ACareerQuitToTheMainMenuFromItsCreationIsStartedAgainByCareerNewAndItsLoadingCurtainCloses()
        {
            var menu = SimGameFront.StartToMainMenu();
            menu.ReceiveButtonPress("Career");
            menu.ReceiveButtonPress("Career_New");
            SimGameFront.SaveDifficulty(createCommander: false);
            FrontEnd.RunUntil(() => SimGameFront.Screen<BattleTech.UI.SGCharacterCreationCareerBackgroundSelectionPanel>()?.Visible == true);
            SimGameFront.Screen<BattleTech.UI.SGCharacterCreationCareerBackgroundSelectionPanel>().ReceiveButtonPress("prev");
            var popup = FrontEnd.UI.GetFirstModule<BattleTech.UI.GenericPopup>();
            Assert.Equal("Quit to main menu", FrontEnd.Field<BattleTech.UI.TMProWrapper.LocalizableText>(popup, "_titleText").text, ignoreCase: true);
            FrontEnd.Click(FrontEnd.PopupButtons()[1]);
            FrontEnd.RunUntil(() => SimGameFront.Screen<BattleTech.UI.MainMenu>() != null && UnityGameInstance.BattleTechGame.Simulation == null && !BattleTech.UI.LoadingCurtain.IsVisible);
            menu = SimGameFront.Screen<BattleTech.UI.MainMenu>();
            menu.ReceiveButtonPress("Career");
            menu.ReceiveButtonPress("Career_New");
            var sim = SimGameFront.SaveDifficulty();
            Assert.Equal(SimGameState.SimGameType.CAREER, sim.SimGameMode);
            Assert.True(sim.Commander.pilotDef.PilotTags.Contains("commander_player"));
        }

        /// <summary>
        /// A career, or a campaign, with the hiring hall's pilot hired, saved by the options menu's Save and resumed by its
        /// own Continue on the main menu.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void SavedCareerOrCampaignIsResumedByItsContinueOnTheMainMenuWithItsDayFundsSystemRosterHallContractsAndMechs(bool campaign)
        {
            var sim = campaign ? SimGameFront.NewCampaign() : NewCareer();
            var game = UnityGameInstance.BattleTechGame;
            SimGameFront.RunDays(sim, 3);
            SimGameFront.HireFromHall();
            int funds = sim.Funds, failures = EngineLoop.ExceptionCount;
            var roster = sim.PilotRoster.Select(p => p.pilotDef.Description.Id).ToList();
            var offered = sim.CurSystem.SystemContracts.Select(c => (c.Name, c.Difficulty, c.InitialContractValue)).ToList();

            CareerSaveTests.Save(game);
            // Back to the main menu through the options menu, then its Continue, enabled by the save.
            var loaded = SimGameFront.Continue(SimGameFront.QuitToMainMenu(), campaign);

            Assert.True(EngineLoop.ExceptionCount == failures, EngineLoop.LastException?.ToString());
            Assert.False(BattleTech.UI.LoadingCurtain.IsVisible);
            Assert.NotSame(sim, loaded);
            Assert.Equal(sim.SimGameMode, loaded.SimGameMode);
            Assert.Equal(3, loaded.DaysPassed);
            Assert.Equal(funds, loaded.Funds);
            Assert.Equal("starsystemdef_Alpha", loaded.CurSystem.ID);
            Assert.Equal(roster, loaded.PilotRoster.Select(p => p.pilotDef.Description.Id));
            Assert.Contains("pilot_campaign_veteran", roster);
            Assert.Equal(sim.Commander.Callsign, loaded.Commander.Callsign);
            Assert.Equal(sim.ActiveMechs.Select(m => m.Key + m.Value.Description.Id), loaded.ActiveMechs.Select(m => m.Key + m.Value.Description.Id));
            // The hall no longer offers the hired pilot; the system's contract is offered again, and taken into the lance configurator.
            Assert.Empty(loaded.CurSystem.AvailablePilots);
            Assert.Equal(offered, loaded.CurSystem.SystemContracts.Select(c => (c.Name, c.Difficulty, c.InitialContractValue)));
            Assert.Single(offered);
            SimGameFront.GoTo(DropshipLocation.CMD_CENTER, DropshipMenuType.Contract);
            SimGameFront.NegotiateAndAccept(Assert.Single(FrontEnd.UI.GetComponentsInChildren<BattleTech.UI.SGContractsListItem>(true), i => i.isActiveAndEnabled), "AcceptButton");
            Assert.True(loaded.RoomManager.CmdCenterRoom.lanceConfigOpen);
            SimGameFront.AssertNoFaults();
        }

        static string Text(object screen, string field) => FrontEnd.Field<BattleTech.UI.TMProWrapper.LocalizableText>(screen, field).text;

        /// <summary>The C-Bills score's points, those that the total counts, and its maximum, as a screen shows them.</summary>
        static (string, string) CBillPoints(SimGameState sim) => (string.Format("{0:n0}", sim.GetModifiedCareerModeScore(SimGameState.CareerModeScoreTypes.CBillScore)),
            string.Format("{0:n0}", sim.GetMaxModifiedCareerModeScore(SimGameState.CareerModeScoreTypes.CBillScore)));

        /// <summary>The header's career tracker pressed: its rows show each score's name, points, maximum and bar; Continue closes it.</summary>
        static void OpenTheCareerTracker(SimGameState sim, string days)
        {
            SimGameFront.Screen<BattleTech.UI.SGHeaderWidget>().OnReceiveButtonPress("CareerTracker");
            var tracker = SimGameFront.Screen<BattleTech.UI.SG_CareerModeInGameTracker>();
            EngineLoop.RunFrames(2);
            Assert.Equal(days, Text(tracker, "daysRemainingText"));
            var rows = tracker.GetComponentsInChildren<BattleTech.UI.SGCareerStatListItem>().ToDictionary(r => Text(r, "statNameText"));
            Assert.Equal(16, rows.Count);
            var cbills = rows["C-Bills"];
            Assert.Equal(CBillPoints(sim), (Text(cbills, "currentValueText"), Text(cbills, "maxValueText")));
            Assert.Equal(sim.GetModifiedCareerModeScore(SimGameState.CareerModeScoreTypes.CBillScore) / sim.GetMaxModifiedCareerModeScore(SimGameState.CareerModeScoreTypes.CBillScore),
                FrontEnd.Field<UnityEngine.UI.Image>(cbills, "currentValueFillBar").fillAmount);
            tracker.ReceiveButtonPress("Continue");
            Assert.False(tracker.Visible);
        }

        [Fact]
        public void ACareerRunToItsLastDayShowsItsEndScreenWithItsScoreAndIsLocked()
        {
            var sim = NewCareer();
            OpenTheCareerTracker(sim, "Days Remaining: " + sim.GetCareerModeDaysRemaining());
            // The debug console's SetSimConstant shortens the career to three days.
            SimGameState_Debug.SimDebug_SetSimGameConstant("CareerMode", "GameLength", "3");
            SimGameFront.PlayUntilTimeStops();

            Assert.Equal(3, sim.DaysPassed);
            Assert.True(sim.IsCareerModeLocked());
            var end = SimGameFront.Screen<BattleTech.UI.SG_CareerModeEndScoreDisplay>();
            Assert.True(end.Visible);
            Assert.Equal(string.Format("{0:n0}", sim.GetCurrentCareerModeScore()), Text(end, "totalPointsValueText"));
            Assert.Equal(CBillPoints(sim), (Text(end, "moneyValueTextTop"), Text(end, "moneyMaxValueTextTop")));
            // The first of the four ranks, with its icon.
            var rank = FrontEnd.Field<BattleTech.UI.SGCareerRankDisplay>(end, "rankDisplayWidget");
            Assert.Equal("Green", Text(rank, "rankNameText"));
            Assert.Equal(new[] { true, false, false, false }, FrontEnd.Field<System.Collections.Generic.List<UnityEngine.UI.Image>>(rank, "rankIcons").Select(i => i.gameObject.activeSelf));
            end.ReceiveButtonPress("Close");
            Assert.False(sim.InterruptQueueOpen);
            OpenTheCareerTracker(sim, "Career Completed");
            SimGameFront.AssertNoFaults();
        }

        /// <summary>
        /// A saved campaign or career, or a resumed Ironman career, without the funds to pay the quarter's costs: at the quarter's
        /// end it has lost. The outcome screen's Load Save opens the campaign's (or the career's) saves (its Cancel shows the
        /// outcome again) and loads the newest aboard the ship; an Ironman career can load none, its View Score shows its score,
        /// and its Main Menu leaves for the main menu, where Career → Continue is disabled (the loss deleted its save).
        /// </summary>
        [Theory]
        [InlineData(true, false)]
        [InlineData(false, false)]
        [InlineData(false, true)]
        public void ACompanyThatCannotPayItsQuartersCostsLosesAndItsOutcomeScreenOffersItsSavesOrItsScoreAndTheMainMenu(bool campaign, bool ironman)
        {
            var sim = campaign ? SimGameFront.NewCampaign() : SimGameFront.NewCareer(choose: ironman ? SimGameTests.Ironman : null);
            var game = UnityGameInstance.BattleTechGame;
            if (!ironman) CareerSaveTests.Save(game);
            else
            {
                // The Ironman career quit to the main menu, which writes its save, and resumed by Career → Continue.
                SimGameFront.Screen<BattleTech.UI.SGOptionsMenuWidget>().ReceiveButtonPress("Settings");
                SimGameFront.Screen<BattleTech.UI.SimGameOptionsMenu>().ReceiveButtonPress("Main_Menu");
                FrontEnd.Click(FrontEnd.PopupButtons()[1]);
                SimGameFront.Accept();
                FrontEnd.RunUntil(() => SimGameFront.Screen<BattleTech.UI.MainMenu>() != null && game.Simulation == null);
                sim = SimGameFront.Continue(SimGameFront.Screen<BattleTech.UI.MainMenu>(), false);
            }
            sim.AddFunds(-sim.Funds);
            SimGameFront.PlayUntilTimeStops();

            var outcome = SimGameFront.Screen<BattleTech.UI.SGCampaignOutcomeScreen>();
            FrontEnd.RunUntil(() => Text(outcome, "titleField") == "Out of Funds");
            Assert.True(sim.CampaignFailed);
            Assert.True(sim.Funds < 0);
            var load = FrontEnd.Field<BattleTech.UI.ZENVORIAButton>(outcome, "btnPrimary");
            var score = FrontEnd.Field<BattleTech.UI.ZENVORIAButton>(outcome, "btnTertiary");
            Assert.Equal((ironman ? BattleTech.UI.ButtonState.Disabled : BattleTech.UI.ButtonState.Enabled, !campaign), (load.State, score.gameObject.activeSelf));
            if (!ironman)
            {
                // A career's Load Save opens the career's load screen.
                BattleTech.UI.SGLoadSavedGameScreen Saves() => campaign ? SimGameFront.Screen<BattleTech.UI.SGLoadSavedGameScreen>() : SimGameFront.Screen<BattleTech.UI.SGLoadSavedCareerScreen>();
                FrontEnd.Click(load);
                Assert.True(Saves().Visible && !outcome.Visible);
                Saves().ReceiveButtonPress("cancel");
                Assert.True(outcome.Visible);
                // Load Save again, and Enter loads the newest save: the loaded campaign or career runs aboard the ship, its curtain gone.
                FrontEnd.Click(load);
                var loaded = CareerSaveTests.LoadSelected(Saves(), sim);
                Assert.False(BattleTech.UI.LoadingCurtain.IsVisible);
                Assert.Equal((sim.SimGameMode, DropshipLocation.SHIP), (loaded.SimGameMode, loaded.CurRoomState));
                return;
            }
            else
            {
                FrontEnd.Click(score);
                var display = SimGameFront.Screen<BattleTech.UI.SG_CareerModeEndScoreDisplay>();
                Assert.Equal(string.Format("{0:n0}", sim.GetCurrentCareerModeScore()), Text(display, "totalPointsValueText"));
                display.ReceiveButtonPress("Close");
            }
            Button(outcome, "btnSecondary");
            FrontEnd.RunUntil(() => SimGameFront.Screen<BattleTech.UI.MainMenu>() != null && game.Simulation == null);
            // The menu shows (the outcome's fade-out, stopped, left the root as the menu's fade-in set it), and the Ironman
            // career's save went with its loss: the menu's Career → Continue is disabled.
            var menu = SimGameFront.Screen<BattleTech.UI.MainMenu>();
            Assert.True(menu.Visible);
            menu.ReceiveButtonPress("Career");
            Assert.Null(game.SaveManager.GameInstanceSaves.MostRecentCareerSave);
            Assert.Equal(BattleTech.UI.ButtonState.Disabled, FrontEnd.Field<BattleTech.UI.ZENVORIAButton>(menu, "_careerContinueButton").State);
            SimGameFront.AssertNoFaults();
        }

        static void Button(object screen, string field) => FrontEnd.Click(FrontEnd.Field<BattleTech.UI.ZENVORIAButton>(screen, field));

        [Fact]
        public void ACampaignRetiredOnItsFortuneShowsItsVictoryWhoseContinueClosesIt()
        {
            var sim = SimGameFront.NewCampaign();
            EventTests.Choose(EventTests.PlayUntilThePatronCalls(sim), "event_co_patron.retire");

            var outcome = SimGameFront.Screen<BattleTech.UI.SGCampaignOutcomeScreen>();
            FrontEnd.RunUntil(() => Text(outcome, "titleField") == "Victory");
            Assert.True(sim.InterruptQueueOpen);
            Button(outcome, "btnPrimary");
            Assert.False(outcome.Visible);
            Assert.False(sim.InterruptQueueOpen);
            SimGameFront.AssertNoFaults();
        }
    }
}
