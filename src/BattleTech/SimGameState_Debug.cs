/*
 * Debug and cheat commands for the simulation layer. The static methods carry ScriptBinding names,
 * and SimDebugUpdate also maps several function keys to a subset of them. Many sim commands first
 * read isSimAvailable, which logs and refuses unless a Simulation exists and no Combat is active,
 * and then act on the shared state through the sim property. Item and pilot commands that need
 * unloaded data start an asynchronous DataManager load and finish in a callback; pending item
 * loads are tracked in a static dictionary that ClearStaticData empties. Tag, stat and event
 * commands parse an EventScope name and resolve it through GetTags and GetStats, which throw on
 * bad scopes or targets. The urban-building commands act on scene objects and spread destruction
 * across frames with coroutines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using Localize;
using BattleTech.Data;
using BattleTech.UI;
using BattleTech.Rendering.UrbanWarfare;
using Dapper;
using ZENVORIA;
using ZENVORIA.Collections;
using ZENVORIA.Data;
using ZENVORIA.Logging;
using ZENVORIA.Reflection;
using ZENVORIA.Scripting;
using ZENVORIA.Scripting.Attributes;
using ZENVORIA.Util;
using isogame;
using UnityEngine;

namespace BattleTech
{
    /// <summary>
    /// Static holder of the commands. Each ScriptBinding attribute pairs a command with a name, and
    /// some also give a help text.
    /// </summary>
    [ScriptBinding("Sim_Debug")]
    public static class SimGameState_Debug
    {
        /// <summary>
        /// Reads the simulation from the running game on every access, so it is null outside a sim
        /// session. Commands that skip isSimAvailable rely on it being set.
        /// </summary>
        private static SimGameState sim
        {
            get { return UnityGameInstance.BattleTechGame.Simulation; }
        }

        private static bool isSimAvailable
        {
            get
            {
                // True only when a Simulation exists and no Combat is active. Reading it logs an
                // error whenever the answer is false, so each guarded command reports its own
                // refusal with no extra code.
                bool isSim = UnityGameInstance.BattleTechGame.Simulation != null && UnityGameInstance.BattleTechGame.Combat == null;
                if (!isSim)
                {
                    SimGameState.logger.LogError("Cannot use SimGameState_Debug when Simulation is not available (i.e. in Skirmish or MainMenu)");
                }
                return isSim;
            }
        }

        private static bool isSubscribed = false;

        /// <summary>
        /// Polls the keyboard once per call and runs at most one command, because the checks form
        /// an else-if chain tested top to bottom. GetKeyUp fires on the frame a key is released.
        /// Minus only opens the widget while it is inactive; otherwise the chain goes on to test
        /// the F-keys.
        /// </summary>
        public static void SimDebugUpdate()
        {
            if (Input.GetKeyUp(KeyCode.Minus) && sim.DebugWidget.gameObject.activeSelf == false)
            {
                SimDebug_ShowDebugWidget();
            }
            else if (Input.GetKeyUp(KeyCode.F10))
            {
                SimDebug_OutputIgnoredEmployersTargets();
            }
            else if (Input.GetKeyUp(KeyCode.F12))
            {
                SimDebug_PublishDebugSeedFolder();
            }
            else if (Input.GetKeyUp(KeyCode.F11))
            {
                SimDebug_ConversationTest();
            }
            else if (Input.GetKeyUp(KeyCode.F9))
            {
                SimDebug_StartCharacterCreation();
            }
            else if (Input.GetKeyUp(KeyCode.F8))
            {
                SimDebug_InjureRandomMechWarrior();
            }
            else if (Input.GetKeyUp(KeyCode.F7))
            {
                SimDebug_ToggleCurrentShipType();
            }
            else if (Input.GetKeyUp(KeyCode.F6))
            {
                SimDebug_UITest();
            }
            else if (Input.GetKeyUp(KeyCode.F5))
            {
                SimDebug_ApplyAllArgoUpgrades();
            }
        }


        /// <summary>
        /// Shows the debug widget and collapses the room manager's navigation drawer in the same
        /// call.
        /// </summary>
        [ScriptBinding("ShowDebugWidget")]
        public static void SimDebug_ShowDebugWidget()
        {
            if (!isSimAvailable)
            {
                return;
            }

            sim.DebugWidget.Show();
            sim.RoomManager.SetNavDrawerCollapsed(true);
        }

        [ScriptBinding("OutputIgnoredEmployersTargets")]
        public static void SimDebug_OutputIgnoredEmployersTargets()
        {
            if (!isSimAvailable)
            {
                return;
            }

            // Logs each list through LogError under a heading, one faction per line. An empty set
            // still logs the heading with nothing after it.
            var list = new StringBuilder();
            foreach (var faction in sim.IgnoredContractEmployers)
            {
                list.AppendLine(faction);
            }
            SimGameState.logger.LogError("The following factions cannot be EMPLOYERS: " + list);

            // A new builder keeps the employer names out of the target report.
            list = new StringBuilder();
            foreach (var faction in sim.IgnoredContractTargets)
            {
                list.AppendLine(faction);
            }
            SimGameState.logger.LogError("The following factions cannot be TARGETS: " + list);
        }

        [ScriptBinding("PublishDebugSeedFolder")]
        public static void SimDebug_PublishDebugSeedFolder()
        {
            if (!isSimAvailable)
            {
                return;
            }

            // Publish returns the path it wrote to, and that path is shown in the popup.
            var path = SimGameState.Report.Publish(sim.DebugSeedFolder);
            GenericPopupBuilder.Create("Saved", "Files saved to " + path).Render();
        }

        [ScriptBinding("ConversationTest")]
        public static void SimDebug_ConversationTest()
        {
            if (!isSimAvailable)
            {
                return;
            }

            // Kept only if the resource locator returns no conversation entries at all.
            var conversation = "deadbeef";
            // Cuts each entry Id at its first '.' to get the bare conversation id and stops on the
            // one containing the fixed id. If none matches, the loop ends holding the last entry's
            // id, and that conversation is queued instead.
            foreach (var metadata in sim.DataManager.ResourceLocator.AllEntriesOfResource(BattleTechResourceType.SimGameConversations, false))
            {
                conversation = metadata.Id;
                conversation = conversation.Substring(0, conversation.IndexOf('.'));
                if (conversation.Contains("59b976d3623035ac1400521f")) break;
            }

            // Queues the conversation with fixed title and subtitle and then calls
            // DisplayIfAvailable, the same pair of calls StartConversation makes.
            sim.InterruptQueue.QueueConversation(sim.DataManager.SimGameConversations.Get(conversation), "TESTING CONVO", "In Your Seat - Working", null, true);
            sim.InterruptQueue.DisplayIfAvailable();
        }

        [ScriptBinding("ApplyAllArgoUpgrades")]
        public static void SimDebug_ApplyAllArgoUpgrades()
        {
            if (!isSimAvailable)
            {
                return;
            }

            // Adds every ship upgrade def the company does not own yet. The whole set is applied
            // once after the loop rather than once per upgrade.
            foreach (var id in sim.DataManager.ShipUpgradeDefs.Keys)
            {
                if (!sim.HasShipUpgrade(id, null)) { sim.AddArgoUpgrade(sim.DataManager.ShipUpgradeDefs.Get(id)); }
            }
            sim.ApplyArgoUpgrades();
        }

        [ScriptBinding("UpgradeCurrentShip")]
        public static void SimDebug_ToggleCurrentShipType()
        {
            if (!isSimAvailable)
            {
                return;
            }

            // Cycles INVALID_UNSET to Leopard to Argo and back to INVALID_UNSET, and any other
            // current value also resets to INVALID_UNSET. The room display is then refreshed and
            // the flag marks the ship as explicitly set.
            if (sim.SpaceController.currentShip == DropshipType.INVALID_UNSET)
            {
                sim.SetSimShip(DropshipType.Leopard);
            }
            else if (sim.SpaceController.currentShip == DropshipType.Leopard)
            {
                sim.SetSimShip(DropshipType.Argo);
            }
            else
            {
                sim.SetSimShip(DropshipType.INVALID_UNSET);
            }
            sim.RoomManager.RefreshDisplay();
            sim.HasSimShipBeenSet = true;
        }

        [ScriptBinding("StartCharacterCreation")]
        public static void SimDebug_StartCharacterCreation()
        {
            if (!isSimAvailable)
            {
                return;
            }
            sim.StartCharacterCreation();
        }

        [ScriptBinding("InjureRandomMechWarrior")]
        public static void SimDebug_InjureRandomMechWarrior()
        {
            if (!isSimAvailable)
            {
                return;
            }
            // Candidates are roster pilots with no injuries, plus the commander if also uninjured,
            // so this command never picks an already injured pilot.
            var validPilots = new List<Pilot>();
            foreach (var pilot in sim.PilotRoster)
            {
                if (pilot.Injuries <= 0)
                {
                    validPilots.Add(pilot);
                }
            }
            if (sim.Commander.Injuries <= 0)
            {
                validPilots.Add(sim.Commander);
            }

            // With no uninjured candidate, a popup explains this and nothing changes.
            if (validPilots.Count == 0)
            {
                GenericPopupBuilder.Create("No Pilots To Injure.", "All Pilots are already injured in some capacity.").Render();
                return;
            }

            // Shuffling and then taking index 0 picks one candidate at random.
            Utilities.Shuffle(validPilots);
            var toInjure = validPilots[0];

            // Damage comes from sim.NetworkRandom with 1 as the lower bound and the pilot's
            // TotalHealth as the upper bound. The popup below reports the same amount.
            var dmgDone = sim.NetworkRandom.Int(1, toInjure.TotalHealth);
            toInjure.InjurePilot("Debug", 0, dmgDone, DamageType.Unknown, null, null);

            // Rebuilds the pilot from a PilotDef snapshot of itself taken after the injury, and
            // only then refreshes injuries.
            var toCopyToDef = toInjure.ToPilotDef(true);
            toInjure.FromPilotDef(toCopyToDef);

            sim.RefreshInjuries();

            GenericPopupBuilder.Create(Strings.T("{0} injured", toInjure.Callsign), Strings.T("{0} was injured for {1} points of damage.", toInjure.Callsign, dmgDone)).Render();
        }

        [ScriptBinding("SetFactionAllied", "Set a faction to allied, must pass in the faction's enum as a string")]
        public static void SimDebug_SetFactionAllied(string factionString)
        {
            if (!isSimAvailable)
            {
                return;
            }

            // Looks the faction up by its enumeration name. A null result, the invalid-unset
            // value, or a faction that does not gain reputation each logs an error and stops
            // before reputation is touched.
            var faction = FactionEnumeration.GetFactionByName(factionString);

            if(faction == null)
            {
                SimGameState.logger.LogError($"Faction {factionString} was not found in the list of faction enumerations.");
                return;
            }

            if (faction.IsInvalidUnset)
            {
                SimGameState.logger.LogError($"Invalid faction passed into SetFactionAllied: {faction.ToString()}");
                return;
            }

            if (!faction.DoesGainReputation)
            {
                SimGameState.logger.LogError($"Faction passed to SetFactionAllied does not gain reputation: {faction.ToString()}");
                return;
            }

            int curReputation = sim.GetRawReputation(faction);
            // Raises reputation only when it is below the ally threshold, adding just enough to
            // land one point above it. Example: threshold 50 and current 20 give adjust
            // 50-20+1=31, and Int_Add brings the raw value to 51. At or above the threshold the
            // value is left alone.
            if (curReputation < sim.Constants.Story.AllyReputationThreshold)
            {
                int adjust = (int)(sim.Constants.Story.AllyReputationThreshold - curReputation) + 1;

                sim.SetReputation(faction, adjust, StatCollection.StatOperation.Int_Add, null);
            }

            // AddAllyFaction reports failure by returning false, which is logged as a warning. Any
            // reputation added above is kept either way.
            bool result = sim.AddAllyFaction(faction, true);
            if (!result)
            {
                SimGameState.logger.LogWarning($"Unable ally with Faction {faction.ToString()}");
            }

        }

        [ScriptBinding("ListFactionsToAlly", "Displays all available Factions in the Console")]
        public static void SimDebug_ListFactionsToAlly()
        {
            if (!isSimAvailable)
            {
                return;
            }

            // Prints only factions with DoesGainReputation, the same filter SetFactionAllied
            // applies. The output therefore narrows candidates to those that pass that check.
            foreach (FactionValue fv in FactionEnumeration.FactionList)
            {
                if (fv.DoesGainReputation)
                {
                    SimGameState.logger.Log(fv.ToString());
                }
            }
            
        }

        [ScriptBinding("UITest")]
        public static void SimDebug_UITest()
        {
            if (!isSimAvailable)
            {
                return;
            }

            // Queues a rewards popup for a fixed item collection id. RewardItemCollection does the
            // same with an id the caller supplies.
            sim.InterruptQueue.QueueRewardsPopup("itemCollection_loot_Item_uncommon");
        }

        private static List<T> GetEnumList<T>()
        {
            // Returns every value of enum T as a list. Enum.GetValues throws ArgumentException if
            // T is not an enum type.
            return new List<T>((T[])Enum.GetValues(typeof(T)));
        }

        [ScriptBinding("GenerateFlashpoint", "Generates the specified flashpoint at the specified starystem. For star system, you can specify a StarSystemDefID, local, or random")]
        public static Flashpoint GenerateFlashpointCommand(string flashpointDefID, string starSystemDefID)
        {
            // Forwards straight to SimGameState without the isSimAvailable check, so sim must
            // already be set.
            return sim.GenerateFlashpointCommand(flashpointDefID, starSystemDefID);
        }

        [ScriptBinding("RewardItemCollection", "Adds a list of items specified from the ID provided")]
        public static void SimDebug_RewardItemCollection(string rewardID)
        {
            if (!isSimAvailable)
            {
                return;
            }

            sim.InterruptQueue.QueueRewardsPopup(rewardID);
        }

        [ScriptBinding("AllowDebug", "Toggles the AllowDebug setting for SimGame")]
        public static void SimDebug_AllowDebug(string allow)
        {
            // Matches "True" or "False" ignoring case. Any other string leaves the setting
            // unchanged and logs nothing. No availability check is made.
            if (allow.Equals("True", StringComparison.OrdinalIgnoreCase))
            {
                sim.DEBUG_AllowDebug(true);
            }
            else if (allow.Equals("False", StringComparison.OrdinalIgnoreCase))
            {
                sim.DEBUG_AllowDebug(false);
            }
        }

        /// <summary>
        /// Resource types searched, in this order, when an item id is resolved for the shop or
        /// inventory commands. The first type the locator knows the id under decides the type
        /// handed to the finalizer.
        /// </summary>
        static List<BattleTechResourceType> inventoryResourceTypes = new List<BattleTechResourceType>()
        {
            BattleTechResourceType.WeaponDef,
            BattleTechResourceType.AmmunitionBoxDef,
            BattleTechResourceType.AmmunitionDef,
            BattleTechResourceType.HeatSinkDef,
            BattleTechResourceType.JumpJetDef,
            BattleTechResourceType.UpgradeDef,
            BattleTechResourceType.MechDef,
        };

        /// <summary>
        /// Callback run once an item's resource has loaded. It receives the id and the type that
        /// matched.
        /// </summary>
        delegate void OnResourceFinalized(string itemID, BattleTechResourceType itemType);
        /// <summary>
        /// Item ids with a load in flight, each mapped to the finalizer to run when it completes.
        /// Created lazily on the first request, so it may be null before then.
        /// </summary>
        static Dictionary<string, OnResourceFinalized> itemsToResolve;

        public static void ClearStaticData()
        {
            // The null-conditional call covers the case where no item request has been made yet.
            itemsToResolve?.Clear();
        }

        /// <summary>
        /// Company tag that UnlockBlackMarkets adds.
        /// </summary>
        const string BLACKMARKET_TAG = "company_blackMarket_ON";

        /// <summary>
        /// Shared first half of AddItemToShop and AddItemToCompany. It refuses an id that is
        /// already pending, finds the first listed type the locator knows the id under, records the
        /// finalizer and starts a blind load. SimDebug_OnResourceLoaded finishes the work. An id
        /// found under no listed type is logged and nothing is queued.
        /// </summary>
        static void SimDebug_RequestItemResource(string itemID, OnResourceFinalized finalStep)
        {
            if (!isSimAvailable)
            {
                return;
            }

            if (itemsToResolve == null)
            {
                itemsToResolve = new Dictionary<string, OnResourceFinalized>();
            }

            // Only one load per id can be pending, since the id is the dictionary key. A second
            // call logs and returns.
            if (itemsToResolve.ContainsKey(itemID))
            {
                SimGameState.logger.Log($"Still processing first instance of {itemID}, please wait to add another instance");
                return;
            }

            foreach (var validType in inventoryResourceTypes)
            {
                if (sim.DataManager.ResourceLocator.EntryByID(itemID, validType, true) != null)
                {
                    // Recorded before the load starts, so the completion callback finds the entry.
                    itemsToResolve.Add(itemID, finalStep);

                    // The lambda captures this id and the matched type. The method returns right
                    // after starting the request, so later types are never tried.
                    LoadRequest itemRequest = sim.DataManager.CreateLoadRequest((request) => SimDebug_OnResourceLoaded(itemID, validType), false);
                    itemRequest.AddBlindLoadRequest(validType, itemID, false);
                    itemRequest.ProcessRequests(10u);
                    return;
                }
            }

            SimGameState.logger.Log($"Failed to find {itemID} in any shop resources, double check the ID spelling and ensure it's something that can be in the shop");
        }

        /// <summary>
        /// Completion callback for item loads; ids that are not pending are ignored. If the
        /// resource is still absent from the DataManager, it logs and returns early. Otherwise the
        /// stored finalizer runs and the id is removed.
        /// </summary>
        static void SimDebug_OnResourceLoaded(string resourceId, BattleTechResourceType resourceType)
        {
            if (!itemsToResolve.ContainsKey(resourceId))
            {
                return;
            }

            if (!sim.DataManager.Exists(resourceType, resourceId))
            {
                SimGameState.logger.Log($"Failed to find {resourceId} in DataManager after Requesting Resource");
                return;
            }

            // The finalizer runs before the removal, so the id stays pending for the whole
            // finalize step.
            itemsToResolve[resourceId].Invoke(resourceId, resourceType);
            itemsToResolve.Remove(resourceId);
        }

        [ScriptBinding("AddItemToShop", "Adds Item to CurSystem Shop using provided ID")]
        public static void SimDebug_AddStoreItem(string itemID)
        {
            SimDebug_RequestItemResource(itemID, SimDebug_FinalizeStoreItem);
        }

        /// <summary>
        /// Builds a ShopDefItem for the matched type; every case passes the same arguments except
        /// the ShopItemType. Types with no case, including AmmunitionDef from the search list,
        /// leave shopItem null and are logged and dropped.
        /// </summary>
        static void SimDebug_FinalizeStoreItem(string itemID, BattleTechResourceType itemType)
        {
            ShopDefItem shopItem = null;
            switch (itemType)
            {
                case BattleTechResourceType.WeaponDef:
                    shopItem = new ShopDefItem(itemID, ShopItemType.Weapon, 0f, 1, true, false, 0);
                    break;
                case BattleTechResourceType.AmmunitionBoxDef:
                    shopItem = new ShopDefItem(itemID, ShopItemType.AmmunitionBox, 0f, 1, true, false, 0);
                    break;
                case BattleTechResourceType.HeatSinkDef:
                    shopItem = new ShopDefItem(itemID, ShopItemType.HeatSink, 0f, 1, true, false, 0);
                    break;
                case BattleTechResourceType.JumpJetDef:
                    shopItem = new ShopDefItem(itemID, ShopItemType.JumpJet, 0f, 1, true, false, 0);
                    break;
                case BattleTechResourceType.UpgradeDef:
                    shopItem = new ShopDefItem(itemID, ShopItemType.Upgrade, 0f, 1, true, false, 0);
                    break;
                case BattleTechResourceType.MechDef:
                    shopItem = new ShopDefItem(itemID, ShopItemType.Mech, 0f, 1, true, false, 0);
                    break;
                default:
                    shopItem = null;
                    break;
            }
            
            if(shopItem == null)
            {
                SimGameState.logger.Log($"Failed to create a ShopDefItem for {itemID} with type {itemType}");
                return;
            }
            // Appends directly to the current system's active shop inventory. Nothing else is
            // refreshed here.
            sim.CurSystem.SystemShop.ActiveInventory.Add(shopItem);

            SimGameState.logger.Log($"{itemID} added to {sim.CurSystem.Name} store");
        }

        [ScriptBinding("AddItemToCompany", "Adds Item to Player Inventory using provided ID")]
        public static void SimDebug_AddItemToCompany(string itemID)
        {
            SimDebug_RequestItemResource(itemID, SimDebug_FinalizeInventoryItem);
        }

        static void SimDebug_FinalizeInventoryItem(string itemID, BattleTechResourceType itemType)
        {
            // Component types are added as item stats with their def class. A MechDef instead
            // queues a mech placement popup built from the def the load just put in the
            // DataManager.
            switch (itemType)
            {
                case BattleTechResourceType.WeaponDef:
                    sim.AddItemStat(itemID, typeof(WeaponDef), false);
                    break;
                case BattleTechResourceType.AmmunitionBoxDef:
                    sim.AddItemStat(itemID, typeof(AmmunitionBoxDef), false);
                    break;
                case BattleTechResourceType.HeatSinkDef:
                    sim.AddItemStat(itemID, typeof(HeatSinkDef), false);
                    break;
                case BattleTechResourceType.JumpJetDef:
                    sim.AddItemStat(itemID, typeof(JumpJetDef), false);
                    break;
                case BattleTechResourceType.UpgradeDef:
                    sim.AddItemStat(itemID, typeof(UpgradeDef), false);
                    break;
                case BattleTechResourceType.MechDef:
                    MechDef mechDef = sim.DataManager.MechDefs.Get(itemID);
                    sim.InterruptQueue.QueueMechPlacementPopup(mechDef, true);
                    break;

            }
            SimGameState.logger.Log($"Added {itemID} of type {itemType} to players Inventory");
        }

        [ScriptBinding("AddPilotToHall", "Adds Pilot to Hiring Hall based on their ID")]
        public static void SimDebug_AddPilotToHall(string roninID)
        {
            if (!isSimAvailable)
            {
                return;
            }

            // If the pilot def is already loaded, it is added to the current system's hiring hall
            // at once, passing the def's own IsRonin flag.
            if (((IDataItemStore<string>)sim.DataManager.PilotDefs).Exists(roninID))
            {
                PilotDef pilotDef = sim.DataManager.PilotDefs.Get(roninID);

                sim.CurSystem.AddAvailablePilot(pilotDef, pilotDef.IsRonin);
                SimGameState.logger.Log($"Added {pilotDef.Description.Name} to Hiring Hall");
                return;
            }

            // Otherwise a known locator entry starts a load, and SimDebug_OnPilotLoaded repeats
            // the add once it completes. An id with neither a loaded def nor an entry logs an
            // error.
            if (sim.DataManager.ResourceLocator.EntryByID(roninID, BattleTechResourceType.PilotDef, true) != null)
            {
                LoadRequest roninPilotRequest = sim.DataManager.CreateLoadRequest((request) => SimDebug_OnPilotLoaded(roninID), true);
                roninPilotRequest.AddBlindLoadRequest(BattleTechResourceType.PilotDef, roninID, false);
                roninPilotRequest.ProcessRequests(10u);

                return;
            }

            SimGameState.logger.LogError($"Failed to find Pilot with ID: {roninID}");
        }

        public static void SimDebug_OnPilotLoaded(string roninID)
        {
            // Repeats the Exists check because the load can complete without the def becoming
            // available; that case is logged as an error.
            if (((IDataItemStore<string>)sim.DataManager.PilotDefs).Exists(roninID))
            {
                PilotDef pilotDef = sim.DataManager.PilotDefs.Get(roninID);

                sim.CurSystem.AddAvailablePilot(pilotDef, pilotDef.IsRonin);
                SimGameState.logger.Log($"Added {pilotDef.Description.Name} to Hiring Hall");
                return;
            }

            SimGameState.logger.LogError($"Failed to find Pilot with ID: {roninID} even after LoadRequest");
        }
        
        [ScriptBinding("ShowConstantTypes", "Lists the names of the SimGame Constant Subclass Properties in SimGameConstants")]
        public static void SimDebug_ShowConstantTypes()
        {
            if (!isSimAvailable)
            {
                return;
            }

            // Lists the SimGameConstants properties whose type is not primitive, which picks out
            // the nested constant groups. A string-typed property would also be listed, since
            // string is not a primitive type.
            var groupProperties = typeof(SimGameConstants).GetProperties();

            foreach(var groups in groupProperties)
            {
                if (!groups.PropertyType.IsPrimitive)
                {
                    SimGameState.logger.Log(groups.Name);
                }
            }
        }

        [ScriptBinding("ShowConstants", "Display the SimGame Constants for a given Subclass. Type = Constant Subclass Property (i.e. Travel)")]
        public static void SimDebug_ShowConstants(string type)
        {
            if (!isSimAvailable)
            {
                return;
            }

            // GetProperty matches public property names exactly and case-sensitively, so a group
            // name that differs only in case returns null.
            PropertyInfo subClass = typeof(SimGameConstants).GetProperty(type);

            if (subClass == null)
            {
                SimGameState.logger.LogError("Failed to match Constant Group with Constant Member Info");
                return;
            }

            object retVal;
            // Reads the group instance from the live sim.Constants through the reflection cache. A
            // null group is logged and ends the command.
            ReflectionCache.Instance.Get(typeof(SimGameConstants), subClass.Name, sim.Constants, out retVal, null);

            if (retVal == null)
            {
                SimGameState.logger.LogError("Failed to retrieve " + subClass.Name + " from SimGameConstants.");
                return;
            }

            // GetMembers also returns methods and other members; only fields and properties are
            // printed.
            var subProperties = subClass.PropertyType.GetMembers();
            SimGameState.logger.Log(" --- " + subClass.Name + " --- ");

            foreach (var subProperty in subProperties)
            {
                if (subProperty.MemberType == MemberTypes.Field || subProperty.MemberType == MemberTypes.Property)
                {
                    ReflectionCache.Instance.Get(subClass.PropertyType, subProperty.Name, retVal, out object value, null);

                    if(value == null)
                    {
                        SimGameState.logger.Log("    " + subProperty.Name + ": null");
                        continue;
                    }

                    var valueType = value.GetType();
                    var isIterable = value as System.Collections.IEnumerable;

                    // Strings implement IEnumerable but are printed whole, as are non-collections,
                    // each with its runtime type.
                    if (isIterable == null || valueType == typeof(string))
                    {
                        SimGameState.logger.Log($"    {subProperty.Name} ({valueType}): {value.ToString()}");
                        continue;
                    }

                    SimGameState.logger.Log($"    {subProperty.Name} ({valueType}):");

                    // Collections are printed one element per line. An element that is itself a
                    // collection is expanded one more level and followed by a ---- line; anything
                    // nested deeper prints through ToString. Example: a list holding [1,2] and [3]
                    // prints 1, 2, ----, 3, ----.
                    foreach(var item in isIterable)
                    {
                        var subIterable = item as System.Collections.IEnumerable;

                        if(subIterable == null || item.GetType() == typeof(string))
                        {
                            SimGameState.logger.Log("        " + item.ToString());
                            continue;
                        }

                        foreach (var subItem in subIterable)
                        {
                            SimGameState.logger.Log("        " + subItem.ToString());
                        }
                        SimGameState.logger.Log("        ----");
                    }
                }

            }
        }

        [ScriptBinding("SetSimConstant", "Override a SimGame Constant. Type = Constant Subclass Property (i.e. Travel), Name = Constant Name, Value = Override Value")]
        public static void SimDebug_SetSimGameConstant(string type, string name, string value)
        {
            if (!isSimAvailable)
            {
                return;
            }

            // Resolves the named group on SimGameConstants and reads it from sim.Constants, then
            // resolves the named member on the group's type. The text is converted to that
            // member's type by JSONSerializationUtility.ConvertValue and written into the group
            // object. Any lookup or conversion that yields null logs an error and stops.
            MemberInfoHelper subClass = MemberInfoHelper.GetHelper(typeof(SimGameConstants), type);

            if (subClass == null)
            {
                SimGameState.logger.LogError("Failed to match Constant Group with Constant Member Info");
                return;
            }

            object retVal = subClass.GetValue(sim.Constants, null);

            
            MemberInfoHelper member = MemberInfoHelper.GetHelper(subClass.GetMemberType(), name);
            
            if (member == null)
            {
                SimGameState.logger.LogError("Failed to get Member");
                return;
            }

            object parsedVal = JSONSerializationUtility.ConvertValue(member.GetMemberType(), value);

            if(parsedVal == null)
            {
                SimGameState.logger.LogError("Failed to convert Value to proper Type");
                return;
            }

            member.SetValue(ref retVal, parsedVal);
        }
        
        /// <summary>
        /// Same steps as SimDebug_SetSimGameConstant, but against CombatGameConstants and
        /// sim.CombatConstants. It still requires isSimAvailable.
        /// </summary>
        public static void SimDebug_SetCombatGameConstant(string type, string name, string value)
        {
            if (!isSimAvailable)
            {
                return;
            }

            MemberInfoHelper subClass = MemberInfoHelper.GetHelper(typeof(CombatGameConstants), type);

            if (subClass == null)
            {
                SimGameState.logger.LogError("Failed to match Constant Group with Constant Member Info");
                return;
            }

            object retVal = subClass.GetValue(sim.CombatConstants, null);


            MemberInfoHelper member = MemberInfoHelper.GetHelper(subClass.GetMemberType(), name);

            if (member == null)
            {
                SimGameState.logger.LogError("Failed to get Member");
                return;
            }

            object parsedVal = JSONSerializationUtility.ConvertValue(member.GetMemberType(), value);

            if (parsedVal == null)
            {
                SimGameState.logger.LogError("Failed to convert Value to proper Type");
                return;
            }

            member.SetValue(ref retVal, parsedVal);
        }

        [ScriptBinding("WarpToSystem")]
        public static void SimDebug_JumpToSystem(string systemName)
        {
            if (!isSimAvailable)
            {
                return;
            }

            if (string.IsNullOrEmpty(systemName))
            {
                SimGameState.logger.LogError("No system name was passed");
                return;
            }

            var currentSystem = sim.CurSystem;
            // This check uses an exact ordinal comparison, while the search below ignores case. A
            // differently cased name of the current system therefore passes here and is matched by
            // the search.
            if (string.Equals(currentSystem.Name, systemName))
            {
                SimGameState.logger.LogError($"Already in {systemName}");
                return;
            }

            // The first system whose name matches ignoring case becomes current, and the space
            // camera is set to orbit in-system. No match logs an error.
            foreach(var system in sim.StarSystems)
            {
                if(string.Equals(system.Name, systemName, StringComparison.OrdinalIgnoreCase))
                {
                    sim.SetCurrentSystem(system, true, true);
                    sim.CameraController.spaceController.Orbit(SimGameTravelStatus.IN_SYSTEM, false);
                    return;
                }
            }

            SimGameState.logger.LogError($"Unable to find {systemName} in available StarSystems");
        }

        [ScriptBinding("UnlockBlackMarkets")]
        public static void SimDebug_UnlockBlackMarkets()
        {
            if (!isSimAvailable)
            {
                return;
            }

            if (sim.CompanyTags.Contains(BLACKMARKET_TAG))
            {
                SimGameState.logger.Log("Blackmarkets are already available");
            }

            sim.CompanyTags.Add(BLACKMARKET_TAG);
        }

        [ScriptBinding("AddFunds")]
        public static void SimDebug_AddFunds(int fundsToAdd)
        {
            if (!isSimAvailable)
            {
                return;
            }
            sim.AddFunds(fundsToAdd, null, true);
        }

        [ScriptBinding("CompleteMechTasks")]
        public static void SimDebug_CompleteMechTasks()
        {
            if (!isSimAvailable)
            {
                return;
            }
            // Pays the remaining cost of each unpaid mech lab item, then updates the work queue
            // once after all payments.
            foreach (var item in sim.MechLabQueue)
            {
                if (!item.IsCostPaid())
                {
                    item.PayCost(item.GetRemainingCost());
                }
            }
            sim.UpdateMechLabWorkQueue(false);
        }

        [ScriptBinding("HealMechWarriors")]
        public static void SimDebug_HealMechWarriors()
        {
            if (!isSimAvailable)
            {
                return;
            }

            // Without a med bay queue there is nothing to pay, so only the injury refresh runs.
            // Otherwise any remaining cost is paid before the refresh.
            if (sim.MedBayQueue == null)
            {
                sim.RefreshInjuries();
                return;
            }

            if (!sim.MedBayQueue.IsCostPaid())
            {
                sim.MedBayQueue.PayCost(sim.MedBayQueue.GetRemainingCost());
            }

            sim.RefreshInjuries();
        }

        [ScriptBinding("SampleContracts")]
        public static void SimDebug_SampleContracts()
        {
            if (!isSimAvailable)
            {
                return;
            }
            sim.GenerateProceduralContractsSampleCSV();
        }

        [ScriptBinding("RegenContracts")]
        public static void SimDebug_RegenContracts()
        {
            if (!isSimAvailable)
            {
                return;
            }

            sim.GeneratePotentialContracts(true, null, null, false);
        }

        [ScriptBinding("DeleteContracts", "Clears all contracts in your current system.")]
        public static void SimDebug_DeleteContracts()
        {
            if (!isSimAvailable)
            {
                // Logged in addition to the error isSimAvailable already wrote.
                SimGameState.logger.Log("Contracts can only be deleted in SimGame!");
                return;
            }

            sim.CurSystem.DeleteContracts();
        }

        [ScriptBinding("PrintMaps")]
        public static void SimDebug_PrintMaps()
        {
            if (!isSimAvailable)
            {
                return;
            }
            // Reads the same Simulation that sim wraps. With no current system, nothing is
            // printed.
            StarSystem currentSystem = UnityGameInstance.BattleTechGame.Simulation.CurSystem;
            if (currentSystem != null)
            {
                List<Contract> systemContracts = currentSystem.SystemContracts;
                Flashpoint currentFlashpoint = UnityGameInstance.BattleTechGame.Simulation.ActiveFlashpoint;
                // The active flashpoint's contract, if any, is logged on its own line first. The
                // system's contracts follow as one log entry, one contract per line.
                if (currentFlashpoint != null)
                {
                    SimGameState.logger.Log(currentFlashpoint.ActiveContract.Name + " - " + currentFlashpoint.ActiveContract.mapName);
                }
                StringBuilder contractMapDetails = new StringBuilder();
                foreach (Contract curContract in systemContracts)
                {
                    contractMapDetails.Append(curContract.Name + " - " + curContract.mapName + Environment.NewLine);
                }
                SimGameState.logger.Log(contractMapDetails.ToString());
            }

        }

        [ScriptBinding("ClearMapDiscard")]
        public static void SimDebug_ClearMapDiscardPile()
        {
            if (!isSimAvailable)
            {
                return;
            }
            UnityGameInstance.BattleTechGame.Simulation.ClearMapDiscardPile();
        }

        [ScriptBinding("RegenHiringHall")]
        public static void SimDebug_RegenHiringHall()
        {
            if (!isSimAvailable)
            {
                return;
            }
            sim.CurSystem.GeneratePilots(10);
        }

        public static void SimDebug_CompleteArgoUpgrade()
        {
            if (!isSimAvailable)
            {
                return;
            }

            SimGameState.logger.LogError("Function is unavailable at this time");
        }

        [ScriptBinding("AddRep", "Can add rep to a faction. Format is Faction+Number")]
        public static void SimDebug_AddRep(string factionAndRep)
        {
            if (!isSimAvailable)
            {
                return;
            }

            // Starts as the invalid-unset value, so if GetFactionByName throws and is caught, the
            // check below still rejects it.
            FactionValue faction = FactionEnumeration.GetInvalidUnsetFactionValue();
            int amount = 0;

            // Expects exactly one '+'. "Davion+100" gives fac "Davion" and 100, and "Davion+-50"
            // gives -50. An unparsable number leaves amount at 0, because TryParse's result is
            // ignored.
            string[] splitString = factionAndRep.Split('+');
            if (splitString.Length != 2)
            {
                SimGameState.logger.LogError($"input should be Faction+Number like so: Davion+100");
                return;
            }

            string fac = splitString[0];
            int.TryParse(splitString[1], out amount);

            try
            {
                faction = FactionEnumeration.GetFactionByName(fac);
            }
            catch (ArgumentException e)
            {
                SimGameState.logger.LogError($"Unable to convert to Faction from provided string {fac}. Error {e.Message}");
            }
            if (faction == null || faction.IsInvalidUnset)
            {
                SimGameState.logger.LogError($"Invalid faction passed into AddRep: {fac}");
                return;
            }

            sim.AddReputation(faction, amount, false, null);
        }

        public static void SimDebug_InsertFlashpoint(string flashpointID)
        {
            if (!isSimAvailable)
            {
                return;
            }

            FlashpointDef chosenFlashpoint = null;

            foreach (var flashpoint in sim.FlashpointPool)
            {
                if (flashpoint.Def.Description.Id == flashpointID)
                {
                    chosenFlashpoint = flashpoint.Def;
                    break;
                }
            }

            if (chosenFlashpoint == null)
            {
                SimGameState.logger.LogError($"Unable to find Flashpoint with ID {flashpointID}");
                return;
            }
            SimGameState.logger.LogError("Function is unavailable at this time");

        }

        /// <summary>
        /// Resolves the TagSet for a scope. Mech targets are ActiveMechs keys and MechWarrior
        /// targets are PilotRoster indexes; both throw ArgumentNullException without a target and
        /// ArgumentException when it matches nothing. RandomMech is always rejected. Every other
        /// scope goes through GetTagsByScope, and a null result throws.
        /// </summary>
        private static TagSet GetTags(EventScope curScope, int? curTarget = null)
        {
            if (curScope == EventScope.Mech)
            {
                if (curTarget == null)
                {
                    throw new ArgumentNullException("Target required for Mech scope");
                }
                foreach (int curKey in sim.ActiveMechs.Keys)
                {
                    if (curKey == curTarget)
                    {
                        return sim.ActiveMechs[curKey].MechTags;
                    }
                }
                throw new ArgumentException("Invalid target");
            }
            else if (curScope == EventScope.MechWarrior)
            {
                if (curTarget == null)
                {
                    throw new ArgumentNullException("Target required for MechWarrior scope");
                }
                // Example: target 2 returns the tags of PilotRoster[2]. A target of -1, or of
                // Count or more, matches no index and throws.
                for (int i = 0; i < sim.PilotRoster.Count; i++)
                {
                    if (i == curTarget)
                    {
                        return sim.PilotRoster[i].pilotDef.PilotTags;
                    }
                }
                throw new ArgumentException("Invalid target");
            }
            else if (curScope == EventScope.RandomMech)
            {
                throw new ArgumentException("Invalid scope");
            }
            TagSet retTags = sim.GetTagsByScope(curScope);
            if (retTags == null)
            {
                throw new ArgumentException("Invalid scope");
            }
            return retTags;
        }

        /// <summary>
        /// Mirrors GetTags step for step but returns the StatCollection, so tag and stat commands
        /// share the same target numbering.
        /// </summary>
        private static StatCollection GetStats(EventScope curScope, int? curTarget = null)
        {
            if (curScope == EventScope.Mech)
            {
                if (curTarget == null)
                {
                    throw new ArgumentNullException("Target required for Mech scope");
                }
                foreach (int curKey in sim.ActiveMechs.Keys)
                {
                    if (curKey == curTarget)
                    {
                        return sim.ActiveMechs[curKey].Stats;
                    }
                }
                throw new ArgumentException("Invalid target");
            }
            else if (curScope == EventScope.MechWarrior)
            {
                if (curTarget == null)
                {
                    throw new ArgumentNullException("Target required for MechWarrior scope");
                }
                for (int i = 0; i < sim.PilotRoster.Count; i++)
                {
                    if (i == curTarget)
                    {
                        return sim.PilotRoster[i].StatCollection;
                    }
                }
                throw new ArgumentException("Invalid target");
            }
            else if (curScope == EventScope.RandomMech)
            {
                throw new ArgumentException("Invalid scope");
            }
            StatCollection retStats = sim.GetStatsByScope(curScope);
            if (retStats == null)
            {
                throw new ArgumentException("Invalid scope");
            }
            return retStats;
        }

        [ScriptBinding("ListScopeTargets", "Lists all the targets for a scope that requires a target. Scope = an EventScope")]
        public static void SimDebug_ListScopeTargets(string scope)
        {
            // Enum.Parse is case-sensitive here and throws for an unknown name. Mech prints each
            // ActiveMechs key with its def id and MechWarrior each roster index with its callsign;
            // these numbers are what the Target commands accept. Any other targeted scope throws.
            EventScope curScope = (EventScope)System.Enum.Parse(typeof(EventScope), scope);
            if (curScope == EventScope.Commander || curScope == EventScope.Company ||
                curScope == EventScope.StarSystem || curScope == EventScope.Flashpoint)
            {
                SimGameState.logger.LogError("That scope doesn't require a target!");
                return;
            }

            if (curScope == EventScope.Mech)
            {
                foreach (int curKey in sim.ActiveMechs.Keys)
                {
                    MechDef curMech = sim.ActiveMechs[curKey];
                    SimGameState.logger.Log(curKey + " (" + curMech.Description.Id + ")");
                }
                return;
            }
            if (curScope == EventScope.MechWarrior)
            {
                for (int i = 0; i < sim.PilotRoster.Count; i++)
                {
                    SimGameState.logger.Log(i + " (" + sim.PilotRoster[i].Callsign + ")");
                }
                return;
            }
            throw new ArgumentException("Invalid scope");
        }

        [ScriptBinding("ListTags", "Lists all the tags in a given scope. Scope = an EventScope")]
        public static void SimDebug_ListTags(string scope)
        {
            // No target is passed, so Mech and MechWarrior scopes throw here; ListTagsTarget is
            // the form for them.
            TagSet curTags = GetTags((EventScope)System.Enum.Parse(typeof(EventScope), scope));
            foreach (string curTag in curTags)
            {
                SimGameState.logger.Log(curTag);
            }
        }

        [ScriptBinding("ListTagsTarget", "Lists all the tags in a given scope. Scope = an EventScope. Target = an int representing a valid target in scope")]
        public static void SimDebug_ListTagsTarget(string scope, int target)
        {
            TagSet curTags = GetTags((EventScope)System.Enum.Parse(typeof(EventScope), scope), target);
            foreach (string curTag in curTags)
            {
                SimGameState.logger.Log(curTag);
            }
        }

        [ScriptBinding("ListStats", "Lists all the stats and their values in a given scope. Scope = an EventScope")]
        public static void SimDebug_ListStats(string scope)
        {
            // Without a target, Mech and MechWarrior scopes throw. Each stat is printed as its
            // name and current value.
            StatCollection curStats = GetStats((EventScope)System.Enum.Parse(typeof(EventScope), scope));
            foreach (KeyValuePair<string, Statistic> curStat in curStats)
            {
                SimGameState.logger.Log(curStat.Key + ": " + curStat.Value.CurrentValue);
            }
        }

        [ScriptBinding("ListStatsTarget", "Lists all the stats and their values in a given scope. Scope = an EventScope. Target = an int representing a valid target in scope.")]
        public static void SimDebug_ListStatsTarget(string scope, int target)
        {
            StatCollection curStats = GetStats((EventScope)System.Enum.Parse(typeof(EventScope), scope), target);
            foreach (KeyValuePair<string, Statistic> curStat in curStats)
            {
                SimGameState.logger.Log(curStat.Key + ": " + curStat.Value.CurrentValue);
            }
        }

        private static void AddTag(EventScope curScope, string tag, int? target)
        {
            TagSet curTags = GetTags(curScope, target);
            // A false result from TagSet.Add is logged as an error rather than thrown.
            if (!curTags.Add(tag))
            {
                SimGameState.logger.LogError("That tag couldn't be added! Did you pass a null string?");
            }
        }

        [ScriptBinding("AddTag", "Adds a tag to a given scope. Scope = an EventScope. Tag = tag to add")]
        public static void SimDebug_AddTag(string scope, string tag)
        {
            AddTag((EventScope)System.Enum.Parse(typeof(EventScope), scope), tag, null);
        }

        [ScriptBinding("AddTagTarget", "Adds a tag to a given scope. Scope = an EventScope. Tag = tag to add. Target = an int representing a valid target in scope")]
        public static void SimDebug_AddTagTarget(string scope, string tag, int target)
        {
            AddTag((EventScope)System.Enum.Parse(typeof(EventScope), scope), tag, target);
        }

        private static void RemoveTag(EventScope curScope, string tag, int? target)
        {
            TagSet curTags = GetTags(curScope, target);
            // A false result from Remove, such as for a tag not in the set, is logged rather than
            // thrown.
            if (!curTags.Remove(tag))
            {
                SimGameState.logger.LogError("That tag couldn't be removed! Was it part of the TagSet?");
            }
        }

        [ScriptBinding("RemoveTag", "Removes a tag from a given scope. Scope = an EventScope. Tag = tag to remove")]
        public static void SimDebug_RemoveTag(string scope, string tag)
        {
            RemoveTag((EventScope)System.Enum.Parse(typeof(EventScope), scope), tag, null);
        }

        [ScriptBinding("RemoveTagTarget", "Removes a tag from a given scope. Scope = an EventScope. Tag = tag to remove. Target = an int representing a valid target in scope")]
        public static void SimDebug_RemoveTagTarget(string scope, string tag, int target)
        {
            RemoveTag((EventScope)System.Enum.Parse(typeof(EventScope), scope), tag, target);
        }

        private static void ModifyStat(EventScope curScope, string stat, string value, int? target)
        {
            StatCollection curStats = GetStats(curScope, target);
            // A missing stat is created as a float when the text contains '.', and as an int
            // otherwise: "1.5" makes float 1.5 and "3" makes int 3. Convert uses the current
            // culture and throws FormatException on text it cannot parse.
            if (!curStats.ContainsStatistic(stat))
            {
                if (value.Contains("."))
                {
                    curStats.AddStatistic<float>(stat, Convert.ToSingle(value));
                }
                else
                {
                    curStats.AddStatistic<int>(stat, Convert.ToInt32(value));
                }
                return;
            }
            // An existing stat is overwritten with Set using its current value type. Float and
            // string are handled explicitly, and every other type goes through the int branch with
            // the same "DEBUG" source and arguments.
            if (curStats.GetStatistic(stat).ValueType() == typeof(float))
            {
                curStats.ModifyStat<float>("DEBUG", 0, stat, StatCollection.StatOperation.Set, Convert.ToSingle(value), -1, true);
            }
            else if (curStats.GetStatistic(stat).ValueType() == typeof(string))
            {
                curStats.ModifyStat<string>("DEBUG", 0, stat, StatCollection.StatOperation.Set, value, -1, true);
            }
            else
            {
                curStats.ModifyStat<int>("DEBUG", 0, stat, StatCollection.StatOperation.Set, Convert.ToInt32(value), -1, true);
            }
        }

        [ScriptBinding("SetStat", "Sets a statistic in a given scope. Scope = an EventScope. Stat = statistic name. Value = statistic value")]
        public static void SimDebug_SetStat(string scope, string stat, string value)
        {
            ModifyStat((EventScope)System.Enum.Parse(typeof(EventScope), scope), stat, value, null);
        }

        [ScriptBinding("SetStatTarget", "Sets a statistic in a given scope. Scope = an EventScope. Stat = statistic name. Value = statistic value. Target = an int representing a valid target in scope")]
        public static void SimDebug_SetStatTarget(string scope, string stat, string value, int target)
        {
            ModifyStat((EventScope)System.Enum.Parse(typeof(EventScope), scope), stat, value, target);
        }

        private static List<SimGameEventDef> GetEvents(EventScope curScope)
        {
            // Only Company and MechWarrior scopes have events here.
            if (curScope != EventScope.Company && curScope != EventScope.MechWarrior)
            {
                throw new ArgumentException("Invalid scope");
            }
            List<SimGameEventDef> retList = new List<SimGameEventDef>();
            // Qualifying defs come from the metadata database, but only those whose ids are loaded
            // in the DataManager are kept. Unloaded events are left out of both ListEvents and
            // InsertEvent without notice.
            EventDef_MDD[] qualifyingEventDefs = MetadataDatabase.Instance.GetQualifyingEventDefs(curScope).ToArray();
            EventDef_MDD[] array = qualifyingEventDefs;
            for (int i = 0; i < array.Length; i++)
            {
                EventDef_MDD curEvent = array[i];
                if (((IDataItemStore<string>)sim.DataManager.SimGameEventDefs).Exists(curEvent.EventDefID))
                {
                    retList.Add(sim.DataManager.SimGameEventDefs.Get(curEvent.EventDefID));
                }
            }
            return retList;
        }

        private static void InsertEvent(SimGameEventDef evt, EventScope curScope, TagSet tags, StatCollection stats, Pilot pilot)
        {
            SimGameReport.ReportEntry newEntry = new SimGameReport.ReportEntry("EventTag", "");
            // Checks the event's main requirements against the given tags and stats. Each
            // additional requirement is then checked against its own scope's tags and stats,
            // stopping at the first failure.
            bool testResult = SimGameState.MeetsRequirements(evt.Requirements, tags, stats, newEntry);
            if (testResult && evt.AdditionalRequirements != null)
            {
                foreach (RequirementDef curReq in evt.AdditionalRequirements)
                {
                    TagSet additionalTags = sim.GetTagsByScope(curReq.Scope);
                    StatCollection additionalStats = sim.GetStatsByScope(curReq.Scope);
                    if (!SimGameState.MeetsRequirements(curReq, additionalTags, additionalStats, newEntry))
                    {
                        testResult = false;
                        break;
                    }
                    if (!testResult)
                    {
                        break;
                    }
                }
            }
            if (testResult)
            {
                // A passing event becomes a forced event with zero wait and probability 100 and is
                // handed to the sim with the pilot. That call can also fail.
                SimGameForcedEvent newEvt = new SimGameForcedEvent();
                newEvt.Scope = curScope;
                newEvt.EventID = evt.Description.Id;
                newEvt.MinDaysWait = 0;
                newEvt.MaxDaysWait = 0;
                newEvt.Probability = 100;
                testResult = sim.DEBUG_AddSpecialEventAndPopulateAdditionalObjects(newEvt, pilot, newEntry);
            }
            // On any failure, the report entry passed through the checks above is logged as an
            // error.
            if (!testResult)
            {
                SimGameState.logger.LogError(newEntry.ToString());
            }
        }

        private static void InsertEventHelper(EventScope curScope, string eventName, int? target)
        {
            // GetTags and GetStats run first, so a MechWarrior call without a valid target throws
            // before the index cast below. That cast therefore always sees a non-null, in-range
            // target.
            TagSet curTags = GetTags(curScope, target);
            StatCollection curStats = GetStats(curScope, target);
            List<SimGameEventDef> validEvents = GetEvents(curScope);
            SimGameEventDef wantedEvent = null;
            // Event ids must match exactly. An id outside the scope's loaded qualifying events
            // throws ArgumentException.
            foreach (SimGameEventDef curEvent in validEvents)
            {
                if (eventName == curEvent.Description.Id)
                {
                    wantedEvent = curEvent;
                    break;
                }
            }
            if (wantedEvent == null)
            {
                throw new ArgumentException("Invalid event name");
            }
            Pilot curPilot = null;
            if (curScope == EventScope.MechWarrior)
            {
                curPilot = sim.PilotRoster[(int)target];
            }
            InsertEvent(wantedEvent, curScope, curTags, curStats, curPilot);
        }

        [ScriptBinding("ListEvents", "Lists the events in a given scope. Scope = an EventScope")]
        public static void ListEvents(string scope)
        {
            List<SimGameEventDef> validEvents = GetEvents((EventScope)System.Enum.Parse(typeof(EventScope), scope));
            foreach (SimGameEventDef curEvent in validEvents)
            {
                SimGameState.logger.Log(curEvent.Description.Id);
            }
        }

        [ScriptBinding("InsertEvent", "Forces an event to happen immediately if the requisite tags are met. Scope = an EventScope. EventName = formal name of the event (i.e. event_co_agroMech)")]
        public static void SimDebug_InsertEvent(string scope, string eventName)
        {
            InsertEventHelper((EventScope)System.Enum.Parse(typeof(EventScope), scope), eventName, null);
        }

        [ScriptBinding("InsertEventTarget", "Forces an event to happen immediately if the requisite tags are met. Scope = an EventScope. EventName = formal name of the event (i.e. event_co_agroMech). Target = an int representing a valid target in scope")]
        public static void SimDebug_InsertEventTarget(string scope, string eventName, int target)
        {
            InsertEventHelper((EventScope)System.Enum.Parse(typeof(EventScope), scope), eventName, target);
        }

        private static SimGameState.SimGameCharacterType? SoftParseCharacter(string name)
        {
            // Maps a speaker name to a character type. Names containing "viewscreen", in any case,
            // return null. Otherwise a case-insensitive enum parse is tried, which also accepts
            // numeric text. Failing that, the first enum name other than "default", in GetNames
            // order, found inside the lowercased name wins. Example: with an enum name Foo, "Lt.
            // Foo (Bridge)" yields Foo.
            string lower = name.ToLower();
            if (lower.Contains("viewscreen"))
            {
                return null;
            }
            SimGameState.SimGameCharacterType type;
            if (Enum.TryParse(name, true, out type))
            {
                return type;
            }
            string[] enumNames = Enum.GetNames(typeof(SimGameState.SimGameCharacterType));
            foreach (string curName in enumNames)
            {
                string low = curName.ToLower();
                if (low != "default" && lower.Contains(low))
                {
                    return (SimGameState.SimGameCharacterType?)Enum.Parse(typeof(SimGameState.SimGameCharacterType), curName);
                }
            }
            return null;
        }

        private static void ConversationSpeakerHelper(string id, ref List<SimGameState.SimGameCharacterType> simNames, ConversationSpeakerList speakerList)
        {
            // Handles every speaker in the master list with this id, logging and soft-parsing each
            // name. A parsed type still in simNames is removed and made visible, so simNames ends
            // up holding only characters no speaker claimed. Unparsed names are logged.
            foreach (ConversationSpeaker curSpeaker in speakerList.speakers)
            {
                if (curSpeaker.id == id)
                {
                    SimGameState.logger.Log("ID: " + curSpeaker.id + ", Name: " + curSpeaker.speaker_name);
                    SimGameState.SimGameCharacterType? result = SoftParseCharacter(curSpeaker.speaker_name);
                    if (result != null)
                    {
                        SimGameState.logger.Log("    Successful parse to " + result);
                        if (simNames.Contains((SimGameState.SimGameCharacterType)result))
                        {
                            simNames.Remove((SimGameState.SimGameCharacterType)result);
                            sim.SetCharacterVisibility((SimGameState.SimGameCharacterType)result, true);
                        }
                    }
                    else
                    {
                        SimGameState.logger.Log("    Failed to parse " + curSpeaker.speaker_name + " to a SimGameCharacterType");
                    }
                }
            }
        }

        private static void SetConversationSpeakers(Conversation conversation)
        {
            // Gathers the speakers from every SimGameSpeakers entry and starts with every
            // character type unclaimed. The default speaker and each distinct node override are
            // processed once, tracked by foundIds. Whatever stays unclaimed is hidden afterward,
            // so each character type ends up either shown or hidden.
            ConversationSpeakerList masterList = new ConversationSpeakerList();
            string[] simGameSpeakersKeys = sim.DataManager.SimGameSpeakers.Keys;
            foreach (string curFSKey in simGameSpeakersKeys)
            {
                masterList.speakers.AddRange(sim.DataManager.SimGameSpeakers.Get(curFSKey).speakers);
            }
            List<string> foundIds = new List<string>();
            List<SimGameState.SimGameCharacterType> simNames = new List<SimGameState.SimGameCharacterType>((SimGameState.SimGameCharacterType[])Enum.GetValues(typeof(SimGameState.SimGameCharacterType)));
            if (conversation.default_speaker_id != null)
            {
                foundIds.Add(conversation.default_speaker_id);
                ConversationSpeakerHelper(conversation.default_speaker_id, ref simNames, masterList);
            }
            foreach (ConversationNode conNode in conversation.nodes)
            {
                if (conNode.speaker_override_id != null && !foundIds.Contains(conNode.speaker_override_id))
                {
                    foundIds.Add(conNode.speaker_override_id);
                    ConversationSpeakerHelper(conNode.speaker_override_id, ref simNames, masterList);
                }
            }
            foreach (SimGameState.SimGameCharacterType missing in simNames)
            {
                sim.SetCharacterVisibility(missing, false);
            }
        }

        internal static void StartConversation(string conversationNumber, string title = null, string subtitle = null)
        {
            Conversation conObj;
            // A missing id logs and returns. Speakers are set before queuing, and a null title is
            // replaced by a note naming the id.
            if (!sim.DataManager.SimGameConversations.TryGet(conversationNumber, out conObj))
            {
                SimGameState.logger.LogError("Couldn't find conversation " + conversationNumber + "!");
                return;
            }
            SetConversationSpeakers(conObj);
            sim.InterruptQueue.QueueConversation(conObj, title != null ? title : ("Starting " + conversationNumber + " (load from milestone for correct title)"), subtitle, null, true);
            sim.InterruptQueue.DisplayIfAvailable();
        }

        [ScriptBinding("StartConversationId", "Starts a conversation by its asset id. ConversationNumber = its unique id (i.e. 59b9774a623035ac14005247)")]
        public static void SimDebug_StartConversationId(string conversationNumber)
        {
            StartConversation(conversationNumber, null, null);
        }

        [ScriptBinding("StartConversationMilestone", "Starts the conversation at a milestone. MilestoneName = the milestone's formal name (i.e. milestone_413_talk_deadInSpace)")]
        public static void SimDebug_StartConversationMilestone(string milestoneName)
        {
            SimGameMilestoneDef msdef;
            if (!sim.DataManager.SimGameMilestones.TryGet(milestoneName, out msdef))
            {
                SimGameState.logger.LogError("Couldn't find milestone " + milestoneName + "!");
                return;
            }
            // Scans results and actions in order and starts the first System_StartConversation
            // action that has a value. additionalValues[0] becomes the title and [1] the subtitle
            // when present. A milestone without such an action logs an error.
            if (msdef.Results != null)
            {
                foreach (SimGameEventResult curRes in msdef.Results)
                {
                    if (curRes.Actions != null)
                    {
                        foreach (SimGameResultAction curAction in curRes.Actions)
                        {
                            if (curAction.Type == SimGameResultAction.ActionType.System_StartConversation && curAction.value != null)
                            {
                                StartConversation(curAction.value, curAction.additionalValues.Length >= 1 ? curAction.additionalValues[0] : null, curAction.additionalValues.Length >= 2 ? curAction.additionalValues[1] : null);
                                return;
                            }
                        }
                    }
                }
            }
            SimGameState.logger.LogError("Couldn't find a conversation in that milestone!");
            return;
        }

        [ScriptBinding("ToggleFadeBuildings")]
        public static void SimDebug_ToggleFadeBuildings()
        {
            // fadeBuildingToggle starts true, so the first call passes 0 to FadeAllBuildings and
            // disables each building's GameRep, then flips the flag; the next call passes 1 and
            // re-enables them. Without a CameraFadeManager only the fade step is skipped.
            if (CameraFadeManager.HasInstance)
            {
                CameraFadeManager.Instance.FadeAllBuildings(fadeBuildingToggle ? 0 : 1);
            }

            // FindObjectsOfType returns only active scene objects; the null check skips destroyed
            // entries.
            var urbanBuildings = UnityEngine.Object.FindObjectsOfType<UrbanBuildingGroup>();
            for (int i = 0; i < urbanBuildings.Length; i++)
            {
                if (urbanBuildings[i] != null)
                {
                    urbanBuildings[i].Building.parentBuilding.GameRep.enabled = !fadeBuildingToggle;
                }
            }

            fadeBuildingToggle = !fadeBuildingToggle;
        }

        [ScriptBinding("DestroyAllBuildings")]
        public static void SimDebug_DestroyAllBuildings()
        {
            UrbanBuildingGroup[] buildings = UnityEngine.Object.FindObjectsOfType<UrbanBuildingGroup>();

            // Destruction runs as a coroutine on a new runner, one building per frame, so the
            // command returns before the buildings are gone.
            CoroutineRunner buildRunner = CoroutineRunner.GetNewCoroutineRunner("DestroyBuildings", false);
            buildRunner.StartCoroutine(DestroyBuildingsRoutine(buildings));
        }

        [ScriptBinding("DestroyAllProps")]
        public static void SimDebug_DestroyAllProps()
        {
            DestructibleUrbanFlimsy[] props = UnityEngine.Object.FindObjectsOfType<DestructibleUrbanFlimsy>();

            // Props are destroyed in batches across frames by DestroyPropsRoutine, after this
            // command has returned.
            CoroutineRunner propRunner = CoroutineRunner.GetNewCoroutineRunner("DestroyProps", false);
            propRunner.StartCoroutine(DestroyPropsRoutine(props));
        }

        [ScriptBinding("ResetAllBuilding")]
        public static void SimDebug_ResetAllBuildings()
        {
            UrbanBuildingGroup[] buildings = UnityEngine.Object.FindObjectsOfType<UrbanBuildingGroup>();

            for (int i = 0; i < buildings.Length; i++)
            {
                // Unity's bool conversion is false for destroyed objects, so those are skipped.
                if (buildings[i])
                {
                    buildings[i].ResetDestruction();
                }
            }
        }

        [ScriptBinding("GiveAllPilotsXP")]
        public static void GiveAllPilotsXP()
        {
            // Adds the same fixed amount to the commander and to every roster pilot. There is no
            // availability check, so sim must be set.
            sim.Commander.AddExperience(0, "Cheating", 1000000);

            foreach (Pilot pilot in sim.PilotRoster)
            {
                pilot.AddExperience(0, "Cheating", 1000000);
            }
        }

        /// <summary>
        /// Shared state for ToggleFadeBuildings; true means the next call fades buildings and
        /// disables their GameReps.
        /// </summary>
        static bool fadeBuildingToggle = true;

        private static IEnumerator DestroyBuildingsRoutine(UrbanBuildingGroup[] buildings)
        {
            for (int i = 0; i < buildings.Length; i++)
            {
                if (buildings[i] == null)
                {
                    continue;
                }
                
                buildings[i].PlayDestruction();
                // Yields once after each non-null building, spreading the destruction one building
                // per frame.
                yield return null;
            }
        }

        private static IEnumerator DestroyPropsRoutine(DestructibleUrbanFlimsy[] props)
        {
            int destroyPerFrame = 100;
            int count = 0;
            for (int i = 0; i < props.Length; i++)
            {
                if (props[i] == null)
                {
                    continue;
                }

                props[i].PlayDestruction();
                // count is pre-incremented and compared with >, so each frame destroys 101 props,
                // not 100. After the 100th prop count is 100; the 101st makes it 101, which
                // triggers the yield and reset. Null entries neither destroy nor count.
                if (++count > destroyPerFrame)
                {
                    count = 0;
                    yield return null;
                }
            }
        }
    }
}
