/*
 * Provides a debug panel for the combat screen. The parameterless Init builds the config and finds
 * the damage panel, and Init(combatState, combatHUD) then hands the game state to the child
 * displays. Each frame, Update reads debug hotkeys and pushes the chosen time multiplier to the
 * stack manager. The public DEBUG_ methods act on the HUD's selected target, or on the selected
 * actor when there is no target. CombatDebugConfig holds the speed and free-camera toggles as JSON
 * in PlayerPrefs. CombatDebugHUDDamageLocation follows selection messages to fill a dropdown with
 * location names that the damage and crit methods parse back into enum values.
 */
using BattleTech;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using BattleTech.Achievements;
using ZENVORIA;
using Logging = ZENVORIA.Logging;

namespace BattleTech.UI
{
    /// <summary>
    /// Shown and hidden through the Visible flag; both Init overloads leave it hidden.
    /// </summary>
    [UIModule.PrefabNameAttr("CombatDebugHUD")]
    public class CombatDebugHUD : UIModule
    {
        private CombatGameState combatState;
        private CombatHUD combatHUD;
        /// <summary>
        /// The damage panel's dropdown and input field are read by DEBUG_DamageTarget and
        /// DEBUG_CritTarget. When the property is unset, the parameterless Init finds the panel
        /// among the children.
        /// </summary>
        private CombatDebugHUDDamageLocation DEBUG_DamageLocation { get; set; }

        /// <summary>
        /// A new config is built on every parameterless Init. Its speedToggle is read each frame by
        /// UpdateToggles and written by the Period hotkey and DEBUG_ToggleSpeed.
        /// </summary>
        private CombatDebugConfig debugConfig;

        /// <summary>
        /// Flipped by DEBUG_ToggleForcedVisibility. After the flip it decides whether forced
        /// visibility is set or cleared.
        /// </summary>
        private bool forceAllUnitsVisible { get; set; }

        /// <summary>
        /// Kept interactable only while the HUD has a selected target, because Update refreshes it
        /// every frame.
        /// </summary>
        public Button KillTargetButton;
        public CombatDebugStackDisplay stackDisplay;
        public CombatDebugContractInfo contractInfo;
        public override void Init()
        {
            base.Init();
            debugConfig = new CombatDebugConfig();
            debugConfig.Init();
            if (DEBUG_DamageLocation == null)
            {
                // Passing true makes the search include inactive children. The damage panel
                // deactivates itself in its own Init and is later switched on and off by
                // DEBUG_ToggleDamageLocation.
                DEBUG_DamageLocation = this.GetComponentInChildren<CombatDebugHUDDamageLocation>(true);
            }
            this.Visible = false;
        }

        /// <summary>
        /// Must run after the parameterless Init, because it calls Init on DEBUG_DamageLocation,
        /// which that overload looks up. The stack display and the damage panel get the same game
        /// state, so their message subscriptions belong to the same game.
        /// </summary>
        public void Init(CombatGameState combatState, CombatHUD combatHUD)
        {
            this.combatState = combatState;
            this.combatHUD = combatHUD;

            stackDisplay.Init(combatState);
            DEBUG_DamageLocation.Init(combatState, combatHUD);
            this.Visible = false;
        }

        protected override void Update()
        {
            base.Update();
            // Skips all work before the game-state Init and after OnCombatGameDestroyed. Without
            // this guard, UpdateToggles would dereference a null combatState.
            if (combatState == null || combatHUD == null)
            {
                return;
            }

            KillTargetButton.interactable = combatHUD.SelectedTarget != null;

            // Hotkeys are read only while debug commands are unlocked. The speed is still set by
            // UpdateToggles below in either case.
            if(ZENVORIA.DebugConsole.DebugConsole.DebugCommandsUnlocked)
            {

                // Backslash shows a role and mood floatie over every mech, then a tag floatie over
                // every combatant. Each press also flips showTagsInGame, so pressing twice turns
                // it back.
                if(Input.GetKeyDown(KeyCode.Backslash))
                {
                    for(int i = 0; i < combatState.AllMechs.Count; i++)
                    {
                        Mech mech = combatState.AllMechs[i];
                        string mood;
                        // Defensive maps to "DEF" and SensorLocking to "SLK"; every other mood
                        // shows "OFF".
                        switch (mech.BehaviorTree.mood)
                        {
                            case AIMood.Defensive:
                                mood = "DEF";
                                break;
                            case AIMood.SensorLocking:
                                mood = "SLK";
                                break;
                            default:
                                mood = "OFF";
                                break;
                        }
                        // Dead mechs and mechs with an undefined role both get the "no role" text,
                        // still followed by the mood.
                        if (mech.DynamicUnitRole != UnitRole.Undefined && !mech.IsDead)
                        {
                            string text = string.Format("{0} [{1}]", mech.DynamicUnitRole.ToString(), mood);
                            AIUtil.ShowAIDebugUnitFloatie(mech, text);
                        }
                        else
                        {
                            string text = string.Format("no role [{1}]", mech.DynamicUnitRole.ToString(), mood);
                            AIUtil.ShowAIDebugUnitFloatie(mech, text);
                        }
                    }

                    List<ICombatant> allCombatants = combatState.GetAllCombatants();

                    for (int i = 0; i < allCombatants.Count; i++)
                    {
                        ICombatant combatant = allCombatants[i];
                        // Mechs are also in this list, so each mech gets a second floatie that
                        // lists its EncounterTags.
                        AIUtil.ShowAIDebugUnitFloatie(combatant, string.Format("Tags: [{0}]", combatant.EncounterTags));
                    }

                    EncounterLayerParent.showTagsInGame = !EncounterLayerParent.showTagsInGame;
                }
                

                // Slow lasts only while Period is held. On release the toggle becomes Normal even
                // if it was Fast before the key went down.
                if (Input.GetKeyDown(KeyCode.Period))
                {
                    debugConfig.speedToggle = CombatDebugConfig.SpeedMultiplier.Slow;
                }
                else if (Input.GetKeyUp(KeyCode.Period))
                {
                    debugConfig.speedToggle = CombatDebugConfig.SpeedMultiplier.Normal;
                }
            }

            // Runs every frame whether or not debug commands are unlocked, so a locked console
            // resets the multiplier to normalSpeed.
            UpdateToggles();
        }

