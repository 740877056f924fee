/*
 * Represents a group of units as a tagged, saveable item, which the item registry files under its
 * lance GUID. It stores member unit GUIDs, encounter tags, a behavior-variable scope, excluded
 * region GUIDs, and the GUIDs of the lances it alerts. AI orders write into that scope and can
 * rebuild each member unit's behavior tree. Alerts spread breadth-first through the subscriber
 * GUIDs, resolving each lance through the combat's item registry. Saving uses both
 * attribute-driven serialization and the stream Save/Load pair, whose byte layout Size mirrors.
 * After a load, Hydrate sets team and combat before InitFromSave rebuilds the visibility cache.
 */
using BattleTech.Save.Test;
using System;
using System.Collections.Generic;
using BattleTech.Framework;
using BattleTech.StringInterpolation;
using BattleTech.Serialization;
using Newtonsoft.Json;

namespace BattleTech
{
    [SerializableContract("Lance")]
    public class Lance : IAIOrderEndpoint, ZENVORIA.Util.ISaveable, ITaggedItem, IGuid
    {
        /// <summary>
        /// The identity the registry stores this lance under; GUID returns it unchanged.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public string lanceGuid;

        [SerializableMember(SerializationTarget.SaveGame)]
        private ZENVORIA.Collections.TagSet encounterTags;

        /// <summary>
        /// Resolved through the team's GetUnitByUID when behavior is reset or a tree is set;
        /// AddUnitGUID keeps entries distinct.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public List<string> unitGuids;

        /// <summary>
        /// Neither constructor sets this, so it stays null until the first exclusion order creates
        /// it.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public List<string> ExcludedRegionGUIDs;

        [SerializableMember(SerializationTarget.SaveGame)]
        public BehaviorVariableScope BehaviorVariables
        {
            get;
            private set;
        }

        /// <summary>
        /// Not serialized; rebuilt from the team's cache by the team constructor and by
        /// InitFromSave.
        /// </summary>
        public SharedVisibilityCache VisibilityCache
        {
            get;
            private set;
        }

        public Team team;

        /// <summary>
        /// Set only by the team constructor and Hydrate; the alert closure and guard orders depend
        /// on it.
        /// </summary>
        private CombatGameState combat;

        [SerializableMember(SerializationTarget.SaveGame)]
        // these are the guids of the lances that get alerted by this lance
        public List<string> alertNotificationSubscriberGUIDs;

        /// <summary>
        /// Chains to the main constructor with no alert subscribers.
        /// </summary>
        public Lance(Team team) : this(team, new LanceSpawnerRef[0])
        {
        }
        /// <summary>
        /// alertLanceList names spawners, not lances. Each spawner's encounter GUID is mapped to a
        /// lance GUID with LanceSpawnerGameLogic.GetLanceGuid, so subscribers are stored as GUIDs
        /// the registry can resolve later.
        /// </summary>
        public Lance(Team team, LanceSpawnerRef[] alertLanceList)
        {
            this.unitGuids = new List<string>();
            this.BehaviorVariables = new BehaviorVariableScope();

            //By default, a newly made lance does not begin alerted
            this.BehaviorVariables.SetVariable(
                BehaviorVariableName.Bool_Alerted,
                new BehaviorVariableValue(false)
            );

            this.encounterTags = new ZENVORIA.Collections.TagSet();

            this.alertNotificationSubscriberGUIDs = new List<string>();
            foreach (LanceSpawnerRef lanceSpawnerRef in alertLanceList)
            {
                alertNotificationSubscriberGUIDs.Add(LanceSpawnerGameLogic.GetLanceGuid(lanceSpawnerRef.EncounterObjectGuid));
            }

            this.team = team;
            this.combat = team.Combat;

            // team must already be assigned, because the cache is built from team.VisibilityCache.
            InitVisibilityCache();
        }

        /// <summary>
        /// Leaves every field null; deserialization, Load and Hydrate have to fill them before
        /// other members are used.
        /// </summary>
        public Lance()
        {
        }

