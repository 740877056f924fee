using System.Linq;
using BattleTech;
using BattleTech.UI;
using Xunit;

namespace Tests
{
    /// <summary>The sim game's events, conversations and flashpoints, as a player meets them on the ship's screens.</summary>
    public class EventTests : System.IDisposable
    {
        public void Dispose() => SimGameFront.Leave();

        /// <summary>
        /// A career whose company has completed a contract (the broker's event asks for one), played until an event
        /// stops time: its popup, showing the broker's event.
        /// </summary>
        internal static SGEventPanel PlayUntilTheBrokerCalls(SimGameState sim)
        {
            sim.CompanyStats.ModifyStat<int>("Test", -1, SimGameState.STAT_CONTRACTS_COMPLETED, StatCollection.StatOperation.Set, 1);
            SimGameFront.PlayUntilTimeStops();
            var popup = SimGameFront.Screen<SGEventPanel>();
            Assert.True(popup.gameObject.activeInHierarchy && sim.InterruptQueueOpen);
            Assert.Equal(new[] { "event_co_broker.hear", "event_co_broker.refuse" }, popup.GetComponentsInChildren<SGEventOption>().Select(o => o.Option.Description.Id));
            return popup;
        }

        /// <summary>A company grown to ten million C-bills, played until an event stops time: its patron calls.</summary>
        internal static SGEventPanel PlayUntilThePatronCalls(SimGameState sim)
        {
            sim.AddFunds(10000000);
            SimGameFront.PlayUntilTimeStops();
            var popup = SimGameFront.Screen<SGEventPanel>();
            Assert.Equal(new[] { "event_co_patron.drill", "event_co_patron.job", "event_co_patron.retire" }, popup.GetComponentsInChildren<SGEventOption>().Select(o => o.Option.Description.Id));
            return popup;
        }

        /// <summary>The option's button clicked; the popup shows its result, whose lines are returned, then Enter dismisses it.</summary>
        internal static string[] Choose(SGEventPanel popup, string option)
        {
            FrontEnd.Click(FrontEnd.Field<HBSDOTweenButton>(popup.GetComponentsInChildren<SGEventOption>().Single(o => o.Option.Description.Id == option), "button"));
            FrontEnd.RunUntil(() => FrontEnd.Field<UnityEngine.GameObject>(popup, "eventResultsSection").activeSelf);
            var lines = FrontEnd.Field<System.Collections.Generic.List<BattleTech.UI.TMProWrapper.LocalizableText>>(popup, "resultTagList").Where(t => t.gameObject.activeSelf).Select(t => t.text).ToArray();
            popup.HandleEnterKeypress();
            UnityEngine.EngineLoop.RunFrames(5);
            return lines;
        }

        /// <summary>The texts that a popup shows: those of its active parts.</summary>
        static string[] Shown(UnityEngine.Component popup) => popup.GetComponentsInChildren<BattleTech.UI.TMProWrapper.LocalizableText>().Select(t => t.text).ToArray();

        /// <summary>The ship's location's flashpoint button pressed and its info popup confirmed; returns what the popup showed.</summary>
        internal static string[] ConfirmFlashpoint()
        {
            FrontEnd.UI.GetComponentsInChildren<SGLocationWidget>(true).Single().ReceiveButtonPress("Flashpoint");
            var shown = Shown(SimGameFront.Screen<SG_FlashpointInfoPopup>());
            SimGameFront.Screen<SG_FlashpointInfoPopup>().ReceiveButtonPress("Confirm");
            return shown;
        }

        [Fact]
        public void AnEventFiresAsDaysPassAndTheOptionChosenAppliesItsResultAndThePopupClosesWithTheQueue()
        {
            var sim = SimGameFront.NewCareer();
            var popup = PlayUntilTheBrokerCalls(sim);
            int morale = sim.Morale;

            // The result names the stat's change by its description's text. A double click on the option applies it once.
            FrontEnd.Click(FrontEnd.Field<HBSDOTweenButton>(popup.GetComponentsInChildren<SGEventOption>().Single(o => o.Option.Description.Id == "event_co_broker.refuse"), "button"));
            Assert.Equal(new[] { "• Morale fell by 1" }, Choose(popup, "event_co_broker.refuse"));
            Assert.Equal(morale - 1, sim.Morale);
            Assert.False(popup.gameObject.activeInHierarchy);
            Assert.False(sim.InterruptQueueOpen);
            // He calls again: the popup shows his call and its options, none of the last call's result.
            var shown = Shown(PlayUntilTheBrokerCalls(sim));
            Assert.Contains("A Broker Calls", shown);
            Assert.DoesNotContain("The crew grumbles about the lost work.", shown);
            Assert.Single(shown, "Send the broker away");
            SimGameFront.AssertNoFaults();
        }

        static string Line(SGDialogWidget dialog) =>
            FrontEnd.Field<BattleTech.UI.TMProWrapper.LocalizableText>(FrontEnd.Field<System.Collections.Generic.List<ConvDialogEntry>>(dialog, "DialogEntries")[0], "dialogText").text;