        /// <summary>
        /// The child displays are told first. Nulling both fields afterwards makes Update return
        /// early until the game-state Init runs again.
        /// </summary>
        public void OnCombatGameDestroyed()
        {
            this.stackDisplay.OnCombatGameDestroyed();
            DEBUG_DamageLocation.OnCombatGameDestroyed();

            combatState = null;
            combatHUD = null;
        }



        /// <summary>
        /// The nested conditional picks normalSpeed, slowSpeed or fastSpeed from speedToggle. With
        /// default values, Fast yields 5.0 and Slow yields 0.2. When debug commands are locked,
        /// normalSpeed is applied regardless of the toggle. freeCamToggle is then copied from the
        /// camera, so the next UpdatePlayerPref saves the camera's current state.
        /// </summary>
        public void UpdateToggles()
        {
            if (ZENVORIA.DebugConsole.DebugConsole.DebugCommandsUnlocked)
            {
                combatState.StackManager.DEBUG_updateTimeMultiplier(debugConfig.speedToggle == CombatDebugConfig.SpeedMultiplier.Normal ? debugConfig.normalSpeed : (debugConfig.speedToggle == CombatDebugConfig.SpeedMultiplier.Slow ? debugConfig.slowSpeed : debugConfig.fastSpeed));
            }
            else
            {
                combatState.StackManager.DEBUG_updateTimeMultiplier(debugConfig.normalSpeed);
            }
            debugConfig.freeCamToggle = CameraControl.Instance.DEBUG_TakeCompleteControl;
        }

        /// <summary>
        /// Only targets that are AbstractActors are killed; any other selected target does nothing
        /// after the null check. BackOut then leaves the current selection state.
        /// </summary>
        public void DEBUG_KillTarget()
        {
            if (combatHUD.SelectedTarget == null)
            {
                Logging.CompatDebug.LogWarning("No target available!");
                return;
            }
            AbstractActor actor = combatHUD.SelectedTarget as AbstractActor;
            if (actor != null)
            {
                actor.DEBUG_KillActor();
                combatHUD.SelectionHandler.ActiveState.BackOut();
                Logging.CompatDebug.Log("Targeted actor: " + actor.DisplayName + " has been slain!");
            }
        }

        /// <summary>
        /// Kills the HUD's own selected actor. The sequence returned by DoneWithActor is queued
        /// onto the stack through an AddSequenceToStackMessage.
        /// </summary>
        public void DEBUG_KillFriendly()
        {
            if (combatHUD.SelectedActor == null)
            {
                Logging.CompatDebug.LogWarning("No target available");
                return;
            }
            AbstractActor actor = combatHUD.SelectedActor;
            actor.DEBUG_KillActor();
            IStackSequence stackSequence = actor.DoneWithActor();
            combatHUD.Combat.MessageCenter.PublishMessage(new AddSequenceToStackMessage(stackSequence));
            Logging.CompatDebug.Log("Targeted actor: " + actor.DisplayName + " has been slain!");
        }

        public void DEBUG_RemoveFriendlyFromSlot()
        {
            combatHUD.MechWarriorTray.DEBUG_ClearLastPortrait();
        }

        /// <summary>
        /// Units that are already dead are skipped. A LostContactMessage is passed to the turn
        /// director only when some unit still has contact with an enemy. BackOut runs only if a
        /// selection state is active.
        /// </summary>
        public void DEBUG_KillAllEnemies()
        {
            foreach (AbstractActor actor in combatState.AllEnemies)
            {
                if (!actor.IsDead)
                {
                    actor.DEBUG_KillActor();
                    Logging.CompatDebug.Log("Targeted actor: " + actor.DisplayName + " has been slain!");
                }
            }
            if (combatState.TurnDirector.DoAnyUnitsHaveContactWithEnemy)
            {
                MessageCenterMessage messageCenterMessage = new LostContactMessage();
                combatState.TurnDirector.OnLostContact(messageCenterMessage);
            }
            if (combatHUD.SelectionHandler.ActiveState != null)
            {
                combatHUD.SelectionHandler.ActiveState.BackOut();
            }
        }

        /// <summary>
        /// Uses 20 buckets at each of five sample sizes, from 20 to 100000 draws, so the spread of
        /// counts can be compared as the sample grows.
        /// </summary>
        public void RunRNGDiagnostics()
        {
            this.RunRNGDiagnostics(20, 20);
            this.RunRNGDiagnostics(20, 100);
            this.RunRNGDiagnostics(20, 1000);
            this.RunRNGDiagnostics(20, 10000);
            this.RunRNGDiagnostics(20, 100000);
        }

