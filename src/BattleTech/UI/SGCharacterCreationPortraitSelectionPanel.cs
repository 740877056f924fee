/*
 * Builds and manages the scrollable list of commander portrait presets used during character
 * creation. PopulateList is a coroutine that spawns a selector element for each commander preset,
 * hooks it into the radio set, then shuffles the display order with a fixed seed and only then
 * sets ListPopulated. FilterList hides elements by gender and rebuilds filteredList, which
 * SelectRandom draws from. Select and SelectByPortraitSettingsID show a choice by making it the
 * radio set's default button. The customized flag is cleared on every selection; while it is set,
 * confirming a preset first asks before discarding changes.
 */
using ZENVORIA;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace BattleTech.UI
{
	public class SGCharacterCreationPortraitSelectionPanel : MonoBehaviour
	{
		//--------------------------------------------------//
		#region Properties

		[SerializeField] private PortraitRenderPanel    portraitRenderPanel;
		[SerializeField] private VerticalLayoutGroup    verticalLayoutGroup;
		[SerializeField] private ScrollRect             scrollRect;
		[SerializeField] private ZENVORIARadioSet            radioSet;

		private RectTransform _listParent;

		/// <summary>
		/// Caches the radio set's RectTransform on first use, and the same pattern serves the two
		/// getters below. Unity's boolean test also refetches the component if the cached one was
		/// destroyed.
		/// </summary>
		private RectTransform listParent
		{
			get
			{
				if (!_listParent)
				{
					_listParent = radioSet.GetComponent<RectTransform>();
				}

				return _listParent;
			}
		}

		private RectTransform _contentList;

		private RectTransform contentList
		{
			get
			{
				if (!_contentList)
				{
					_contentList = scrollRect.GetComponent<RectTransform>();
				}

				return _contentList;
			}
		}

		private RectTransform _layoutGroup;

		private RectTransform layoutGroup
		{
			get
			{
				if (!_layoutGroup)
				{
					_layoutGroup = verticalLayoutGroup.GetComponent<RectTransform>();
				}

				return _layoutGroup;
			}
		}

		private List<PortraitSelectorElement> allPortraitElements = new List<PortraitSelectorElement>();
		private SortedList<int, PortraitSelectorElement> sortedList = new SortedList<int, PortraitSelectorElement>();
		private SortedList<int, PortraitSelectorElement> filteredList = new SortedList<int, PortraitSelectorElement>();
		/// <summary>
		/// Fixed seed, so the shuffled portrait order is the same every time the list is populated.
		/// </summary>
		private int staticSeed = 1234567;
		private BattleTech.Data.DataManager _dataManager;

		private BattleTech.Data.DataManager dataManager
		{
			get
			{
				if (_dataManager == null)
				{
					_dataManager = LazySingletonBehavior<UnityGameInstance>.Instance.Game.DataManager;
				}

				return _dataManager;
			}
		}

		private UnityAction selectedCB;

		/// <summary>
		/// True if the user changed the portrait from Save
		/// </summary>
		public bool customized;

		private bool listPopulated;

		#endregion

		#region Filtering and sorting

		/// <summary>
		/// Repeatedly pops two random indices from the pool and swaps their entries in the identity
		/// array. For example, with 4 presets, picking 2 and 0 gives [2,1,0,3], then picking 1 and
		/// 3 gives [2,3,0,1]. With an odd count, the last index left in the pool keeps its own
		/// position.
		/// </summary>
		private int[] GetRandomizedSortOrder(int nPresets)
		{
			// The global Random state is saved here and restored before returning, so seeding does
			// not change the sequence other users of UnityEngine.Random see.
			var orig_state = UnityEngine.Random.state;
			UnityEngine.Random.InitState(staticSeed);
			int[] portraitIndices = new int[nPresets];
			List<int> portraitIndexList = new List<int>();
			for (int i = 0; i < nPresets; i++)
			{
				portraitIndices[i] = i;
				portraitIndexList.Add(i);
			}

			while(portraitIndexList.Count > 1)
			{
				int firstPick = PopRandom(ref portraitIndexList);
				int secondPick = PopRandom(ref portraitIndexList);
				int swap = portraitIndices[firstPick];
				portraitIndices[firstPick] = portraitIndices[secondPick];
				portraitIndices[secondPick] = swap;
			}
			UnityEngine.Random.state = orig_state;
			return portraitIndices;
		}

		/// <summary>
		/// The integer overload of Range excludes its upper bound, so any index from 0 to Count-1
		/// can be picked and removed.
		/// </summary>
		private int PopRandom(ref List<int> list)
		{
			var randomListIndex = UnityEngine.Random.Range(0, list.Count);
			var p1 = list[randomListIndex];
			list.RemoveAt(randomListIndex);
			return p1;
		}

		/// <summary>
		/// NonBinary portraits pass every filter, and a NonBinary filter passes every portrait.
		/// filteredList keeps sortedList's keys, so SelectRandom can only pick visible elements.
		/// </summary>
		public void FilterList(BattleTech.Gender filter)
		{
			filteredList = new SortedList<int, PortraitSelectorElement>();
			foreach (int i in sortedList.Keys)
			{
				var portraitElement = sortedList[i];
				if (portraitElement.portraitSettings.Gender == Gender.NonBinary || portraitElement.portraitSettings.Gender == filter || filter == Gender.NonBinary)
				{
					portraitElement.gameObject.SetActive(true);
					filteredList.Add(i, portraitElement);
				}
				else
				{
					portraitElement.gameObject.SetActive(false);
				}
			}

			// Coroutines cannot be started on an inactive object, so the clamp is only scheduled
			// while the panel is active in the hierarchy.
			if (gameObject.activeInHierarchy)
				StartCoroutine(WaitAFrameAndThenClampYPos());
		}

		private IEnumerator WaitAFrameAndThenClampYPos() // wait one frame for the layout group(s) to resixe the list
		{
			yield return null;
			// Stops the list staying scrolled past its end after filtering shrinks it.
			this.ViewportY = Mathf.Clamp(this.ViewportY, 0, this.MaxViewportY);
		}

		private float ViewportY
		{
			get { return listParent.anchoredPosition.y; }
			set { listParent.anchoredPosition = new Vector2(listParent.anchoredPosition.x, value); }
		}

		private float MaxViewportY
		{
			// Example: list height 1000, layout height 400, content yMin -200 and yMax 200. That
			// gives 1000 - (400 - 0) = 600, so ViewportY is clamped to 0..600.
			get { return (listParent.rect.height - (layoutGroup.rect.height - (contentList.rect.yMin + contentList.rect.yMax))); }
		}
		#endregion



		#region Option generation

		public bool ListPopulated
		{
			get { return listPopulated; }
		}

		public void ClearRenderedPortraits()
		{
			// Passes every element's settings to ClearPortraits; with no elements, no call is
			// made.
			if (allPortraitElements.Count > 0)
			{
				UnityGameInstance.BattleTechGame.DataManager.PortraitManager.ClearPortraits(allPortraitElements.ConvertAll(x => x.portraitSettings));
			}
		}

		/// <summary>
		/// When customized is set, a popup asks first. "No" leaves the choice unconfirmed because
		/// cb is never called. "Yes" renders the preset, confirms it and clears customized.
		/// </summary>
		internal void AddConfirmCB()
		{
			radioSet.confirmCB += delegate (ZENVORIAButton button, Action cb)
			{
				var element = button.gameObject.GetComponent<PortraitSelectorElement>();
				if (customized)
				{
					GenericPopupBuilder.Create(GenericPopupType.Warning, "Discard changes?")
						.AddButton("No", null, true)
						.AddButton("Yes", delegate
						{
							element.RenderOnSelect(element.portraitSettings);
							cb();
							customized = false;
						}, true)
						.IsNestedPopupWithBuiltInFader()
						.Render();
				}
				else
				{
					element.RenderOnSelect(element.portraitSettings);
					cb();
				}
			};

		}

		#endregion

		#region Button and callback handling

		/// <summary>
		/// Waits on each element's SetData before moving on. Only isCommander settings become
		/// elements, so sortedList keys run consecutively from 0 in dictionary enumeration order.
		/// Callers poll ListPopulated, which becomes true only after the shuffle.
		/// </summary>
		public System.Collections.IEnumerator PopulateList()
		{
			// Returns earlier elements to the pool, so running this again does not duplicate
			// entries.
			ClearList();
			
			int allItemsCount = dataManager.PortraitSettings.Count;
			int keyNum = 0;

			foreach (string k in dataManager.PortraitSettings.Keys)
			{
				BattleTech.Portraits.PortraitSettings def;
				if (dataManager.PortraitSettings.TryGet(k, out def) && def.isCommander)
				{
					PortraitSelectorElement portraitSelectorElement = PortraitSelectorElement.Spawn();
					portraitSelectorElement.transform.SetParent(listParent);
					if (portraitRenderPanel != null)
					{
						// When a render panel is assigned, selecting an element renders its preset
						// there.
						portraitSelectorElement.RenderOnSelect += portraitRenderPanel.Render;
					}
					portraitSelectorElement.GetComponent<HBSDOTweenToggle>().SetParent(radioSet);
					


					yield return portraitSelectorElement.SetData(def);

					allPortraitElements.Add(portraitSelectorElement);
					sortedList.Add(keyNum, portraitSelectorElement);
					keyNum++;	
				}
			}
			keyNum = 0;

			int[] randomizedSortOrder = GetRandomizedSortOrder(sortedList.Count);
			foreach (int j in sortedList.Keys)
			{
				var sortedListIndividualItem = sortedList[j];
				// Each element is moved to the sibling slot the shuffled array gives for its key.
				sortedListIndividualItem.transform.SetSiblingIndex(randomizedSortOrder[j]);
			}
	
			listPopulated = true;
		}

		public void ClearList()
		{
			foreach (PortraitSelectorElement el in allPortraitElements)
			{
				PortraitSelectorElement.Pool(el);
			}
			allPortraitElements = new List<PortraitSelectorElement>();
			sortedList = new SortedList<int, PortraitSelectorElement>();
		}

		/// <summary>
		/// Picks a uniformly random visible element. An empty filteredList, which is the case
		/// before any FilterList call, selects null.
		/// </summary>
		internal PortraitSelectorElement SelectRandom()
		{
			PortraitSelectorElement element = null;
			if (filteredList.Count > 0)
			{
				var key = filteredList.Keys[UnityEngine.Random.Range(0, filteredList.Count)];
				element = filteredList[key];
			}
			Select(element);
			return element;
		}

		internal void ClearSelection()
		{
			radioSet.OnRadioButtonSelected(null, true);
		}

		public PortraitSelectorElement selectedPortrait { get; private set; }
		

		public void Select(PortraitSelectorElement elementToSelect)
		{
			selectedPortrait = elementToSelect;
			customized = false;
			// Making the element the radio set's default and then resetting is what shows it as
			// selected. Selecting also discards the customized flag. A null element (SelectRandom
			// on an empty list) leaves selectedPortrait null.
			radioSet.defaultButton = selectedPortrait != null ? selectedPortrait.selectorBtn : null;
			radioSet.Reset();
		}

		public void SelectByPortraitSettingsID(String id)
		{
			var element = FindPortraitSelectorElementByID(id);
			if (element)
			{
				Select(element);
			}
		}

		/// <summary>
		/// Linear search that returns the first element whose settings ID matches. With no match it
		/// logs an error and returns null, and SelectByPortraitSettingsID then does nothing.
		/// </summary>
		private PortraitSelectorElement FindPortraitSelectorElementByID(string id)
		{
			foreach (var pse in allPortraitElements)
			{
				if (pse.portraitSettings.ID == id)
				{
					return pse;
				}
			}

			Debug.LogError("Could not find portrait selector element " + id);
			return null;
		}
		#endregion

	}
}