        public void InitFromSave()
        {
            // Depends on team having been set, as Hydrate does, since the cache is built from it.
            InitVisibilityCache();
        }

        private void InitVisibilityCache()
        {
            bool teamIsDefenders = false;
            // Built with the defenders flag fixed to false.
            this.VisibilityCache = new SharedVisibilityCache(team, team.VisibilityCache, teamIsDefenders);
        }

        public void AddUnitGUID(string unitGuid)
        {
            // A GUID already present is ignored, so each unit is listed once.
            if (!this.unitGuids.Contains(unitGuid))
            {
                this.unitGuids.Add(unitGuid);
            }
        }
        public void RemoveUnitGUID(string unitGuid)
        {
            // Removes the first match; an absent GUID leaves the list unchanged.
            this.unitGuids.Remove(unitGuid);
        }


        public void SetTags(ZENVORIA.Collections.TagSet tagSet)
        {
            // Keeps the caller's TagSet itself, so later AddTag and RemoveTag calls change that
            // same object.
            this.encounterTags = tagSet;
        }
        public void AddTag(string tag)
        {
            this.encounterTags.Add(tag);
        }
        public void RemoveTag(string tag)
        {
            this.encounterTags.Remove(tag);
        }

        // broadcasts an alert message to this lance, and any lance alerted by this lance
        public void BroadcastAlert()
        {
            // The closure starts with this lance, so this lance is alerted together with every
            // lance reachable through subscriptions.
            List<Lance> closureOverAlerts = this.GetClosureOverAlertNotification();

            for (int i = 0; i < closureOverAlerts.Count; i++)
            {
                closureOverAlerts[i].AlertLance(true);
            }
        }
        // updates the private alert variable to "alert"
        public void AlertLance(bool alert)
        {
            // Overwrites the earlier value; passing false clears only this lance, not its
            // subscribers.
            this.BehaviorVariables.SetVariable(
                BehaviorVariableName.Bool_Alerted,
                new BehaviorVariableValue(alert)
            );
        }
        // gets the private alert variable
        public bool IsAlerted
        {
            get
            {
                return this.BehaviorVariables.GetVariable(BehaviorVariableName.Bool_Alerted).BoolVal;
            }
        }

        /// <summary>
        /// If we call BroadcastAlert, then we guarantee that all
        /// lances we our lance informs will also become alert.
        /// This method computes the set of lances that will receive a
        /// broadcast alert from this lance.
        /// </summary>
        /// <returns></returns>
        private List<Lance> GetClosureOverAlertNotification()
        {
            List<string> closureOverNotification = new List<string>();
            // Seeds the queue with this lance so it belongs to its own closure.
            closureOverNotification.Add(this.lanceGuid);

            // computes a transitive closure which is used for a BFS across 
            // lances following alertNotificationSubscriberGUIDs.
            int i = 0;
            // i walks a list that grows while it is read, so the list serves as the BFS queue. The
            // Contains check keeps each GUID once, which ends cycles. Example: A subscribes B, and
            // B subscribes A and C; the list grows [A], [A,B], [A,B,C], and the loop stops after
            // processing C.
            while (i < closureOverNotification.Count)
            {
                // process the next item
                string nextGuid = closureOverNotification[i++];
                // Every GUID, including this lance's own, is read back from the registry, so each
                // lance in the chain has to be registered there.
                Lance currentLance = this.combat.ItemRegistry.GetItemByGUID<Lance>(nextGuid);

                // transitively include subscribed guids.
                if (currentLance.alertNotificationSubscriberGUIDs != null)
                {
                    for (int c = 0; c < currentLance.alertNotificationSubscriberGUIDs.Count; c++)
                    {
                        string subscribedGuid = currentLance.alertNotificationSubscriberGUIDs[c];

                        if (!closureOverNotification.Contains(subscribedGuid))
                        {
                            closureOverNotification.Add(subscribedGuid);
                        }
                    }
                }
            }

            // convert closure of guids to the closure of lances that they represent
            return closureOverNotification.ConvertAll<Lance>(
                delegate(string guid)
                {
                    // Converts in BFS order, so the result lists this lance first.
                    return this.combat.ItemRegistry.GetItemByGUID<Lance>(guid);
                }
            );
        }