        /// <summary>
        /// Splits [0, 1] into equal buckets and counts draws from the combat's NetworkRandom in
        /// each. With 20 buckets, bucketSize is 0.05, so a draw of 0.37 gives 0.37 / 0.05 = 7.4,
        /// truncated to bucket 7.
        /// </summary>
        public void RunRNGDiagnostics(int buckets, int iterations)
        {
            float bucketSize = 1.0f / buckets;
            Dictionary<int, int> countByBucket = new Dictionary<int, int>();

            // Every bucket is seeded with zero so each one is printed, even if it never receives a
            // draw.
            for (int i = 0; i < buckets; i++)
            {
                countByBucket[i] = 0;
            }

            for (int i = 0; i < iterations; i++)
            {
                float r = combatHUD.Combat.NetworkRandom.Float(0f, 1f);
                int bucket = (int)(r / bucketSize);
                countByBucket[bucket] = countByBucket[bucket] + 1;
            }

            string output = "";

            for (int i = 0; i < buckets; i++)
            {
                // Each count is appended as ":[n]:". Counts 3 then 5 give ":[3]:" and then
                // ":[3]::[5]:".
                output = string.Format("{0}:[{1}]:", output, countByBucket[i]);
            }

            // The whole distribution goes out as a single line at error level.
            Logging.CompatDebug.LogError(output);
        }

        /// <summary>
        /// All four runs share the front hit table. The first has no called location and serves as
        /// a baseline; the other three call the head with multipliers 2.0, 4.8 and 18.0.
        /// </summary>
        public void RunHitDiagnostics()
        {
            Dictionary<ArmorLocation, int> hitTable = combatState.HitLocation.GetMechHitTable(AttackDirection.FromFront, true);
            RunHitDiagnostics(hitTable, ArmorLocation.None, 2.0f);
            RunHitDiagnostics(hitTable, ArmorLocation.Head, 2.0f);
            RunHitDiagnostics(hitTable, ArmorLocation.Head, 4.8f);
            RunHitDiagnostics(hitTable, ArmorLocation.Head, 18.0f);
        }

        /// <summary>
        /// Rolls 100000 values with UnityEngine.Random, not the combat's NetworkRandom, and maps
        /// each through GetHitLocation. Results are counted by the integer value of the returned
        /// ArmorLocation, but only head hits are reported. For example, 12000 head hits gives 12000
        /// / 100000 = 0.12, printed as 12%.
        /// </summary>
        public void RunHitDiagnostics(Dictionary<ArmorLocation, int> hitTable, ArmorLocation targetLocation, float calledShotMultiplier)
        {
            Logging.CompatDebug.LogError("Running hit diagnostics: target " + targetLocation + "; bonus " + calledShotMultiplier);
            Dictionary<int, int> counts = new Dictionary<int, int>();
            int iterations = 100000;
            for (int i = 0; i < iterations; i++)
            {
                
                float r = UnityEngine.Random.Range(0f, 1f);
                int bucket = (int)HitLocation.GetHitLocation(hitTable, r, targetLocation, calledShotMultiplier);
                // A location's first hit inserts a count of 1; later hits increment it.
                if (counts.ContainsKey(bucket)) {
                    counts[bucket]++;
                } else {
                    counts[bucket] = 1;
                }
            }
            // A run that never hits the head reports 0 instead of a missing key.
            int headCount = counts.ContainsKey((int)ArmorLocation.Head) ? counts[(int) ArmorLocation.Head] : 0;
            float percent = headCount / (float)iterations;
            percent *= 100;
            
            Logging.CompatDebug.LogError("Results: head hits " + headCount + "/" + iterations + "; " + percent + "%");
        }

        /// <summary>
        /// Normal becomes Fast, and either Fast or Slow becomes Normal. The choice is saved to
        /// PlayerPrefs. The stack manager receives the new value only on the next UpdateToggles
        /// call, so the logged multiplier may still be the previous one.
        /// </summary>
        public void DEBUG_ToggleSpeed()
        {
            debugConfig.speedToggle = debugConfig.speedToggle == CombatDebugConfig.SpeedMultiplier.Normal ? CombatDebugConfig.SpeedMultiplier.Fast : CombatDebugConfig.SpeedMultiplier.Normal;
            debugConfig.UpdatePlayerPref();
            Logging.CompatDebug.Log("Current time multiplier: " + combatState.StackManager.DEBUG_TimeMultiplier);
        }

        /// <summary>
        /// Flips the camera's own flag. freeCamToggle is copied from the camera in UpdateToggles,
        /// not here, before being saved.
        /// </summary>
        public void DEBUG_ToggleFreeCamera()
        {
            CameraControl.Instance.DEBUG_TakeCompleteControl = !CameraControl.Instance.DEBUG_TakeCompleteControl;
            debugConfig.UpdatePlayerPref();
        }

        public void DEBUG_ToggleForcedVisibility()
        {
            this.forceAllUnitsVisible = !forceAllUnitsVisible;

            // Actors are converted to an ICombatant list because ClearForcedPlayerVisibilityLevel
            // takes the combatants as its argument. Only actors whose GameRep is a
            // PilotableActorRepresentation are changed.
            List<ICombatant> allCombatants = combatHUD.Combat.AllActors.ConvertAll<ICombatant>((AbstractActor x) => { return x; } );
            for (int i = 0; i < allCombatants.Count; i++)
            {
                PilotableActorRepresentation actorRep = allCombatants[i].GameRep as PilotableActorRepresentation;
                if (actorRep != null)
                {
                    if (forceAllUnitsVisible)
                    {
                        actorRep.SetForcedPlayerVisibilityLevel(VisibilityLevel.LOSFull, true);
                    }
                    else
                    {
                        actorRep.ClearForcedPlayerVisibilityLevel(allCombatants);
                    }
                }
            }

            // Among miscellaneous combatants, only those marked IsTabTarget are forced visible or
            // released.
            List<ICombatant> miscCombatants = combatHUD.Combat.GetAllMiscCombatants().FindAll((ICombatant x) => { return x.IsTabTarget; });
            for (int i = 0; i < miscCombatants.Count; i++)
            {
                miscCombatants[i].IsForcedVisible = forceAllUnitsVisible;
            }
        }

