// The host's plainest prefabs of the screens that list the saves to load.
using UnityEngine;

namespace Host
{
    public static partial class MainScene
    {
        /// <summary>
        /// The load screens (career and campaign), each as UIManager builds a module without its prefab, deep enough that
        /// their lists of campaigns and of saves hold the row that each list copies for its entries.
        /// </summary>
        static void AddLoadScreenPrefabs(Transform assets)
        {
            foreach (var screen in new[] { ("uixPrfScrn_LoadCareer-Screen", typeof(BattleTech.UI.SGLoadSavedCareerScreen)), ("uixPrfScrn_LoadSave-Screen", typeof(BattleTech.UI.SGLoadSavedGameScreen)) })
                Resources.Add(screen.Item1, BattleTech.UI.UIManager.BuildWithoutPrefab(screen.Item1, screen.Item2, assets, 4));
        }
    }
}
