using System;
using System.Collections.Generic;
using System.Linq;
using BattleTech;
using BattleTech.UI;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The commander made as a new career begins, through the character creation's screens (a campaign's: CampaignTests).</summary>
    public class CharacterCreationTests : IDisposable
    {
        public void Dispose() => SimGameFront.Leave();

        // The skills (gunnery, piloting, guts, tactics) that each shipped background's results give.
        static readonly Dictionary<string, int[]> Skills = new Dictionary<string, int[]>
        {
            ["Frontier"] = new[] { 2, 3, 3, 2 }, ["Core World"] = new[] { 2, 2, 2, 4 }, ["Academy"] = new[] { 3, 2, 1, 2 }, ["Pirates"] = new[] { 2, 1, 3, 2 },
        };

        internal static int[] SkillsOf(IEnumerable<string> backgrounds) => Enumerable.Range(0, 4).Select(i => backgrounds.Sum(b => Skills[b][i])).ToArray();

        internal static int[] SkillsOf(Pilot pilot) => new[] { pilot.Gunnery, pilot.Piloting, pilot.Guts, pilot.Tactics };

        internal static BackgroundDef Background(SimGameState sim, string option) => sim.DataManager.BackgroundDefs.First(b => b.Value.OptionName == option).Value;

        internal static bool Refused(SGCharacterCreationNameAndAppearanceScreen names) =>
            names.nextButton.State == ButtonState.Disabled && FrontEnd.Field<GameObject>(names, "InvalidNamesMessage").activeInHierarchy;

        [Fact]
        public void CareerNewBeginsWithTheCreationWhoseNamedCommanderWithTheChosenBackgroundsSkillsIsKeptAcrossASaveAndANewProcess()
        {
            var menu = SimGameFront.StartToMainMenu();
            menu.ReceiveButtonPress("Career");
            menu.ReceiveButtonPress("Career_New");
            var sim = SimGameFront.SaveDifficulty(createCommander: false);
            // Before the ship, the career's background choices, each drawn at random, with the commander that they make beside them.
            var career = SimGameFront.Screen<SGCharacterCreationCareerBackgroundSelectionPanel>();
            FrontEnd.RunUntil(() => career.Visible && career.summary.pilotDescription.callsign.text != "");
            string[] Chosen() => career.choiceLabels.Take(2).Select(l => l.text).ToArray();
            var drawn = Chosen();
            career.ReceiveButtonPress("cycle0");
            career.ReceiveButtonPress("cycle1");
            var chosen = Chosen();
            Assert.True(drawn[0] != chosen[0] && drawn[1] != chosen[1]);

            // Name and appearance: another portrait, the names typed; an empty callsign is refused with the screen's message.
            career.ReceiveButtonPress("name");
            var names = SimGameFront.Screen<SGCharacterCreationNameAndAppearanceScreen>();
            FrontEnd.RunUntil(() => names.Visible);
            var portrait = names.GetComponentsInChildren<PortraitSelectorElement>().First(e => !e.IsSelected);
            FrontEnd.Click(portrait.selectorBtn);
            FrontEnd.RunUntil(() => !names.portraitRenderPanel.showingDefaultPortrait && names.portraitSettings == portrait.portraitSettings);
            // Customize opened twice, each left unchanged by its Back: one cancel each time.
            int cancels = 0;
            sim.MessageCenter.AddSubscriber(MessageCenterMessageType.CharacterPortraitCustomizationCancelled, m => cancels++);
            for (int i = 0; i < 2; i++)
            {
                FrontEnd.Click(names.portraitCustomizationButton);
                var customization = SimGameFront.Screen<SGCharacterCreationPortraitCustomization>();
                FrontEnd.RunUntil(() => customization.Visible);
                FrontEnd.Click(customization.backButton);
                Assert.False(customization.Visible);
            }
            Assert.Equal(2, cancels);
            SimGameFront.TypeNames(names, "Jane", "Doe", "");
            Assert.True(Refused(names));
            SimGameFront.Press(KeyCode.Return);
            Assert.True(names.Visible);
            names.Name.callsign.SetText("Hawk");
            Assert.False(Refused(names));
            SimGameFront.Press(KeyCode.Return);
            Assert.False(names.Visible);
            Assert.Equal(("Hawk", SkillsOf(chosen)[0].ToString()), (career.summary.pilotDescription.callsign.text, career.summary.pilotDescription.gunnerySkillValue.text));

            // Escape asks the choices whether to quit (No, and they stay); Enter is the summary's: done, the ship, with Hawk in command.
            SimGameFront.Press(KeyCode.Escape);
            FrontEnd.Click(FrontEnd.PopupButtons()[0]);
            Assert.True(career.Visible);
            SimGameFront.Press(KeyCode.Return);
            FrontEnd.RunUntil(() => !sim.CharacterCreation.isActiveAndEnabled);
            Assert.Equal(("Jane", "Doe", "Hawk"), (sim.Commander.FirstName, sim.Commander.LastName, sim.Commander.Callsign));
            Assert.Equal(SkillsOf(chosen), SkillsOf(sim.Commander));
            Assert.Equal(portrait.portraitSettings.ID, sim.Commander.pilotDef.PortraitSettings.ID);
            Assert.True(sim.Commander.pilotDef.PilotTags.Contains("commander_player"));
            // The chosen backgrounds' results reached the company.
            Assert.All(chosen, c => Assert.Contains(Background(sim, c).Description.Id, sim.CompanyTags));
            SimGameFront.GoTo(DropshipLocation.BARRACKS, DropshipMenuType.Mechwarrior);
            FrontEnd.RunUntil(() => FrontEnd.UI.GetComponentsInChildren<SGBarracksRosterSlot>().Any(s => s.Pilot == sim.Commander && s.Pilot.Callsign == "Hawk"));
            SimGameFront.AssertNoFaults();

            // Kept by a save and read back by a new process's Continue.
            CareerSaveTests.Save(UnityGameInstance.BattleTechGame);
            var loaded = SimGameFront.Continue(SimGameFront.StartToMainMenu(again: true), campaign: false);
            Assert.Equal(("Hawk", "Jane", "Doe"), (loaded.Commander.Callsign, loaded.Commander.FirstName, loaded.Commander.LastName));
            Assert.Equal(SkillsOf(chosen), SkillsOf(loaded.Commander));
            Assert.Equal(portrait.portraitSettings.ID, loaded.Commander.pilotDef.PortraitSettings.ID);

            // The sim game's debug keys: F9 does nothing while the console's commands are locked, and once they are
            // unlocked it brings the creation up.
            SimGameFront.Press(KeyCode.F9);
            Assert.False(loaded.CharacterCreation.isActiveAndEnabled);
            try
            {
                ConsoleTests.Unlock();
                SimGameFront.Press(KeyCode.F9);
                FrontEnd.RunUntil(() => SimGameFront.Screen<SGCharacterCreationCareerBackgroundSelectionPanel>()?.Visible == true);
            }
            finally { ZENVORIA.DebugConsole.DebugConsole.Lock(); }
            SimGameFront.AssertNoFaults();
        }
    }
}
