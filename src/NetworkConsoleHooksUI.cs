/*
 * Immediate-mode debug menu drawn on each OnGUI pass in a 500x800 area at the screen's top-left.
 * Closed, it shows one button that clears the server list and opens the menu. Open, it shows a
 * CONNECTED label once a network game is active; otherwise it shows buttons to start a server and
 * refresh the list, followed by the current entries.
 */
using System.Collections.Generic;
using BattleTech;
using BattleTech.Network.Client;
using UnityEngine;
using BattleTech.UI;
using BattleTech.Common.Models;

public class NetworkConsoleHooksUI : MonoBehaviour
{
    List<string> servers = new List<string>();
    bool isOpen = false;
    bool updating = false;
    void OnGUI()
    {
        GUILayout.BeginArea(new Rect(0, 0, 500, 800));

        GUILayout.BeginVertical();

        if (isOpen)
        {
            this.OpenState_OnGUI();
        }
        else
        {
            this.ClosedState_OnGUI();
        }

        GUILayout.EndVertical();
        GUILayout.EndArea();
    }

    private void OpenState_OnGUI()
    {
        NetworkGameInstance instance = UnityGameInstance.BattleTechGame.NetworkGameInstance;
        if (instance.IsNetworkGameActive())
        {
            // The colour is saved and restored around each label so later controls keep the
            // caller's GUI colour.
            Color c = GUI.color;
            GUI.color = Color.black;
            GUILayout.Label("CONNECTED");
            GUI.color = c;
            return;
        }

        if (GUILayout.Button("START SERVER"))
        {
            instance.StartServer(new GameServerConfiguration(VersionInfo.ProductVersion), null, false);
        }

        if (GUILayout.Button("UPDATE LIST"))
        {
            UpdateList();
        }

        // Each status branch returns early, so only one of the updating, empty or list views is
        // drawn per pass.
        if (updating)
        {
            Color c = GUI.color;
            GUI.color = Color.black;
            GUILayout.Label("Updating list...");
            GUI.color = c;
            return;
        }

        if (servers.Count == 0)
        {
            Color c = GUI.color;
            GUI.color = Color.black;
            GUILayout.Label("No servers found...");
            GUI.color = c;
            return;
        }

        for (int i = 0; i < servers.Count; i++)
        {
            GUILayout.Button(servers[i]);
        }
    }

    private void ClosedState_OnGUI()
    {
        if (GUILayout.Button("OPEN NETWORK MENU"))
        {
            UpdateList();
            this.isOpen = true;
        }
    }

    private void UpdateList()
    {
        updating = true;
        this.servers.Clear();
        updating = false;
    }
}
