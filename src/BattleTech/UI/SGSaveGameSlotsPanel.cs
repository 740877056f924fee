/*
 * Fills a save-slot list view from either a campaign instance or the skirmish saves, then filters,
 * sorts and selects slots in it while keeping the load button and the message line in step with
 * the current selection. Assigning the private slots property is the one path that refills the
 * list view, and it reapplies the dropdown's sort each time. The search box drives FilterList,
 * which works only on the visible list and leaves the full slot set as it is. Selecting, removing
 * and clearing all end in OnSlotSelected or ClearList, so the load button is only enabled for a
 * selected slot that can load.
 */
namespace BattleTech.UI
{
  using System;
  using System.Collections.Generic;
  using Save;
  using Save.SaveGameStructure;
  using TMProWrapper;
  using UnityEngine;
  using UnityEngine.Events;
  using UnityEngine.UI;

  [UIModule.PrefabNameAttr("uixPrfPanl_FE_loadlist-Panel")]
  public class SGSaveGameSlotsPanel : UIModule
  {
    /// <summary>
    /// Characters that RemoveAllFromSearchFilter strips out of the search box text.
    /// </summary>
    private char[] bannedChars = new char[] { '[', ']' };

    [SerializeField] private SGSaveGameListView slotsList;
    [SerializeField] private LocalizableText slotMsgText;
    [SerializeField] private Image companyLogoImage;
    [SerializeField] private LocalizableText companyNameText;
    [SerializeField] private ZENVORIAButton loadGameButton;
    [SerializeField] private ZENVORIA_InputField searchFilter;

    [SerializeField] private ZENVORIA_Dropdown sortMethod;
    [SerializeField] private HBSDOTweenToggle warnDeleteToggle;

    /// <summary>
    /// True when no toggle is assigned, so a panel without the toggle always warns before deleting.
    /// </summary>
    public bool WarnOnDelete
    {
      get { return warnDeleteToggle == null || warnDeleteToggle.State == ButtonState.Selected; }
    }

    private SGSaveGameInstancesPanel instancePanel;

    /// <summary>
    /// Full unfiltered slot set; slotsList holds only the visible subset after filtering and
    /// sorting.
    /// </summary>
    private List<SlotModel> _slots;

    public UnityAction OnLoadSlot;

    private List<SlotModel> slots
    {
      get => _slots;
      // Assigning null leaves the list view untouched, which is why Clear calls ClearList
      // afterwards.
      set
      {
        _slots = value;
        if (_slots != null)
        {
          slotsList.Clear();
          slotsList.AddRange(_slots);

          // Reapplying the dropdown sort here keeps a newly loaded set in the order the user has
          // chosen.
          UpdateSortFromDropdown();

          // Fixes a bug where the mouse is already over an item, causes a pointer-exit after filtering & isn't handled by the SGSaveGameListViewItem (no subscription to OnPointerExit)
          SGSaveGameListViewItem[] items = slotsList.GetComponentsInChildren<SGSaveGameListViewItem>();
          foreach (SGSaveGameListViewItem item in items)
          {
            Component item_comp = item;
            Vector3 item_vector = item_comp.transform.position;
            item_vector.z = 0;
            item_comp.transform.position = item_vector;
          }
        }
      }
    }

    public SlotModel SelectedSlot
    {
      get { return slotsList.SelectedItem; }
    }

    private void Start()
    {
      searchFilter.onValueChanged.AddListener(FilterList);
    }

    private void FilterList(string filter)
    {
      if (RemoveAllFromSearchFilter(bannedChars)) // remove brackets since they break the filtering
        return;
      // Skips a rebuild when the box is empty and the view already shows every slot.
      if (string.IsNullOrEmpty(filter) && slots != null && slotsList.Count == slots.Count)
        return;

      ClearList();

      if (slots != null)
        slotsList.AddRange(slots.FindAll((SlotModel x) => x.GetDisplayText().ToUpper().Contains(filter.ToUpper())));
    }

