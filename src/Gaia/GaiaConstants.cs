using UnityEngine;

namespace Gaia
{
    //================= Lifecycle
    //################ Interface
    /// <summary>
    /// Describes a setup that is aware of its success via fitness value.
    /// </summary>
    public interface IFitness
    {
        /// <summary>
        /// If true, the implementation promises to have a valid fitness value for your spawn info.
        /// </summary>
        bool HasFitness();

        /// <summary>
        /// Implementation has a fitness call, but you can query if it is supported first.
        /// </summary>
        float GetFitness(ref SpawnInfo spawnInfo);
    }

    /// <summary>
    /// Describes a setup that is aware of its completion state during a spawning.
    /// Example: When spawning with dartboard, the completion might be 0.5 (0%-100%), after all dots are set.
    /// </summary>
    public interface ICompletion
    {
        /// <summary>
        /// If true, the implementation promises to have a valid completion value for your spawn info.
        /// </summary>
        bool HasCompletion();

        /// <summary>
        /// Implementation has a completion call, but you can query if it is supported first.
        /// </summary>
        float GetCompletion(ref Spawner spawner);
    }

    //################ Interface
    /// <summary>
    /// Describes a setup that can determine a location during spwaning for you.
    /// </summary>
    public interface ILocation
    {
        /// <summary>
        /// If true, the implementation promises to have a valid location for your spawn info.
        /// </summary>
        bool HasLocation();

        /// <summary>
        /// Implementation has a location call, but you can query if it is supported first.
        /// </summary>
        Vector3 GetLocation(Vector3 startLocation, ref Spawner spawner);
    }

    //################ Interface
    // yea, that one needs a bit more explanation: It will *create* the spawn for you and that one :
    //  1) probably/possibly needs a location interface
    //  2) .. probably is part of a spawning cycle that is *_finished when_* the location interface has no more spawns in store.
    //  3) could contain growth, generational, boom&bust, chemestry, ... - that now is in time, but can be determined by 3d location
    //
    // but the *thing* that it is defining here is: How does it actually spawn the *thing* into places.
    //
    // Example:
    //  - SpawnParticleSystem : Instantiates a PartSystem from a prefab and adjust its location to the location interfaces value.
    //  - UpdateMaterialColor : (scale to 30% size)
    public interface ISpawn
    {
        /// <summary>
        /// If true, the implementation promises to have a valid spawn.
        /// </summary>
        bool HasSpawn();

        /// <summary>
        /// Implementation has a spawn call, but you can query if it is supported first.
        /// </summary>
        SpawnInstance Spawn(ref SpawnInfo spawnInfo);
    }


    //================= Data
    public struct ProtoDNAInst
    {
        /// <summary>
        /// This is a plain struct, so assigning or passing it copies every field. Edits made to a
        /// copy never reach the stored instance, so write the changed copy back where it is kept.
        /// </summary>
        public ResourceProtoDNA dna;
        /// <summary>
        /// locationWU and locationTU are separate fields; neither is derived from the other in this
        /// struct.
        /// </summary>
        public Vector3 locationWU;
        public Vector3 locationTU;
        /// <summary>
        /// age is an int, so a default-constructed instance starts at 0.
        /// </summary>
        public int age;
    };
}
