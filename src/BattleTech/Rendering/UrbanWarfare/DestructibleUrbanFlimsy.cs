/*
 * Makes a small scene object break once when something hits it. On a collision, a trigger or a
 * particle hit, it marks itself Playing, spawns a particle effect and stops any particle systems
 * attached to it. It then hides itself and plays a sound picked from its flimsy type. Effects come
 * from the combat data manager's pool when a combat state exists, and from a plain Instantiate
 * when it does not; Awake fills the pool ahead of time. Reset shows the object again, hands the
 * effect back and allows another break. The combat reference and the destruction constants are
 * static caches shared by every instance.
 */
using System.Linq;
using ZENVORIA.Extensions;
using ZENVORIA.Util;
using UnityEngine;

namespace BattleTech.Rendering.UrbanWarfare
{
	public class DestructibleUrbanFlimsy : MonoBehaviour
	{

        /// <summary>
        /// Shared by all instances, so one lookup serves the whole scene until ClearStaticData
        /// nulls it.
        /// </summary>
        public static CombatGameState _combat;


        public static CombatGameState Combat
        {
            get
            {
                // Filled only while the cache is null and a game instance exists. Once set, it is
                // returned unchanged until ClearStaticData runs, even if the game's combat state
                // changes.
                if (_combat == null && ZENVORIA.LazySingletonBehavior<UnityGameInstance>.HasInstance && UnityGameInstance.BattleTechGame != null)
                    _combat = UnityGameInstance.BattleTechGame.Combat;

                return _combat;
            }
        }

        /// <summary>
        /// Nulls the shared cache so the next read of Combat fetches the current combat state
        /// again.
        /// </summary>
        public static void ClearStaticData()
        {
            _combat = null;
        }

        private Transform _transform = null;
        public Transform thisTransform
        {
            get
            {
                // Caches the Transform on first access so later reads skip the component lookup.
                if (_transform == null)
                {
                    _transform = transform;
                }
                return _transform;
            }
        }

        private static DestructionConstants destructionConstantsComponent
        {
            get
            {
                // Read from the active terrain's DestructionConstants component and kept
                // statically. It stays null, and is looked up again on each read, while no terrain
                // is active.
                if (_destructionConstantsComponent == null && Terrain.activeTerrain != null)
                {
                    _destructionConstantsComponent = Terrain.activeTerrain.GetComponent<DestructionConstants>();
                }
                return _destructionConstantsComponent;
            }
        }
        /// <summary>
        /// Any value at or above Playing makes PlayDestruction and every hit handler return at
        /// once, so the object breaks only once until Reset.
        /// </summary>
        [HideInInspector]
        public DestructionStatus destructionStatus;
        [HideInInspector]
        public GameObject destructionVFXPrefab;
        /// <summary>
        /// Added to the world position as is, without being rotated by the object's rotation.
        /// </summary>
        public Vector3 vfxPositionOffset;
        /// <summary>
        /// Holds the spawned effect so ResetDestructionVFX can hand it back to the pool.
        /// </summary>
        private ParticleSystem destructionVFX;
        private static DestructionConstants _destructionConstantsComponent;

        /// <summary>
        /// Null when the object has no NestedPrefabAnchor; StopPersistentVFX then does nothing.
        /// </summary>
        private NestedPrefabAnchor _nestedPersistenVFX = null;

        public FlimsyDestructType flimsyType;

        /// <summary>
        /// The anchor is fetched before precaching. Precaching only happens if a combat state can
        /// be reached when Awake runs.
        /// </summary>
        void Awake()
        {
            _nestedPersistenVFX = GetComponent<NestedPrefabAnchor>();

            PrecacheDestruction();
        }

        public void PlayDestruction()
        {
            // No direction and a force of 1.
            PlayDestruction(Vector3.zero, 1.0f);
        }

        public void PlayDestruction(Vector3 impactDirection, float impactForce)
        {
            if (destructionStatus >= DestructionStatus.Playing)
            {
                return;
            }
            // Set before any effect runs, so a hit that arrives while the object is breaking
            // returns at the guard above.
            destructionStatus = DestructionStatus.Playing;

            PlayDestructionVFX();
            // Persistent effects are moved to the parent before the object is deactivated, so they
            // are not hidden along with it.
            StopPersistentVFX();
            gameObject.SetActive(false);

            // Without a combat state the break is silent.
            if (Combat != null)
                PlayDestructionAudio();
        }

        public void Reset()
        {
            // Reactivated before the status is cleared so the object can take hits and break
            // again.
            gameObject.SetActive(true);
            ResetDestructionVFX();
            destructionStatus = DestructionStatus.NotStarted;
        }