        [Fact]
        public void TheMechBaysChiefClickedStartsHisConversationWhoseChosenResponseLeadsToItsLineAndEnterEndsIt()
        {
            var sim = SimGameFront.NewCareer();
            SimGameFront.GoTo(DropshipLocation.MECH_BAY, DropshipMenuType.INVALID_UNSET);

            sim.RoomManager.MechBayRoom.CharacterClickedOn(SimGameState.SimGameCharacterType.YANG);
            var dialog = sim.DialogPanel;
            Assert.True(sim.ConversationManager.IsOn && dialog.Visible);
            Assert.Equal("The bay is quiet today, boss.", Line(dialog));
            Assert.Equal(new[] { 0, 1 }, dialog.Responses.Select(r => r.Index));

            // "Anything I should know?": after the button's second of animation, its line, the last.
            dialog.Responses[0].OnClick();
            FrontEnd.RunUntil(() => Line(dialog).StartsWith("A crate of spares"));
            // Enter, its Done, ends it.
            Assert.Equal("Done", FrontEnd.Field<BattleTech.UI.TMProWrapper.LocalizableText>(dialog, "ContinueButtonText").text);
            FrontEnd.Enter();
            FrontEnd.RunUntil(() => !sim.ConversationManager.IsOn);
            SimGameFront.AssertNoFaults();
        }

        [Fact]
        public void ABrokersFlashpointIsOfferedStartedCompletedAndRewardedAndItsRewardMechTakesABayWhoseMechIsScrappedForItsValue()
        {
            var sim = SimGameFront.NewCareer();
            // All six bays hold a mech.
            for (int i = 1; i < 6; i++) sim.AddMech(i, new MechDef(sim.ActiveMechs[0], sim.GenerateSimGameUID(), true));
            var popup = PlayUntilTheBrokerCalls(sim);
            int funds = sim.Funds;

            // Hearing the broker out costs his fee and offers his job here.
            Choose(popup, "event_co_broker.hear");
            Assert.Equal(funds - 5000, sim.Funds);
            var flashpoint = sim.GetFlashpointInSystem(sim.CurSystem);
            Assert.Equal((Flashpoint.Status.AVAILABLE, "Short"), (flashpoint.CurStatus, sim.GetFlashpointLengthString((int)flashpoint.Def.FlashpointLength)));

            // The location's flashpoint button shows the offer; confirmed, it becomes the active flashpoint, and confirmed
            // again it starts: its one milestone completes it and the end screen shows the reward.
            // The offer shows its expiry, the active flashpoint its state, each alone.
            var offered = ConfirmFlashpoint();
            Assert.Same(flashpoint, sim.ActiveFlashpoint);
            var active = ConfirmFlashpoint();
            Assert.Equal((true, false), (offered.Contains("FLASHPOINT : EXPIRES IN 30 DAYS"), offered.Contains("CURRENTLY ACTIVE FLASHPOINT")));
            // Its def allows no refit time, which the offer tells.
            Assert.Contains("No refits until the flashpoint ends.", offered);
            Assert.Equal((false, true), (active.Any(t => t.Contains("EXPIRES")), active.Contains("CURRENTLY ACTIVE FLASHPOINT")));
            UnityEngine.EngineLoop.RunFrames(5);
            Assert.Equal(new[] { "flashpoint_convoy" }, sim.CompletedFlashpoints);
            Assert.Empty(sim.FlashpointPool);
            Assert.Null(sim.ActiveFlashpoint);
            // The reward milestone pays 50,000 as the end screen opens; its Accept, enabled once the rewards have shown, hands
            // out the collection's heat sink (Enter).
            Assert.Equal(funds - 5000 + 50000, sim.Funds);
            var accept = FrontEnd.Field<HBSDOTweenButton>(SimGameFront.Screen<SGFlashpointEndScreen>(), "AcceptButton");
            Assert.Equal(ButtonState.Disabled, accept.State);
            FrontEnd.RunUntil(() => accept.State == ButtonState.Enabled);
            FrontEnd.Enter();
            UnityEngine.EngineLoop.RunFrames(5);
            Assert.Equal(1, sim.GetItemCount("Gear_HeatSink_Double", typeof(HeatSinkDef), SimGameState.ItemCountType.ALL));

            // The reward's trainer finds no free bay: the placement popup has bay 2's trainer scrapped for half its
            // chassis' 500,000, and the new one takes its bay.
            var placement = SimGameFront.Screen<MechPlacementPopup>();
            var scrapped = sim.ActiveMechs[2];
            placement.OnButtonClicked(placement.GetComponentsInChildren<MechBayMechUnitElement>().Single(e => e.baySlot == 2));
            placement.OnScrapClicked();
            SimGameFront.Accept();
            Assert.Equal(funds - 5000 + 50000 + 250000, sim.Funds);
            Assert.NotSame(scrapped, sim.ActiveMechs[2]);
            Assert.Equal(6, sim.ActiveMechs.Count);
            SimGameFront.AssertNoFaults();
        }

