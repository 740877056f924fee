using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BattleTech;
using BattleTech.UI;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// A player in a running sim game, reached as a player reaches it: the main menu that the start opened, Career → New
    /// (or Campaign → New), the difficulty saved as it stands, and frames run until the sim game's screens are up.
    /// </summary>
    static class SimGameFront
    {
        static readonly List<string> faults = new List<string>();
        static int exceptionsAtMenu;

        static void OnLog(string message, string stack, LogType type)
        {
            // Exceptions that a load request or the message center catches are logged as errors.
            if (type == LogType.Exception || type == LogType.Error && message.Contains("xception") && !message.Contains("but not really"))
                faults.Add(message + "\n" + stack);
        }

        public static MainMenu StartToMainMenu(bool again = false)
        {
            var menu = FrontEnd.StartToMainMenu(again);
            faults.Clear();
            exceptionsAtMenu = EngineLoop.ExceptionCount;
            Application.logMessageReceived -= OnLog;
            Application.logMessageReceived += OnLog;
            return menu;
        }

        /// <summary>
        /// Career → New, or the development build's debug career (its contracts can be simulated); the difficulty screen
        /// is saved as it stands or as <paramref name="choose"/> sets it.
        /// </summary>
        public static SimGameState NewCareer(bool debug = false, Action<SimGameDifficultySettingsModule> choose = null)
        {
            var menu = StartToMainMenu();
            menu.ReceiveButtonPress("Career");
            menu.ReceiveButtonPress(debug ? "New_Debug_Career" : "Career_New");
            return SaveDifficulty(choose);
        }

        /// <summary>
        /// Campaign → New with custom settings, Skip Prologue chosen on the difficulty screen (confirmed on its popup), as a
        /// player who wants the ship at once: the summary of what was skipped, handed to <paramref name="summary"/>, is
        /// closed by its Complete, and the commander made in the character creation that it uncovers. Without the skip, the
        /// campaign stands at its prologue, its commander not yet made.
        /// </summary>
        public static SimGameState NewCampaign(bool skipPrologue = true, Action<UISummaryScreenOverlay> summary = null)
        {
            var menu = StartToMainMenu();
            menu.ReceiveButtonPress("Campaign");
            menu.ReceiveButtonPress("New_Campaign");
            var popup = FrontEnd.UI.GetFirstModule<NewGamePopup>();
            popup.ReceiveButtonPress("Custom");
            popup.ReceiveButtonPress("Start");
            var sim = SaveDifficulty(settings =>
            {
                if (!skipPrologue) return;
                FrontEnd.Click(FrontEnd.Field<HBSDOTweenToggle>(FrontEnd.Field<SGDSToggle>(settings, "skipPrologueToggle"), "toggle"));
                Accept();
            }, createCommander: false);
            if (!skipPrologue) return sim;
            var overlay = Screen<UISummaryScreenOverlay>();
            Assert.True(overlay.Visible);
            summary?.Invoke(overlay);
            overlay.ReceiveButtonPress("Complete");
            CreateCommander();
            return sim;
        }

        /// <summary>The difficulty saved, and the commander that the new game begins with made (unless the test makes it).</summary>
        public static SimGameState SaveDifficulty(Action<SimGameDifficultySettingsModule> choose = null, bool createCommander = true)
        {
            FrontEnd.RunUntil(() => FrontEnd.UI.GetFirstModule<NewGameDifficultySettings>() != null);
            choose?.Invoke(FrontEnd.UI.GetFirstModule<SimGameDifficultySettingsModule>());
            FrontEnd.UI.GetFirstModule<NewGameDifficultySettings>().ReceiveButtonPress("Save");
            FrontEnd.RunUntil(() => Sim != null && Sim.UXAttached && !LoadingCurtain.IsVisible);
            if (createCommander) CreateCommander();
            AssertNoFaults();
            return Sim;
        }

        /// <summary>
        /// The character creation that a new game begins with, taken as it comes: a career's choices, name and portrait as
        /// drawn, Done; a campaign's questions skipped to the last by Shift+Enter, its answers as they stand, Enter, the
        /// names typed ("Jane" "Doe" "Hawk"), Enter on Next and on the summary.
        /// </summary>
        public static void CreateCommander()
        {
            if (Sim.IsCareerMode())
            {
                FrontEnd.RunUntil(() => Screen<SGCharacterCreationCareerBackgroundSelectionPanel>()?.Visible == true && Screen<SGCharacterCreationCareerBackgroundSelectionPanel>().summary.pilotDescription.callsign.text != "");
                Screen<SGCharacterCreationCareerBackgroundSelectionPanel>().ReceiveButtonPress("done");
            }
            else
            {
                FrontEnd.RunUntil(() => Screen<SGCharacterCreationCampaignBackgroundSelectionPanel>()?.Visible == true);
                Press(KeyCode.Return, KeyCode.LeftShift);
                Press(KeyCode.Return);
                var names = Screen<SGCharacterCreationNameAndAppearanceScreen>();
                FrontEnd.RunUntil(() => names.Visible && !names.portraitRenderPanel.showingDefaultPortrait);
                TypeNames(names, "Jane", "Doe", "Hawk");
                Press(KeyCode.Return);
                Press(KeyCode.Return);
            }
            FrontEnd.RunUntil(() => !Sim.CharacterCreation.isActiveAndEnabled);
        }

        /// <summary>The names typed into their fields on the name and appearance screen.</summary>
        public static void TypeNames(SGCharacterCreationNameAndAppearanceScreen names, string first, string last, string callsign)
        {
            names.Name.firstName.SetText(first);
            names.Name.lastName.SetText(last);
            names.Name.callsign.SetText(callsign);
        }

        /// <summary>A key pressed (with the others held) through the engine's keyboard, and the frames that handle it.</summary>
        public static void Press(KeyCode key, params KeyCode[] held)
        {
            foreach (var modifier in held) Input.HoldKey(modifier);
            Input.PressKey(key);
            EngineLoop.RunFrames(2);
            foreach (var modifier in held) Input.ReleaseKey(modifier);
            EngineLoop.RunFrames(2);
        }

        /// <summary>Back to the main menu through the options menu's Main Menu, confirmed on its popup.</summary>
        public static MainMenu QuitToMainMenu()
        {
            Screen<SGOptionsMenuWidget>().ReceiveButtonPress("Settings");
            Screen<SimGameOptionsMenu>().ReceiveButtonPress("Main_Menu");
            FrontEnd.Click(FrontEnd.PopupButtons()[1]);
            FrontEnd.RunUntil(() => Screen<MainMenu>() != null && UnityGameInstance.BattleTechGame.Simulation == null);
            return Screen<MainMenu>();
        }

        /// <summary>The main menu's Career → Continue (or Campaign's), once the newest save enables it; frames run until that save runs.</summary>
        public static SimGameState Continue(MainMenu menu, bool campaign)
        {
            var game = UnityGameInstance.BattleTechGame;
            menu.ReceiveButtonPress(campaign ? "Campaign" : "Career");
            var resume = FrontEnd.Field<ZENVORIAButton>(menu, campaign ? "_continueButton" : "_careerContinueButton");
            FrontEnd.RunUntil(() => resume.State == ButtonState.Enabled);
            menu.ReceiveButtonPress(campaign ? "Continue" : "Career_Continue");
            for (int i = 0; i < 500 && (game.Simulation == null || !game.Simulation.UXAttached || LoadingCurtain.IsVisible); i++) { EngineLoop.RunFrame(); System.Threading.Thread.Sleep(10); }
            return game.Simulation;
        }

        public static SimGameState Sim => UnityGameInstance.BattleTechGame.Simulation;

        public static T Screen<T>() where T : UIModule => FrontEnd.UI.GetFirstModule<T>();

        /// <summary>
        /// Goes to a room through the left nav: its room's button pressed, or hovered and the flyout that opens the menu
        /// there pressed (the hiring hall's and the store's are the ship's flyouts); then waits there.
        /// </summary>
        public static void GoTo(DropshipLocation room, DropshipMenuType menu)
        {
            var place = room == DropshipLocation.HIRING || room == DropshipLocation.SHOP ? DropshipLocation.SHIP : room;
            var button = FrontEnd.UI.GetComponentsInChildren<SGNavigationButton>(true).Single(b => b.isActiveAndEnabled && b.ID == place);
            if (menu == DropshipMenuType.INVALID_UNSET) FrontEnd.Click(button);
            else
            {
                button.OnPointerEnter(null);
                FrontEnd.Click(FrontEnd.Field<List<SGNavFlyoutButton>>(button, "FlyoutButtonList").Single(f => f.isActiveAndEnabled && FrontEnd.Field<DropshipMenuType>(f, "MenuID") == menu));
                button.OnPointerExit(null);
            }
            FrontEnd.RunUntil(() => Sim.CurRoomState == room && !SimGameCameraController.TransitionInProgress);
            EngineLoop.RunFrames(5);
        }

        /// <summary>The hiring hall's first pilot, once its screen has selected him, hired with its Hire button.</summary>
        public static void HireFromHall()
        {
            var hall = Screen<SG_HiringHall_Screen>();
            GoTo(DropshipLocation.HIRING, DropshipMenuType.HiringHall);
            FrontEnd.RunUntil(() => FrontEnd.Field<Pilot>(hall, "selectedPilot") != null);
            FrontEnd.Click(FrontEnd.Field<HBSDOTweenButton>(hall, "hireButton"));
        }

        /// <summary>The barracks' rookie clicked, then his service section: its panel, showing his record.</summary>
        public static SGBarracksServicePanel RookiesServiceRecord()
        {
            GoTo(DropshipLocation.BARRACKS, DropshipMenuType.Mechwarrior);
            var barracks = Screen<SGBarracksWidget>();
            SGBarracksRosterSlot Slot() => FrontEnd.UI.GetComponentsInChildren<SGBarracksRosterSlot>().FirstOrDefault(s => s.Pilot?.pilotDef.Description.Id == "pilot_sim_starter_rookie");
            FrontEnd.RunUntil(() => Slot() != null);
            barracks.PilotClicked(Slot());
            var details = FrontEnd.Field<SGBarracksMWDetailPanel>(barracks, "mechWarriorDetails");
            FrontEnd.Click(FrontEnd.Field<HBSDOTweenToggle>(details, "biographySectionButton"));
            return FrontEnd.Field<SGBarracksServicePanel>(details, "servicePanel");
        }

        /// <summary>The rookie's service record as the barracks shows it: deployments, mech kills, injuries and ejections.</summary>
        public static (string, string, string, string) RookiesRecordShown()
        {
            var panel = RookiesServiceRecord();
            string Shown(string label) => FrontEnd.Field<BattleTech.UI.TMProWrapper.LocalizableText>(panel, label).text;
            return (Shown("deploymentsLabel"), Shown("mechKillsLabel"), Shown("injuriesLabel"), Shown("ejectionsLabel"));
        }

        /// <summary>Days pass through the time control's play, a quarter of a second a frame, until the condition holds.</summary>
        static void Play(SimGameState sim, Func<bool> until, int frames)
        {
            if (!sim.TimeMoving) Screen<SGTimePlayPause>().ReceiveButtonPress("ToggleTime");
            Assert.True(sim.TimeMoving);
            EngineLoop.FrameTime = 0.25f;
            try { FrontEnd.RunUntil(until, frames); }
            finally { EngineLoop.FrameTime = 1f / 60f; }
        }

        /// <summary>Days pass at a quarter of a second a frame, until time stops.</summary>
        public static void PlayUntilTimeStops() => Play(Sim, () => !Sim.TimeMoving, 2000);

        /// <summary>Days pass at a quarter of a second a frame until the days have passed; then time is paused.</summary>
        public static void RunDays(SimGameState sim, int days)
        {
            int end = sim.DaysPassed + days;
            Play(sim, () => sim.DaysPassed >= end || !sim.TimeMoving, 1000);
            if (sim.TimeMoving) Screen<SGTimePlayPause>().ReceiveButtonPress("ToggleTime");
            Assert.Equal(end, sim.DaysPassed);
        }

        /// <summary>The listed contract clicked, negotiated to 3/4 pay and 1/4 salvage, and accepted with the given button.</summary>
        public static void NegotiateAndAccept(SGContractsListItem listed, string acceptButton)
        {
            var contracts = Screen<SGContractsWidget>();
            FrontEnd.Click(listed.Button);
            FrontEnd.Click(FrontEnd.Field<ZENVORIAButton>(contracts, "NegotiateButton"));
            FrontEnd.Field<ZENVORIASliderInput>(contracts, "NegPaymentSlider").Value = 75f;
            FrontEnd.Click(FrontEnd.Field<ZENVORIAButton>(contracts, acceptButton));
        }

        /// <summary>The starting pilot and trainer deployed (Enter) from the lance configurator that the accepted contract opened.</summary>
        public static void DeployStarterLance(SimGameState sim)
        {
            var lance = sim.RoomManager.CmdCenterRoom.lanceConfigBG.LC;
            FrontEnd.RunUntil(() => lance.Initialized);
            lance.OnButtonDoubleClicked(lance.pilotListWidget.GetPilot("pilot_sim_starter_rookie"));
            lance.OnButtonDoubleClicked(lance.mechListWidget.GetInventoryItem("mechdef_trainer_TRN-1"));
            FrontEnd.Enter();
        }

        /// <summary>
        /// The contract on offer taken from the command center (3/4 pay, 1/4 salvage), the starting lance deployed, and
        /// its mission begun: the combat at round one.
        /// </summary>
        public static CombatGameState TakeContract(SimGameState sim)
        {
            GoTo(DropshipLocation.CMD_CENTER, DropshipMenuType.Contract);
            NegotiateAndAccept(Assert.Single(FrontEnd.UI.GetComponentsInChildren<SGContractsListItem>(true), i => i.isActiveAndEnabled), "AcceptButton");
            DeployStarterLance(sim);
            return SkirmishCombat.BeginMission();
        }

        /// <summary>The player's unit stands, Done With Mech each round, until the enemy's fire destroys it.</summary>
        public static void StandUntilDestroyed(CombatGameState combat)
        {
            var mech = combat.LocalPlayerTeam.units.Single();
            for (int i = 0; i < 20 && !mech.IsDead; i++)
            {
                int round = combat.TurnDirector.CurrentRound;
                SkirmishCombat.Click(SkirmishCombat.Select(combat, mech).MechWarriorTray.DoneWithMechButton);
                SkirmishCombat.RunUntil(() => combat.TurnDirector.CurrentRound > round || mech.IsDead, 1500);
            }
        }

        /// <summary>
        /// The mission's end, then its after-action screens continued through by Enter, back to the sim game, the salvage
        /// confirmed with the priority picks (if the contract gives any) taken from the top of the offer; returns the
        /// experience that the units screen showed for the first unit (the contract's results screen given to
        /// <paramref name="results"/> first, and the salvage's chosen box, once confirmed, to <paramref name="confirmed"/>).
        /// </summary>
        public static string ReturnFromContract(SimGameState sim, Action<AAR_ContractResults_Screen> results = null, Action<AAR_SalvageChosen> confirmed = null)
        {
            SkirmishCombat.RunUntil(() => FrontEnd.UI.GetFirstModule<CombatHUDMissionEnd>()?.Visible == true);
            FrontEnd.UI.GetFirstModule<CombatHUDMissionEnd>().ReceiveButtonPress("Exit");
            SkirmishCombat.RunUntil(() => FrontEnd.UI.GetFirstModule<AAR_ContractResults_Screen>()?.Visible == true && !LoadingCurtain.IsVisible);
            results?.Invoke(FrontEnd.UI.GetFirstModule<AAR_ContractResults_Screen>());
            FrontEnd.Enter();
            var units = FrontEnd.UI.GetFirstModule<AAR_UnitsResult_Screen>();
            string experience = FrontEnd.Field<BattleTech.UI.TMProWrapper.LocalizableText>(FrontEnd.Field<List<AAR_UnitStatusWidget>>(units, "UnitWidgets")[0], "XPText").text;
            FrontEnd.Enter();
            EngineLoop.RunFrames(10);
            var salvage = FrontEnd.UI.GetFirstModule<AAR_SalvageScreen>();
            var chosen = FrontEnd.Field<AAR_SalvageChosen>(salvage, "salvageChosen");
            for (int i = 0; i < 4 && !chosen.HasAllPriority(); i++)
                FrontEnd.Field<AAR_SalvageSelection>(salvage, "salvageSelection").GetSalvageInventory()[0].OnButtonDoubleClicked();
            // Enter confirms while the chosen box shows its Confirm (a salvage with no picks to make is confirmed as it opens), then completes.
            if (FrontEnd.Field<GameObject>(chosen, "ConfirmButtonHoldingArea").activeInHierarchy) FrontEnd.Enter();
            confirmed?.Invoke(chosen);
            FrontEnd.Enter();
            FrontEnd.RunUntil(() => sim.UXAttached && !LoadingCurtain.IsVisible);
            return experience;
        }

        /// <summary>A save that the game started is written on a worker thread: frames run while it works.</summary>
        public static void WaitForSave()
        {
            var saves = UnityGameInstance.BattleTechGame?.SaveManager?.GameInstanceSaves;
            for (int i = 0; i < 500 && saves != null && saves.Saving; i++) { EngineLoop.RunFrame(); System.Threading.Thread.Sleep(10); }
        }

        /// <summary>
        /// The shop's selection bought or sold by Enter, its Buy button (after a player's pause: the screen takes two presses
        /// within 0.35 s for a double press), and the popup that asks accepted.
        /// </summary>
        public static void Buy()
        {
            EngineLoop.RunFrames(30);
            FrontEnd.Enter();
            Accept();
        }

        /// <summary>The popup's last button (Accept, Confirm), clicked.</summary>
        public static void Accept()
        {
            var buttons = FrontEnd.PopupButtons();
            FrontEnd.Click(buttons[buttons.Count - 1]);
            EngineLoop.RunFrames(5);
        }

        public static void AssertNoFaults()
        {
            Assert.True(faults.Count == 0 && EngineLoop.ExceptionCount == exceptionsAtMenu, faults.Count > 0 ? faults[0] : EngineLoop.LastException?.ToString());
        }

        /// <summary>What a sim game leaves in statics, cleared as a new process starts without it.</summary>
        public static void Leave()
        {
            // A save that the game started (a quarter's autosave) ends with this test.
            WaitForSave();
            Application.logMessageReceived -= OnLog;
            FreshProcess.ClearStore();
            FreshProcess.ClearLevelLoader();
            SetStatic(typeof(BattleTech.Rendering.Mood.MoodController), "_instance", null);
            SetStatic(typeof(BattleTech.Rendering.Mood.MoodController), "_hasInstance", false);
            SetStatic(typeof(SimGameCameraController), "cameraCoroutine", null);
            SimGameCharacter.ClearStaticData();
            // The constants are loaded once a process, and a chosen difficulty's overrides are written into them.
            SetStatic(typeof(SimGameConstants), "instance", null);
            // Tweens still running (a selector scrolling to its option) would move objects that the next start destroys.
            DG.Tweening.DOTween.Clear();
        }

        static void SetStatic(Type type, string field, object value) =>
            type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
    }
}
