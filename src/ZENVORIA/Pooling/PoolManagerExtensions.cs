/*
 * Lets a prefab component be spawned and a GameObject despawned with instance syntax; both calls
 * pass their arguments unchanged to PoolManager's static methods.
 */
using UnityEngine;

namespace ZENVORIA.Pooling
{
    /// <summary>
    /// PoolManager's spawning and despawning as extension methods.
    /// </summary>
    public static class PoolManagerExtensions
    {
        public static T Spawn<T>(this T prefab, Transform parent, Vector3 position, Quaternion rotation) where T : Component
        {
            return PoolManager.Spawn(prefab, parent, position, rotation);
        }

        public static void Despawn(this GameObject gameObject, float delaySeconds)
        {
            PoolManager.Despawn(gameObject, delaySeconds);
        }
    }
}