        /// <summary>
        /// The player team is always affected; outside a network game the employer team and its
        /// ally, found by GUID, are too.
        /// </summary>
        public void DEBUG_PlayerOneGodMode()
        {
            // Teams are looked up by fixed GUID strings; List.Find returns null when no team has
            // that GUID.
            Team godModTeam = combatHUD.Combat.Teams.Find((Team x) => { return x.GUID == "bf40fd39-ccf9-47c4-94a6-061809681140"; });
            SetGodMode(godModTeam);
            if (!combatHUD.Combat.NetworkGameInstance.IsNetworkGameActive())
            {
                Team employerTeam = combatHUD.Combat.Teams.Find((Team x) => { return x.GUID == "ecc8d4f2-74b4-465d-adf6-84445e5dfc230"; });
                Team employersAllyTeam = combatHUD.Combat.Teams.Find((Team x) => { return x.GUID == "70af7e7f-39a8-4e81-87c2-bd01dcb01b5e"; });

                SetGodMode(employerTeam);
                SetGodMode(employersAllyTeam);
            }
        }

        /// <summary>
        /// Works like DEBUG_PlayerOneGodMode but with a different set of team GUIDs; the two extra
        /// teams are again affected only outside a network game.
        /// </summary>
        public void DEBUG_PlayerTwoGodMode()
        {
            Team godModTeam = combatHUD.Combat.Teams.Find((Team x) => { return x.GUID == "757173dd-b4e1-4bb5-9bee-d78e623cc867"; });
            SetGodMode(godModTeam);
            if (!combatHUD.Combat.NetworkGameInstance.IsNetworkGameActive())
            {
                Team targetsTeam = combatHUD.Combat.Teams.Find((Team x) => { return x.GUID == "be77cadd-e245-4240-a93e-b99cc98902a5"; });
                Team targetsAllyTeam = combatHUD.Combat.Teams.Find((Team x) => { return x.GUID == "31151ed6-cfc2-467e-98c4-9ae5bea784cf"; });

                SetGodMode(targetsTeam);
                SetGodMode(targetsAllyTeam);
            }
        }

        /// <summary>
        /// For each unit in the team, multiplies DamageReductionMultiplierAll and
        /// ReceivedInstabilityMultiplier by 0.1 and sets IgnorePilotInjuries. For each weapon,
        /// multiplies DamagePerShot by 10 and adds -20 to AccuracyModifier, so 25 damage per shot
        /// reads 250. Each unit then shows a "GOD MODE" buff floatie.
        /// </summary>
        private void SetGodMode(Team team)
        {
            for (int i = 0; i < team.units.Count; i++)
            {
                AbstractActor unit = team.units[i];
                unit.StatCollection.ModifyStat<float>("debug", -1, "DamageReductionMultiplierAll", StatCollection.StatOperation.Float_Multiply, 0.1f, -1, true);
                unit.StatCollection.ModifyStat<float>("debug", -1, "ReceivedInstabilityMultiplier", StatCollection.StatOperation.Float_Multiply, 0.1f, -1, true);
                unit.StatCollection.ModifyStat<bool>("debug", -1, "IgnorePilotInjuries", StatCollection.StatOperation.Set, true, -1, true);

                for (int j = 0; j < unit.Weapons.Count; j++)
                {
                    Weapon weapon = unit.Weapons[j];
                    weapon.StatCollection.ModifyStat<float>("debug", -1, "DamagePerShot", StatCollection.StatOperation.Float_Multiply, 10f, -1, true);
                    weapon.StatCollection.ModifyStat<float>("debug", -1, "AccuracyModifier", StatCollection.StatOperation.Float_Add, -20f, -1, true);
                }

                unit.Combat.MessageCenter.PublishMessage(new FloatieMessage(unit.GUID, unit.GUID, "GOD MODE", FloatieMessage.MessageNature.Buff));
            }
        }

