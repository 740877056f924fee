/*
 * Records on a pooled GameObject the pool and lifetime it came from; Init sets both, since the
 * setters are private.
 */
using UnityEngine;

namespace ZENVORIA.Pooling
{
    public class GameObjectPoolReference : MonoBehaviour
    {
        public GameObjectPoolLifetime lifetime { get; private set; }
        public IGameObjectPoolBase componentPool { get; private set; }
        public void Init(IGameObjectPoolBase componentPool, GameObjectPoolLifetime lifetime)
        {
            this.componentPool = componentPool;
            this.lifetime = lifetime;
        }
    }
}
