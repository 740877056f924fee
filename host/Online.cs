// The host's part for the online jobs: the first scene's dispatcher of the network's callbacks, and the prefabs of the
// Mods screen and the multiplayer screens in their plainest form.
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
        /// The Mods screen, the game browser and the skirmish lobby, each filled three levels deep as UIManager fills a module without a
        /// prefab (the browser's channel and game lists reach their template rows' texts). The lobby finds its panels
        /// among its children, so each panel is a child of the lobby's own (under its representation), filled the same way.
        /// </summary>
        static void AddOnlinePrefabs(Transform assets)
        {
            // The Mods screen's rows are four levels down (screen, panel, list, template row), and each row reads its texts,
            // toggle and tooltips. The list lays out as many rows as its viewport holds: room for eight.
            var mods = UIManager.BuildWithoutPrefab("uixPrfScrn_Mods-screen", typeof(ModManagerScreen), assets, 4);
            var list = mods.GetComponentInChildren<ModManagerListView>(true);
            ((RectTransform)list.transform.Find("_viewPort")).sizeDelta = new Vector2(800, 800);
            ((RectTransform)list.GetComponentInChildren<ModManagerListViewItem>(true).transform).sizeDelta = new Vector2(100, 100);
            Resources.Add("uixPrfScrn_Mods-screen", mods);
            DeepPrefab("uixPrfScrn_MP_joinGame-Screen", typeof(GameBrowser), assets, 3);
            var lobby = UIManager.BuildWithoutPrefab("uixPrfScrn_skirmish_lobby-screen", typeof(MultiplayerSkirmishLobby), assets, 3);
            foreach (var panel in new[] { typeof(SkirmishLobbyConfigurationPanel), typeof(SkirmishLobbyHeader), typeof(SkirmishLobbyTitle), typeof(LancePreviewPanel), typeof(LobbyChatModule) })
                UIManager.BuildWithoutPrefab(panel.Name, panel, UIManager.PartsParent(lobby.transform), 3);
            lobby.GetComponentInChildren<SkirmishLobbyConfigurationPanel>(true).gameObject.AddComponent<LobbySettingsCalls>();
            Resources.Add("uixPrfScrn_skirmish_lobby-screen", lobby);
        }

        /// <summary>
        /// What the lobby settings' dropdowns and toggles call on their panel as the prefab wires them (listeners that the
        /// code adds are not copied with a prefab, so each copy wires its own): a dropdown's new selection
        /// DropdownSelectionChanged (the lance budget's shows its text), a toggle's click ReceiveToggle, each by its name.
        /// </summary>
        public class LobbySettingsCalls : MonoBehaviour
        {
            void Awake()
            {
                var panel = GetComponent<SkirmishLobbyConfigurationPanel>();
                foreach (var (field, name) in new[] { ("_lanceSizeDropdown", "Lance Size"), ("_timerDropdown", "Timer"), ("_mapDropdown", "Map"), ("_moodDropdown", "Mood") })
                    Get<ZENVORIADropdown>(panel, field).ValueSelectionChanged.AddListener(() => panel.DropdownSelectionChanged(name));
                foreach (var (field, name) in new[] { ("_fullLanceToggle", "Require Full Lance"), ("_stockMechsToggle", "Require Stock Mechs"), ("_privateLobbyToggle", "Private Lobby") })
                    Get<ZENVORIAToggle>(panel, field).OnClicked.AddListener(() => panel.ReceiveToggle(name));
            }
        }
    }
}