        [Fact]
        public void ThePatronsDrillsInjureBenchAndRenameTheMechWarriorsHisTechsMendTheMechsAndANotificationAndAConversationFollow()
        {
            var sim = SimGameFront.NewCareer();
            // The trainer's centre torso as a lost fight leaves it.
            var mech = sim.ActiveMechs[0];
            mech.CenterTorso.CurrentInternalStructure = 1f;

            // The result names the tag that the MechWarrior gained.
            Assert.Equal(new[] { "• Gained: Patron-Drilled" }, Choose(PlayUntilThePatronCalls(sim), "event_co_patron.drill"));
            // The rookie is hurt (the med bay takes him in), benched for three days, renamed and tagged; an ace joins the hall.
            var rookie = Assert.Single(sim.PilotRoster);
            Assert.Contains("pilot_patron_drilled", rookie.pilotDef.PilotTags);
            Assert.Equal((2, 3, "Drillhand", false), (rookie.Injuries, rookie.pilotDef.TimeoutRemaining, rookie.Callsign, rookie.CanPilot));
            Assert.Equal(rookie, Assert.IsType<WorkOrderEntry_MedBayHeal>(Assert.Single(sim.MedBayQueue.SubEntries)).Pilot);
            Assert.Contains("pilot_skirmish_ace", sim.CurSystem.AvailablePilots.Select(p => p.Description.Id));
            Assert.Equal(mech.Chassis.CenterTorso.InternalStructure, mech.CenterTorso.CurrentInternalStructure);

            // The techs' notification comes up, then the bay chief's conversation.
            var note = SimGameFront.Screen<PauseNotification>();
            Assert.Equal("The Patron's Techs", note.Title);
            FrontEnd.Click(FrontEnd.Field<ZENVORIAButton>(note, "PrimaryButton"));
            FrontEnd.RunUntil(() => sim.ConversationManager.IsOn && Line(sim.DialogPanel) != string.Empty);
            Assert.Equal("The bay is quiet today, boss.", Line(sim.DialogPanel));
            // His dossier's service section in the barracks shows his tag, and again in the career that a new start's
            // Continue loads from the event's autosave.
            Assert.Equal(new[] { "Patron-Drilled" }, TagsInTheBarracks());
            // The conversation ended, the event's autosave waiting behind it is written.
            sim.DialogPanel.Responses[0].OnClick();
            FrontEnd.RunUntil(() => Line(sim.DialogPanel).StartsWith("A crate of spares"));
            FrontEnd.Enter();
            FrontEnd.RunUntil(() => !sim.InterruptQueueOpen);
            SimGameFront.Leave();
            SimGameFront.Continue(SimGameFront.StartToMainMenu(again: true), campaign: false);
            Assert.Equal(new[] { "Patron-Drilled" }, TagsInTheBarracks());
            SimGameFront.AssertNoFaults();
        }

        /// <summary>The tags that the rookie's service record in the barracks shows.</summary>
        static string[] TagsInTheBarracks() =>
            FrontEnd.Field<ZENVORIATagView>(SimGameFront.RookiesServiceRecord(), "tagViewer").GetComponentsInChildren<BattleTech.UI.TMProWrapper.LocalizableText>().Select(t => t.text).ToArray();

        [Fact]
        public void ThePatronsFlashpointContractLostFailsTheFlashpoint()
        {
            // The debug career's contracts may be simulated.
            var sim = SimGameFront.NewCareer(debug: true);
            Choose(PlayUntilThePatronCalls(sim), "event_co_patron.job");
            var flashpoint = sim.GetFlashpointInSystem(sim.CurSystem);
            ConfirmFlashpoint();
            ConfirmFlashpoint();
            UnityEngine.EngineLoop.RunFrames(5);

            // Its first milestone offers its contract in the command center, simulated and lost.
            var contract = flashpoint.ActiveContract;
            SimGameFront.GoTo(DropshipLocation.CMD_CENTER, DropshipMenuType.Contract);
            SimGameFront.NegotiateAndAccept(FrontEnd.UI.GetComponentsInChildren<SGContractsListItem>(true).Single(i => i.isActiveAndEnabled && i.Contract == contract), "AcceptAndSimulateButton");
            SimGameFront.DeployStarterLance(sim);
            FrontEnd.RunUntil(() => sim.BattleSimPanel.Visible);
            FrontEnd.Field<System.Collections.Generic.List<SGSimBattleButton>>(sim.BattleSimPanel, "buttonList")[3].OnButtonPress("");

            Assert.Equal(MissionResult.Defeat, contract.TheMissionResult);
            Assert.Null(sim.ActiveFlashpoint);
            Assert.Empty(sim.FlashpointPool);
            Assert.Empty(sim.CompletedFlashpoints);
            SimGameFront.AssertNoFaults();
        }
    }
}
