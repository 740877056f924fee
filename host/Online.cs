// The host's part for the online jobs: the first scene's dispatcher of the network's callbacks, and the multiplayer
// screens' prefabs in their plainest form.
using System;
using BattleTech.UI;
using UnityEngine;

namespace Host
{
    public static partial class MainScene
    {
        /// <summary>
        /// The first scene's ThreadUtility: the network's sockets hand their events (a client connected, an error) to it
        /// from their own threads, and it runs them on the main thread, one a frame. It stays for the whole run.
        /// </summary>
        static void AddThreadUtility()
        {
            var threads = Root("ThreadUtility");
            threads.AddComponent<BattleTech.ThreadUtility>();
            threads.AddComponent<ZENVORIA.Pooling.DontDestroyOnLoad>();
            threads.SetActive(true);
        }

        /// <summary>
        /// The game browser and the skirmish lobby, each filled three levels deep as UIManager fills a module without a
        /// prefab (the browser's channel and game lists reach their template rows' texts). The lobby finds its panels
        /// among its children, so each panel is a child of the lobby's own, filled the same way.
        /// </summary>
        static void AddOnlinePrefabs(Transform assets)
        {
            Resources.Add("uixPrfScrn_MP_joinGame-Screen", UIManager.BuildWithoutPrefab("uixPrfScrn_MP_joinGame-Screen", typeof(GameBrowser), assets, 3));
            var lobby = UIManager.BuildWithoutPrefab("uixPrfScrn_skirmish_lobby-screen", typeof(MultiplayerSkirmishLobby), assets, 3);
            foreach (var panel in new[] { typeof(SkirmishLobbyConfigurationPanel), typeof(SkirmishLobbyHeader), typeof(SkirmishLobbyTitle), typeof(LancePreviewPanel), typeof(LobbyChatModule) })
                UIManager.BuildWithoutPrefab(panel.Name, panel, lobby.transform, 3);
            Resources.Add("uixPrfScrn_skirmish_lobby-screen", lobby);
        }
    }
}
