/*
 * Resets the UnityGameInstance singleton on start, then polls each frame until LevelLoader reports
 * loaded, destroys itself and marks the interstitial complete.
 */
namespace BattleTech.Data
{
    using UnityEngine;

    public class FlushAllLoadedData : MonoBehaviour
    {
        private void Start()
        {
            ZENVORIA.LazySingletonBehavior<UnityGameInstance>.Instance.Reset();
        }

        private void Update()
        {
            if (LevelLoader.IsLoaded) {
                Destroy(this.gameObject);
                LevelLoader.SetInterstitialComplete();
            }
        }
    }
}
