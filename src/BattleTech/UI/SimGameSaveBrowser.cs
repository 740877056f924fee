/*
 * Provides an immediate-mode GUI save browser with three columns: skirmish saves, campaign
 * instances and the saves of the selected instance. When the module is added, it takes the game's
 * save structure, subscribes to the refresh message, shows a loading widget and asks for a
 * refresh. SavesRefreshed then rebuilds the cached lists that OnGUI draws every frame, sorted
 * newest first. Clicking a slot starts BeginLoad, which subscribes to the load-complete message,
 * raises the loading curtain and loads once the curtain is visible. OnSaveLoaded then either hands
 * the save to the game instance or shows a failure popup. OnPooled undoes the subscription and
 * resets the browser's state.
 */
using BattleTech.Save;
using BattleTech.Save.SaveGameStructure;
using BattleTech.Save.SaveGameStructure.Messages;
using BattleTech.UI.Tooltips;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace BattleTech.UI
{
  [UIModule.PrefabNameAttr("TEMP_SimGameSaveBrowser")]
  public class SimGameSaveBrowser : UIModule
  {
    private GameInstance gameInstance;
    private SaveManager saveManager;
    private SaveGameStructure saveStructure;  
    /// <summary>
    /// The instance whose saves fill the third column; null hides that column.
    /// </summary>
    private InstanceModel currentInstance;

    private List<InstanceModel> instances = new List<InstanceModel>();
    private List<SlotModel> instanceListOfSlots = new List<SlotModel>();
    private List<SlotModel> skirmishListOfSlots = new List<SlotModel>();

    /// <summary>
    /// Scroll offsets are kept between frames because immediate-mode GUI keeps no state of its own.
    /// </summary>
    private Vector2 instancesPostion = Vector2.zero;
    private Vector2 autoSavePostion = Vector2.zero;
    private Vector2 manualSavePostion = Vector2.zero;

    [SerializeField]
    private GameObject loadingWidget;
    [SerializeField]
    private Button lastSaveButton;
    [SerializeField]
    private Button closeButton;


    [SerializeField]
    private ZENVORIATooltipSelectable lastSaveTooltip;

    /// <summary>
    /// Builds a two-line label, for example "Instance: 0" followed by the last save time converted
    /// to local time.
    /// </summary>
    private string GetPlaceholderInstanceName(InstanceModel instance, int i)
    {
      return "Instance: " + i + "\nLast Save Time: " + instance.LastSaveTime.ToLocalTime();
    }

    private void PopulateInstanceList()
    {
      saveStructure.GetAllCampaignInstances();
    }

    private void OnGUI()
    {
      // Nothing is drawn while a load is in progress behind the curtain.
      if (LoadingCurtain.IsVisible)
        return;

      bool guiState = GUI.enabled;
      // Buttons are disabled while the save structure is refreshing or loading, so no delete or
      // load can start over an unfinished operation.
      bool Interactible = !saveStructure.Refreshing && !saveStructure.Loading;

      float width = Screen.width,
        height = Screen.height;
      Rect windowRect = new Rect(Vector2.zero, new Vector2(width, height));

      // Ten percent of the width is split into four gaps around three columns, each 30% wide. At
      // 1920 pixels, the gap is 48 and the column is 576, so the columns start at x = 48, 672 and
      // 1296.
      float padding = windowRect.width * 0.1f / 4f;
      float maxWidthSize = windowRect.width * 0.9f / 3f;
      float yStart = windowRect.height * 0.3f;
      float maxHeightSize = windowRect.height * 0.68f;

      int curCount = 0;
      // curCount++ moves each rectangle one column to the right. The first, leftmost rectangle
      // holds the skirmish list and the second holds the instances.
      Rect listOneRect = new Rect((padding) + (curCount++) * (maxWidthSize + padding), yStart, maxWidthSize, maxHeightSize);
      Rect listZeroRect = new Rect((padding) + (curCount++) * (maxWidthSize + padding), yStart, maxWidthSize, maxHeightSize);
      Rect listTwoRect = new Rect((padding) + (curCount++) * (maxWidthSize + padding), yStart, maxWidthSize, maxHeightSize);

      // SKIRMISH SAVES
      //======================================================
      GUI.enabled = Interactible && gameInstance.Simulation == null;
      GUILayout.BeginArea(listOneRect);
      GUILayout.Box("Skirmish Saves");
      GUILayout.BeginVertical();
      manualSavePostion = GUILayout.BeginScrollView(manualSavePostion);
      for (int i = 0; i < skirmishListOfSlots.Count; i++)
      {
        SlotModel curSlot = skirmishListOfSlots[i];
        string instanceName = curSlot.GetDisplayText();

        GUILayout.BeginHorizontal();
        if (GUILayout.Button(instanceName))
        {
          BeginLoad(curSlot);
        }

        if (GUILayout.Button("Delete"))
        {
          saveStructure.Delete(curSlot);
        }
        GUILayout.EndHorizontal();
      }
      GUILayout.EndScrollView();
      GUILayout.EndVertical();
      GUILayout.EndArea();
      //======================================================

      // INSTANCES
      //======================================================
      GUI.enabled = Interactible && (gameInstance.Combat == null || gameInstance.Simulation != null);
      GUILayout.BeginArea(listZeroRect);
      GUILayout.Box("Instances");
      GUILayout.BeginVertical();
      instancesPostion = GUILayout.BeginScrollView(instancesPostion);
      for (int i = 0; i < instances.Count; i++)
      {
        GUILayout.BeginHorizontal();
        InstanceModel curInstance = instances[i];

        string playerName = GetPlaceholderInstanceName(curInstance, i);
        bool guiched = GUI.enabled;
        // The button for the instance already selected is disabled, and the previous enabled state
        // is restored right after it.
        GUI.enabled = guiched && currentInstance != curInstance;
        if (GUILayout.Button(playerName))
        {
          currentInstance = curInstance;
          instanceListOfSlots.Clear();
          instanceListOfSlots.AddRange(curInstance.GetAllSlots());
          
          // The slot list is sorted newest first when an instance is picked, matching the order
          // after a refresh.
          instanceListOfSlots.Sort(SlotSort);
        }
        GUI.enabled = guiched;

        if (GUILayout.Button("Delete"))
        {
          saveStructure.Delete(curInstance);
          if (curInstance == currentInstance)
          {
            instanceListOfSlots.Clear();
          }
        }

        GUILayout.EndHorizontal();
      }
      GUILayout.EndScrollView();
      GUILayout.EndVertical();
      GUILayout.EndArea();
      //======================================================

      // SAVES
      //======================================================
      if (currentInstance != null)
      {
        GUILayout.BeginArea(listTwoRect);
        GUILayout.Box("Instance Saves");
        GUILayout.BeginVertical();
        autoSavePostion = GUILayout.BeginScrollView(autoSavePostion);
        for (int i = 0; i < instanceListOfSlots.Count; i++)
        {
          SlotModel curSlot = instanceListOfSlots[i];
          string instanceName = curSlot.GetDisplayText();

          GUILayout.BeginHorizontal();
          if (GUILayout.Button(instanceName))
          {
            BeginLoad(curSlot);
          }
          if (GUILayout.Button("Delete"))
          {
            saveStructure.Delete(curSlot);
          }
          GUILayout.EndHorizontal();
        }
        GUILayout.EndScrollView();
        GUILayout.EndVertical();
        GUILayout.EndArea();
      }

      //======================================================

      GUI.enabled = guiState;
    }

    /// <summary>
    /// Orders newer saves first. Equal tick counts compare as equal; otherwise x comes first (-1)
    /// when IsNewerThan says it is newer.
    /// </summary>
    private int SlotSort(SlotModel x, SlotModel y)
    {
      if (x.SaveTime.Ticks == y.SaveTime.Ticks)
        return 0;

      return x.IsNewerThan(y) ? -1 : 1;
    }

    public override void OnAddedToHierarchy()
    {
      base.OnAddedToHierarchy();
      gameInstance = UnityGameInstance.BattleTechGame;
      saveManager = gameInstance.SaveManager;
      saveStructure = saveManager.GameInstanceSaves;
      dem = gameInstance.MessageCenter;

      dem.AddSubscriber(MessageCenterMessageType.SaveGameStructure_StructureRefreshedMessage, new ReceiveMessageCenterMessage(SavesRefreshed));

      // The loading widget shows and the last-save button stays disabled until SavesRefreshed
      // runs.
      loadingWidget.SetActive(true);
      lastSaveButton.interactable = false;

      saveStructure.Refresh();
    }

    private void SavesRefreshed(MessageCenterMessage message)
    {
      loadingWidget.SetActive(false);

      instances.Clear();
      instances.AddRange(saveStructure.GetAllInstances());

      // The button is enabled only when a most recent campaign save exists, and its tooltip shows
      // that save's display text.
      lastSaveButton.interactable = saveStructure.MostRecentCampaignSave != null;
      if (lastSaveButton.interactable)
      {
        SlotModel lastSave = saveStructure.MostRecentCampaignSave;
        BaseDescriptionDef description = new BaseDescriptionDef("invalid_ID", "LAST SAVE", lastSave.GetDisplayText(), "");
        ZENVORIATooltipStateData data = new ZENVORIATooltipStateData();
        data.SetObject(description);
        lastSaveTooltip.SetDefaultStateData(data);
      }

      skirmishListOfSlots.Clear();
      skirmishListOfSlots.AddRange(saveStructure.GetAllSkirmishSlots());
      skirmishListOfSlots.Sort(SlotSort);

      if (currentInstance == null)
        return;

      // The instance is looked up again by GUID so its slots come from the refreshed structure. If
      // it no longer exists, currentInstance becomes null and the third column disappears.
      currentInstance = saveStructure.GetInstance(currentInstance.InstanceGUID);
      if (currentInstance == null)
        return;

      instanceListOfSlots.Clear();
      instanceListOfSlots.AddRange(currentInstance.GetAllSlots());
      instanceListOfSlots.Sort(SlotSort);
    }

    public void Close()
    {
      Pool(false);

      // Returns to the main menu only when neither a simulation nor a combat is running behind the
      // browser.
      if (gameInstance.Simulation == null && gameInstance.Combat == null)
      {
        UIManager uiMgr = ZENVORIA.LazySingletonBehavior<UIManager>.Instance;
        uiMgr.GetOrCreateUIModule<MainMenu>("", true);
      }
    }

    public override void OnPooled()
    {
      dem.RemoveSubscriber(MessageCenterMessageType.SaveGameStructure_StructureRefreshedMessage, new ReceiveMessageCenterMessage(SavesRefreshed));

      currentInstance = null;
      saveStructure = null;
      instancesPostion = Vector2.zero;
      autoSavePostion = Vector2.zero;
      instances.Clear();
      instanceListOfSlots.Clear();
      saveManager = null;
      base.OnPooled();

      closeButton.interactable = true;
    }

    public void OnLastSaveClicked()
    {
      BeginLoad(saveStructure.MostRecentCampaignSave);
    }

    private void OnSaveLoaded(MessageCenterMessage message)
    {
      StructureLoadComplete msg = message as StructureLoadComplete;
      bool success = msg.Success;
      GameInstanceSave block = msg.GameInstanceSave;

      // Unsubscribes before handling the result so that each BeginLoad gets one completion
      // callback.
      dem.RemoveSubscriber(MessageCenterMessageType.SaveGameStructure_StructureLoadComplete, new ReceiveMessageCenterMessage(OnSaveLoaded));

      if (success)
      {
        // On success, the loaded save goes to the game instance and this browser is pooled.
        gameInstance.Load(block);

        Pool(false);
        return;
      }

      // On failure, the curtain is lowered and a popup is shown; the extra reason line appears
      // only when test tools are enabled.
      LoadingCurtain.Hide(true);
      string text = "BattleTech failed to load save";
      if (DebugBridge.TestToolsEnabled)
        text += "\n REASON: FAILED TO LOAD BLOCK";
      GenericPopupBuilder.Create("Failed to load", text)
        .IsNestedPopupWithBuiltInFader()
        .Render();
    }

    public void LoadSelectedInstanceSlot()
    {
    }

    private void BeginLoad(SlotModel slot)
    {
      // Refuses to start a second load while the curtain is already up.
      if (LoadingCurtain.IsVisible)
      {
        Debug.LogError("LOADING CURTAIN IS ALREADY VISIBLE");
        return;
      }

      dem.AddSubscriber(MessageCenterMessageType.SaveGameStructure_StructureLoadComplete, new ReceiveMessageCenterMessage(OnSaveLoaded));

      LoadingCurtain.Show();
      // Loading waits until the curtain is fully visible, so the load always happens behind it.
      LoadingCurtain.ExecuteWhenVisible(() => saveStructure.Load(slot));
    }
  }
}
