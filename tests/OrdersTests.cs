using System;
using System.Collections.Generic;
using System.Linq;
using BattleTech;
using BattleTech.UI;
using BattleTech.UI.TMProWrapper;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The orders that a player gives through the combat HUD's selection states, in a skirmish where the player fields
    /// the stock Jumper Lance: two jump-jet units, the first with a pilot who can sensor-lock, multi-target and vent.
    /// </summary>
    public class OrdersTests : IDisposable
    {
        public void Dispose() => SkirmishCombat.Leave();

        [Fact]
        public void AUnitJumpsOrVentsWithNothingInArcAndEndsItsTurnBracingAndOneSprintingBeyondItsReachStopsWithinIt()
        {
            CombatGameState combat = ToRoundOne("lancedef_skirmish_trainer");
            var (jumper, sprinter) = ((Mech)combat.LocalPlayerTeam.units[0], (Mech)combat.LocalPlayerTeam.units[1]);
            var enemies = combat.AllActors.Where(a => a.team != combat.LocalPlayerTeam).ToList();
            int failures = EngineLoop.ExceptionCount;

            // Jump (its button's key, Ability 4: 4) away from the enemy: the ground clicked twice (the landing locked, then the
            // jump); no weapon bears on the enemy behind it. Then Done With Mech, once the tray shows again, and it braces.
            var hud = SkirmishCombat.Select(combat, jumper);
            Input.PressKey(KeyCode.Alpha4);
            EngineLoop.RunFrame();
            Assert.IsType<SelectionStateJump>(hud.SelectionHandler.ActiveState);
            Vector3 start = jumper.CurrentPosition, ground = start + new Vector3(0f, 0f, -48f);
            SkirmishCombat.RunUntil(() => jumper.Pathing.ArePathGridsComplete);
            Assert.True(SkirmishCombat.ClickGround(hud, ground));
            Vector3 landing = jumper.JumpPathing.ResultDestination;
            Assert.True(SkirmishCombat.ClickGround(hud, ground));
            SkirmishCombat.RunUntil(() => hud.SelectionHandler.ActiveState is SelectionStateFire);
            Assert.True(Vector3.Distance(landing, ground) < 12f && Vector3.Distance(jumper.CurrentPosition, landing) < 0.5f, jumper.CurrentPosition + " vs " + landing);
            Assert.True(jumper.JumpedLastRound);
            Assert.Equal(jumper.CalcJumpHeat(Vector3.Distance(start, landing)), jumper.TempHeat);
            Assert.DoesNotContain(enemies, e => jumper.Weapons.Any(w => w.WillFireAtTarget(e)));
            Done(hud, jumper);
            Assert.True(jumper.BracedLastRound && jumper.IsEntrenched);

            // Sprint, the ground clicked three hundred metres behind the unit: the path stops within its sprint reach.
            hud = SkirmishCombat.Select(combat, sprinter);
            SkirmishCombat.Click(hud.SprintButton);
            Assert.IsType<SelectionStateSprint>(hud.SelectionHandler.ActiveState);
            start = sprinter.CurrentPosition;
            SkirmishCombat.RunUntil(() => sprinter.Pathing.ArePathGridsComplete);
            Assert.True(SkirmishCombat.ClickGround(hud, start + new Vector3(0f, 0f, -300f)));
            Vector3 end = sprinter.Pathing.ResultDestination;
            Assert.True(SkirmishCombat.ClickGround(hud, start + new Vector3(0f, 0f, -300f)));
            SkirmishCombat.RunUntil(() => sprinter.HasActivatedThisRound);
            Assert.True(Vector3.Distance(sprinter.CurrentPosition, end) < 0.5f, sprinter.CurrentPosition + " vs " + end);
            float sprinted = Vector3.Distance(start, end);
            Assert.True(sprinted > sprinter.MaxWalkDistance && sprinted <= sprinter.MaxSprintDistance, "sprinted " + sprinted);
            Assert.True(sprinter.HasSprintedThisRound);

            // Round two: the jumper jumps away from the enemy again, vents coolant (the ability, then Confirm) with no weapon
            // bearing on it, and ends its turn with Done With Mech; the sprinter acts next.
            SkirmishCombat.RunUntil(() => combat.TurnDirector.CurrentRound == 2);
            hud = SkirmishCombat.Select(combat, jumper);
            SkirmishCombat.Click(hud.JumpButton);
            SkirmishCombat.RunUntil(() => jumper.Pathing.ArePathGridsComplete);
            ground = jumper.CurrentPosition + (jumper.CurrentPosition - enemies[0].CurrentPosition).normalized * 48f;
            SkirmishCombat.ClickGround(hud, ground);
            SkirmishCombat.ClickGround(hud, ground);
            SkirmishCombat.RunUntil(() => hud.SelectionHandler.ActiveState is SelectionStateFire);
            Assert.DoesNotContain(enemies, e => jumper.Weapons.Any(w => w.WillFireAtTarget(e)));
            SkirmishCombat.Click(AbilityButton(hud, AbilityDef.TargetingType.ConfirmCoolantVent));
            Fire(hud, 7);
            SkirmishCombat.RunUntil(() => jumper.IsCoolantVenting);
            Done(hud, jumper);
            Done(SkirmishCombat.Select(combat, sprinter), sprinter);
            Assert.True(EngineLoop.ExceptionCount == failures, EngineLoop.LastException?.ToString());
        }

        // The player's unit whose turn it is, if any.
        static Mech Next(CombatGameState combat) => combat.LocalPlayerTeam.IsActive ? (Mech)combat.LocalPlayerTeam.units.FirstOrDefault(u => !u.HasActivatedThisRound && u.Initiative == combat.TurnDirector.CurrentPhase) : null;

        /// <summary>The player's units end their turns with Done With Mech, as each turn comes, until the condition holds.</summary>
        internal static void StandUntil(CombatGameState combat, Func<bool> done)
        {
            for (int i = 0; i < 6000 && !done(); i++)
            {
                if (Next(combat) != null) Done(SkirmishCombat.Select(combat, Next(combat)), Next(combat));
                EngineLoop.RunFrame();
            }
        }

        // Done With Mech clicked once the tray shows it again (it hides while an order runs), after a player's pause (the HUD
        // takes a second click within 0.35 s as a double click); frames run until the unit is done.
        static void Done(CombatHUD hud, Mech unit)
        {
            SkirmishCombat.RunUntil(() => hud.MechWarriorTray.DoneWithMechButton.isActiveAndEnabled);
            EngineLoop.RunFrames(30);
            SkirmishCombat.Click(hud.MechWarriorTray.DoneWithMechButton);
            SkirmishCombat.RunUntil(() => unit.HasActivatedThisRound);
            Assert.True(unit.HasActivatedThisRound);
        }

        [Fact]
        public void TheAttacksStrikeFromAboveThenFireAtTwoTargetsAndInMeleeAndTheBlowsKnockATargetDown()
        {
            CombatGameState combat = ToRoundOne("lancedef_skirmish_jumper");
            var (ace, wing) = ((Mech)combat.LocalPlayerTeam.units[0], (Mech)combat.LocalPlayerTeam.units[1]);
            var enemies = combat.AllActors.Where(a => a.team != combat.LocalPlayerTeam).Cast<Mech>().ToArray();
            var resolved = new List<WeaponHitInfo>();
            combat.MessageCenter.AddSubscriber(MessageCenterMessageType.OnAttackSequenceResolveDamage, m => resolved.Add(((AttackSequenceResolveDamageMessage)m).hitInfo));
            int failures = EngineLoop.ExceptionCount;

            // Death from above on an enemy that has not yet acted: Jump, the enemy clicked, a landing spot beside it, Fire.
            var hud = SkirmishCombat.Select(combat, wing);
            var target = enemies.First(e => !e.HasActivatedThisRound);
            SkirmishCombat.Click(hud.JumpButton);
            var jump = Assert.IsType<SelectionStateJump>(hud.SelectionHandler.ActiveState);
            SkirmishCombat.RunUntil(() => wing.Pathing.ArePathGridsComplete);
            jump.ProcessMousePos(target.CurrentPosition);
            ClickUnit(target);
            Assert.Same(target, jump.TargetedCombatant);
            Assert.True(SkirmishCombat.ClickGround(hud, target.CurrentPosition + new Vector3(0f, 0f, -24f)));
            float health = Health(target), wingHealth = Health(wing);
            resolved.Clear();
            Fire(hud, 7);
            SkirmishCombat.RunUntil(() => wing.HasActivatedThisRound);
            Assert.True(Assert.Single(resolved).hitLocations[0] != 0, "the seeded death from above hits");
            Assert.Equal(wing.DFAWeapon.DamagePerShot, health - Health(target));
            Assert.Equal(2 * wing.MechDef.Chassis.DFASelfDamage, wingHealth - Health(wing));
            // The blow unsettles the target by its instability at least (damage to its structure may add more).
            Assert.True(target.CurrentStability >= wing.DFAWeapon.Instability(), target.CurrentStability + " vs " + wing.DFAWeapon.Instability());
            Assert.True(target.IsUnsteady && !target.IsProne);

            // The lancemate's turn, multi-target: the pilot's ability, both enemies clicked (each weapon goes to the first),
            // the burner laser's slot clicked to move it to the second, then Fire. Each target takes its weapon's shot.
            hud = SkirmishCombat.Select(combat, ace);
            SkirmishCombat.RunUntil(() => hud.WeaponPanel.DisplayedWeaponSlots.Count == 2);
            SkirmishCombat.Click(AbilityButton(hud, AbilityDef.TargetingType.MultiFire));
            var multi = Assert.IsType<SelectionStateFireMulti>(hud.SelectionHandler.ActiveState);
            foreach (var enemy in enemies) ClickUnit(enemy);
            hud.WeaponPanel.DisplayedWeaponSlots.Single(slot => slot.DisplayedWeapon.Name == "Burner Laser").OnPointerUp(SkirmishCombat.LeftClick);
            Assert.Equal(enemies.Select(e => e.GUID), ace.Weapons.Select(w => multi.GetSelectedTarget(w).GUID));
            var before = enemies.Select(Health).ToArray();
            resolved.Clear();
            Fire(hud, 7);
            SkirmishCombat.RunUntil(() => resolved.Count == 2);
            Assert.Equal(enemies.Select(e => e.GUID), resolved.Select(h => h.targetId).OrderBy(id => id));
            Assert.Equal(ace.Weapons.Select(w => w.DamagePerShot), enemies.Select((e, i) => before[i] - Health(e)));
            SkirmishCombat.RunUntil(() => ace.HasActivatedThisRound);
            Assert.Equal((int)ace.Weapons.Sum(w => w.HeatGenerated) - ace.AdjustedHeatsinkCapacity, ace.CurrentHeat);

            // Round two, melee: the unsteady enemy clicked from Move (the unit walks beside it), then Fire: knocked down.
            SkirmishCombat.RunUntil(() => combat.TurnDirector.CurrentRound == 2);
            hud = SkirmishCombat.Select(combat, ace);
            var move = Assert.IsType<SelectionStateMove>(hud.SelectionHandler.ActiveState);
            SkirmishCombat.RunUntil(() => ace.Pathing.ArePathGridsComplete);
            move.ProcessMousePos(target.CurrentPosition);
            ClickUnit(target);
            Assert.Same(target, move.TargetedCombatant);
            health = Health(target);
            resolved.Clear();
            Fire(hud, 4);
            SkirmishCombat.RunUntil(() => ace.HasActivatedThisRound);
            Assert.True(Assert.Single(resolved).hitLocations[0] != 0, "the seeded blow hits");
            Assert.Equal(ace.MeleeWeapon.DamagePerShot, health - Health(target));
            Assert.True(Vector3.Distance(ace.CurrentPosition, target.CurrentPosition) < 30f);
            Assert.True(target.IsProne);
            Assert.True(EngineLoop.ExceptionCount == failures, EngineLoop.LastException?.ToString());
        }

        [Fact]
        public void ASensorLockAVentAndAnEjectionChangeTheUnitsStateAndOverheatingShutsOneDownUntilARestart()
        {
            CombatGameState combat = ToRoundOne("lancedef_skirmish_jumper");
            var (ace, wing) = ((Mech)combat.LocalPlayerTeam.units[0], (Mech)combat.LocalPlayerTeam.units[1]);
            var enemy = combat.AllActors.First(a => a.team != combat.LocalPlayerTeam);
            int weaponsHeat = (int)ace.Weapons.Sum(w => w.HeatGenerated), sinks = ace.AdjustedHeatsinkCapacity;
            int failures = EngineLoop.ExceptionCount;

            // Sensor lock: the pilot's ability, an enemy clicked, then the fire button. The ability cools down.
            var hud = SkirmishCombat.Select(combat, ace);
            SkirmishCombat.RunUntil(() => hud.WeaponPanel.DisplayedWeaponSlots.Count == 2);
            SkirmishCombat.Click(AbilityButton(hud, AbilityDef.TargetingType.SensorLock));
            Assert.IsType<SelectionStateSensorLock>(hud.SelectionHandler.ActiveState);
            ClickUnit(enemy);
            Fire(hud, 7);
            SkirmishCombat.RunUntil(() => ace.HasActivatedThisRound);
            Assert.True(enemy.IsSensorLocked);
            Assert.False(ace.GetPilot().GetActiveAbility(ActiveAbilityID.SensorLock).IsAvailable);

            // The wing fires both weapons at the locked enemy, which the targeting computer shows sensor-locked: their heat,
            // less what its sinks shed.
            hud = SkirmishCombat.Select(combat, wing);
            SkirmishCombat.RunUntil(() => hud.WeaponPanel.DisplayedWeaponSlots.Count == 2);
            FireAt(hud, wing, target =>
            {
                Assert.Same(enemy, target);
                Assert.Contains("SENSOR LOCKED", hud.TargetingComputer.GetComponentsInChildren<CombatHUDStatusIndicator>(true).Where(i => i.IsInUse)
                    .Select(i => i.GetComponent<CombatHUDSidePanelHoverElement>().Title.ToString()));
            });
            Assert.Equal(weaponsHeat - sinks, wing.CurrentHeat);

            // Round two. The ace vents coolant (the ability, then Confirm) and fires: its sinks shed the extra the vent gives.
            SkirmishCombat.RunUntil(() => combat.TurnDirector.CurrentRound == 2);
            hud = SkirmishCombat.Select(combat, ace);
            SkirmishCombat.RunUntil(() => hud.WeaponPanel.DisplayedWeaponSlots.Count == 2);
            SkirmishCombat.Click(AbilityButton(hud, AbilityDef.TargetingType.ConfirmCoolantVent));
            Assert.IsType<SelectionStateCoolantVent>(hud.SelectionHandler.ActiveState);
            Fire(hud, 7);
            SkirmishCombat.RunUntil(() => ace.IsCoolantVenting);
            int ventedSinks = ace.AdjustedHeatsinkCapacity;
            Assert.True(ventedSinks > sinks, ventedSinks + " vs " + sinks);
            FireAt(hud, ace);
            Assert.Equal(weaponsHeat - ventedSinks, ace.CurrentHeat);

            // The wing fires again: past its maximum heat, it shuts down.
            hud = SkirmishCombat.Select(combat, wing);
            SkirmishCombat.RunUntil(() => hud.WeaponPanel.DisplayedWeaponSlots.Count == 2);
            FireAt(hud, wing);
            SkirmishCombat.RunUntil(() => wing.IsShutDown, 300);
            Assert.True(2 * (weaponsHeat - sinks) >= wing.MaxHeat);
            Assert.True(wing.IsShutDown && !wing.IsOperational);
            Assert.Equal(wing.MaxHeat, wing.CurrentHeat);

            // Round three: the shut-down unit restarts (RESTART): its heat sinks to its cap, MaxHeat less the startup share.
            SkirmishCombat.RunUntil(() => combat.TurnDirector.CurrentRound == 3);
            hud = SkirmishCombat.Select(combat, wing);
            Assert.IsType<SelectionStateShutDown>(hud.SelectionHandler.ActiveState);
            SkirmishCombat.Click(hud.MechWarriorTray.RestartButton);
            SkirmishCombat.RunUntil(() => wing.HasActivatedThisRound, 300);
            Assert.False(wing.IsShutDown);
            Assert.Equal((int)(wing.MaxHeat * (1f - combat.Constants.Heat.StartupSinkRatio)), wing.CurrentHeat);
            Assert.True(wing.CurrentHeat > 0);

            // The ace's pilot ejects (Eject, then Confirm), and the unit is out of the fight.
            hud = SkirmishCombat.Select(combat, ace);
            SkirmishCombat.Click(hud.MechWarriorTray.EjectButton);
            Assert.IsType<SelectionStateEject>(hud.SelectionHandler.ActiveState);
            Fire(hud, 7);
            SkirmishCombat.RunUntil(() => ace.IsDead, 300);
            Assert.True(ace.IsDead && ace.GetPilot().HasEjected);
            Assert.True(EngineLoop.ExceptionCount == failures, EngineLoop.LastException?.ToString());
        }

        [Fact]
        public void ACalledShotAtAShutDownEnemyFiresAtTheLocationPickedInItsPopupAndTheRoundGoesOn()
        {
            // The AI's Jumpers overheat by their own fire and shut down; the player's units stand until one has. Their team
            // lets them strike from above whatever their own legs' damage, so they go on jumping after the first.
            CombatGameState combat = ToRoundOne("lancedef_skirmish_jumper");
            var hud = FrontEnd.UI.GetFirstModule<CombatHUD>();
            var enemies = combat.AllActors.Where(a => a.team != combat.LocalPlayerTeam).Cast<Mech>().ToArray();
            enemies[0].team.IssueAIOrder(new SetBehaviorVariableAIOrder(BehaviorVariableName.Float_OwnMaxLegDamageForDFAAttack, 1f));
            StandUntil(combat, () => Next(combat) != null && enemies.Any(e => e.IsShutDown));
            var (unit, target) = (Next(combat), enemies.First(e => e.IsShutDown));
            int failures = EngineLoop.ExceptionCount;

            // The unit walks 24 m toward the enemy, which turns it to face it, and clicks it: the called shot popup opens.
            hud = SkirmishCombat.Select(combat, unit);
            SkirmishCombat.Click(hud.MoveButton);
            SkirmishCombat.RunUntil(() => unit.Pathing.ArePathGridsComplete);
            Vector3 toward = unit.CurrentPosition + (target.CurrentPosition - unit.CurrentPosition).normalized * 24f;
            SkirmishCombat.ClickGround(hud, toward);
            SkirmishCombat.ClickGround(hud, toward);
            SkirmishCombat.RunUntil(() => hud.SelectionHandler.ActiveState is SelectionStateFire);
            ClickUnit(target);
            var popup = FrontEnd.UI.GetFirstModule<CombatHUDCalledShotPopUp>();
            Assert.True(popup.Visible);

            // The centre torso on the side the unit fires from, clicked on the popup's readout: the popup closes and the shot
            // goes to it.
            var fire = (SelectionStateFire)hud.SelectionHandler.ActiveState;
            bool rear = combat.HitLocation.GetAttackDirection(unit, target) == AttackDirection.FromBack;
            var torso = popup.MechArmorDisplay.GetComponentsInChildren<CombatHUDMechTrayArmorHover>().Single(h => h.chassisIndex == 3 && h.isRearArmor == rear);
            var location = rear ? ArmorLocation.CenterTorsoRear : ArmorLocation.CenterTorso;
            torso.OnPointerEnter(null);
            EngineLoop.RunFrames(1);
            // Hovered, its marker shows its odds raised over the plain table's by the attacker's called shot multiplier.
            var table = combat.HitLocation.GetMechHitTable(combat.HitLocation.GetAttackDirection(unit, target), false);
            int plain = 100 * table[location] / table.Values.Sum();
            bool flip = rear ? popup.MechArmorDisplay.flipRearDisplay : popup.MechArmorDisplay.flipFrontDisplay;
            int slot = Enumerable.Range(0, 8).Single(i => HUDMechArmorReadout.GetArmorLocationFromIndex(i, rear, flip) == location);
            string shown = popup.ShownTargetReticles[slot].GetComponentInChildren<LocalizableText>(true).text;
            Assert.True(int.Parse(shown.TrimEnd('%')) > plain + 5, shown + " vs " + plain + "%");
            torso.OnPointerClick(SkirmishCombat.LeftClick);
            EngineLoop.RunFrames(2);
            Assert.Equal(location, fire.calledShotLocation);
            Assert.False(popup.Visible);
            var called = new List<int>();
            var resolved = new List<WeaponHitInfo>();
            combat.MessageCenter.AddSubscriber(MessageCenterMessageType.AttackInvocation, m => called.Add(((AttackInvocation)m).subAttackInvocations[0].calledShotLocation));
            combat.MessageCenter.AddSubscriber(MessageCenterMessageType.OnAttackSequenceResolveDamage, m => resolved.Add(((AttackSequenceResolveDamageMessage)m).hitInfo));
            Fire(hud, 7);
            SkirmishCombat.RunUntil(() => unit.HasActivatedThisRound);
            Assert.Equal((int)fire.calledShotLocation, called[0]);
            Assert.Equal(fire.calledShotLocation, (ArmorLocation)resolved[0].hitLocations[0]);
            // Over many called shots from where it fired, the game's hit roll with the attacker's multiplier hits the pick more
            // often than the plain table gives.
            int hits = Enumerable.Range(0, 1000).Count(i => target.GetHitLocation(unit, unit.CurrentPosition, i / 1000f, (int)location, unit.CalledShotBonusMultiplier) == (int)location);
            Assert.True(hits > 10 * plain + 50, hits + " of 1000 vs " + plain + "%");

            // The round goes on to the next.
            int round = combat.TurnDirector.CurrentRound;
            StandUntil(combat, () => combat.TurnDirector.CurrentRound > round);
            Assert.Equal(round + 1, combat.TurnDirector.CurrentRound);
            Assert.True(EngineLoop.ExceptionCount == failures, EngineLoop.LastException?.ToString());
        }

        // What a blow takes off a unit, its armor and its structure.
        internal static float Health(Mech unit) => unit.SummaryArmorCurrent + unit.SummaryStructureCurrent;

        static CombatHUDActionButton AbilityButton(CombatHUD hud, AbilityDef.TargetingType targeting) =>
            hud.MechWarriorTray.ActionButtons.Single(b => b.Ability?.Def.Targeting == targeting);

        // Fire, an enemy clicked that all the unit's weapons bear on (and what the player sees of it checked), then the fire
        // button; frames run until the unit is done.
        static void FireAt(CombatHUD hud, Mech unit, Action<AbstractActor> seen = null)
        {
            SkirmishCombat.Click(hud.FireButton);
            var target = unit.Combat.AllActors.First(e => e.team != unit.team && !e.IsDead && unit.Weapons.All(w => w.WillFireAtTarget(e)));
            ClickUnit(target);
            seen?.Invoke(target);
            Fire(hud, 7);
            SkirmishCombat.RunUntil(() => unit.HasActivatedThisRound);
        }

        internal static void ClickUnit(AbstractActor unit)
        {
            SkirmishCombat.Click(unit);
            EngineLoop.RunFrames(2);
        }

        // The fire button clicked after a player's pause (the HUD takes two clicks within 0.35 s for a double click), with
        // the rolls seeded.
        internal static void Fire(CombatHUD hud, int seed)
        {
            EngineLoop.RunFrames(30);
            UnityEngine.Random.InitState(seed);
            hud.AttackModeSelector.FireButton.OnClick();
        }

        /// <summary>
        /// A skirmish (SkirmishCombat.ToRoundOne) where the player picks the Jumper Lance for their side and the given
        /// lance for the opponent from each side's lance list in the setup.
        /// </summary>
        internal static CombatGameState ToRoundOne(string opponentLance, System.Func<MainMenu> toMainMenu = null) => SkirmishCombat.ToRoundOne(toMainMenu: toMainMenu, atSetup: setup =>
        {
            foreach (var (side, lance) in new[] { ("playerLancePreview", "lancedef_skirmish_jumper"), ("opponentLancePreview", opponentLance) })
            {
                var panel = FrontEnd.Field<LancePreviewPanel>(setup, side);
                var lances = FrontEnd.Field<List<LanceDef>>(panel, "allLanceDefs");
                FrontEnd.Field<ZENVORIADropdown>(panel, "lanceDropdown").SetSelectedItem(lances.FindIndex(l => l.Description.Id == lance));
            }
        });
    }
}
