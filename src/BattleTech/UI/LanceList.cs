/*
 * Drives one lance column of the lance setup screen, in which preset lances from a dropdown or
 * hand-picked mech and pilot slots fill a row of LanceFullSlot entries. Init stores the mech,
 * pilot and lance pools, optionally inserts a "Last Used" lance, builds the dropdown and applies
 * the starting selection. Dropdown changes go through OnLanceSelected to SetLance or
 * SetRandomLance, and both refill the slots from the pools. Each refill recomputes the lance value
 * against an optional cap and notifies the LanceConfigurator. Slot clicks update the single
 * selected slot and are passed to the mech or pilot callbacks.
 */
using BattleTech.UI.TMProWrapper;
using ZENVORIA.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace BattleTech.UI;

public class LanceList : MonoBehaviour
{
	[SerializeField]
	private LocalizableText totalHeader;

	[SerializeField]
	private LocalizableText currentVal;

	[SerializeField]
	private LocalizableText maxVal;

	[SerializeField]
	private GameObject valueDivider;

	[SerializeField]
	private ZENVORIA_Dropdown lanceDropdown;

	[SerializeField]
	private LocalizableText lanceDropdownLabel;

	[SerializeField]
	private List<LanceFullSlot> curMechs;

	[SerializeField]
	private GameObject randomLanceOverlay;

	private LanceConfigurator LC;

	private List<LanceDef> lanceDefs;

	private List<MechDef> availableMechs;

	private List<PilotDef> availablePilots;

	private LanceFullSlot curMech;

	private LanceDef curLanceDef;

	private OnLanceListSlotSelected onMechSelectedCB;

	private OnLanceListSlotSelected onPilotSelectedCB;

	private bool usingMaxValue;

	/// <summary>
	/// Sum of GetMechValue over the first maxUnits slots. GetLanceValues rebuilds it from scratch
	/// on every call.
	/// </summary>
	public int curLanceValue;

	private int maxLanceValue;

	private int maxUnits;

	private bool locked;

	private string title;

	/// <summary>
	/// Holds four empty units. RefreshCustomLance overwrites them with the current slot contents.
	/// </summary>
	private LanceDef customLance = new LanceDef(new DescriptionDef(), 0, new TagSet(), new LanceDef.Unit[] { new LanceDef.Unit(), new LanceDef.Unit(), new LanceDef.Unit(), new LanceDef.Unit() });

	/// <summary>
	/// Index of the dropdown entry the slots were last filled from; 0 after RefreshCustomLance.
	/// SetRandomLance sets it to 1 whatever entry it picked.
	/// </summary>
	public int curLanceIndex = -1;

	public static readonly LanceDef RANDOM_LANCE = new LanceDef(new DescriptionDef(null, "Random", null, null, 0, 0f, false, null, null, null), 0, new TagSet(), null);

	/// <summary>
	/// Indices already picked or rejected by SetRandomLance. Repeated random picks avoid these
	/// until the set is cleared.
	/// </summary>
	private List<int> randomlySelectedIndices = new List<int>();

	public bool defaultLanceChanged;

	public LanceDef CustomLance => customLance;

	public List<LanceFullSlot> Mechs => curMechs;

	public void Init(LanceConfigurator LC, string title, LanceConfiguration lastLanceConfiguration, List<LanceDef> lances, List<MechDef> mechs, List<PilotDef> pilots, int maxUnits, bool isLeft = true, OnLanceListSlotSelected mechCB = null, OnLanceListSlotSelected pilotCB = null, bool useMaxValue = false, int maxValue = 0, int initialLance = 0)
	{
		this.LC = LC;
		this.title = title;
		// The overlay is cleared before the pools are assigned, so a reused list never starts in
		// the masked random state.
		curLanceIndex = initialLance;
		this.maxUnits = maxUnits;
		locked = false;
		SetRandomLanceOverlay(isRandom: false);
		availableMechs = mechs;
		availablePilots = pilots;
		lanceDefs = new List<LanceDef>(lances);
		// The previous configuration is inserted before PopulateDropdown so that its "Last Used"
		// entry appears among the dropdown options.
		if (lastLanceConfiguration != null)
		{
			LoadPreviousLance(lastLanceConfiguration);
		}
		PopulateDropdown(lanceDefs);
		lanceDropdown.value = initialLance;
		SetMaxValue(useMaxValue, maxValue);
		randomlySelectedIndices.Clear();
		// The initial lance is only applied while defaultLanceChanged is false. OnPooled resets
		// that flag when the list is reused.
		if (!defaultLanceChanged)
		{
			lanceDropdown.value = initialLance;
			OnLanceSelected(initialLance);
		}
		// The callbacks are stored after the initial SetLance, so the first fill cannot trigger
		// them.
		onMechSelectedCB = mechCB;
		onPilotSelectedCB = pilotCB;
		base.gameObject.SetActive(value: true);
	}