        private void ResetDestructionVFX()
        {
            // The effect goes back to the pool under its prefab name only when a combat state
            // exists. Otherwise only the reference is dropped.
            if (destructionVFX != null && destructionVFXPrefab != null)
            {
                if (Combat != null) {
                    Combat.DataManager.PoolGameObject(destructionVFXPrefab.name, destructionVFX.gameObject);
                }
                destructionVFX = null;
            }
        }

        /// <summary>
        /// For each managed prefab that has a live ParticleSystem, moves it to this object's
        /// parent, stops it and clears its particles, then adds ParticleSystemOneShot. Objects
        /// without a ParticleSystem are left alone.
        /// </summary>
        private void StopPersistentVFX()
        {
            if (_nestedPersistenVFX != null)
            {
                var spawnedPrefabs = _nestedPersistenVFX.ManagedPrefabs;
                for (int i = 0; i < spawnedPrefabs.Count(); i++)
                {
                    ManagedPrefab manPrefab = spawnedPrefabs.ElementAt(i);
                    if (manPrefab.instantiatedObject != null)
                    {
                        var ps = manPrefab.instantiatedObject.GetComponent<ParticleSystem>();
                        if (ps != null)
                        {
                            manPrefab.instantiatedObject.transform.SetParent(thisTransform.parent);
                            ps.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
                            manPrefab.instantiatedObject.AddComponent<ParticleSystemOneShot>();
                        }
                    }
                }
            }
        }
      


        public virtual GameObject[] GetDestructionVFXPrefabs()
        {
            // The single entry is null when no prefab is assigned; subclasses return all their
            // candidates.
            return new GameObject[] { destructionVFXPrefab };
        }

        protected virtual void PlayDestructionVFX()
        {
            if (destructionVFXPrefab != null)
            {
                GameObject vfxInstance;
                if (Combat != null)
                {
                    // Spawned at the object's position plus vfxPositionOffset, with the object's
                    // rotation. A null from the pool ends the method with nothing played.
                    vfxInstance = Combat.DataManager.PooledInstantiate(destructionVFXPrefab.name, BattleTechResourceType.Prefab, thisTransform.position + vfxPositionOffset, thisTransform.rotation);
                    if (vfxInstance == null) { return; }

                    destructionVFX = vfxInstance.GetComponent<ParticleSystem>();

                    var autoPool = vfxInstance.GetComponent<AutoPoolObject>();
                    // A pooled instance may already carry AutoPoolObject from an earlier use, so
                    // one is added only if it is missing.
                    if (autoPool == null)
                        autoPool = vfxInstance.AddComponent<AutoPoolObject>();

                    // Gives the instance what it needs to send itself back to the pool under the
                    // prefab's name.
                    autoPool.Init(Combat.DataManager, destructionVFXPrefab.name, destructionVFX);
                }
                else
                {
                    vfxInstance = UnityEngine.Object.Instantiate(destructionVFXPrefab, thisTransform.position + vfxPositionOffset, thisTransform.rotation);
                    destructionVFX = vfxInstance.GetComponent<ParticleSystem>();
                }

                // Clearing before Play makes a reused pooled instance start from an empty state.
                destructionVFX.Clear(true);
                destructionVFX.Play(true);
            }
        }




