/*
 * Triggering this result queues a TriggerSpawn message for each of up to five lance spawner slots
 * that holds a GUID, in the order one to five. The spawner objects are not looked up here; only
 * their GUIDs are placed in the messages. Validate adds an entry when none of the five slots is
 * set. Size, Save and Load walk the five references in the same order.
 */
namespace BattleTech.Framework
{
    using System.Collections.Generic;
    using BattleTech.Serialization;
    using ZENVORIA.Util;
    using UnityEngine.Serialization;

    [SerializableContract("SpawnLancesResult")]
    public class SpawnLancesResult : DesignResult
    {
        public SpawnLancesResult() { }
        /// <summary>
        /// FormerlySerializedAs lets Unity load data stored under lanceSpawner1 into this field.
        /// The next four fields follow the same pattern with their own names.
        /// </summary>
        [FormerlySerializedAs("lanceSpawner1")][SerializableMember(SerializationTarget.All)] public LanceSpawnerRef lanceSpawnerOne = new LanceSpawnerRef();
        [FormerlySerializedAs("lanceSpawner2")][SerializableMember(SerializationTarget.All)] public LanceSpawnerRef lanceSpawnerTwo = new LanceSpawnerRef();
        [FormerlySerializedAs("lanceSpawner3")][SerializableMember(SerializationTarget.All)] public LanceSpawnerRef lanceSpawnerThree = new LanceSpawnerRef();
        [FormerlySerializedAs("lanceSpawner4")][SerializableMember(SerializationTarget.All)] public LanceSpawnerRef lanceSpawnerFour = new LanceSpawnerRef();
        [FormerlySerializedAs("lanceSpawner5")][SerializableMember(SerializationTarget.All)] public LanceSpawnerRef lanceSpawnerFive = new LanceSpawnerRef();

        public override void Trigger(MessageCenterMessage inMessage, string triggeringName)
        {
            base.Trigger(inMessage, triggeringName);

            this.TriggerLanceSpawner(this.lanceSpawnerOne);
            this.TriggerLanceSpawner(this.lanceSpawnerTwo);
            this.TriggerLanceSpawner(this.lanceSpawnerThree);
            this.TriggerLanceSpawner(this.lanceSpawnerFour);
            this.TriggerLanceSpawner(this.lanceSpawnerFive);
        }

        /// <summary>
        /// Skips a slot whose reference has no GUID. For a set slot, the spawn is requested through
        /// the load-aware queue, so it happens when the message is handled rather than during
        /// Trigger.
        /// </summary>
        private void TriggerLanceSpawner(LanceSpawnerRef lanceSpawner)
        {
            if (lanceSpawner.HasGuid)
            {
                // Only the GUID is needed here, so a spawner missing from the registry does not
                // stop the message from being queued.
                EncounterLayerParent.EnqueueLoadAwareMessage(new TriggerSpawn(lanceSpawner.EncounterObjectGuid));
            }
        }

        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject, string containingObjectName)
        {
            List<EncounterObjectValidationEntry> entries = base.Validate(encounterObjectDict, containingObject, containingObjectName);

            // Validate Lance Spawners
            this.lanceSpawnerOne.Validate(encounterObjectDict, containingObject, containingObjectName, "SpawnLanceResult.LanceSpawnerOne");
            this.lanceSpawnerTwo.Validate(encounterObjectDict, containingObject, containingObjectName, "SpawnLanceResult.LanceSpawnerTwo");
            this.lanceSpawnerThree.Validate(encounterObjectDict, containingObject, containingObjectName, "SpawnLanceResult.LanceSpawnerThree");
            this.lanceSpawnerFour.Validate(encounterObjectDict, containingObject, containingObjectName, "SpawnLanceResult.LanceSpawnerFour");
            this.lanceSpawnerFive.Validate(encounterObjectDict, containingObject, containingObjectName, "SpawnLanceResult.LanceSpawnerFive");

            // Make sure at least one spawner is set
            if (!this.lanceSpawnerOne.HasGuid && !this.lanceSpawnerTwo.HasGuid && !this.lanceSpawnerThree.HasGuid && !this.lanceSpawnerFour.HasGuid && !this.lanceSpawnerFive.HasGuid)
            {
                // A single entry is added when all five slots lack a GUID, since Trigger would
                // then queue nothing.
                EncounterObjectValidationEntry entry = EncounterObjectValidationEntry.MissingRequiredField(containingObject, containingObjectName, $"LanceSpawnerResult - At least one lance spawner must be set to a valid lance.");
                entries.Add(entry);
            }


            return entries;
        }

        /// <summary>
        /// Sums the five references in the same order that Save writes them.
        /// </summary>
        public override int Size()
        {
            int size = base.Size();
            size += this.lanceSpawnerOne.Size();
            size += this.lanceSpawnerTwo.Size();
            size += this.lanceSpawnerThree.Size();
            size += this.lanceSpawnerFour.Size();
            size += this.lanceSpawnerFive.Size();
            return size;
        }

        public override bool ShouldSave()
        {
            return true;
        }

        public override void Save(SerializationStream stream)
        {
            base.Save(stream);
            this.lanceSpawnerOne.Save(stream);
            this.lanceSpawnerTwo.Save(stream);
            this.lanceSpawnerThree.Save(stream);
            this.lanceSpawnerFour.Save(stream);
            this.lanceSpawnerFive.Save(stream);
        }

        /// <summary>
        /// Reads the slots in exactly the order Save writes them. Reordering either method would
        /// misassign the spawners.
        /// </summary>
        public override void Load(SerializationStream stream)
        {
            base.Load(stream);
            this.lanceSpawnerOne.Load(stream);
            this.lanceSpawnerTwo.Load(stream);
            this.lanceSpawnerThree.Load(stream);
            this.lanceSpawnerFour.Load(stream);
            this.lanceSpawnerFive.Load(stream);
        }

        /// <summary>
        /// Left empty, so this override does not run the base LoadComplete.
        /// </summary>
        public override void LoadComplete()
        {
        }
    }
}
