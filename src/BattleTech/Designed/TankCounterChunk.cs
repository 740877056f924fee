/*
 * Drives a designed sequence around tagged units moving through regions, using an integer named
 * count in the chunk's registry as shared state. A tagged arrival in MyRegion raises count, and at
 * exactly 2 it fires success_1 and switches that unit's behaviour tree. Tagged entries into
 * IntersectionRegion fire DoWave1, or DoCanyonWave1 while count is 1, and each of these handlers
 * unsubscribes itself after firing. Destroying a tagged unit sends success responses chosen by
 * count. Each lifecycle method forwards to the five trigger responses after the base.
 */
using BattleTech.Data;
using BattleTech.Framework;
using BattleTech.Serialization;
using ZENVORIA.Collections;
using ZENVORIA.Util;
using Newtonsoft.Json;
using System;
using UnityEngine;

namespace BattleTech.Designed
{
    public class TankCounterChunk : DesignedChunkGameLogic
    {

        /// <summary>
        /// MyRegion counts arrivals, IntersectionRegion drives the two wave triggers, and
        /// MyCloseBaseRegion is read only by OnRegionEnter_Base.
        /// </summary>
        public RegionGameLogic MyRegion;
        public RegionGameLogic IntersectionRegion;
        public RegionGameLogic MyCloseBaseRegion;
        /// <summary>
        /// Every handler filters actors by requiring all of these tags.
        /// </summary>
        public TagSet MyTagSet;

        /// <summary>
        /// The behaviour tree given to the unit whose arrival brings count to 2.
        /// </summary>
        public BehaviorTreeIDEnum CompletedTankTree = BehaviorTreeIDEnum.CoreAITree;
        
        
        public TriggerResponse success_0;
        public TriggerResponse success_1;
        public TriggerResponse success_3;
        public TriggerResponse DoWave1;
        public TriggerResponse DoCanyonWave1;


        public override void BuildItemRegistry(CombatGameState combat)
        {
            base.BuildItemRegistry(combat);
        }

        public override void ContractInitialize()
        {
            base.ContractInitialize();

            success_0.ContractInitialize(this);
            success_1.ContractInitialize(this);
            success_3.ContractInitialize(this);
            DoWave1.ContractInitialize(this);
            DoCanyonWave1.ContractInitialize(this);

        }

        public override void AlwaysInit(CombatGameState combat)
        {
            base.AlwaysInit(combat);

            success_0.AlwaysInit(Combat);
            success_1.AlwaysInit(Combat);
            success_3.AlwaysInit(Combat);
            DoWave1.AlwaysInit(Combat);
            DoCanyonWave1.AlwaysInit(Combat);
            // Tracking all four handlers here lets SubscribeToMessages attach them and lets
            // MessageMemory find them by name when restoring a save.
            messageMemory.TrackMethod(MessageCenterMessageType.OnRegionEntered, OnRegionEnter);
            messageMemory.TrackMethod(MessageCenterMessageType.OnActorDestroyed, OnADudeHathDied);
            messageMemory.TrackMethod(MessageCenterMessageType.OnRegionEntered, OnRegionEnter_Intersection_DoCanyonWave1);
            messageMemory.TrackMethod(MessageCenterMessageType.OnRegionEntered, OnRegionEnter_Intersection);
        }


        /// <summary>
        /// Each trigger response gets its own BeforeSave after the base, and EncounterResume below
        /// mirrors this.
        /// </summary>
        public override void BeforeSave()
        {
            base.BeforeSave();

            success_0.BeforeSave();
            success_1.BeforeSave();
            success_3.BeforeSave();
            DoWave1.BeforeSave();
            DoCanyonWave1.BeforeSave();
        }


        public override void EncounterResume(LoadRequest loadRequest)
        {
            base.EncounterResume(loadRequest);

            success_0.EncounterResume(loadRequest);
            success_1.EncounterResume(loadRequest);
            success_3.EncounterResume(loadRequest);
            DoWave1.EncounterResume(loadRequest);
            DoCanyonWave1.EncounterResume(loadRequest);
        }

        protected override void SubscribeToMessages(bool shouldAdd)
        {
            // Three handlers listen to the same OnRegionEntered message, so one entry can reach
            // all of them, unless the two intersection handlers have already removed themselves.
            messageMemory.Subscribe(MessageCenterMessageType.OnRegionEntered, OnRegionEnter, shouldAdd);
            messageMemory.Subscribe(MessageCenterMessageType.OnActorDestroyed, OnADudeHathDied, shouldAdd);
            messageMemory.Subscribe(MessageCenterMessageType.OnRegionEntered, OnRegionEnter_Intersection, shouldAdd);
            messageMemory.Subscribe(MessageCenterMessageType.OnRegionEntered, OnRegionEnter_Intersection_DoCanyonWave1, shouldAdd);

            base.SubscribeToMessages(shouldAdd);
        }