        /// <summary>
        /// The selected target takes priority over the selected actor. Location names come from the
        /// dropdown, which InitLocationsOptions fills with enum names so that Enum.Parse can read
        /// them back. On the target path, damage must parse as an integer.
        /// </summary>
        public void DEBUG_DamageTarget()
        {

            if (combatHUD.SelectedTarget != null)
            {

                Mech mech = combatHUD.SelectedTarget as Mech;
                Vehicle vehicle = combatHUD.SelectedTarget as Vehicle;
                Turret turret = combatHUD.SelectedTarget as Turret;

                if (mech != null)
                {
                    // The dropdown's value is the index of the chosen option, and that option's
                    // text is the enum name.
                    string location = DEBUG_DamageLocation.damageLocations.options[DEBUG_DamageLocation.damageLocations.value].text;
                    ArmorLocation damageLocation = (ArmorLocation)Enum.Parse(typeof(ArmorLocation), location);

                    int damage;
                    if (Int32.TryParse(DEBUG_DamageLocation.damageToApply.text, out damage))
                    {
                        // The selected actor is passed as the source of the damage.
                        mech.DEBUG_DamageLocation(damageLocation, damage, combatHUD.SelectedActor, DamageType.Combat);
                        if (mech.IsDead)
                        {
                            Logging.CompatDebug.Log(mech.DisplayName + ": Is Dead!");
                            combatHUD.SelectionHandler.ActiveState.BackOut();
                        }
                    }
                    else
                    {
                        Logging.CompatDebug.LogWarning("Invalid damage input!");
                    }
                }
                if(vehicle != null)
                {
                    string location = DEBUG_DamageLocation.damageLocations.options[DEBUG_DamageLocation.damageLocations.value].text;
                    VehicleChassisLocations vehicleChassisLocation = (VehicleChassisLocations)Enum.Parse(typeof(VehicleChassisLocations), location);

                    int damage;
                    if (Int32.TryParse(DEBUG_DamageLocation.damageToApply.text, out damage))
                    {
                        // Vehicles, and turrets below, are damaged with a null source.
                        vehicle.DEBUG_DamageLocation(vehicleChassisLocation, damage, null);
                        if (vehicle.IsDead)
                        {
                            Logging.CompatDebug.Log(vehicle.DisplayName + ": Is Dead!");
                            combatHUD.SelectionHandler.ActiveState.BackOut();
                        }
                    }
                    else
                    {
                        Logging.CompatDebug.LogWarning("Invalid damage input!");
                    }
                }
                if (turret != null)
                {
                    int damage;
                    if (Int32.TryParse(DEBUG_DamageLocation.damageToApply.text, out damage))
                    {
                        // Turrets always take damage to Structure, so the dropdown choice has no
                        // effect on them.
                        turret.DEBUG_DamageLocation(BuildingLocation.Structure, damage, null);
                        if (turret.IsDead)
                        {
                            Logging.CompatDebug.Log(turret.DisplayName + ": Is Dead!");
                            combatHUD.SelectionHandler.ActiveState.BackOut();
                        }
                    }
                    else
                    {
                        Logging.CompatDebug.LogWarning("Invalid damage input!");
                    }
                }

                // Reached with all three null when the target is some other combatant type.
                if (mech == null && vehicle == null && turret == null)
                {
                    Logging.CompatDebug.Log("Target is not a valid");
                }

            }
            else if (combatHUD.SelectedActor != null)
            {
                // With no target, only a selected mech is damaged. Damage parses as a float here,
                // so "12.5" is accepted, while the integer parse on the target path rejects it.
                Mech mech = combatHUD.SelectedActor as Mech;
                if (mech != null)
                {
                    string location = DEBUG_DamageLocation.damageLocations.options[DEBUG_DamageLocation.damageLocations.value].text;
                    ArmorLocation damageLocation = (ArmorLocation)Enum.Parse(typeof(ArmorLocation), location);

                    float damage;
                    if (Single.TryParse(DEBUG_DamageLocation.damageToApply.text, out damage))
                    {
                        mech.DEBUG_DamageLocation(damageLocation, damage, combatHUD.SelectedActor, DamageType.Combat);
                        if (mech.IsDead)
                        {
                            Logging.CompatDebug.Log(mech.DisplayName + ": Is Dead!");
                            // A mech that dies here has its DoneWithActor sequence queued through
                            // the message center, as in DEBUG_KillFriendly, instead of backing out
                            // of the selection.
                            IStackSequence stackSequence = mech.DoneWithActor();
                            combatHUD.Combat.MessageCenter.PublishMessage(new AddSequenceToStackMessage(stackSequence));
                        }
                    }
                    else
                    {
                        Logging.CompatDebug.LogWarning("Invalid damage input!");
                    }
                }
            }
            else
            {
                Logging.CompatDebug.LogWarning("No target available");
            }
        }

        /// <summary>
        /// Crits the location chosen in the dropdown on the target mech, or on the selected mech
        /// when there is no target. Non-mech targets are only logged.
        /// </summary>
        public void DEBUG_CritTarget()
        {
            if (combatHUD.SelectedTarget != null)
            {
                Mech targetMech = combatHUD.SelectedTarget as Mech;
                if (targetMech != null)
                {
                    string location = DEBUG_DamageLocation.damageLocations.options[DEBUG_DamageLocation.damageLocations.value].text;
                    ArmorLocation damageLocation = (ArmorLocation)Enum.Parse(typeof(ArmorLocation), location);
                    targetMech.DEBUG_CritLocation(damageLocation);
                }
                if (targetMech == null)
                {
                    Logging.CompatDebug.Log("Target is not a valid");
                }
            }
            else if (combatHUD.SelectedActor != null)
            {
                Mech targetMech = combatHUD.SelectedActor as Mech;
                if (targetMech != null)
                {
                    string location = DEBUG_DamageLocation.damageLocations.options[DEBUG_DamageLocation.damageLocations.value].text;
                    ArmorLocation damageLocation = (ArmorLocation)Enum.Parse(typeof(ArmorLocation), location);
                    targetMech.DEBUG_CritLocation(damageLocation);
                }
            }
            else
            {
                Logging.CompatDebug.LogWarning("No target available");
            }
        }

        /// <summary>
        /// Makes the chosen mech fall using "DEBUG" as the source and a direction vector of (0,
        /// -1). Non-mech selections are ignored without a message.
        /// </summary>
        public void DEBUG_KnockdownTarget()
        {
            if (combatHUD.SelectedTarget != null)
            {
                Mech targetMech = combatHUD.SelectedTarget as Mech;
                if (targetMech != null)
                {
                    targetMech.GenerateFallSequence(-1, "DEBUG", new Vector2(0.0f, -1f), null);
                }
            }
            else if (combatHUD.SelectedActor != null)
            {
                Mech targetMech = combatHUD.SelectedActor as Mech;
                if (targetMech != null)
                {
                    targetMech.GenerateFallSequence(-1, "DEBUG", new Vector2(0.0f, -1f), null);
                }
            }
            else
            {
                Logging.CompatDebug.LogWarning("No valid target selected");
            }
        }

