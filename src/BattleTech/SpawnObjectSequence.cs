/*
 * Spawns every given object the moment the sequence is added and reports itself complete at once,
 * so it never runs over later frames. It keeps the list it was given rather than a copy, and it is
 * neither saved nor undone.
 */
using System.Collections.Generic;
using ZENVORIA.Util;

namespace BattleTech
{
    /// <summary>
    /// Spawns a list of objects (flares, markers) when added and completes at once; spawnedObjects keeps them for a
    /// later CleanupObjectSequence.
    /// </summary>
    public class SpawnObjectSequence : MultiSequence
    {
        public List<ObjectSpawnData> spawnedObjects { get; private set; }

        private bool isComplete;

        public SpawnObjectSequence(CombatGameState combat, List<ObjectSpawnData> objectsToSpawn) : base(combat)
        {
            // A null argument becomes an empty list, so OnAdded's loop and any later cleanup can
            // read spawnedObjects without a null check.
            spawnedObjects = objectsToSpawn ?? new List<ObjectSpawnData>();
        }

        public override void OnAdded()
        {
            base.OnAdded();
            for (int i = 0; i < spawnedObjects.Count; i++)
            {
                spawnedObjects[i].Spawn(Combat);
            }
            isComplete = true;
        }

        public override bool IsComplete => isComplete;

        public override void OnUndo()
        {
        }

        public override bool IsValidMultiSequenceChild => true;

        public override bool IsParallelInterruptable => false;

        public override bool IsCancelable => false;

        public override int Size() => 0;

        public override bool ShouldSave() => false;

        public override void Save(SerializationStream stream)
        {
        }

        public override void Load(SerializationStream stream)
        {
        }

        public override void LoadComplete()
        {
        }
    }
}
