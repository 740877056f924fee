// The host's part for the multiplayer screens: their prefabs, in their plainest form.
using System;
using BattleTech.UI;
using UnityEngine;

namespace Host
{
    public static partial class MainScene
    {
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
