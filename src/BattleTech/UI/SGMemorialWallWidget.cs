/*
 * Shows the memorial wall of fallen pilots taken from the sim state's graveyard. Initialize must
 * run first, because it stores the sim state and wires the detail panel, the list sorter and the
 * selection callback. StartMemorialWall copies the graveyard, shows a loading indicator, and
 * starts a coroutine on its own runner. That coroutine waits until every requested portrait render
 * and death-string load has called back, then fills, sorts and selects the list. Selecting a pilot
 * drives the detail panel and the details popup, and Close restores the music and fader.
 */
using Harmony;
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using System;
using BattleTech.Portraits;
using BattleTech.UI.TMProWrapper;
using BattleTech.UI;
using UnityEngine;
using DG.Tweening;
using ZENVORIA;
using UnityEngine.Events;

namespace BattleTech.UI
{
  [UIModule.PrefabNameAttr("uixPrfPanl_SIM_MemorialWall-Screen")]
  public class SGMemorialWallWidget : UIModule
  {
    public override void Init()
    {
      base.Init();
    }

    public void Initialize(SimGameState state)
    {
      this.simState = state;
      this.detailPanel.Initialize(this.simState);
      this.listView.ListViewItemSorter = new MemorialWallEntrySorter();
      this.listView.SetSelectionCallback(new UnityAction<Pilot>(this.OnPilotSelected));
    }

    public void OnPilotSelected(Pilot p)
    {
      this.selectedPilot = p;
      this.detailPanel.SetPilot(this.selectedPilot);
    }

    /// <summary>
    /// The casualty count is the graveyard size at the moment the wall opens. The music state
    /// stored here is restored in Close.
    /// </summary>
    public void StartMemorialWall()
    {
      List<Pilot> list = new List<Pilot>();
      list.AddRange(this.simState.Graveyard);
      this.loadingNotification.SetActive(true);
      this.PopulateListAsync(list);
      this.totalCasualtiesText.SetText("Total Company Casualties: {0}", new object[]
      {
        list.Count
      });
      LazySingletonBehavior<UIManager>.Instance.SetFaderColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FadeToHalfBlack, UIManagerFader.FadePosition.FadeInBack, UIManagerRootType.UIRoot, true);
      AudioEventManager.StoreMusicState();
      AudioEventManager.SetMusicState(AudioState_Music_State.Sim_Game, AudioSwitch_Mission_Status.memorial, AudioState_Player_State.alive, false);
    }

    public void OpenAdditionalDetails()
    {
      // The popup gets a close callback that routes back to CloseAdditionalDetails.
      this.detailsPopup = LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<SGMemorialWallAdditionalDetailsPanel>("", true);
      this.detailsPopup.SetData(this.simState, this, this.selectedPilot, new UnityAction(this.CloseAdditionalDetails));
    }

    /// <summary>
    /// The reference is nulled after closing, so a second call does nothing.
    /// </summary>
    public void CloseAdditionalDetails()
    {
      if (this.detailsPopup != null)
      {
        this.detailsPopup.Close();
        this.detailsPopup = null;
      }
    }

    public override void ReceiveButtonPress(string button)
    {
      base.ReceiveButtonPress(button);
      if (button == "Close")
      {
        this.Close();
      }
      else
      {
        if (button == "Details")
        {
          this.OpenAdditionalDetails();
        }
      }
    }

    /// <summary>
    /// Running coroutines are stopped before the list is cleared, so a pending fill cannot add to a
    /// cleared list.
    /// </summary>
    public void Close()
    {
      this.simState.RoomManager.BarracksRoom.OnMenuClosed();
      LazySingletonBehavior<UIManager>.Instance.ResetFader(UIManagerRootType.UIRoot);
      base.Visible = false;
      this.ClearCoroutines();
      this.listView.Clear();
      AudioEventManager.RestoreMusicState();
    }

    public override bool HandleEscapeKeypress()
    {
      this.ReceiveButtonPress("Close");
      return true;
    }

    public override bool HandleEnterKeypress()
    {
      if (this.selectedPilot != null)
      {
        this.OpenAdditionalDetails();
      }

      return true;
    }