        protected virtual void PlayDestructionAudio()
        {

            // Returns while a save is loading, so breaks restored from a save make no sound. This
            // reads the game's combat state directly, not the static cache.
            if (UnityGameInstance.BattleTechGame.Combat != null && UnityGameInstance.BattleTechGame.Combat.IsLoadingFromSave)
            {
                return;
			}

            var soundType = AudioEventList_breakable.breakable_metal;
            // Every branch replaces the starting value, and unlisted types fall to concrete. For
            // example mediumGlass and electronic both play glass, smallMixed plays the fiery
            // vehicle sound, and smallStone plays small concrete.
            switch (flimsyType)
            {
                case FlimsyDestructType.smallGlass:
                case FlimsyDestructType.mediumGlass:
                case FlimsyDestructType.largeGlass:
                    soundType = AudioEventList_breakable.breakable_glass;
                    break;

                case FlimsyDestructType.largeMetal:
                    soundType = AudioEventList_breakable.breakable_metal_large;
                    break;

                case FlimsyDestructType.mediumMetal:
                    soundType = AudioEventList_breakable.breakable_metal_medium;
                    break;

                case FlimsyDestructType.smallMetal:
                    soundType = AudioEventList_breakable.breakable_metal_small;
                    break;
                case FlimsyDestructType.largeStone:
                    soundType = AudioEventList_breakable.breakable_concrete_large;
                    break;

                case FlimsyDestructType.mediumStone:
                    soundType = AudioEventList_breakable.breakable_concrete_medium;
                    break;

                case FlimsyDestructType.smallStone:
                    soundType = AudioEventList_breakable.breakable_concrete_small;
                    break;

                case FlimsyDestructType.smallMixed:
                case FlimsyDestructType.mediumMixed:
                case FlimsyDestructType.largeMixed:
                    soundType = AudioEventList_breakable.breakable_vehicle_fiery;
                    break;

                case FlimsyDestructType.smallFence:
                    soundType = AudioEventList_breakable.breakable_fence_small;
                    break;

                case FlimsyDestructType.mediumFence:
                    soundType = AudioEventList_breakable.breakable_fence_medium;
                    break;

                case FlimsyDestructType.largeFence:
                    soundType = AudioEventList_breakable.breakable_fence_large;
                    break;

                case FlimsyDestructType.smallRadiotower:
                case FlimsyDestructType.mediumRadiotower:
                case FlimsyDestructType.largeRadiotower:
                    soundType = AudioEventList_breakable.breakable_radio_tower;
                    break;

                case FlimsyDestructType.smallVehicle:
                case FlimsyDestructType.mediumVehicle:
                case FlimsyDestructType.largeVehicle:
                    soundType = AudioEventList_breakable.breakable_vehicle;
                    break;

                case FlimsyDestructType.vehicleFiery:
                    soundType = AudioEventList_breakable.breakable_vehicle_fiery;
                    break;

                case FlimsyDestructType.electronic:
                    soundType = AudioEventList_breakable.breakable_glass;
                    break;

                case FlimsyDestructType.lightPole:
                    soundType = AudioEventList_breakable.breakable_lightpole;
                    break;
                default:
                    soundType = AudioEventList_breakable.breakable_concrete;
                    break;
            }
            AudioEventManager.SpawnAudioEmitter(soundType, thisTransform.position, false);
        }

        /// <summary>
        /// Only deactivates the object; it changes no status and plays no effect.
        /// </summary>
        private void HideFlimsy()
        {
            gameObject.SetActive(false);
        }




        void OnTriggerEnter(Collider other)
        {
            // Triggers and collisions go through the same layer filter and status guard.
            ProcessCollisionOrTrigger(other);
        }
        void OnCollisionEnter(Collision other)
        {
            ProcessCollisionOrTrigger(other.collider);
        }

        void OnParticleCollision(GameObject other)
        {
            // Unlike collisions, particle hits skip the layer filter.
            if (destructionStatus >= DestructionStatus.Playing)
            {
                return;
            }

            Vector3 impactPoint = other.transform.position;
            Vector3 impactDirection = (other.transform.position - transform.position).normalized;
            // The integer overload of Random.Range excludes its upper bound, so this is always 1.
            float impactForce = Random.Range(1, 2);

            PlayDestruction(impactDirection, impactForce);
        }

        private void ProcessCollisionOrTrigger(Collider other)
        {
            if (destructionStatus >= DestructionStatus.Playing)
            {
                return;
            }
            // If it's touching VFX stuff or terrain, bail
            if (other.gameObject.layer == LayerMask.NameToLayer("VFXPhysics") ||
                other.gameObject.layer == LayerMask.NameToLayer("VFXPhysicsActive") ||
                other.gameObject.layer == LayerMask.NameToLayer("Terrain"))
            {
                return;
            }

            Vector3 impactPoint = other.transform.position;
            // Points from this object toward the other collider's object, and is zero if the two
            // share a position.
            Vector3 impactDirection = (other.transform.position - transform.position).normalized;
            // The float overload includes both bounds, so the force lies between 0.5 and 1.
            float impactForce = Random.Range(0.5f, 1);

            PlayDestruction(impactDirection, impactForce);
        }


        /// <summary>
        /// Virtual so a subclass can precache several prefabs instead of the single field.
        /// </summary>
        protected virtual void PrecacheDestruction()
        {
            PrecacheSingleDestruction(destructionVFXPrefab);
        }

        protected void PrecacheSingleDestruction(GameObject vfxPrefab)
        {
            // Nothing is cached without a combat state or a prefab, or when a pool for this prefab
            // name already exists.
            if (Combat != null && vfxPrefab != null)
            {
                if (!Combat.DataManager.IsPrefabInPool(vfxPrefab.name))
                {
                    int precacheAmount = Combat.Constants.VFXNames.UrbanDestructionVFXPrecacheAmount;

                    if (precacheAmount > 0)
                    {
                        // A configured amount of 35 becomes 20, while 5 stays 5; amounts of zero
                        // or less cache nothing.
                        var clampedPrecache = Mathf.Min(precacheAmount, 20);
                        Combat.DataManager.PrecachePrefab(vfxPrefab.name, BattleTechResourceType.Prefab, clampedPrecache);
                    }
                }
            }
        }
    }
    
    
}
