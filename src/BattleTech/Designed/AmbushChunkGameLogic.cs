/*
 * Spawns an ambushing lance when a unit carrying all the required encounter tags enters a
 * designated region. AlwaysInit registers the region-entered handler with the inherited message
 * memory, and SubscribeToMessages adds or removes it as the chunk's subscription changes. The
 * handler compares the entered region with the stored region reference, checks the entering
 * actor's tags, then queues a spawn trigger and plays an enemy reinforcement warning. When
 * onlyTriggerOnce is set, the handler unsubscribes itself after firing. Save and Load handle the
 * flag, both references and the tag set in one fixed order, and Size must match that order.
 */
using BattleTech.Framework;
using BattleTech.Serialization;
using ZENVORIA.Util;
using System.Collections.Generic;
using ZENVORIA.Collections;
namespace BattleTech.Designed
{
    [SerializableContract("AmbushChunkGameLogic")]
    public class AmbushChunkGameLogic : EncounterChunkGameLogic
    {
        /// <summary>
        /// When true, the first qualifying entry unsubscribes the handler, so later entries into
        /// the region do nothing.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public bool onlyTriggerOnce = true;

        [SerializableMember(SerializationTarget.All)]
        public RegionRef ambushTriggerRegion = new RegionRef();
        public string ambushTriggerRegionGuid => ambushTriggerRegion.EncounterObjectGuid;

        [SerializableMember(SerializationTarget.All)]
        public LanceSpawnerRef ambushingSpawnGroup = new LanceSpawnerRef();
        public string ambushingSpawnGroupGuid => ambushingSpawnGroup.EncounterObjectGuid;

        /// <summary>
        /// A unit that lacks any of these tags does not set off the ambush, even inside the trigger
        /// region.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public TagSet requiredTagsOnTriggeringUnit = new TagSet();

        public override void AlwaysInit(CombatGameState combat)
        {
            base.AlwaysInit(combat);
            // The handler is registered here under OnRegionEntered, the same message type that
            // SubscribeToMessages later adds or removes it for.
            messageMemory.TrackMethod(MessageCenterMessageType.OnRegionEntered,
                new ReceiveMessageCenterMessage(OnAmbushRegionEntered));
        }
        protected override void SubscribeToMessages( bool shouldAdd )
        {
            // True attaches the region-entered handler and false detaches it; the handler itself
            // passes false to end a one-shot ambush, and that false is also passed on to the base
            // class.
            messageMemory.Subscribe(MessageCenterMessageType.OnRegionEntered,
                new ReceiveMessageCenterMessage(OnAmbushRegionEntered),
                shouldAdd);

            base.SubscribeToMessages(shouldAdd);
        }

        public override void OnEnterActive()
        {
            base.OnEnterActive();
        }

        public override void OnExitActive()
        {
            base.OnExitActive();
        }

        void OnAmbushRegionEntered(MessageCenterMessage message)
        {
            RegionEntered re = message as RegionEntered;

            // Entries into any other region are ignored, so the actor lookup only runs for the
            // trigger region.
            if ( re.RegionGuid == ambushTriggerRegionGuid )
            {
                // The entering actor is found by GUID in the combat item registry; if its tags are
                // missing any required tag the method returns before spawning and stays
                // subscribed, so a later qualifying unit can still set it off.
                if(!Combat.ItemRegistry.GetItemByGUID(re.ActorGuid).EncounterTags.ContainsAll(requiredTagsOnTriggeringUnit))
                {
                    return;
                }
                // The spawn goes through the encounter layer's load-aware queue rather than being
                // published directly.
                EncounterLayerParent.EnqueueLoadAwareMessage(new TriggerSpawn(ambushingSpawnGroupGuid));
                AudioEventManager.PlayComputerVO(ComputerVOEvents.Warning_Reinforcements_Enemy, null, null);

                // With the flag false the handler stays subscribed, and each qualifying entry
                // spawns the group again.
                if ( onlyTriggerOnce )
                {
                    // This removes the base class's subscriptions as well as the region handler.
                    SubscribeToMessages(false);
                }
            }
        }

        public override List<EncounterObjectValidationEntry> Validate( Dictionary<string, EncounterObjectGameLogic> encounterObjectDict )
        {
            List<EncounterObjectValidationEntry> validationEntries = base.Validate(encounterObjectDict);
            List<EncounterObjectValidationEntry> warnings = new List<EncounterObjectValidationEntry>();

            // Region and spawner reference problems are only written to the Unity log as warnings;
            // they are not added to the returned list, so the caller receives only the base
            // entries.
            warnings.AddRange(ambushTriggerRegion.Validate(encounterObjectDict, this, DisplayName, "AmbushTriggerRegion"));
            warnings.AddRange(ambushingSpawnGroup.Validate(encounterObjectDict, this, DisplayName, "AmbushingSpawnGroup"));

            foreach ( EncounterObjectValidationEntry warning in warnings )
            {
                UnityEngine.Debug.LogWarning(warning.validationError, warning.encounterObject);
            }

            return validationEntries;
        }

        public override int Size()
        {
            // Must sum the same items that Save writes: base data, one bool, the region reference,
            // the spawner reference and the tag set.
            return base.Size() + ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL + ambushTriggerRegion.Size() + ambushingSpawnGroup.Size() + requiredTagsOnTriggeringUnit.Size();
        }

        public override bool ShouldSave()
        {
            return true;
        }

        public override void Save(SerializationStream stream)
        {
            base.Save(stream);
            // The write order here must match the read order in Load.
            stream.PutBool(onlyTriggerOnce);
            ambushTriggerRegion.Save(stream);
            ambushingSpawnGroup.Save(stream);
            requiredTagsOnTriggeringUnit.Save(stream);
        }

        public override void Load(SerializationStream stream)
        {
            base.Load(stream);
            onlyTriggerOnce = stream.GetBool();
            ambushTriggerRegion.Load(stream);
            ambushingSpawnGroup.Load(stream);
            requiredTagsOnTriggeringUnit.Load(stream);
        }

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON(this);
        }

        public override void FromJSON( string json )
        {
            JSONSerializationUtility.FromJSON(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            // The template is the JSON of a fresh default instance, serialized as
            // EncounterChunkGameLogic.
            return JSONSerializationUtility.ToJSON<EncounterChunkGameLogic>(new AmbushChunkGameLogic());
        }
    }
}
