using System.Linq;
using BattleTech;
using BattleTech.Save;
using BattleTech.UI;
using Host;
using Steamworks;
using UnityEngine;
using Xunit;
using ZENVORIA;

namespace Tests
{
    public class SkirmishTests
    {
        public SkirmishTests()
        {
            EngineLoop.Reset();
            Main.ShuttingDown = false;
        }

        static T Field<T>(object owner, string name) => FrontEnd.Field<T>(owner, name);

        static string[] Units(LanceConfiguration lances, string team) => lances.GetLanceUnits(team).Select(u => u.UnitId + "/" + u.PilotId).ToArray();

        [Fact]
        public void LanceConfiguredInSkirmishSetupIsTheLanceThatLaunches()
        {
            try
            {
                var setup = SkirmishCombat.ToSetup();
                var manager = FrontEnd.UI;
                var player = Field<LancePreviewPanel>(setup, "playerLancePreview");
                var opponent = Field<LancePreviewPanel>(setup, "opponentLancePreview");

                // Both sides start with the first stock lance, a trainer and its lead. The player edits that lance in the
                // configurator: the wing pilot and another trainer go to the first free slot, and the lance is saved.
                player.OnEditLance();
                EngineLoop.RunFrames(30);
                var configurator = manager.GetFirstModule<LanceConfiguratorPanel>();
                configurator.OnButtonDoubleClicked(configurator.pilotListWidget.GetPilot("pilot_skirmish_wing"));
                configurator.OnButtonDoubleClicked(configurator.mechListWidget.GetInventoryItem("mechdef_trainer_TRN-1"));
                FrontEnd.Enter();
                Assert.Null(manager.GetFirstModule<LanceConfiguratorPanel>());
                Assert.Equal(new[] { "pilot_skirmish_lead", "pilot_skirmish_wing", null, null },
                    player.loadoutSlots.Select(s => s.SelectedPilot?.Pilot.pilotDef.Description.Id).ToArray());

                FrontEnd.Enter();
                EngineLoop.RunFrames(60);
                var launched = UnityGameInstance.BattleTechGame.Combat.ActiveContract;
                Assert.Equal("mapGeneral_combatTest", launched.mapName);
                Assert.Equal(new[] { "mechdef_trainer_TRN-1/pilot_skirmish_lead", "mechdef_trainer_TRN-1/pilot_skirmish_wing" }, Units(launched.Lances, player.playerGUID));
                Assert.Equal(new[] { "mechdef_trainer_TRN-1/pilot_skirmish_lead" }, Units(launched.Lances, opponent.playerGUID));

                // The map holds each of its layers; the level loader loaded the skirmish layer's data, and only that.
                var layers = UnityEngine.Object.FindObjectOfType<EncounterLayerParent>().GetComponentsInChildren<EncounterLayerData>(true);
                Assert.Equal(new[] { "SimpleBattle/False", "Skirmish/True", "Tutorial/False" }, layers.Select(l => l.name + "/" + (l.mapEncounterLayerDataCells != null)));
                Assert.Equal(layers[1].encounterObjectGuid, launched.encounterObjectGuid);
                Assert.Same(layers[1].mapEncounterLayerDataCells[0, 0], UnityGameInstance.BattleTechGame.Combat.MapMetaData.mapTerrainDataCells[0, 0].MapEncounterLayerDataCell);
            }
            finally
            {
                FreshProcess.ClearStore();
                FreshProcess.ClearLevelLoader();
            }
        }

        [Fact]
        public void RandomLanceAtABudgetThatNoLanceIsTaggedForFillsTheSlotsWithALanceOfTheList()
        {
            try
            {
                // At Battle (20M) neither stock lance carries the budget's tag, so Random takes any entry of the list but
                // itself: each time the player picks it, one of the lances fills the slots.
                var setup = SkirmishCombat.ToSetup();
                var player = Field<LancePreviewPanel>(setup, "playerLancePreview");
                setup.OnBattleValueChanged(1);
                FrontEnd.RunUntil(() => player.maxLanceValue == 20000000 && !LoadingCurtain.IsVisible);
                var lances = Field<ZENVORIADropdown>(player, "lanceDropdown");
                for (int i = 0; i < 20; i++)
                {
                    lances.SetSelectedItem(1);
                    lances.SetSelectedItem(0);
                    Assert.Contains(player.loadoutSlots, s => s.SelectedMech != null);
                }
            }
            finally
            {
                FreshProcess.ClearStore();
                FreshProcess.ClearLevelLoader();
            }
        }
    }
}
