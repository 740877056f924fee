/*
 * Triggering this result tells up to five lance spawners to mark their drop-pod locations, using
 * the locationIsDangerous flag. The slots are processed in the order one to five. A slot is
 * skipped when its reference has no GUID or when the registry lookup returns null. Validate checks
 * only the slots that are set, and adds one more entry when all five are empty. Size, Save and
 * Load all walk the flag first and then the five references in the same order.
 */
using System.Collections.Generic;
using BattleTech.Serialization;
using ZENVORIA.Util;
using UnityEngine.Serialization;

/// <summary>
/// Designate areas of the Lance Spawner as being dangerous for drop pods
/// </summary>
namespace BattleTech.Framework
{
    [SerializableContract("PaintDropPodLocationResult")]
    public class PaintDropPodLocationResult : DesignResult
    {
        public PaintDropPodLocationResult()
        {
        }

        /// <summary>
        /// Defaults to true. The value is passed as-is to every spawner that is painted.
        /// </summary>
        [SerializableMember(SerializationTarget.All)] public bool locationIsDangerous = true;

        /// <summary>
        /// The five slots are independent, and any of them can be left unset.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public LanceSpawnerRef lanceSpawnerOne = new LanceSpawnerRef();

        [SerializableMember(SerializationTarget.All)]
        public LanceSpawnerRef lanceSpawnerTwo = new LanceSpawnerRef();

        [SerializableMember(SerializationTarget.All)]
        public LanceSpawnerRef lanceSpawnerThree = new LanceSpawnerRef();

        [SerializableMember(SerializationTarget.All)]
        public LanceSpawnerRef lanceSpawnerFour = new LanceSpawnerRef();

        [SerializableMember(SerializationTarget.All)]
        public LanceSpawnerRef lanceSpawnerFive = new LanceSpawnerRef();

        public override void Trigger(MessageCenterMessage inMessage, string triggeringName)
        {
            base.Trigger(inMessage, triggeringName);

            PaintDropPodDangerousLocation(this.lanceSpawnerOne);
            PaintDropPodDangerousLocation(this.lanceSpawnerTwo);
            PaintDropPodDangerousLocation(this.lanceSpawnerThree);
            PaintDropPodDangerousLocation(this.lanceSpawnerFour);
            PaintDropPodDangerousLocation(this.lanceSpawnerFive);
        }

        /// <summary>
        /// There are two guards. An unset slot is skipped, and so is a set slot whose spawner is
        /// not found in the registry. For example, if slots One and Four are set but Four's spawner
        /// is missing, only One is painted and no error is raised.
        /// </summary>
        private void PaintDropPodDangerousLocation(LanceSpawnerRef lanceSpawner)
        {
            if (lanceSpawner.HasGuid)
            {
                LanceSpawnerGameLogic spawner = lanceSpawner.GetEncounterObject(this.combat.ItemRegistry);
                if (spawner != null)
                {
                    spawner.PaintDangerousLocationForDroppods(this.locationIsDangerous);
                }
            }
        }

        public override List<EncounterObjectValidationEntry> Validate(
            Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject,
            string containingObjectName)
        {
            List<EncounterObjectValidationEntry> entries =
                base.Validate(encounterObjectDict, containingObject, containingObjectName);

            // Validate Lance Spawners. Any of the five may be left unset, so only a set one
            // reports what its check finds.
            ValidateLanceSpawner(this.lanceSpawnerOne, "SpawnLanceResult.LanceSpawnerOne", encounterObjectDict, containingObject, containingObjectName, entries);
            ValidateLanceSpawner(this.lanceSpawnerTwo, "SpawnLanceResult.LanceSpawnerTwo", encounterObjectDict, containingObject, containingObjectName, entries);
            ValidateLanceSpawner(this.lanceSpawnerThree, "SpawnLanceResult.LanceSpawnerThree", encounterObjectDict, containingObject, containingObjectName, entries);
            ValidateLanceSpawner(this.lanceSpawnerFour, "SpawnLanceResult.LanceSpawnerFour", encounterObjectDict, containingObject, containingObjectName, entries);
            ValidateLanceSpawner(this.lanceSpawnerFive, "SpawnLanceResult.LanceSpawnerFive", encounterObjectDict, containingObject, containingObjectName, entries);

            // Make sure at least one spawner is set
            if (!this.lanceSpawnerOne.HasGuid && !this.lanceSpawnerTwo.HasGuid && !this.lanceSpawnerThree.HasGuid &&
                !this.lanceSpawnerFour.HasGuid && !this.lanceSpawnerFive.HasGuid)
            {
                // Only one entry is added when all five slots are empty, not one entry per slot.
                EncounterObjectValidationEntry entry = EncounterObjectValidationEntry.MissingRequiredField(
                    containingObject, containingObjectName,
                    $"LanceSpawnerResult - At least one lance spawner must be set to a valid lance.");
                entries.Add(entry);
            }


            return entries;
        }

        /// <summary>
        /// Static helper that appends a slot's own validation entries to the shared list, but only
        /// when that slot has a GUID.
        /// </summary>
        private static void ValidateLanceSpawner(LanceSpawnerRef lanceSpawner, string fieldName,
            Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject,
            string containingObjectName, List<EncounterObjectValidationEntry> entries)
        {
            if (lanceSpawner.HasGuid)
            {
                entries.AddRange(lanceSpawner.Validate(encounterObjectDict, containingObject, containingObjectName, fieldName));
            }
        }

        /// <summary>
        /// Must match Save: one bool followed by the five references, in order.
        /// </summary>
        public override int Size()
        {
            int size = base.Size();
            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL;                       // Location Is Dangerous Flag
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

        /// <summary>
        /// The flag is written before the references. Load reads them back in this same order.
        /// </summary>
        public override void Save(SerializationStream stream)
        {
            base.Save(stream);
            
            stream.PutBool(this.locationIsDangerous);
            this.lanceSpawnerOne.Save(stream);
            this.lanceSpawnerTwo.Save(stream);
            this.lanceSpawnerThree.Save(stream);
            this.lanceSpawnerFour.Save(stream);
            this.lanceSpawnerFive.Save(stream);
        }

        /// <summary>
        /// Reads in exactly the order Save writes. Reordering either method would shift every later
        /// field.
        /// </summary>
        public override void Load(SerializationStream stream)
        {
            base.Load(stream);

            this.locationIsDangerous = stream.GetBool();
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
