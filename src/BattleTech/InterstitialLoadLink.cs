/*
 * Keeps its GameObject alive across scene loads until LevelLoader reports that the interstitial
 * has finished, then destroys that object.
 */
using UnityEngine;

namespace BattleTech
{
    public class InterstitialLoadLink : MonoBehaviour
    {
        private void Start()
        {
            DontDestroyOnLoad(this.gameObject);
            LevelLoader.AddInterstitialCompletionListener(InterstitialComplete);
        }

        private void InterstitialComplete()
        {
            Destroy(gameObject);
        }
    }
}