        /// <summary>
        /// Builds a fresh MechHeatSequence for the mech and passes it to GenerateOverheatedSequence
        /// as the pending heat sequence.
        /// </summary>
        public void DEBUG_OverheatTarget()
        {
            if (combatHUD.SelectedTarget != null)
            {
                Mech targetMech = combatHUD.SelectedTarget as Mech;
                if (targetMech != null)
                {
                    MechHeatSequence pendingHeatSequence = new MechHeatSequence(targetMech, false, false, null);
                    targetMech.GenerateOverheatedSequence(pendingHeatSequence);
                }
            }
            else if (combatHUD.SelectedActor != null)
            {
                Mech targetMech = combatHUD.SelectedActor as Mech;
                if (targetMech != null)
                {
                    MechHeatSequence pendingHeatSequence = new MechHeatSequence(targetMech, false, false, null);
                    targetMech.GenerateOverheatedSequence(pendingHeatSequence);
                }
            }
            else
            {
                Logging.CompatDebug.LogWarning("No valid target selected");
            }
        }

        /// <summary>
        /// Toggles the unsteady state: an unsteady mech is cleared and a steady one is made
        /// unsteady. Only the selected-actor branch also updates the unsteady animation on the
        /// mech's representation.
        /// </summary>
        public void DEBUG_ApplyInstability()
        {
            if (combatHUD.SelectedTarget != null)
            {
                Mech targetMech = combatHUD.SelectedTarget as Mech;
                if (targetMech != null)
                {
                    if (targetMech.IsUnsteady)
                    {
                        targetMech.ClearUnsteady();
                    }
                    else
                    {
                        targetMech.ApplyUnsteady();
                    }
                }
            }
            else if (combatHUD.SelectedActor != null)
            {
                Mech targetMech = combatHUD.SelectedActor as Mech;
                // targetRep is null for non-mechs, and it is used only inside the mech check
                // below.
                MechRepresentation targetRep = targetMech != null ? targetMech.GameRep : null;
                if (targetMech != null)
                {
                    if (targetMech.IsUnsteady)
                    {
                        targetMech.ClearUnsteady();
                        targetRep.SetUnsteadyAnim(false);
                    }
                    else
                    {
                        targetMech.ApplyUnsteady();
                        targetRep.SetUnsteadyAnim(true);
                    }
                }
            }
            else
            {
                Logging.CompatDebug.LogWarning("No valid target selected");
            }
        }

        public void DEBUG_DumpRecentInfluenceMaps()
        {
            // Writes everything in the combat's AI log cache to disk.
            this.combatState.AILogCache.WriteAllToDisk();
        }

        public void DEBUG_ClearAchievements()
        {
            // Clears achievements through the achievements API.
            BattleTechAchievmentsAPI.ClearAchievements();
        }

        public void DEBUG_ToggleContractInfo()
        {
            // Shows or hides the contract info display.
            this.contractInfo.ToggleDisplayed();
        }

        /// <summary>
        /// The file name embeds the current UTC time as year_month_day_hour_minute_second. Because
        /// the path is relative, File.WriteAllText resolves it against the process working
        /// directory and overwrites any file of the same name.
        /// </summary>
        public void DEBUG_LogContractInformation()
        {
            DateTime now = DateTime.UtcNow;
            string filename = string.Format("ContractAndMapData_{0}.txt", now.ToString("yyyy_MM_dd_HH_mm_ss"));
            Logging.CompatDebug.Log("Exporting data to: " + filename);
            // The contract data is logged and written to the file as the same string.
            string contractDataQuery = FindObjectOfType<EncounterLayerParent>().GetContractData(BattleTech.Data.MetadataDatabase.Instance);
            Logging.CompatDebug.Log(contractDataQuery);
            File.WriteAllText(filename, contractDataQuery);
        }

        public void DEBUG_ToggleDamageLocation()
        {
            GameObject damageLocationHUDObject = DEBUG_DamageLocation.gameObject;
            // Flips the panel's own active state; Init on the panel starts it inactive.
            damageLocationHUDObject.SetActive(!damageLocationHUDObject.activeSelf);
        }

        /// <summary>
        /// Profiles 1 to 10 each load a named settings set. Profile 11 sets every known logger to
        /// "Error". Any other number, including 0, loads the default settings.
        /// </summary>
        public void DEBUG_SetLoggingProfile(int profile)
        {
            switch (profile)
            {
                case 1:
                    DebugBridge.LoadSettings("FullCombatLog", true, true);
                    break;
                case 2:
                    DebugBridge.LoadSettings("CombatLog_Hit", true, true);
                    break;
                case 3:
                    DebugBridge.LoadSettings("CombatLog_Damage", true, true);
                    break;
                case 4:
                    DebugBridge.LoadSettings("CombatLog_Stability", true, true);
                    break;
                case 5:
                    DebugBridge.LoadSettings("CombatLog_Injury", true, true);
                    break;
                case 6:
                    DebugBridge.LoadSettings("AI", true, true);
                    break;
                case 7:
                    DebugBridge.LoadSettings("ArtLog", true, true);
                    break;
                case 8:
                    DebugBridge.LoadSettings("FullDetailLog", true, true);
                    break;
                case 9:
                    DebugBridge.LoadSettings("MultiplayerCombat", true, true);
                    break;
                case 10:
                    DebugBridge.LoadSettings("MultiplayerCombat_Verbose", true, true);
                    break;
                case 11:
                    foreach (string name in Logging.LoggerNames.GetLoggerNames())
                    {
                        DebugBridge.SetLoggerLevel(name, "Error");
                    }
                    break;
                default:
                    DebugBridge.LoadDefaultSettings();
                    break;
            }
        }