        public void IssueAIOrder(AIOrder order)
        {
            //We always have to issue this, because under certain circumstances
            //the order that we recieve will be changed on the fly as the behavior variables
            //pipe around order data
            this.BehaviorVariables.IssueAIOrder(order);

            // SetBehaviorTree and InformLanceOfGuard exclude each other; the exclusion-list check
            // below runs independently after both.
            if (order.OrderType == AIOrder.OrderTypeEnum.SetBehaviorTree)
            {
                SetBehaviorTreeAIOrder setBehaviorTreeOrder = (order as SetBehaviorTreeAIOrder);
                this.SetBehaviorTree(setBehaviorTreeOrder.BehaviorTreeID);
            }
            else if (order.OrderType == AIOrder.OrderTypeEnum.InformLanceOfGuard)
            {
                InformLanceOfGuardAIOrder guardOrder = (order as InformLanceOfGuardAIOrder);

                // The guard lance is stored as a GUID, resolved from the order's reference against
                // this lance's combat.
                string guardLanceGUID = guardOrder.guardLance.GetLance(combat).GUID;
                this.BehaviorVariables.SetVariable(BehaviorVariableName.String_GuardLanceGUID,
                                                   new BehaviorVariableValue(guardLanceGUID));

                float guardLancePercentSpeed = guardOrder.speedPercent;
                this.BehaviorVariables.SetVariable(BehaviorVariableName.Float_GuardLanceSpeedPercent,
                                                   new BehaviorVariableValue(guardLancePercentSpeed));

                float guardLanceDistanceTether = guardOrder.tetherDistance;
                this.BehaviorVariables.SetVariable(BehaviorVariableName.Float_GuardLanceTetherDistance,
                                                   new BehaviorVariableValue(guardLanceDistanceTether));
            }

            //Lance exclusions are a thing
            if (order.OrderType == AIOrder.OrderTypeEnum.AddRegionToExclusionList)
            {
                AddRegionToExclusionListAIOrder addRegionOrder = (order as AddRegionToExclusionListAIOrder);

                // Created lazily, since neither constructor nor the stream Load sets it.
                if (this.ExcludedRegionGUIDs == null)
                {
                    this.ExcludedRegionGUIDs = new List<string>();
                }

                // Appends without deduplication; the weight below is one value per lance, so each
                // order's weight replaces the previous one.
                this.ExcludedRegionGUIDs.Add(addRegionOrder.RegionGUID);

                //Update the lance weight
                this.BehaviorVariables.SetVariable(BehaviorVariableName.Float_ExcludedRegionWeight,
                                                   new BehaviorVariableValue(addRegionOrder.InfluenceWeight));
            }
        }
        /// <summary>
        /// Resets the lance scope, then each member unit's variables and exclusions, then the
        /// lance's own exclusions; every unit GUID is looked up through the team.
        /// </summary>
        public void ResetBehaviorVariables()
        {
            this.BehaviorVariables.Reset();

            // Also clear unit behavior variables
            for (int i = 0; i < this.unitGuids.Count; i++)
            {
                string guid = this.unitGuids[i];

                AbstractActor actor = this.team.GetUnitByUID(guid);
                actor.BehaviorTree.unitBehaviorVariables.Reset();
                actor.BehaviorTree.ExcludedRegionGUIDs = new List<string>();
            }

            this.ExcludedRegionGUIDs = new List<string>();
        }
        public void SetBehaviorTree(BehaviorTreeIDEnum behaviorTreeID)
        {
            for (int i = 0; i < this.unitGuids.Count; i++)
            {
                string guid = this.unitGuids[i];

                AbstractActor actor = this.team.GetUnitByUID(guid);
                // Each member gets a newly built tree; units added to the lance later keep
                // whatever tree they had.
                actor.BehaviorTree = BehaviorTreeFactory.MakeBehaviorTree(actor.Combat.BattleTechGame, actor, behaviorTreeID);
            }
        }

