/*
 * Starts, resumes or pauses a referenced artillery objective depending on whether tagged units
 * stand inside any of a list of trigger regions. At every round end while the chunk is active, it
 * gathers combatants carrying requiredTagsOnTriggeringUnit and checks the living ones against each
 * region that resolves. If any are inside, it activates the artillery objective or resumes its
 * timer. Otherwise it pauses the timer when the timer is still at its start. Leaving the active
 * state tells the artillery objective to stop restarting. Only the base chunk state goes through
 * Size, Save and Load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZENVORIA.Collections;
using BattleTech;
using BattleTech.Data;
using BattleTech.Framework;
using BattleTech.Serialization;
using ZENVORIA.Util;
using UnityEngine;

namespace BattleTech.Designed
{
    [SerializableContract("RegionTriggeredArtilleryChunkGameLogic")]
    public class RegionTriggeredArtilleryChunkGameLogic : EncounterChunkGameLogic
    {          
        
        public override void AlwaysInit(CombatGameState combat)
        {
            base.AlwaysInit(combat);
            // TrackMethod records the round-end handler here, and SubscribeToMessages adds or
            // removes it according to shouldAdd.
            this.messageMemory.TrackMethod(MessageCenterMessageType.OnRoundEnd, new ReceiveMessageCenterMessage(this.OnRoundEnd));
        }

        protected override void SubscribeToMessages(bool shouldAdd)
        {
            base.SubscribeToMessages(shouldAdd);
            this.messageMemory.Subscribe(MessageCenterMessageType.OnRoundEnd, new ReceiveMessageCenterMessage(this.OnRoundEnd), shouldAdd);
        }

        private void OnRoundEnd(MessageCenterMessage message)
        {
            // Round-end messages can arrive while the chunk is not active, so this check leaves
            // the artillery untouched until activation.
            if (!this.IsStatusActive)
                return;
            
            StartArtilleryIfNecessary();

        }

        private void StartArtilleryIfNecessary()
        {
            var fireArtillery = false;
            // One living tagged combatant in any region is enough; for example, with a dead unit
            // inside a region and a living one outside all regions, fireArtillery stays false.
            var combatantList = ObjectiveGameLogic.GetTaggedCombatants(Combat, this.requiredTagsOnTriggeringUnit);
            for (var i = 0; i < combatantList.Count; i++)
            {
                var combatant = combatantList[i];
                if (combatant.IsDead)
                    continue;
                for (var j = 0; j < triggerRegionList.Count; j++)
                {
                    var region = this.triggerRegionList[j].GetEncounterObject(Combat.ItemRegistry);
                    // References that do not resolve in the item registry are skipped rather than
                    // stopping the check.
                    if (region == null || !combatant.IsInRegion(region.encounterObjectGuid))
                        continue;
                    fireArtillery = true;
                    // The break only leaves the region loop; later combatants are still checked,
                    // but nothing can set fireArtillery back to false.
                    break;
                }
            }
            
            var myArtillery = artilleryObjective.GetEncounterObject(Combat.ItemRegistry);
            if (fireArtillery)
            {
                // An objective that is already active gets its timer resumed; an inactive one is
                // switched to Active instead. When nothing triggers, a timer that has already
                // started counting is left running.
                if (myArtillery.IsStatusActive)
                    myArtillery.ResumeTimer(true);
                else
                    myArtillery.SetState(EncounterObjectStatus.Active);
            }
            else
            {
                // Pause if it's not running
                if (myArtillery.TimerIsAtStart())
                    myArtillery.PauseTimer(false);
            }
        }
        
        public void Awake()
        {
        }

        public override void OnEnterActive()
        {
            base.OnEnterActive();
            
        }
        
        public override void OnExitActive()
        {
            base.OnExitActive();
            // we turn off restarting in case the chunk is reused later.
            var myArtillery = artilleryObjective.GetEncounterObject(Combat.ItemRegistry);
            myArtillery.StopRestarting();
        }
        
        public override void OnEnterInactive()
        {
        }

        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict)
        {
            List<EncounterObjectValidationEntry> list = base.Validate(encounterObjectDict);
            
            //Member variable validation
            list.AddRange(this.artilleryObjective.Validate(encounterObjectDict, this, this.DisplayName, nameof(this.artilleryObjective)));
            
            for (var i = 0; i < triggerRegionList.Count; i++)
            {
                var triggerRegion = this.triggerRegionList[i];
                // Each region is labelled by its index, such as Region.0 and Region.1, so a
                // failing entry names its list position.
                list.AddRange(triggerRegion.Validate(encounterObjectDict, this, this.DisplayName, $"Region.{i}"));
            }
            
            //return the full validation
            return list;
        }
        
        public override int Size()
        {
            // Only the base size is counted, matching Save and Load, which write and read only the
            // base state.
            int size = base.Size();
            return size;
        }

        public override bool ShouldSave()
        {
            return true;
        }

        public override void Save(SerializationStream stream)
        {
            base.Save(stream);
        }
        
        public override void Load(SerializationStream stream)
        {
            base.Load(stream);
        }
        
        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<RegionTriggeredArtilleryChunkGameLogic>(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<RegionTriggeredArtilleryChunkGameLogic>(this, json);
        }
        
        public override string GenerateJSONTemplate()
        {
            return JSONSerializationUtility.ToJSON<RegionTriggeredArtilleryChunkGameLogic>(new RegionTriggeredArtilleryChunkGameLogic());
        }
        
        [SerializableMember(SerializationTarget.All)]
        public TagSet requiredTagsOnTriggeringUnit = new TagSet(BattletechConstants.EncounterTags);
        
        [SerializableMember(SerializationTarget.All)]
        public ArtilleryObjectiveRef artilleryObjective = new ArtilleryObjectiveRef();

        [SerializableMember(SerializationTarget.All)]
        public List<RegionRef> triggerRegionList = new List<RegionRef>();
    }
}
