/*
 * Runs a lance-building screen with a player lance list and an optional AI lance list, and turns
 * the finished lists into a LanceConfiguration. Initialize copies the mech and pilot pools and
 * puts a null entry at the front of each. It also picks a starting lance from the budget and fills
 * both LanceLists, wiring their slot clicks to this class's handlers. A click opens a left or
 * right selection panel through OpenDetailMenu or OpenDetailMenu_Pilot, which record the slot
 * being edited in activeSlot and activeList. OnDetailsAccepted writes the pick into that slot and
 * notifies the value callback, and OnDetailsCancelled then closes the panel and clears the shared
 * state. Complete collects the filled slots under the two team GUIDs.
 */
using System.Linq;
using ZENVORIA;
using System.Collections.Generic;
using BattleTech.Data;
using ZENVORIA.Logging;
using Localize;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_LC_Menu")]
    public class LanceConfigurator : UIModule
    {
        /// <summary>
        /// Shared by SetView, SetPlayerTeamGuid and Complete for warnings and errors.
        /// </summary>
        private static ILog logger = Logger.GetLogger("LanceConfigurator");

        /// <summary>
        /// The left selection panels serve playerList and the right ones serve enemyList;
        /// OpenDetailMenu and OpenDetailMenu_Pilot choose between them by comparing the target list
        /// with enemyList.
        /// </summary>
        [SerializeField]
        LanceList playerList;
        [SerializeField]
        LanceMechSelectionList mechSelectionListLeft;
        [SerializeField]
        LanceMechSelectionList mechSelectionListRight;
        [SerializeField]
        LanceMechWarriorSelectionList mechWarriorSelectionListLeft;
        [SerializeField]
        LanceMechWarriorSelectionList mechWarriorSelectionListRight;
        [SerializeField]
        GameObject occlusionBackground;
        [SerializeField]
        LanceList enemyList;

        [SerializeField]
        Image detailBackground;

        /// <summary>
        /// Copy of the clicked slot, moved over it while a selection panel is open; both of its
        /// cancel callbacks close the panel through DummySlotCancel.
        /// </summary>
        [SerializeField]
        LanceFullSlot selectedUnitDummy;

        /// <summary>
        /// These pools are copies made in Initialize, and AddNullEntries gives each a null first
        /// entry, so the caller's lists are never changed.
        /// </summary>
        List<MechDef> availableUnits;
        List<PilotDef> availablePilots;
        List<MechDef> availableUnitsEnemy;
        List<PilotDef> availablePilotsEnemy;

        /// <summary>
        /// Non-null only while a selection panel is open; the four slot handlers return early while
        /// it is set, so only one slot is edited at a time.
        /// </summary>
        LanceList activeList;

        /// <summary>
        /// Tells OnDetailsAccepted whether to write the pilot or the mech from the active panel
        /// into activeSlot.
        /// </summary>
        bool isSelectingPilot = false;

        LanceFullSlot activeSlot;

        /// <summary>
        /// Set when a panel opens and left in place by OnDetailsCancelled, so later cancels can
        /// still hide the same panels.
        /// </summary>
        LanceMechSelectionList activeMechSelectionList;
        LanceMechWarriorSelectionList activeMechWarriorSelectionList;

        string playerGUID;
        string enemyGUID;

        /// <summary>
        /// Budget from Initialize's maxValue; it is the cap given to the mech selection panel and
        /// chooses the bracket in DefaultLanceIndex.
        /// </summary>
        private int maxCBills = 0;
        public int MaxCBills => this.maxCBills;

        /// <summary>
        /// Index into the player lance list, in which the custom lance sits at index 0.
        /// </summary>
        private int defaultLanceIndex;
        public bool allowDuplicateMechs;
        
        public bool useUnevenLances;


        /// <summary>
        /// Looked up through the game singleton on every access rather than cached.
        /// </summary>
        public DataManager dataManager => ZENVORIA.LazySingletonBehavior<UnityGameInstance>.Instance.Game.DataManager;

        public override void OnAddedToHierarchy()
        {
            base.OnAddedToHierarchy();
            Debug.LogError("LC added");
        }

        /// <summary>
        /// Closes any open panel and hides every submenu before anything else, so a reused instance
        /// starts from a closed state. Player pools are copied here and then used by AddNullEntries
        /// without further null checks.
        /// </summary>
        public void Initialize(bool useMaxValues, bool useUnevenLances, bool allowDuplicateMechs, int maxValue, int maxUnits, LanceConfiguration lastLanceConfiguration,
            string playerGUID, List<MechDef> availableUnits, List<PilotDef> availablePilots, List<LanceDef> availableLances,
            string enemyGUID = null, List<MechDef> availableUnitsEnemy = null, List<PilotDef> availablePilotsEnemy = null, List<LanceDef> availableLancesEnemy = null)
        {
            OnDetailsCancelled();
            HideAllSubmenus();

            BattleTech.Data.LoadRequest loadRequest = this.dataManager.CreateLoadRequest(null);
            loadRequest.AddBlindLoadRequest(BattleTechResourceType.Sprite, "random_mech_portrait");
            loadRequest.AddBlindLoadRequest(BattleTechResourceType.Sprite, "random_pilot");
            loadRequest.ProcessRequests(10U);

            SetState(UIState.Enabled);

            // A null or empty GUID keeps the previous playerGUID, such as one set earlier by
            // SetPlayerTeamGuid.
            if (!string.IsNullOrEmpty(playerGUID))
            {
                this.playerGUID = playerGUID;
            }

            this.useUnevenLances = useUnevenLances;
            this.allowDuplicateMechs = allowDuplicateMechs;

            // Unlike playerGUID, enemyGUID is overwritten even when null.
            this.enemyGUID = enemyGUID;

            // Copying lets AddNullEntries insert into the pool without touching the caller's list.
            if (availableUnits != null)
            {
                this.availableUnits = new List<MechDef>(availableUnits);
            }
            else
            {
                this.availableUnits = null;
            }

            if (availableUnitsEnemy != null)
            {
                this.availableUnitsEnemy = new List<MechDef>(availableUnitsEnemy);
            }
            else
            {
                this.availableUnitsEnemy = null;
            }

            if (availablePilots != null)
            {
                this.availablePilots = new List<PilotDef>(availablePilots);
            }
            else
            {
                this.availablePilots = null;
            }

            if (availablePilotsEnemy != null)
            {
                this.availablePilotsEnemy = new List<PilotDef>(availablePilotsEnemy);
            }
            else
            {
                this.availablePilotsEnemy = null;
            }

            AddNullEntries();

            this.maxCBills = maxValue;

            // The custom lance is put at index 0, so catalog lances start at 1; DefaultLanceIndex
            // starts its scan at 1 for this reason.
            List<LanceDef> lances = new List<LanceDef>(availableLances);
            lances.Insert(0, playerList.CustomLance);
            this.defaultLanceIndex = this.DefaultLanceIndex(maxValue, lances);

            // A previous configuration counts for the player only when it holds units under this
            // key. In that case the default index moves up by one and the selection is forced to
            // 1.
            bool lastConfigExists = lastLanceConfiguration == null ? false : lastLanceConfiguration.LanceCount("bf40fd39-ccf9-47c4-94a6-061809681140") > 0;
            if (lastConfigExists)
            {
                this.defaultLanceIndex += 1;
            }
            // Without a previous configuration, the budget default is used unless the player list
            // is currently on index 0, the custom lance, which is kept. For example, a default of
            // 3 with the current index at 2 selects 3.
            int selectedIndex = this.defaultLanceIndex;
            if (playerList.curLanceIndex == 0)
            {
                selectedIndex = 0;
            }

            if (lastConfigExists)
            {
                selectedIndex = 1;
            }

            LockMenu(false, true);
            playerList.Init(this, "Player Lance", lastConfigExists ? lastLanceConfiguration : null, lances, this.availableUnits, this.availablePilots, maxUnits, true,
                this.OnPlayerMechSelected, this.OnPlayerPilotSelected, useMaxValues, maxValue, selectedIndex);

            // The enemy list gets the custom lance at 0 and RANDOM_LANCE at 1, so catalog lances
            // sit one slot further along than in the player list. That is why the selection is
            // defaultLanceIndex + 1; for example, 3 becomes 4.
            if (availableUnitsEnemy != null)
            {
                List<LanceDef> enemyLances = new List<LanceDef>(availableLancesEnemy);
                
                enemyLances.Insert(0, LanceList.RANDOM_LANCE);
                enemyLances.Insert(0, enemyList.CustomLance);

                selectedIndex = this.defaultLanceIndex + 1;
                // A current choice of custom (0) or random (1) is kept across re-initialization.
                if (enemyList.curLanceIndex == 0)
                {
                    selectedIndex = 0;
                }
                if (enemyList.curLanceIndex == 1)
                {
                    selectedIndex = 1;
                }

                // A previous enemy configuration selects index 2, the first entry after custom and
                // random.
                bool lastEnemyConfigExists = lastLanceConfiguration == null ? false : lastLanceConfiguration.LanceCount("757173dd-b4e1-4bb5-9bee-d78e623cc867") > 0;
                if (lastEnemyConfigExists)
                {
                    selectedIndex = 2;
                }

                this.enemyList.Init(this, "AI Lance", lastEnemyConfigExists ? lastLanceConfiguration : null, enemyLances, this.availableUnitsEnemy, this.availablePilotsEnemy, maxUnits, false,
                    this.OnEnemyMechSelected, this.OnEnemyPilotSelected, useMaxValues, maxValue, selectedIndex);
            }
            else
            {
                // Without an enemy pool the AI list is hidden; Valid checks activeSelf, so a
                // hidden list never blocks completion.
                this.enemyList.gameObject.SetActive(false);
            }

            mechSelectionListLeft.Show(false);
            mechWarriorSelectionListLeft.Show(false);
            mechSelectionListRight.Show(false);
            mechWarriorSelectionListRight.Show(false);
        }

        /// <summary>
        /// Puts null at the front of each pool unless it is already there, so repeated calls add
        /// only one. For example, [A, B] becomes [null, A, B], [null, A] stays as it is, and an
        /// empty list becomes [null]. Enemy pools are skipped when null.
        /// </summary>
        void AddNullEntries()
        {
            if (availableUnits.Count < 1 || availableUnits[0] != null)
            {
                availableUnits.Insert(0, null);
            }

            if (availableUnitsEnemy != null)
            {
                if (availableUnitsEnemy.Count < 1 || availableUnitsEnemy[0] != null)
                {
                    availableUnitsEnemy.Insert(0, null);
                }
            }

            if (availablePilots.Count < 1 || availablePilots[0] != null)
            {
                availablePilots.Insert(0, null);
            }

            if (availablePilotsEnemy != null)
            {
                if (availablePilotsEnemy.Count < 1 || availablePilotsEnemy[0] != null)
                {
                    availablePilotsEnemy.Insert(0, null);
                }
            }
        }

        /// <summary>
        /// Closes any open panel before the two lists reset themselves for pooling.
        /// </summary>
        public override void OnPooled()
        {
            base.OnPooled();
            OnDetailsCancelled();
            playerList.OnPooled();
            enemyList.OnPooled();
        }

        UnityAction valueChangeCB;
        /// <summary>
        /// The callback runs at once on registration, so the listener sees the current state
        /// straight away; passing null stops notifications.
        /// </summary>
        public void SetValueChangeCallback(UnityAction cb)
        {
            valueChangeCB = cb;
            if (valueChangeCB != null)
                valueChangeCB();
        }

        /// <summary>
        /// The enemy list is checked only while its GameObject is active.
        /// </summary>
        public bool Valid()
        {
            var returnBool = playerList.Valid();
            if (enemyList.gameObject.activeSelf)
            {
                returnBool &= enemyList.Valid();
            }
            return returnBool;
        }

        /// <summary>
        /// Logs a warning for each lance key that matches neither stored team GUID.
        /// </summary>
        public void SetView(LanceConfiguration configuration)
        {
            foreach(var lance in configuration.Lances)
            {
                if(lance.Key != playerGUID && lance.Key != enemyGUID)
                {
                    logger.LogWarning($"Untracked lance GUID in SetView configuration {lance.Key}");
                }
            }
        }

        /// <summary>
        /// An empty GUID is logged as an error but is still assigned.
        /// </summary>
        public void SetPlayerTeamGuid(string guid)
        {
            if (string.IsNullOrEmpty(guid))
            {
                logger.LogError("Attempted to set an invalid player team GUID.");
            }

            this.playerGUID = guid;
        }

        /// <summary>
        /// Returns null when either visible list is invalid. Only initialized slots are added, and
        /// enemy slots are added only when an enemy pool was given, under enemyGUID.
        /// </summary>
        public LanceConfiguration Complete()
        {
            if (!Valid())
            {
                logger.LogError("Attempting to get an invalid configuration");
                return null;
            }

            LanceConfiguration config = new LanceConfiguration();

            foreach (LanceFullSlot slot in playerList.Mechs)
            {
                if (slot.initialized)
                {
                    config.AddUnit(playerGUID, slot.Mech, slot.Pilot);
                }
            }
            if (availableUnitsEnemy != null)
            {
                foreach (LanceFullSlot slot in enemyList.Mechs)
                {
                    if (slot.initialized)
                    {
                        config.AddUnit(enemyGUID, slot.Mech, slot.Pilot);
                    }
                }
            }

            return config;
        }

        /// <summary>
        /// Locks both lists and records the slot and list being edited. GetLanceValues is called
        /// first so that curLanceValue is current before it is read and passed to the panel
        /// together with maxCBills.
        /// </summary>
        void OpenDetailMenu(LanceList targetList, LanceFullSlot slot, List<MechDef> mechs)
        {
            this.LockMenu(true, true);
            this.activeSlot = slot;
            this.activeList = targetList;
            this.isSelectingPilot = false;
            targetList.GetLanceValues();

            int value = targetList.curLanceValue;

            if (targetList == enemyList)
            {
                activeMechSelectionList = mechSelectionListRight;
                activeMechWarriorSelectionList = mechWarriorSelectionListRight;
            }
            else
            {
                activeMechSelectionList = mechSelectionListLeft;
                activeMechWarriorSelectionList = mechWarriorSelectionListLeft;
            }

            // The dummy is placed over the clicked slot and set up with that slot's mech and
            // pilot.
            selectedUnitDummy.gameObject.SetActive(true);
            selectedUnitDummy.transform.position = activeSlot.transform.position;
            selectedUnitDummy.Init(activeSlot.Mech, activeSlot.Pilot, this, int.MaxValue, true, false, this.DummySlotCancel, this.DummySlotCancel);
            selectedUnitDummy.initialized = false;

            activeMechSelectionList.Show(true);
            activeMechSelectionList.Init(this, mechs, slot.Mech, value, this.maxCBills, OnDetailsAccepted, OnDetailsCancelled);
            // The module stays Disabled while the panel is open; it is set back to Enabled only in
            // Initialize.
            this.SetState(UIState.Disabled);

            PlayAudioEvent(AudioEventList_ui.ui_mp_go_to_mech_select);
        }

        /// <summary>
        /// Pilot version of OpenDetailMenu. The candidates come from
        /// targetList.GetAvailablePilots(), and isSelectingPilot is set so that accepting writes a
        /// pilot.
        /// </summary>
        void OpenDetailMenu_Pilot(LanceList targetList, LanceFullSlot slot, List<PilotDef> pilots)
        {
            this.LockMenu(true, true);
            this.activeSlot = slot;
            this.activeList = targetList;
            this.isSelectingPilot = true;

            if (targetList == enemyList)
            {
                activeMechSelectionList = mechSelectionListRight;
                activeMechWarriorSelectionList = mechWarriorSelectionListRight;
            }
            else
            {
                activeMechSelectionList = mechSelectionListLeft;
                activeMechWarriorSelectionList = mechWarriorSelectionListLeft;
            }

            selectedUnitDummy.gameObject.SetActive(true);
            selectedUnitDummy.transform.position = activeSlot.transform.position;
            selectedUnitDummy.Init(activeSlot.Mech, activeSlot.Pilot, this, int.MaxValue, false, true, this.DummySlotCancel, this.DummySlotCancel);
            selectedUnitDummy.initialized = false;

            activeMechWarriorSelectionList.Show(true);
            activeMechWarriorSelectionList.Init(this, targetList.GetAvailablePilots(), activeSlot.Pilot, OnDetailsAccepted, OnDetailsCancelled);
            this.SetState(UIState.Disabled);

            PlayAudioEvent(AudioEventList_ui.ui_mp_go_to_mech_select);
        }

        /// <summary>
        /// Each slot handler ignores clicks while another panel is open, then opens the matching
        /// panel with that side's pool.
        /// </summary>
        void OnPlayerMechSelected(LanceFullSlot mech, LanceList list)
        {
            if (this.activeList != null)
                return;
            OpenDetailMenu(list, mech, availableUnits);
        }

        void OnEnemyMechSelected(LanceFullSlot mech, LanceList list)
        {
            if (this.activeList != null)
                return;
            OpenDetailMenu(list, mech, availableUnitsEnemy);
        }

        void OnPlayerPilotSelected(LanceFullSlot mech, LanceList list)
        {
            if (this.activeList != null)
                return;
            OpenDetailMenu_Pilot(list, mech, availablePilots);
        }

        void OnEnemyPilotSelected(LanceFullSlot mech, LanceList list)
        {
            if (this.activeList != null)
                return;
            OpenDetailMenu_Pilot(list, mech, availablePilotsEnemy);
        }

        /// <summary>
        /// Any cancel on the dummy slot closes the whole panel.
        /// </summary>
        void DummySlotCancel(LanceFullSlot mech)
        {
            this.OnDetailsCancelled();
        }

        /// <summary>
        /// Marks the edited list's defaultLanceChanged, then writes the chosen pilot or mech into
        /// activeSlot.
        /// </summary>
        void OnDetailsAccepted()
        {
            if (activeList == playerList)
            {
                this.playerList.defaultLanceChanged = true;
            }
            else if (activeList == enemyList)
            {
                this.enemyList.defaultLanceChanged = true;
            }
            
            if (isSelectingPilot)
                activeSlot.SetPilot(activeMechWarriorSelectionList.Pilot.Pilot);
            else
                activeSlot.SetMech(this.activeMechSelectionList.Mech.Mech, int.MaxValue);

            // Recomputes the lance value after the change.
            bool valuesValid = this.activeList.GetLanceValues();
            if (valuesValid)
            {
                PlayAudioEvent(AudioEventList_ui.ui_mp_select_mech_value_ok);
            }
            else
            {
                PlayAudioEvent(AudioEventList_ui.ui_mp_select_mech_value_ok);
            }

            // Refreshes the custom lance and notifies the listener. OnDetailsCancelled must come
            // last because it nulls activeList and activeSlot, which the steps above use.
            activeList.RefreshCustomLance(true);
            OnValueChanged();
            OnDetailsCancelled();
        }

        /// <summary>
        /// Locks or unlocks both lists; the occlusion background follows the lock state only when
        /// useOcclusionBackground is true.
        /// </summary>
        public void LockMenu(bool setLocked, bool useOcclusionBackground = false)
        {
            this.playerList.SetLocked(setLocked);
            this.enemyList.SetLocked(setLocked);

            if (useOcclusionBackground)
            {
                this.occlusionBackground.SetActive(setLocked);
            }
        }

        /// <summary>
        /// Unlocks the lists, clears the list selection and drops the active slot and list. The
        /// null checks on the panel fields cover calls made before any panel was ever opened, such
        /// as from Initialize or OnPooled.
        /// </summary>
        public void OnDetailsCancelled()
        {
            this.LockMenu(false, true);
            if ((bool)this.activeList)
            {
                this.activeList.SetSelected(null);
            }
            this.activeSlot = null;
            this.activeList = null;
            this.detailBackground.gameObject.SetActive(false);
            this.selectedUnitDummy.gameObject.SetActive(false);

            // ShowMechDetails(null) runs while activeMechSelectionList is set, so the detail view
            // of the closing panel is hidden too.
            if (this.activeMechSelectionList != null)
            {
                this.activeMechSelectionList.Show(false);
                this.ShowMechDetails(null);
            }

            if (this.activeMechWarriorSelectionList != null)
            {
                this.activeMechWarriorSelectionList.Show(false);
                this.ShowPilotDetails(null);
            }
        }

        public void OnValueChanged()
        {
            if (valueChangeCB != null)
                valueChangeCB();
        }

        /// <summary>
        /// A null mech hides the detail view; any other mech shows it and fills it. Acts on
        /// activeMechSelectionList, so a panel must have been opened at least once.
        /// </summary>
        public void ShowMechDetails(MechDef mechDef)
        {
            this.activeMechSelectionList.mechDetails.gameObject.SetActive(mechDef != null);
            if (mechDef != null)
                this.activeMechSelectionList.mechDetails.Init(mechDef, this.dataManager);
        }

        /// <summary>
        /// Same pattern as ShowMechDetails, for the active pilot panel.
        /// </summary>
        public void ShowPilotDetails(PilotDef pilotDef)
        {
            this.activeMechWarriorSelectionList.mechWarriorDetails.gameObject.SetActive(pilotDef != null);
            if (pilotDef != null)
                this.activeMechWarriorSelectionList.mechWarriorDetails.Init(pilotDef, this.dataManager);
        }

        /// <summary>
        /// Hides all four panels and their detail views whatever panel is active. Initialize uses
        /// it because panel fields can be unset on first use.
        /// </summary>
        private void HideAllSubmenus()
        {
            this.mechSelectionListLeft.Show(false);
            this.mechSelectionListLeft.mechDetails.gameObject.SetActive(false);

            this.mechSelectionListRight.Show(false);
            this.mechSelectionListRight.mechDetails.gameObject.SetActive(false);

            this.mechWarriorSelectionListLeft.Show(false);
            this.mechWarriorSelectionListLeft.mechWarriorDetails.gameObject.SetActive(false);

            this.mechWarriorSelectionListRight.Show(false);
            this.mechWarriorSelectionListRight.mechWarriorDetails.gameObject.SetActive(false);
        }

        /// <summary>
        /// Scans from index 1, skipping the custom lance, and returns the first lance tagged for
        /// the budget's bracket: 15000000 low, 20000000 med, 25000000 high. For example, budget
        /// 20000000 with [custom, A(low), B(med)] returns 2. Any other budget, or no tagged match,
        /// gives 1.
        /// </summary>
        private int DefaultLanceIndex(int maxCBills, List<LanceDef> lances)
        {
            for (int i = 1; i < lances.Count; i++)
            {
                switch (maxCBills)
                {
                    case 15000000:
                        if (lances[i].LanceTags.Contains("lance_bracket_low"))
                        {
                            return i;
                        }
                        break;
                    case 20000000:
                        if (lances[i].LanceTags.Contains("lance_bracket_med"))
                        {
                            return i;
                        }
                        break;
                    case 25000000:
                        if (lances[i].LanceTags.Contains("lance_bracket_high"))
                        {
                            return i;
                        }
                        break;
                }
            }
            return 1;
        }

        /// <summary>
        /// Uses the same budget-to-tag mapping for a single lance. A null lance or null tags give
        /// false, as does any budget outside the three values. For example, 25000000 with a high
        /// tag gives true.
        /// </summary>
        public bool LanceWithinBracket(LanceDef lance, int maxCBills)
        {
            if (lance == null || lance.LanceTags == null)
            {
                return false;
            }

            switch (maxCBills)
            {
                case 15000000:
                    if (lance.LanceTags.Contains("lance_bracket_low"))
                    {
                        return true;
                    }
                    break;
                case 20000000:
                    if (lance.LanceTags.Contains("lance_bracket_med"))
                    {
                        return true;
                    }
                    break;
                case 25000000:
                    if (lance.LanceTags.Contains("lance_bracket_high"))
                    {
                        return true;
                    }
                    break;
            }
            return false;
        }
    }
}