    /// <summary>
    /// Deletes every banned character from the search box and reports whether any were removed. For
    /// example, "a[b]" loses '[' at index 1, giving "ab]", and then ']' at index 2, giving "ab".
    /// </summary>
    private bool RemoveAllFromSearchFilter(char[] c)
    {
      string newText = searchFilter.text;
      bool changed = false;
      for (int i = 0; i < newText.Length; i++)
      {
        for (int j = 0; j < c.Length && i < newText.Length; j++)
        {
          if (newText[i] == c[j])
          {
            changed = true;
            newText = newText.Remove(i, 1);
            // Restarts the inner loop because a different character now sits at index i and must
            // be checked against every banned character.
            j = -1;
          }
        }
      }
      if (changed)
        searchFilter.SetText(newText);

      return changed;
    }

    public void SetInstancePanel(SGSaveGameInstancesPanel instancePanel)
    {
      this.instancePanel = instancePanel;
      // A new instance panel starts with the delete warning switched on.
      if (warnDeleteToggle != null)
        warnDeleteToggle.SetState(ButtonState.Selected, false);
    }

    public void LoadSlotsList(InstanceModel instance)
    {
      // Clears the name, the logo, the list and the selection first, so stale data never shows
      // while new slots arrive.
      Clear();

      if (instance != null)
      {
        // The logo stays hidden until the asynchronous sprite lookup returns one through
        // SetCompanyLogo.
        companyLogoImage.enabled = false;
        companyNameText.SetText(instance.CompanyName);

        slots = instance.GetAllSlots();
        SGSaveGameCampaignListViewItem.GetLogoSprite(instance.CompanyLogoId,
          (Sprite logo) => SetCompanyLogo(logo),
          (string errorMsg) => Debug.LogError(errorMsg));
        return;
      }

      // A null instance means skirmish mode, with slots read from the running game's save
      // structure.
      slots = ZENVORIA.LazySingletonBehavior<UnityGameInstance>.Instance.Game.SaveManager.GameInstanceSaves.GetAllSkirmishSlots();
    }

    public void SetCompanyName(string name)
    {
      companyNameText.SetText(name);
    }

    public bool LoadSkirmishSaves(SaveGameStructure saveStructure)
    {
      slots = saveStructure.GetAllSkirmishSlots();

      SelectMostRecentSlot();

      // Reports whether there is anything to load, so the caller can react to an empty list.
      return slots.Count > 0;
    }

    public SortBy sortField
    {
      get => _sortField;
      set
      {
        _sortField = value;
        // Indexes sorts by the enum value, so the order of the sorts array has to match the order
        // of SortBy.
        slotsList.ListViewItemSorter = sorts[(int)sortField];
        slotsList.Sort();
      }
    }

    public void ScrollToTop()
    {
      slotsList.ScrollToTop();
    }

    private IComparer<SlotModel>[] sorts = new IComparer<SlotModel>[]
    {
        new SlotSaveTimeComparer(),
        new SlotDurationComparer(),
        new SlotNameComparer(),
    };

    public enum SortBy
    {
      SaveTime, Duration, Name
    }

    private SortBy _sortField;

    public SortOrder sortOrder
    {
      get => _sortOrder;
      set
      {
        _sortOrder = value;
        slotsList.SortOrder = _sortOrder;
        slotsList.Sort();
      }
    }
    private SortOrder _sortOrder = SortOrder.Descending;

    public void SetSort(SortBy sortField, SortOrder sortOrder)
    {
      this.sortField = sortField;
      this.sortOrder = sortOrder;
      slotsList.Sort();
    }

    public void SetSort(int sortOptions)
    {

      // Bit 1 picks the field and bit 0 picks the order, inverted. For example, 2 gives Duration
      // with SortOrder.Descending, and 1 gives SaveTime with SortOrder.Ascending.
      SetSort((SortBy)((sortOptions & (1 << 1)) >> 1), (SortOrder)(1 - (sortOptions & 1)));
    }

