using System;
using BattleTech;
using BattleTech.UI;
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
            foreach (var (start, mode) in new (Func<SimGameState>, SimGameState.SimGameType)[] { (SimGameFront.NewCareer, SimGameState.SimGameType.CAREER), (SimGameFront.NewCampaign, SimGameState.SimGameType.KAMEA_CAMPAIGN) })
            {
                var sim = start();
                Assert.Equal(mode, sim.SimGameMode);
                Assert.Equal("SimGame", SceneManager.GetActiveScene().name);
                Assert.Equal(DropshipLocation.SHIP, sim.CurRoomState);
                Assert.NotNull(SimGameFront.Screen<SGLeftNavDrawer>());
                Assert.NotNull(SimGameFront.Screen<SGTimePlayPause>());
                Assert.NotNull(sim.Starmap);
                Assert.Same(SimGameFront.Screen<SGCharacterCreationWidget>(), sim.CharacterCreation);
                SimGameFront.Leave();
            }
        }
    }
}
