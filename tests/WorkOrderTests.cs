using System.Linq;
using BattleTech;
using Xunit;

namespace Tests
{
    /// <summary>The sim game's mech lab work orders: what their tasks do to a mech as the techs' days pay for them.</summary>
    public class WorkOrderTests : System.IDisposable
    {
        public void Dispose() => SimGameFront.Leave();

        /// <summary>Days pass through the time control's play, a quarter of a second a frame, until the days have passed.</summary>
        internal static void RunDays(SimGameState sim, int days)
        {
            int end = sim.DaysPassed + days;
            var time = SimGameFront.Screen<BattleTech.UI.SGTimePlayPause>();
            if (!sim.TimeMoving) time.ReceiveButtonPress("ToggleTime");
            UnityEngine.EngineLoop.FrameTime = 0.25f;
            try { SimGameFront.RunUntil(() => sim.DaysPassed >= end || !sim.TimeMoving); }
            finally { UnityEngine.EngineLoop.FrameTime = 1f / 60f; }
            if (sim.TimeMoving) time.ReceiveButtonPress("ToggleTime");
            Assert.Equal(end, sim.DaysPassed);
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

            RunDays(sim, 1);
            Assert.Equal(8, arm.CurrentInternalStructure);
            Assert.Equal(new[] { "Weapon_Laser_SmallLaser@LeftArm" }, Fitted(mech));
            Assert.Equal(ComponentDamageLevel.Penalized, mech.Inventory.Single().DamageLevel);
            Assert.Same(order, Assert.Single(sim.MechLabQueue));

            RunDays(sim, 1);
            Assert.Equal(ComponentDamageLevel.Functional, mech.Inventory.Single().DamageLevel);
            Assert.Empty(sim.MechLabQueue);
        }
    }
}