        public void DEBUG_CompleteAllContractObjectives()
        {
            // Marks every registered contract objective as succeeded, then publishes a
            // MissionSucceededMessage.
            foreach (ITaggedItem taggedItem in this.combatState.ItemRegistry.GetObjectsOfType(TaggedObjectType.ContractObjective))
            {
                (taggedItem as BattleTech.Framework.ContractObjectiveGameLogic).SucceedObjective();
            }
            this.combatState.MessageCenter.PublishMessage(new MissionSucceededMessage());
        }
    }

    /// <summary>
    /// Holds the debug speed values and the speed and free-camera toggles. They are stored as JSON
    /// under the PlayerPrefs key "CombatDebugConfig".
    /// </summary>
    public class CombatDebugConfig : ZENVORIA.Util.IJsonTemplated
    {
        public float normalSpeed = 1.0f;
        public float slowSpeed = 0.2f;
        public float fastSpeed = 5.0f;
        /// <summary>
        /// Set by the Period hotkey and DEBUG_ToggleSpeed, and read each frame by UpdateToggles.
        /// </summary>
        public SpeedMultiplier speedToggle;
        /// <summary>
        /// Mirrors CameraControl's DEBUG_TakeCompleteControl, copied in UpdateToggles.
        /// </summary>
        public bool freeCamToggle;

        public enum SpeedMultiplier
        {
            Normal,
            Slow,
            Fast
        }

        /// <summary>
        /// Resets only the two toggles; the three speed values stay as they are.
        /// </summary>
        private void Reset()
        {
            speedToggle = SpeedMultiplier.Normal;
            freeCamToggle = false;
        }

        /// <summary>
        /// Serializes the whole config and stores it only when the JSON is non-empty.
        /// </summary>
        public void UpdatePlayerPref()
        {
            string loadedConfig = ToJSON();
            if (loadedConfig != string.Empty)
            {
                PlayerPrefs.SetString("CombatDebugConfig", loadedConfig);
            }
        }

        /// <summary>
        /// When test tools are disabled, resets the toggles without reading or writing PlayerPrefs.
        /// Otherwise it loads the saved config, or saves defaults if none exists.
        /// </summary>
        public void Init()
        {
            if (!DebugBridge.TestToolsEnabled)
            {
                Reset();
                return;
            }

            // !!! DO NOT REMOVE !!! This is for reloading the debug config
            string loadedConfig;
            // The saved string is assigned inside the condition; the empty-string default means no
            // config has been saved yet.
            if ((loadedConfig = PlayerPrefs.GetString("CombatDebugConfig", string.Empty)) != string.Empty)
            {
                FromJSON(loadedConfig);
            }
            else
            {
                Reset();
                UpdatePlayerPref();
            }

            // Slow is a hold-to-use state, so it is never restored from a saved config.
            if (speedToggle == SpeedMultiplier.Slow)
            {
                speedToggle = SpeedMultiplier.Normal;
            }
        }




        public string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON(this);
        }

        /// <summary>
        /// A non-empty return string from the serializer is treated as failure, as is a thrown
        /// exception. Both reset the toggles and overwrite the saved config with the reset state.
        /// </summary>
        public void FromJSON(string json)
        {
            try
            {
                string retval;
                retval = ZENVORIA.Util.JSONSerializationUtility.FromJSON(this, json);

                if (!string.IsNullOrEmpty(retval))
                {
                    this.Reset();
                    this.UpdatePlayerPref();
                }
            }
            catch (Exception)
            {
                Reset();
                this.UpdatePlayerPref();
            }
        }