        public void OnRegionEnter(MessageCenterMessage message)
        {
            var regionMessage = message as BattleTech.RegionEntered;
            var region = regionMessage.RegionGuid;

            if (MyRegion.encounterObjectGuid == region)
            {
                var ThisThing = Combat.ItemRegistry.GetItemByGUID(regionMessage.ActorGuid) as AbstractActor;
                // count is read before the tag check but only written back when the actor carries
                // the tags.
                int val = registry.GetInt("count");


                if (ThisThing.EncounterTags.ContainsAll(MyTagSet))
                {
                    val++;
                    registry.SetInt("count", val);
                    Log("SomeOneEntered" + ThisThing.DisplayName);
                    // Equality rather than >= makes this fire only on the second tagged arrival.
                    // Arrivals take count from 0 to 1, then to 2, which fires, then to 3, which
                    // does nothing. Only the actor that made count 2 gets CompletedTankTree.
                    if (val == 2)
                    {
                        success_1.Transmit(message, Framework.SignalType.Activate, DisplayName);
                        ThisThing.SetBehaviorTree(CompletedTankTree);
                    }
                }
                else
                {
                    Log("Wrong thing dude" + ThisThing.DisplayName);
                }
            }
        }

        /// <summary>
        /// Adds tagged arrivals in MyCloseBaseRegion to the same count key that OnRegionEnter uses,
        /// without transmitting anything.
        /// </summary>
        public void OnRegionEnter_Base(MessageCenterMessage message)
        {
            var regionMessage = message as BattleTech.RegionEntered;
            var region = regionMessage.RegionGuid;

            if (MyCloseBaseRegion.encounterObjectGuid == region)
            {
                var ThisThing = Combat.ItemRegistry.GetItemByGUID(regionMessage.ActorGuid) as AbstractActor;
                int val = registry.GetInt("count");


                if (ThisThing.EncounterTags.ContainsAll(MyTagSet))
                {
                    val++;
                    registry.SetInt("count", val);
                    Log("SomeOneEntered" + ThisThing.DisplayName);
                }
            }
        }

        public void OnRegionEnter_Intersection(MessageCenterMessage message)
        {
            var regionMessage = message as BattleTech.RegionEntered;
            var region = regionMessage.RegionGuid;
            Log("Well at least the region dectection is working");
            if (IntersectionRegion.encounterObjectGuid== region)
            {
                var ThisThing = Combat.ItemRegistry.GetItemByGUID(regionMessage.ActorGuid) as AbstractActor;
                if (ThisThing.EncounterTags.ContainsAll(MyTagSet))
                {
                    DoWave1.Transmit(message, Framework.SignalType.Activate, DisplayName);
                    Log("This thing entered" + ThisThing.DisplayName);
                    // Removing its own subscription after the first tagged arrival makes DoWave1
                    // fire once. The handler stays tracked, so it could be subscribed again.
                    messageMemory.RemoveSubscription(MessageCenterMessageType.OnRegionEntered, OnRegionEnter_Intersection);
                }
            }
        }

        public void OnRegionEnter_Intersection_DoCanyonWave1(MessageCenterMessage message)
        {
            var regionMessage = message as BattleTech.RegionEntered;
            var region = regionMessage.RegionGuid;
            // Unlike the other region handlers, this one reads count before the region check. The
            // wave fires only while exactly one tagged unit has been counted.
            int val = registry.GetInt("count");
            Log("Well at least the region dectection is working still");

            if (IntersectionRegion.encounterObjectGuid == region && val == 1)
            {
                var ThisThing = Combat.ItemRegistry.GetItemByGUID(regionMessage.ActorGuid) as AbstractActor;
                if (ThisThing.EncounterTags.ContainsAll(MyTagSet))
                {
                    DoCanyonWave1.Transmit(message, Framework.SignalType.Activate, DisplayName);
                    Log("This thing entered" + ThisThing.DisplayName);
                    // This is one-shot, like the DoWave1 handler. count is only ever incremented,
                    // so once it passes 1 this wave can no longer fire.
                    messageMemory.RemoveSubscription(MessageCenterMessageType.OnRegionEntered, OnRegionEnter_Intersection_DoCanyonWave1);
                }
            }
        }



        public void OnADudeHathDied(MessageCenterMessage message)
        {
            var dudeMessage = message as ActorDestroyedMessage;
            var destroyedDude = Combat.ItemRegistry.GetItemByGUID(dudeMessage.DestroyedGuid) as AbstractActor;

            // Deaths of untagged actors are ignored.
            if (destroyedDude.EncounterTags.ContainsAll(MyTagSet))
            {
                SendSuccesses(message);
                Log("Noooooooooooooooooooooooooooo");
            }
        }


        private void SendSuccesses(MessageCenterMessage message)
        {
            int val = registry.GetInt("count");
            // The outcome depends on how many tagged units have reached MyRegion. A count of 0
            // sends success_0 and success_3, and 1 sends success_1 and success_3. A count of 2 or
            // more sends nothing here, because a count of 2 already sent success_1 on arrival.
            switch (val)
            {
                case 0:
                    success_0.Transmit(message, Framework.SignalType.Activate, DisplayName);
                    success_3.Transmit(message, Framework.SignalType.Activate, DisplayName);
                    break;
                case 1:
                    success_1.Transmit(message, Framework.SignalType.Activate, DisplayName);
                    success_3.Transmit(message, Framework.SignalType.Activate, DisplayName);
                    break;
            }
        }

        private void Log(string logMessage)
        {
            // Passing gameObject as the context object makes the Unity console link the entry to
            // this chunk's object.
            Debug.Log(logMessage, gameObject);
        }



        //JSON for template support

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<TankCounterChunk>(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<TankCounterChunk>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            // Built from a new instance, so the template shows the default CoreAITree setting.
            return JSONSerializationUtility.ToJSON<TankCounterChunk>(new TankCounterChunk());
        }
    }
}