	public void OnPooled()
	{
		defaultLanceChanged = false;
	}

	public void LoadPreviousLance(LanceConfiguration config)
	{
		List<LanceDef.Unit> list = new List<LanceDef.Unit>();
		// A configuration with a single lance is read under the empty key. With several lances,
		// the key is chosen from this list's title, and any other title leaves the unit list
		// empty.
		if (config.Lances.Count == 1)
		{
			list = GetUnitDefList(config.GetLanceUnits(""));
		}
		else
		{
			switch (title)
			{
			case "Player Lance":
				list = GetUnitDefList(config.GetLanceUnits("bf40fd39-ccf9-47c4-94a6-061809681140"));
				break;
			case "AI Lance":
				list = GetUnitDefList(config.GetLanceUnits("757173dd-b4e1-4bb5-9bee-d78e623cc867"));
				break;
			}
		}
		if (list != null)
		{
			LanceDef item = new LanceDef(new DescriptionDef("Moo", "Last Used", "", "", 0, 0f, false, null, null, null), 0, new TagSet(), list.ToArray());
			// Position 1 puts the entry directly after the first preset, so lanceDefs must already
			// hold at least one entry.
			lanceDefs.Insert(1, item);
		}
	}

	public bool Valid()
	{
		int filledSlots = 0;
		for (int i = 0; i < maxUnits; i++)
		{
			LanceFullSlot lanceFullSlot = curMechs[i];
			// A slot with only a mech or only a pilot makes the whole lance invalid. Empty slots
			// are allowed.
			if ((lanceFullSlot.Mech != null && lanceFullSlot.Pilot == null) || (lanceFullSlot.Mech == null && lanceFullSlot.Pilot != null))
			{
				return false;
			}
			if (lanceFullSlot.Mech != null && lanceFullSlot.Pilot != null)
			{
				filledSlots++;
			}
		}
		if (filledSlots < 1)
		{
			return false;
		}
		// Unless uneven lances are allowed, all four slots must be filled. For example, 3 filled
		// slots fail here, while with useUnevenLances 1 to maxUnits filled slots pass.
		if (!LC.useUnevenLances && filledSlots < 4)
		{
			return false;
		}
		// Recomputes curLanceValue and its colour before the cap check.
		GetLanceValues();
		if (!usingMaxValue)
		{
			return true;
		}
		return curLanceValue <= maxLanceValue;
	}

	public void SetMaxValue(bool useMaxValue, int maxValue)
	{
		usingMaxValue = useMaxValue;
		maxLanceValue = maxValue;
		SetValue(maxVal, maxValue);
		maxVal.gameObject.SetActive(useMaxValue);
		valueDivider.SetActive(useMaxValue);
		GetLanceValues();
	}

	private void SetValue(LocalizableText text, int val)
	{
		// 999999999 is treated as no cap. Other values are formatted in millions: each trailing
		// comma in "0,,.0M" divides by 1,000, so 2,500,000 displays as "2.5M".
		if (val == 999999999)
		{
			text.SetText("UNLIMITED");
		}
		else
		{
			text.SetText(val.ToString("0,,.0M"));
		}
	}

	public void PopulateDropdown(List<LanceDef> lances)
	{
		lanceDropdown.ClearOptions();
		// Old listeners are removed before OnLanceSelected is added, so repeated Init calls do not
		// stack handlers.
		lanceDropdown.onValueChanged.RemoveAllListeners();
		lanceDropdown.onValueChanged.AddListener(OnLanceSelected);
		List<string> list = new List<string>();
		if (lances != null)
		{
			foreach (LanceDef lance in lances)
			{
				list.Add(lance.Description.Name);
			}
		}
		else
		{
			list.Add("No Preset Lances");
		}
		lanceDropdown.AddOptions(list);
	}

	public bool GetLanceValues()
	{
		curLanceValue = 0;
		for (int i = 0; i < maxUnits; i++)
		{
			LanceFullSlot lanceFullSlot = curMechs[i];
			curLanceValue += lanceFullSlot.GetMechValue();
		}
		SetValue(currentVal, curLanceValue);
		// Over the cap the value turns red and false is returned. Without a cap it is always white
		// and true.
		if (usingMaxValue && curLanceValue > maxLanceValue)
		{
			currentVal.color = Color.red;
			return false;
		}
		currentVal.color = Color.white;
		return true;
	}

	private void OnLanceSelected(int val)
	{
		if (lanceDefs != null && val >= 0 && val < lanceDefs.Count)
		{
			curLanceDef = lanceDefs[val];
			// Matched by reference against the shared RANDOM_LANCE instance, not by name.
			if (curLanceDef == RANDOM_LANCE)
			{
				SetRandomLance();
			}
			else
			{
				SetLance(val);
			}
		}
	}

