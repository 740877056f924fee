using UnityEngine;

namespace ZENVORIA.Pooling
{
    /// <summary>Keeps its game object alive across scene loads.</summary>
    public class DontDestroyOnLoad : MonoBehaviour
    {
        private void Awake()
        {
            Object.DontDestroyOnLoad(base.gameObject);
        }
    }
}