    /// <summary>
    /// Selection waits until the end of the frame in which the list was sorted and scrolled to the
    /// top.
    /// </summary>
    private IEnumerator EndOfFrameSelectFirstEntry()
    {
      yield return new WaitForEndOfFrame();
      this.listView.SelectVisibleItem(0);
      yield break;
    }

    /// <summary>
    /// The runner is created once and reused for later calls until OnPooled nulls it.
    /// </summary>
    public void PopulateListAsync(List<Pilot> pilotList)
    {
      if (this.coroutineRunner == null)
      {
        this.coroutineRunner = CoroutineRunner.GetNewCoroutineRunner("SGMemorialWallList", true);
      }
      this.coroutineRunner.StartCoroutine(this.WaitForPortraitRenderAndUnitDefsLoaded(pilotList, delegate ()
      {
        foreach (Pilot item in pilotList)
        {
          this.listView.Add(item);
        }
        this.PopulateComplete();
      }));
    }

    public void PopulateComplete()
    {
      this.ForceRefreshImmediate();
      this.loadingNotification.SetActive(false);
      this.listView.Sort();
      // With no pilots there is nothing to select, so the detail panel is cleared.
      if (this.listView.Count > 0)
      {
        this.listView.ScrollToTop();
        base.StartCoroutine(this.EndOfFrameSelectFirstEntry());
      }
      else
      {
        this.detailPanel.SetPilot(null);
      }
    }

    /// <summary>
    /// The counters are captured by the callbacks. Portraits are requested only for pilots with
    /// portrait settings, and assets only for pilots with an injury source ID.
    /// </summary>
    private IEnumerator WaitForPortraitRenderAndUnitDefsLoaded(List<Pilot> pilotList, Action complete)
    {
      int requested = 0;
      int rendered = 0;
      int requestedDefs = 0;
      int loadedDefs = 0;
      for (int i = 0; i < pilotList.Count; i++)
      {
        PilotDef pilotDef = pilotList[i].pilotDef;
        if (pilotDef.PortraitSettings != null)
        {
          requested++;
          pilotDef.PortraitSettings.RenderPortrait(this.simState.DataManager, delegate ()
          {
            rendered++;
          }, new PortraitManager.PortraitSizes[]
          {
            PortraitManager.PortraitSizes.VERYSMALL,
            PortraitManager.PortraitSizes.MEDIUM
          });
        }
        if (!string.IsNullOrEmpty(pilotDef.RecentInjurySourceActorID))
        {
          requestedDefs++;
          pilotList[i].LoadAssetsForDeathString(this.simState.DataManager, delegate ()
          {
            loadedDefs++;
          });
        }
      }
      // The do-while always yields at least one frame, even when nothing was requested, such as
      // for an empty graveyard.
      do
      {
        yield return null;
      }
      while (rendered < requested || loadedDefs < requestedDefs);
      // One more frame is yielded after the last callback arrives, and only then is the list
      // filled.
      yield return null;
      complete();
      yield break;
    }

    public void ClearCoroutines()
    {
      if (this.coroutineRunner != null)
      {
        this.coroutineRunner.StopAllCoroutines();
        UnityEngine.Object.Destroy(this.coroutineRunner.gameObject);
      }
    }

    /// <summary>
    /// Nulling the runner makes the next PopulateListAsync create a fresh one.
    /// </summary>
    public override void OnPooled()
    {
      base.OnPooled();
      this.ClearCoroutines();
      this.coroutineRunner = null;
    }

    [SerializeField]
    private HBSDOTweenButton backBtn;

    [SerializeField]
    private GameObject loadingNotification;

    [SerializeField]
    private ZENVORIAPilotMemorialListView listView;

    [SerializeField]
    private SGMemorialWallDetailPanel detailPanel;

    [SerializeField]
    private LocalizableText totalCasualtiesText;

    private Pilot selectedPilot;

    private SimGameState simState;

    private SGMemorialWallAdditionalDetailsPanel detailsPopup;

    private CoroutineRunner coroutineRunner;
  }
}