	private void SetRandomLance()
	{
		// When every entry except the random one has been used, the history is cleared. For
		// example, with 5 entries the history resets after 4 recorded indices.
		if (randomlySelectedIndices.Count >= lanceDefs.Count - 1)
		{
			randomlySelectedIndices.Clear();
		}
		int randomLanceIndex = lanceDefs.IndexOf(RANDOM_LANCE);
		int pickedIndex = randomLanceIndex;
		bool wasReset = false;
		// Rerolls while the pick is the random entry itself or already in the history.
		// Out-of-bracket picks are added to the history so they are not drawn again.
		while (pickedIndex == randomLanceIndex || randomlySelectedIndices.Contains(pickedIndex))
		{
			// On the first exhaustion inside the loop the history is cleared once. On the second,
			// an unconstrained index is taken, and it may even be the random entry.
			if (randomlySelectedIndices.Count >= lanceDefs.Count - 1)
			{
				if (!wasReset)
				{
					Debug.LogWarning("Random lance couldn't find any valid entries! Resetting.");
					wasReset = true;
					randomlySelectedIndices.Clear();
				}
				else
				{
					Debug.LogError("Random lance couldn't find any valid entries in the entire list! Picking one without constraints.");
					pickedIndex = UnityEngine.Random.Range(0, lanceDefs.Count);
					break;
				}
			}
			pickedIndex = UnityEngine.Random.Range(0, lanceDefs.Count);
			LanceDef lance = lanceDefs[pickedIndex];
			if (!LC.LanceWithinBracket(lance, maxLanceValue))
			{
				randomlySelectedIndices.Add(pickedIndex);
			}
		}
		randomlySelectedIndices.Add(pickedIndex);
		Debug.Log("Choosing random lance: " + pickedIndex + " out of " + lanceDefs.Count + ", lance chosen: " + lanceDefs[pickedIndex].Description.Name);
		SetLance(pickedIndex);
		SetRandomLanceOverlay(isRandom: true);
		// The real value is hidden behind "??? M" while the random overlay is shown. The overlay
		// is cleared again when a slot is clicked.
		currentVal.SetText("??? M");
		curLanceIndex = 1;
	}

	private void SetLance(int val)
	{
		curLanceDef = lanceDefs[val];
		curLanceIndex = val;
		// ClearLance reactivates and empties every slot, so units left out below stay empty.
		ClearLance();
		List<PilotDef> list = new List<PilotDef>();
		for (int i = 0; i < curLanceDef.LanceUnits.Length; i++)
		{
			LanceDef.Unit unit = curLanceDef.LanceUnits[i];
			if (unit != null)
			{
				MechDef mechDef = GetMechDef(unit.unitId, unit.unitSimGameID);
				PilotDef pilotDef = null;
				// Without a pilot id, a pilot is taken from the pool offset by one. For example,
				// with 3 pilots, unit 0 gets pilot 1, unit 1 gets pilot 2 and unit 2 gets pilot 0.
				pilotDef = ((!string.IsNullOrEmpty(unit.pilotId)) ? GetPilotDef(unit.pilotId) : availablePilots[(i + 1) % availablePilots.Count]);
				// A unit is placed only if both defs resolve, it fits within maxUnits, and its
				// pilot is not already used in this lance. Otherwise that slot stays empty.
				if (mechDef != null && pilotDef != null && i < maxUnits && !list.Contains(pilotDef))
				{
					list.Add(pilotDef);
					curMechs[i].Init(mechDef, pilotDef, LC, int.MaxValue, false, false, OnLanceMechSelected, OnLancePilotSelected);
				}
			}
		}
		// Slots beyond maxUnits are hidden, and the value sums never read them.
		for (int j = maxUnits; j < curMechs.Count; j++)
		{
			curMechs[j].gameObject.SetActive(value: false);
		}
		GetLanceValues();
		LC.OnValueChanged();
	}

	public void RefreshCustomLance(bool refreshDropdown)
	{
		for (int i = 0; i < maxUnits; i++)
		{
			customLance.LanceUnits[i] = new LanceDef.Unit();
			// Empty slots are recorded with empty ids rather than null.
			customLance.LanceUnits[i].unitId = ((curMechs[i].Mech != null) ? curMechs[i].Mech.Description.Id : "");
			customLance.LanceUnits[i].pilotId = ((curMechs[i].Pilot != null) ? curMechs[i].Pilot.Description.Id : "");
		}
		if (refreshDropdown)
		{
			// Entry 0 is taken to represent the custom lance in the dropdown.
			lanceDropdown.value = 0;
			curLanceIndex = 0;
		}
	}

	private void GetRandomPilotDefList(List<PilotDef> list)
	{
		list.Clear();
		list.AddRange(availablePilots);
		Utilities.Shuffle(list);
	}

