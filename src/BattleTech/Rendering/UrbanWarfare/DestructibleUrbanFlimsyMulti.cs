/*
 * Breaks like its base class, but picks one of several effects at random on each break. The chosen
 * index also selects the flimsy type for the sound, so the effect and type arrays are paired by
 * position. Awake precaches every listed effect prefab, skipping null entries.
 */
using ZENVORIA.Extensions;
using UnityEngine;
using System.Linq;
using ZENVORIA.Util;

namespace BattleTech.Rendering.UrbanWarfare
{
    public class DestructibleUrbanFlimsyMulti : DestructibleUrbanFlimsy
    {
        [System.Serializable]
        public class RandomVFXPrefabElement
        {
            public GameObject DestructionVFXPrefab;
            public Vector3 VFXPositionOffset;
        }

        public RandomVFXPrefabElement[] PossibleDestructionVFXPrefabs = new RandomVFXPrefabElement[0];
        public FlimsyDestructType[] PossibleFlimsyTypes = new FlimsyDestructType[0];
        /// <summary>
        /// Written by PlayDestructionVFX and read by PlayDestructionAudio. PlayDestruction runs the
        /// effect first, so the sound uses the index picked for the effect.
        /// </summary>
        public int currentPossibleIndex;

        public override GameObject[] GetDestructionVFXPrefabs()
        {
            return PossibleDestructionVFXPrefabs.Select(p => p.DestructionVFXPrefab).ToArray();
        }

        protected override void PrecacheDestruction()
        {
            for (int i = 0; i < PossibleDestructionVFXPrefabs.Length; i++)
            {
                if (PossibleDestructionVFXPrefabs[i] != null)
                    PrecacheSingleDestruction(PossibleDestructionVFXPrefabs[i].DestructionVFXPrefab);
            }
        }

        protected override void PlayDestructionVFX()
        {
            if (PossibleDestructionVFXPrefabs != null)
            {
                // The length check below keeps an out-of-range index from reading past the array;
                // in that case no effect plays.
                currentPossibleIndex = Utilities.GetRandomIndex(PossibleDestructionVFXPrefabs);
                if (PossibleDestructionVFXPrefabs.Length > currentPossibleIndex)
                {
                    // Overwrites the base field, so the base method spawns the chosen prefab.
                    destructionVFXPrefab = PossibleDestructionVFXPrefabs.ElementAt(currentPossibleIndex).DestructionVFXPrefab;

                    base.PlayDestructionVFX();
                }
            }
        }


        


        protected override void PlayDestructionAudio()
        {
            // An empty or null type list logs an error and plays no sound.
            if (PossibleFlimsyTypes == null || PossibleFlimsyTypes.Length == 0)
            {
                Debug.LogError(string.Format("Flimsy destruction audio is not set for {0}.", name));
                return;
            }
            if (currentPossibleIndex < 0 || currentPossibleIndex >= PossibleFlimsyTypes.Length)
            {
                Debug.LogError(string.Format("Flimsy destruction audio index is out of range for {0}. Clamping to safe values", name));
                // For example, an index of 3 with two types becomes 1, which plays the last type.
                currentPossibleIndex = Mathf.Clamp(currentPossibleIndex, 0, PossibleFlimsyTypes.Length - 1);
            }
            flimsyType = PossibleFlimsyTypes[currentPossibleIndex];
            


            base.PlayDestructionAudio();
        }
    }
}
