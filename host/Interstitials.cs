// The host's layout of the interstitial scene that the game loads between two scenes when it clears its data.
using UnityEngine;

namespace Host
{
    public static partial class MainScene
    {
        /// <summary>"Insterstitial_Cleanup" (the name the game loads) holds the behaviour that flushes the loaded data and ends the interstitial.</summary>
        static void LayOutInterstitial(UnityEngine.SceneManagement.Scene scene)
        {
            if (scene.name == SceneNameConstants.INTERSTITIAL_UNLOAD_DATA) new GameObject("FlushAllLoadedData").AddComponent<BattleTech.Data.FlushAllLoadedData>();
        }
    }
}