	public List<MechDef> GetAvailableMechs()
	{
		List<MechDef> list = new List<MechDef>(availableMechs);
		foreach (LanceFullSlot curMech in curMechs)
		{
			// Mechs in other slots are removed from the offer, but the selected slot's own mech
			// stays so it can be kept. List.Remove drops one occurrence per slot. With
			// allowDuplicateMechs, nothing is removed.
			if (!(curMech == this.curMech) && curMech.Mech != null && !LC.allowDuplicateMechs)
			{
				list.Remove(curMech.Mech);
			}
		}
		return list;
	}

	public List<PilotDef> GetAvailablePilots()
	{
		List<PilotDef> list = new List<PilotDef>(availablePilots);
		foreach (LanceFullSlot curMech in curMechs)
		{
			// Pilots are always deduplicated, unlike mechs.
			if (!(curMech == this.curMech) && curMech.Pilot != null)
			{
				list.Remove(curMech.Pilot);
			}
		}
		return list;
	}

	private void ClearLance()
	{
		SetRandomLanceOverlay(isRandom: false);
		for (int i = 0; i < curMechs.Count; i++)
		{
			curMechs[i].gameObject.SetActive(value: true);
			curMechs[i].Init(null, null, LC, int.MaxValue, false, false, OnLanceMechSelected, OnLancePilotSelected);
		}
	}

	public void SetLocked(bool val)
	{
		locked = val;
		lanceDropdown.interactable = !locked;
	}

	/// <summary>
	/// Returns true only when a different, non-null slot becomes selected while unlocked. Only then
	/// do the click handlers fire their callbacks.
	/// </summary>
	public bool SetSelected(LanceFullSlot val)
	{
		if (locked)
		{
			return false;
		}
		if (curMech == val)
		{
			return false;
		}
		if (curMech != null)
		{
			// Both highlights are cleared on the old slot, but only the mech highlight is set on
			// the new one.
			curMech.SetMechSelected(isSelected: false);
			curMech.SetPilotSelected(isSelected: false);
		}
		curMech = val;
		if (curMech == null)
		{
			return false;
		}
		curMech.SetMechSelected(isSelected: true);
		return true;
	}

	private void SetRandomLanceOverlay(bool isRandom)
	{
		randomLanceOverlay.SetActive(isRandom);
		foreach (LanceFullSlot curMech in curMechs)
		{
			curMech.SetRandomLanceData(isRandom);
		}
	}

	private void OnLanceMechSelected(LanceFullSlot mech)
	{
		// Clicking any slot reveals a masked random lance, even when the selection does not
		// change.
		SetRandomLanceOverlay(isRandom: false);
		if (SetSelected(mech) && onMechSelectedCB != null)
		{
			onMechSelectedCB(mech, this);
		}
	}

	private void OnLancePilotSelected(LanceFullSlot pilot)
	{
		SetRandomLanceOverlay(isRandom: false);
		if (SetSelected(pilot) && onPilotSelectedCB != null)
		{
			onPilotSelectedCB(pilot, this);
		}
	}

	private MechDef GetMechDef(string mechID, string uniqueID = null)
	{
		if (availableMechs == null)
		{
			return null;
		}
		for (int i = 0; i < availableMechs.Count; i++)
		{
			MechDef mechDef = availableMechs[i];
			// Returns the first pool entry whose Description.Id matches. If uniqueID is given, its
			// GUID must also match, which tells apart copies of the same mech.
			if (mechDef != null && string.Compare(mechID, mechDef.Description.Id) == 0)
			{
				if (!string.IsNullOrEmpty(uniqueID))
				{
					if (string.Compare(uniqueID, mechDef.GUID) == 0)
					{
						return mechDef;
					}
				}
				else
				{
					return mechDef;
				}
			}
		}
		return null;
	}

	private PilotDef GetPilotDef(string id)
	{
		if (availablePilots == null)
		{
			return null;
		}
		for (int i = 0; i < availablePilots.Count; i++)
		{
			if (availablePilots[i] != null && string.Compare(id, availablePilots[i].Description.Id) == 0)
			{
				return availablePilots[i];
			}
		}
		return null;
	}

	private List<LanceDef.Unit> GetUnitDefList(SpawnableUnit[] units)
	{
		List<LanceDef.Unit> list = new List<LanceDef.Unit>();
		// Null spawn entries are logged and skipped, so the result can be shorter than the input
		// array.
		for (int i = 0; i < units.Length; i++)
		{
			if (units[i] != null)
			{
				LanceDef.Unit item = new LanceDef.Unit
				{
					unitType = units[i].unitType,
					unitId = units[i].UnitId,
					pilotId = units[i].PilotId
				};
				list.Add(item);
			}
			else
			{
				Debug.LogError("Error: null entry in GetUnitDefList");
			}
		}
		return list;
	}
}