        public void AddTargetPriorityRecord(ITargetPriorityRecord targetPriorityRecord)
        {
            // Appends to the scope's list; nothing here removes earlier records.
            this.BehaviorVariables.TargetPriorityRecords.Add(targetPriorityRecord);
        }

        #region ITaggedItem
        /// <summary>
        /// Constant, so AddItem always files a lance in the Lance list.
        /// </summary>
        public TaggedObjectType Type { get { return TaggedObjectType.Lance; } }

        public string GUID
        {
            get
            {
                return this.lanceGuid;
            }
        } // alias of lanceGuid

        public string DisplayName
        {
            get
            {
                // Example: lanceGuid "abc" yields "Lance abc".
                return string.Format("Lance {0}", GUID);
            }
        }

        public ZENVORIA.Collections.TagSet EncounterTags
        {
            get
            {
                return this.encounterTags;
            }
            set
            {
                // Replaces the reference, the same as SetTags.
                this.encounterTags = value;
            }
        }
        #endregion

        //Methods for ISaveable
        public int Size()
        {
            // Has to follow Save piece for piece: the GUID string, the tag set, an int for the
            // unit count, then each unit GUID string.
            int size = 0;

            // guid
            size += ZENVORIA.Util.Serialization.StorageSpaceString(lanceGuid);

            // tags
            size += encounterTags.Size();

            // int for the number of unit guids
            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;

            // unit ids
            for (int i = 0; i < this.unitGuids.Count; i++)
            {
                size += ZENVORIA.Util.Serialization.StorageSpaceString(this.unitGuids[i]);
            }

            return size;
        }
        public bool ShouldSave()
        {
            return true;
        }
        /// <summary>
        /// Writes only the GUID, tags and unit GUIDs; behavior variables, alert subscribers and
        /// exclusions are not part of this stream.
        /// </summary>
        public void Save(ZENVORIA.Util.SerializationStream stream)
        {
            // guid
            stream.PutString(lanceGuid);

            // tags
            encounterTags.Save(stream);

            // int for the number of unit guids
            stream.PutInt(this.unitGuids.Count);

            // unit ids
            for (int i = 0; i < this.unitGuids.Count; i++)
            {
                stream.PutString(this.unitGuids[i]);
            }
        }
        /// <summary>
        /// Reads fields in Save's order. A new tag set and unit list replace any previous ones, and
        /// the saved count says how many GUID strings follow; for example, a count of 2 reads two
        /// strings.
        /// </summary>
        public void Load(ZENVORIA.Util.SerializationStream stream)
        {
            // guid
            this.lanceGuid = stream.GetString();

            // tags
            this.encounterTags = new ZENVORIA.Collections.TagSet();
            this.encounterTags.Load(stream);

            // int for the number of unit guids
            int numUnitGuids = stream.GetInt();

            // unit ids
            this.unitGuids = new List<string>();
            for (int i = 0; i < numUnitGuids; i++)
            {
                this.unitGuids.Add(stream.GetString());
            }
        }
        public void LoadComplete() { }

        /// <summary>
        /// Restores the team and combat references, which are not saved, then lets the behavior
        /// scope resolve its references; a missing scope is skipped.
        /// </summary>
        public void Hydrate(CombatGameState combat, Team team, SerializableReferenceContainer references)
        {
            this.team = team;
            this.combat = combat;

            if (this.BehaviorVariables != null)
            {
                this.BehaviorVariables.Hydrate(references);
            }
        }
        /// <summary>
        /// Counterpart to Hydrate, with the same null guard on the scope.
        /// </summary>
        public void Dehydrate(SerializableReferenceContainer references)
        {
            if (this.BehaviorVariables != null)
            {
                this.BehaviorVariables.Dehydrate(references);
            }
        }

        public void SetGuid(string newGuid)
        {
            // Always throws; the identity changes only through lanceGuid.
            throw new NotImplementedException("this is not used");
        }

    }
}