        /// <summary>
        /// Serializes a newly constructed LanceDef.
        /// </summary>
        public string GenerateJSONTemplate()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON(new LanceDef());
        }
    }

    /// <summary>
    /// Backs the damage panel: a dropdown of hit locations, a text field for the damage amount, and
    /// damage and crit buttons. It keeps the dropdown matched to the current selection or target.
    /// </summary>
    public class CombatDebugHUDDamageLocation : MonoBehaviour
    {
        public Dropdown damageLocations;
        public InputField damageToApply;
        public Button damageButton;
        public Button critButton;

        private CombatHUD combatHUD;
        private CombatGameState combatState;

        private void Start()
        {

        }

        private void Update()
        {
        }

        /// <summary>
        /// Clears the dropdown, subscribes four selection handlers to the game's message center,
        /// then hides the panel until it is toggled on.
        /// </summary>
        public void Init(CombatGameState combatState, CombatHUD combatHUD)
        {
            this.combatState = combatState;
            this.combatHUD = combatHUD;
            damageLocations.ClearOptions();

            combatState.MessageCenter.AddSubscriber(MessageCenterMessageType.ActorSelectedMessage, new ReceiveMessageCenterMessage(this.OnActorSelectedMessage));
            combatState.MessageCenter.AddSubscriber(MessageCenterMessageType.ActorDeselectedMessage, new ReceiveMessageCenterMessage(this.OnActorDeselectedMessage));
            combatState.MessageCenter.AddSubscriber(MessageCenterMessageType.ActorTargetedMessage, new ReceiveMessageCenterMessage(this.OnActorTargetedMessage));
            combatState.MessageCenter.AddSubscriber(MessageCenterMessageType.TargetClearedMessage, new ReceiveMessageCenterMessage(this.OnTargetClearedMessage));

            gameObject.SetActive(false);
        }

        /// <summary>
        /// Uses combatState to unsubscribe, so it has to run before that field is cleared below.
        /// </summary>
        public void OnCombatGameDestroyed()
        {
            combatState.MessageCenter.RemoveSubscriber(MessageCenterMessageType.ActorSelectedMessage, new ReceiveMessageCenterMessage(this.OnActorSelectedMessage));
            combatState.MessageCenter.RemoveSubscriber(MessageCenterMessageType.ActorDeselectedMessage, new ReceiveMessageCenterMessage(this.OnActorDeselectedMessage));
            combatState.MessageCenter.RemoveSubscriber(MessageCenterMessageType.ActorTargetedMessage, new ReceiveMessageCenterMessage(this.OnActorTargetedMessage));
            combatState.MessageCenter.RemoveSubscriber(MessageCenterMessageType.TargetClearedMessage, new ReceiveMessageCenterMessage(this.OnTargetClearedMessage));

            combatHUD = null;
            combatState = null;
        }


        /// <summary>
        /// A Mech gets ArmorLocation names; a Vehicle or a Turret gets VehicleChassisLocations
        /// names. Any other type leaves the list empty. RefreshShownValue updates the caption after
        /// the options change.
        /// </summary>
        private void InitLocationsOptions(AbstractActor actor)
        {
            damageLocations.ClearOptions();
            if (actor is Mech)
            {
                foreach (ArmorLocation value in Enum.GetValues(typeof(ArmorLocation)))
                {
                    Dropdown.OptionData o = new Dropdown.OptionData(value.ToString());
                    damageLocations.options.Add(o);
                }
            }
            if (actor is Vehicle)
            {
                foreach (VehicleChassisLocations value in Enum.GetValues(typeof(VehicleChassisLocations)))
                {
                    Dropdown.OptionData o = new Dropdown.OptionData(value.ToString());
                    damageLocations.options.Add(o);
                }
            }
            if (actor is Turret)
            {
                foreach (VehicleChassisLocations value in Enum.GetValues(typeof(VehicleChassisLocations)))
                {
                    Dropdown.OptionData o = new Dropdown.OptionData(value.ToString());
                    damageLocations.options.Add(o);
                }
            }
            damageLocations.RefreshShownValue();
        }

        /// <summary>
        /// The same filling logic for an ICombatant. Overloads are picked by static type: targets
        /// come through here, while selections and the target-cleared fallback pass an
        /// AbstractActor to the other overload.
        /// </summary>
        private void InitLocationsOptions(ICombatant actor)
        {
            damageLocations.ClearOptions();
            if (actor is Mech)
            {
                foreach (ArmorLocation value in Enum.GetValues(typeof(ArmorLocation)))
                {
                    Dropdown.OptionData o = new Dropdown.OptionData(value.ToString());
                    damageLocations.options.Add(o);
                }
            }
            if (actor is Vehicle)
            {
                foreach (VehicleChassisLocations value in Enum.GetValues(typeof(VehicleChassisLocations)))
                {
                    Dropdown.OptionData o = new Dropdown.OptionData(value.ToString());
                    damageLocations.options.Add(o);
                }
            }
            if (actor is Turret)
            {
                foreach (VehicleChassisLocations value in Enum.GetValues(typeof(VehicleChassisLocations)))
                {
                    Dropdown.OptionData o = new Dropdown.OptionData(value.ToString());
                    damageLocations.options.Add(o);
                }
            }
            damageLocations.RefreshShownValue();
        }

        private void OnActorSelectedMessage(MessageCenterMessage message)
        {
            ActorSelectedMessage selectedMessage = message as ActorSelectedMessage;
            // The selected object is looked up among the actors only.
            AbstractActor actor = this.combatState.FindActorByGUID(selectedMessage.affectedObjectGuid);
            this.OnActorSelected(actor);
        }

        private void OnActorSelected(AbstractActor actor)
        {
            InitLocationsOptions(actor);
        }

        private void OnActorDeselectedMessage(MessageCenterMessage message)
        {
            this.OnActorDeselected();
        }

        private void OnActorDeselected()
        {
            damageLocations.ClearOptions();
            damageLocations.RefreshShownValue();
        }

        private void OnActorTargetedMessage(MessageCenterMessage message)
        {
            ActorTargetedMessage targMessage = (message as ActorTargetedMessage);
            // Targets that are not actors are looked up as combatants when the actor lookup
            // returns null.
            ICombatant target = this.combatState.FindActorByGUID(targMessage.affectedObjectGuid);
            if (target == null)
            {
                target = this.combatState.FindCombatantByGUID(targMessage.affectedObjectGuid, false);
            }
            OnActorTargeted(target);
        }

        private void OnActorTargeted(ICombatant actor)
        {
            InitLocationsOptions(actor);
        }

        /// <summary>
        /// After a target is cleared, the dropdown goes back to the selected actor's locations.
        /// With no selected actor, the target's list stays.
        /// </summary>
        private void OnTargetClearedMessage(MessageCenterMessage message)
        {
            if (combatHUD.SelectedActor != null)
            {
                InitLocationsOptions(combatHUD.SelectedActor);
            }
        }
    }
}