    public void UpdateSortFromDropdown()
    {
      SetSort(this.sortMethod.value);
    }

    public void SelectSlot(string fileId)
    {
      SlotModel select = slotsList.SelectByFileId(fileId);
      OnSlotSelected(select);
    }

    public void SelectSlot(SlotModel slot)
    {
      SelectSlot(slot.FileID);
    }

    public void OnSlotSelected(SlotModel slot)
    {
      if (slot != null)
      {
        if (!slot.CanLoad())
          DisableLoadButton();
        else
          EnableLoadButton();

        if (slot.IsSkirmish)
          this.slotMsgText.SetText("{0}: {1}", "SKIRMISH", this.slotsList.SelectedItem.GetDisplayText());
        else
          this.slotMsgText.SetText("{0}: {1}", this.slotsList.SelectedItem.CompanyName, this.slotsList.SelectedItem.GetDisplayText());
      }
      else
      {
        this.slotMsgText.SetText("");
        DisableLoadButton();
      }
    }

    public void EnableLoadButton()
    {
      this.loadGameButton.SetState(ButtonState.Enabled, false);
    }

    public void DisableLoadButton()
    {
      this.loadGameButton.SetState(ButtonState.Disabled, false);
    }

    public void SetCompanyLogo(Sprite logoImage)
    {
      if (logoImage == null)
      {
        companyLogoImage.enabled = false;
        return;
      }
      companyLogoImage.enabled = true;

      companyLogoImage.sprite = logoImage;
    }

    /// <summary>
    /// Picks the first item when the order is descending and the last when it is ascending, then
    /// refreshes the button and the message for it.
    /// </summary>
    public void SelectMostRecentSlot()
    {
      if (slotsList.Count > 0)
      {
        slotsList.SelectedIndex = sortOrder == SortOrder.Descending ? 0 : slotsList.Count - 1;
        OnSlotSelected(slotsList.SelectedItem);
      }
      else
      {
        OnSlotSelected(null);
      }
    }

    public void RemoveSlot(SlotModel slot)
    {
      if (slotsList.Count > 0)
      {
        // The index is read before removal so the selection can move to the slot that takes its
        // place.
        int index = this.slotsList.SelectedIndex;
        this.slotsList.Remove(slot);
        this._slots.Remove(slot);
        this.SelectNearestIndex(index);
      }
      // The instance panel is told about the removal even when the list was already empty.
      if (this.instancePanel != null)
        this.instancePanel.SlotRemoved();
    }

    /// <summary>
    /// Clamps index into the list and selects that item. For example, removing the last of three
    /// selected items leaves a count of 2, so index 2 becomes 1.
    /// </summary>
    private void SelectNearestIndex(int index)
    {
      int count = this.slotsList.Count;
      if (count <= 0)
        return;
      if (index >= count)
        index = count - 1;
      else if (index < 0)
        index = 0;
      this.slotsList.SetSelectedItem(index);
      // Selecting again by FileID goes through OnSlotSelected, which updates the load button and
      // the message line.
      this.SelectSlot(this.slotsList.SelectedItem);
    }

    public void Clear()
    {
      slots = null;
      companyNameText.SetText("");
      SetCompanyLogo(null);
      ClearList();
    }

    private void ClearList()
    {
      slotsList.Clear();
      slotMsgText.SetText("");
      DisableLoadButton();
    }

    /// <summary>
    /// Only the sort dropdown is checked, since it is the only dropdown in this panel.
    /// </summary>
    public bool anyDropdownsOpen { get { return sortMethod.DropdownVisible; } }
    public void HideAllDropdowns() { sortMethod.Hide(); }

    public override void OnPooled()
    {
      // Drops the instance panel reference so a pooled panel cannot notify a stale owner.
      this.instancePanel = null;
    }
  }
}
