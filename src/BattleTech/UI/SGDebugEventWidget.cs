/*
 * Drives a debug panel for the sim game, where the operator picks an operation, then a scope, a
 * target and an event. The panel can then show a target's stats and tags, edit them, add funds,
 * mechs or pilot experience, or force an event. Every dropdown except the mech list starts with a
 * placeholder entry, so stored indices are the dropdown value minus one, and -1 means nothing is
 * picked. Each selection handler records its choice and calls Reset with the phase reached, which
 * shows or hides later controls. Submit and the Plus/Minus/Set buttons then act on the tags and
 * stats that GetStatAndTags returns for the current scope and target.
 */
using BattleTech.Data;
using BattleTech.UI.TMProWrapper;
using ZENVORIA.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_SIM_DebugEvent")]
    public class SGDebugEventWidget : UIModule
    {
        /// <summary>
        /// Operations offered in the type dropdown; OnAddedToHierarchy lists every value except All
        /// in value order after a placeholder, so an operation's dropdown position is its value
        /// plus one.
        /// </summary>
        public enum DebugType
        {
            /// <summary>
            /// Sentinel for "no operation chosen"; it is skipped when the dropdown is built and
            /// restored by a full Reset.
            /// </summary>
            All = -1,
            Insert_Event = 0,
            Update_Tags,
            Update_Stats,
            Add_Mech,
            Add_Funds,
            Add_Pilot_Exp,
        }

        /// <summary>
        /// Selection stages in the order they are made; Reset compares phases with &lt;= and &gt;=,
        /// so the declared order decides which controls stay visible.
        /// </summary>
        private enum Phase
        {
            None = -1,
            Set_Type,
            Set_Scope,
            Set_Target,
            Set_Event
        }

        [UnityEngine.SerializeField] private LocalizableText header;

        [UnityEngine.SerializeField] private LocalizableText typeHeader;
        [UnityEngine.SerializeField] private ZENVORIA_Dropdown typeEvent;

        [UnityEngine.SerializeField] private LocalizableText scopeHeader;
        [UnityEngine.SerializeField] private ZENVORIA_Dropdown scopeDropdown;

        [UnityEngine.SerializeField] private LocalizableText targetHeader;
        [UnityEngine.SerializeField] private ZENVORIA_Dropdown targetDropdown;

        [UnityEngine.SerializeField] private LocalizableText eventHeader;
        [UnityEngine.SerializeField] private ZENVORIA_Dropdown eventDropdown;

        [UnityEngine.SerializeField] private LocalizableText tagInputHeader;
        [UnityEngine.SerializeField] private ZENVORIA_InputField tagInputField;

        [UnityEngine.SerializeField] private LocalizableText numericHeader;
        [UnityEngine.SerializeField] private ZENVORIA_InputField numericInputField;
        [UnityEngine.SerializeField] private Button plusButton;
        [UnityEngine.SerializeField] private Button minusButton;
        [UnityEngine.SerializeField] private Button setButton;

        [UnityEngine.SerializeField] private LocalizableText cancelHeader;
        [UnityEngine.SerializeField] private HBSDOTweenButton cancelButton;

        [UnityEngine.SerializeField] private LocalizableText submitHeader;
        [UnityEngine.SerializeField] private HBSDOTweenButton submitButton;

        [UnityEngine.SerializeField] private Image leftBG;
        [UnityEngine.SerializeField] private Image rightBG;

        /// <summary>
        /// Output columns for stat and tag text; PopulateTargetData writes to entries 0, 1 and 2,
        /// and Reset blanks rightText at every index of leftText, so both lists need at least that
        /// many entries.
        /// </summary>
        [UnityEngine.SerializeField] private List<LocalizableText> leftText;
        [UnityEngine.SerializeField] private List<LocalizableText> rightText;

        /// <summary>
        /// Outcome labels; Reset hides both, Submit shows one after each attempt.
        /// </summary>
        [UnityEngine.SerializeField] private LocalizableText successText;
        [UnityEngine.SerializeField] private LocalizableText failureText;

        /// <summary>
        /// Number of stat lines written to the first stats column before the rest move to the
        /// second.
        /// </summary>
        private const int MAX_STATS_PER_COLUMN = 40;

        /// <summary>
        /// Counts successes since the submit button was last set up, so repeated submits show a
        /// running tally.
        /// </summary>
        private int successCount = 0;

        private SimGameState Sim;

        /// <summary>
        /// Mech definitions in the same sorted order as the Add_Mech target dropdown, which has no
        /// placeholder, so the dropdown value indexes this list directly.
        /// </summary>
        List<MechDef> allMechs = new List<MechDef>();

        DebugType curType = DebugType.All;

        bool scopeSet = false;
        /// <summary>
        /// Index into activeMechs or activePilots, or -1 when no target is picked; targetSet
        /// records whether the target step is complete, which static scopes also set.
        /// </summary>
        int targetIdx = -1;
        bool targetSet = false;
        /// <summary>
        /// Index into events, one less than the event dropdown value; -1 while the placeholder is
        /// shown.
        /// </summary>
        int eventIdx = -1;

        /// <summary>
        /// Filled by InitTargetAndEvents for the chosen scope and set to null for the others; their
        /// order matches the target and event dropdown entries after the placeholder.
        /// </summary>
        List<MechDef> activeMechs;
        List<Pilot> activePilots;
        List<SimGameEventDef> events;
        /// <summary>
        /// Scope list behind the scope dropdown; scopeIdx is the dropdown value minus one.
        /// </summary>
        EventScope[] activeScopeList;
        int scopeIdx;

        /// <summary>
        /// Scopes offered for stat and tag editing; InitializeStats and InitializeTags append
        /// Flashpoint while a flashpoint is active, giving six entries instead of five.
        /// </summary>
        private readonly EventScope[] globalScopeParams = new EventScope[]
        {
            EventScope.Company, EventScope.Mech, EventScope.MechWarrior, EventScope.StarSystem, EventScope.Commander
        };

        /// <summary>
        /// Scopes offered when inserting an event.
        /// </summary>
        private readonly EventScope[] eventScopeParams = new EventScope[]
        {
            EventScope.Company, EventScope.MechWarrior
        };

        /// <summary>
        /// Scope for the current scope index; with no list yet it returns RandomMech, which
        /// GetStatAndTags rejects with an exception.
        /// </summary>
        private EventScope curScope
        {

            get

            {
                if (activeScopeList == null)
                {
                    return EventScope.RandomMech;
                }

                // An out-of-range index is logged and forced back to 0, so the getter can change
                // scopeIdx as a side effect.
                if (scopeIdx < 0 || scopeIdx >= activeScopeList.Length)
                {
                    Debug.LogError("Bad state identified, returning to scope index 0");
                    scopeIdx = 0;
                }
                    
                return activeScopeList[scopeIdx];
            }

        }

        /// <summary>
        /// Turns off auto-localization on the output texts, since they receive raw stat and tag
        /// dumps. It then fills the operation dropdown and binds each dropdown to its handler.
        /// </summary>
        public override void OnAddedToHierarchy()
        {
            foreach (var t in leftText)
            {
                t.SetAutoLocalize(false);
            }

            foreach (var t in rightText)
            {
                t.SetAutoLocalize(false);
            }
            typeEvent.ClearOptions();
            List<string> types = new List<string>();
            types.Add("<Select Operation>");

            // Enum.GetValues returns values sorted by number, so All (-1) comes first and is
            // skipped; the entries then run Insert Event, Update Tags and so on, matching
            // OnTypeSelected's i - 1 cast.
            foreach (DebugType type in Enum.GetValues(typeof(DebugType)))
            {
                if (type != DebugType.All)
                {
                    types.Add(type.ToString().Replace('_',' '));
                }
            }
            
            typeEvent.AddOptions(types);
            // Removing old listeners first keeps each handler bound once if the module is added to
            // the hierarchy again.
            typeEvent.onValueChanged.RemoveAllListeners();
            typeEvent.onValueChanged.AddListener(OnTypeSelected);

            scopeDropdown.onValueChanged.RemoveAllListeners();
            scopeDropdown.onValueChanged.AddListener(OnScopeSelected);

            targetDropdown.onValueChanged.RemoveAllListeners();
            targetDropdown.onValueChanged.AddListener(OnTargetSelected);

            eventDropdown.onValueChanged.RemoveAllListeners();
            eventDropdown.onValueChanged.AddListener(OnEventDropdown);

            submitHeader.SetText("Submit");
            cancelHeader.SetText("Close");
            base.OnAddedToHierarchy();
        }

        /// <summary>
        /// Keeps the sim state, registers this widget with it and starts hidden until Show is
        /// called.
        /// </summary>
        public void Init(SimGameState simGame)
        {
            Sim = simGame;
            simGame.SetDebugWidget(this);
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Opens the panel with no operation selected and a full Reset, so every later control
        /// starts hidden.
        /// </summary>
        public void Show()
        {
            gameObject.SetActive(true);
            curType = DebugType.All;
            typeEvent.value = 0;
            Reset();
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Shows or hides each control from the phase reached and the current selections.
        /// Phase.None also clears the operation. Phases up to Set_Target clear targetSet, and the
        /// target dropdown is shown only for Mech and MechWarrior scopes. Event, input and submit
        /// controls need scopeSet, and input and submit also need targetSet. For example,
        /// Reset(Phase.Set_Event) with scope Company, type Update_Stats and targetSet true shows
        /// the scope controls and the tag and numeric inputs but hides the target dropdown.
        /// </summary>
        private void Reset(Phase phase = Phase.None)
        {
            if (phase == Phase.None)
            {
                //full reset
                curType = DebugType.All;
            }
            // Scope is read before SetScope runs, because hiding the scope clears scopeSet.
            EventScope currentScope = this.curScope;
            SetScope(phase >= Phase.Set_Scope);

            //if already set, don't clear
            if (phase <= Phase.Set_Target)
            {
                targetSet = false;
            }

            // Phases before Set_Event reset the event choice to the placeholder. Tag and stat
            // input is shown only for Update_Tags and Update_Stats, with the numeric field only
            // for stats. The submit button is shown only for Insert_Event with a real event
            // picked.
            SetTarget(phase >= Phase.Set_Target && (currentScope == EventScope.MechWarrior || currentScope == EventScope.Mech));
            
            //reset event by default
            SetEvent(curType == DebugType.Insert_Event && phase >= Phase.Set_Event && scopeSet);
            
            //reset values by default
            SetInput(scopeSet && targetSet && (curType == DebugType.Update_Stats || curType == DebugType.Update_Tags),
                curType == DebugType.Update_Stats);

            SetSubmitButton(scopeSet && targetSet && curType == DebugType.Insert_Event && eventDropdown.value > 0);
            
            //set all text blank
            for (int i = 0; i < leftText.Count; i++)
            {
                leftText[i].SetText("");
                rightText[i].SetText("");
            }

            failureText.gameObject.SetActive(false);
            successText.gameObject.SetActive(false);
        }


        /// <summary>
        /// Showing the scope controls leaves scopeSet unchanged; only hiding them clears it.
        /// </summary>
        private void SetScope(bool active)
        {
            scopeHeader.gameObject.SetActive(active);
            scopeDropdown.gameObject.SetActive(active);

            if (!active)
            {
                scopeSet = active;
            }
        }

        private void SetTarget(bool active)
        {
            targetHeader.gameObject.SetActive(active);
            targetDropdown.gameObject.SetActive(active);
        }

        /// <summary>
        /// Hiding the event controls also returns the event choice to the placeholder, so a hidden
        /// dropdown never keeps a selection.
        /// </summary>
        private void SetEvent(bool active)
        {
            eventHeader.gameObject.SetActive(active);
            eventDropdown.gameObject.SetActive(active);
            if (!active)
            {
                //the event dropdown is actually off by 1, use -1 to reference 0 (default index)
                eventIdx = -1;
                eventDropdown.value = 0;
            }
        }

        /// <summary>
        /// Plus and Minus appear whenever input is active, because tags use them too; the numeric
        /// field and Set only appear for stats. Both fields are always cleared, which is why
        /// ModifyStat and ModifyTag restore the text afterwards.
        /// </summary>
        private void SetInput(bool active, bool needNumbers = false)
        {
            tagInputHeader.gameObject.SetActive(active);
            tagInputField.gameObject.SetActive(active);

            numericHeader.gameObject.SetActive(active & needNumbers);
            numericInputField.gameObject.SetActive(active & needNumbers);
            plusButton.gameObject.SetActive(active);
            minusButton.gameObject.SetActive(active);
            setButton.gameObject.SetActive(active & needNumbers);

            tagInputField.SetText("");
            numericInputField.SetText("");
        }
        /// <summary>
        /// Each time the button is set up, the success tally restarts.
        /// </summary>
        private void SetSubmitButton(bool isOn)
        {
            successCount = 0;
            submitButton.gameObject.SetActive(isOn);
        }

        /// <summary>
        /// Picking the placeholder again puts the previous operation back, if there was one.
        /// Otherwise the index is mapped back to an operation, e.g. dropdown 3 gives (DebugType)2,
        /// Update_Stats. That operation's controls are then built, and choosing the current
        /// operation again does nothing.
        /// </summary>
        private void OnTypeSelected(int i)
        {
            //first selection is "select operation"
            if (i == 0)
            {
                if (curType != DebugType.All)
                {
                    //reset the selection if there was a selection
                    typeEvent.value = (int)curType + 1;
                }
                return;
            }

            DebugType selectedType = (DebugType)(i - 1);

            if (selectedType == curType)
            {
                return;
            }

            curType = selectedType;

            switch (curType)
            {
                case DebugType.Insert_Event:
                    InitializeEvents();
                    break;
                case DebugType.Update_Stats:
                    InitializeStats();
                    break;
                case DebugType.Update_Tags:
                    InitializeTags();
                    break;
                case DebugType.Add_Funds:
                    InitializeAddFunds();
                    break;
                case DebugType.Add_Mech:
                    InitializeMechAdd();
                    break;
                case DebugType.Add_Pilot_Exp:
                    InitializeAddExp();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Index 0 is the placeholder, and picking it restores the earlier scope if one was set.
        /// Otherwise the handler records the scope and rebuilds the target and event lists.
        /// Company, StarSystem, Commander and Flashpoint have a single implied target, so the
        /// target step is marked complete and the data is shown at once. Mech and MechWarrior reset
        /// the target choice and wait for a pick.
        /// </summary>
        private void OnScopeSelected(int i)
        {
            //the first selection is "<Select Scope>"
            if (i == 0)
            {
                if (scopeSet)
                {
                    //reset selection if there was one
                    scopeDropdown.value = this.scopeIdx + 1;
                }
                return;
            }

            scopeIdx = i - 1;
            scopeSet = true;

            // Must run after scopeIdx is set, since it reads curScope to decide which lists to
            // build.
            InitTargetAndEvents();

            //automatically set target and event for static types
            if (this.curScope == EventScope.Company
                || this.curScope == EventScope.StarSystem
                || this.curScope == EventScope.Commander
                || this.curScope == EventScope.Flashpoint
                )
            {
                // Marking the target as set before Reset lets Reset(Phase.Set_Event) show the
                // input and event controls.
                targetSet = true;
                eventIdx = -1;
                eventDropdown.value = 0;
                Reset(Phase.Set_Event);
                PopulateTargetData();
            }
            else
            {
                //reset target
                targetIdx = -1;
                targetDropdown.value = 0;
                Reset(Phase.Set_Target);
            }
        }

        /// <summary>
        /// For Add_Mech, Add_Funds and Add_Pilot_Exp the target dropdown is read only by Submit, so
        /// a pick needs no handling here.
        /// </summary>
        private void OnTargetSelected(int i)
        {
            //this is not reset or selectable (company)
            if (curType == DebugType.Add_Mech || curType == DebugType.Add_Funds || curType == DebugType.Add_Pilot_Exp)
            {
                return;
            }
            //the first selection is "<Select Target>"
            if (i == 0)
            {
                // Placeholder picked: the earlier target is put back if there was one.
                if (targetIdx >= 0)
                {
                    //reset selection if there was one
                    targetDropdown.value = targetIdx + 1;
                }
                return;
            }

            // A new target clears any event choice before the display is rebuilt, because event
            // eligibility is checked against the target.
            targetIdx = i - 1;
            targetSet = true;
            
            //reset any selected event
            eventIdx = -1;
            eventDropdown.value = 0;
            Reset(Phase.Set_Event);
            PopulateTargetData();
        }

        /// <summary>
        /// Placeholder picked: the earlier event is put back if one was chosen; otherwise the event
        /// index is recorded and the display refreshed.
        /// </summary>
        private void OnEventDropdown(int i)
        {
            //the first selection is "<Select Event>"
            if (i == 0)
            {
                if (eventIdx >= 0)
                {
                    //reset selection if there was one
                    eventDropdown.value = eventIdx + 1;
                }
                return;
            }

            eventIdx = i - 1;
            Reset(Phase.Set_Event);
            PopulateTargetData();
        }

        /// <summary>
        /// Dispatches the panel's named buttons. Plus and Minus edit a stat or a tag depending on
        /// the operation; Set only applies to stats. The name typed in the tag field is the stat or
        /// tag to change.
        /// </summary>
        public override void ReceiveButtonPress(string button)
        {
            if (button == "Cancel")
            {
                Hide();
                // Closing the panel in debug mode also asks the sim to update milestones after any
                // edits made here.
                if (Sim.DebugMode)
                    Sim.UpdateMilestones();
            }
            else if (button == "Submit")
            {
                Submit();
            }
            else if(button == "Plus")
            {
                if (curType == DebugType.Update_Stats)
                {
                    ModifyStat(GetInputField(), StatCollection.StatOperation.Float_Add);
                }
                else if (curType == DebugType.Update_Tags)
                {
                    ModifyTag(GetInputField(), StatCollection.StatOperation.Float_Add);
                }
            }
            else if (button == "Minus")
            {
                if (curType == DebugType.Update_Stats)
                {
                    ModifyStat(GetInputField(), StatCollection.StatOperation.Float_Subtract);
                }
                else if (curType == DebugType.Update_Tags)
                {
                    ModifyTag(GetInputField(), StatCollection.StatOperation.Float_Subtract);
                }
            }
            else if (button == "Set")
            {
                if (curType == DebugType.Update_Stats)
                {
                    ModifyStat(GetInputField(), StatCollection.StatOperation.Set);
                }
            }

            base.ReceiveButtonPress(button);
        }

        /// <summary>
        /// Event insertion only offers Company and MechWarrior scopes.
        /// </summary>
        private void InitializeEvents()
        {
            SetScopeOptions(this.eventScopeParams);
        }

        private void InitializeStats()
        {
            if (Sim.ActiveFlashpoint != null)
            {
                // Copies the global list into a new array one longer so the shared field is not
                // changed, then appends Flashpoint.
                var arr = new EventScope[globalScopeParams.Length + 1];
                globalScopeParams.CopyTo(arr, 0);
                arr[globalScopeParams.Length] = EventScope.Flashpoint;
                SetScopeOptions(arr);
                return;
            }
            SetScopeOptions(this.globalScopeParams);
        }
        private void InitializeTags()
        {
            if (Sim.ActiveFlashpoint != null)
            {
                var arr = new EventScope[globalScopeParams.Length + 1];
                globalScopeParams.CopyTo(arr, 0);
                arr[globalScopeParams.Length] = EventScope.Flashpoint;
                SetScopeOptions(arr);
                return;
            }
            SetScopeOptions(this.globalScopeParams);
        }

        /// <summary>
        /// Add_Mech uses the target dropdown as a mech picker with no scope step. Its entries have
        /// no placeholder, so dropdown value 0 is the first sorted mech.
        /// </summary>
        private void InitializeMechAdd()
        {
            SetScope(false);
            SetTarget(true);

            targetDropdown.ClearOptions();
            this.allMechs.Clear();
            // allMechs is filled in the same sorted order as the ids, so a dropdown index and a
            // list index refer to the same mech.
            var ids = SortMechIds(Sim.DataManager.MechDefs.Keys);
            foreach (var mechId in ids)
            {
                this.allMechs.Add(Sim.DataManager.MechDefs.Get(mechId));
            }

            // The "mechdef_" prefix is removed for display only, after allMechs has been filled
            // from the full ids.
            for (int i = 0; i < ids.Count; i++)
            {
                ids[i] = ids[i].Replace("mechdef_", "");
            }

            targetDropdown.AddOptions(ids);
            targetDropdown.value = 0;
            SetInput(false);
            SetSubmitButton(true);
        }

        /// <summary>
        /// Copies the keys into a new list and sorts it with the default string comparison, giving
        /// a stable display order.
        /// </summary>
        private static List<string> SortMechIds(IEnumerable<string> keyEnumerable)
        {
            var output = new List<string>();
            foreach (var key in keyEnumerable)
            {
                output.Add(key);
            }
            output.Sort();
            return output;
        }

        /// <summary>
        /// Target entry 0 is the commander and entry n is roster pilot n - 1; Submit relies on this
        /// layout.
        /// </summary>
        private void InitializeAddExp()
        {

            SetScope(false);
            //could just do this without target, but the input is shared with target selection
            SetTarget(true);
            targetDropdown.ClearOptions();
            var targetStrings = new List<string>();
            targetStrings.Add("Commander");
            foreach (var pilot in Sim.PilotRoster)
            {
                targetStrings.Add(pilot.Callsign);
            }

            targetDropdown.AddOptions(targetStrings);
            targetDropdown.value = 0;
            SetInput(false);
            // Only the numeric field is re-shown after SetInput hid all inputs, so the amount can
            // be typed without the tag field or +/- buttons.
            numericInputField.gameObject.SetActive(true);
            SetSubmitButton(true);
        }

        /// <summary>
        /// Funds need only an amount, so every selection control is hidden and only the numeric
        /// field and submit remain.
        /// </summary>
        private void InitializeAddFunds()
        {
            SetScope(false);
            SetTarget(false);
            SetInput(false);
            numericInputField.gameObject.SetActive(true);
            SetSubmitButton(true);
        }

        /// <summary>
        /// Builds the scope dropdown with a placeholder followed by readable scope names, then
        /// resets to the scope phase.
        /// </summary>
        private void SetScopeOptions(EventScope[] scopeList)
        {
            scopeDropdown.ClearOptions();
            List<string> scopes = new List<string>();

            scopes.Add("<Select Scope>");
            foreach (var scope in scopeList)
            {
                scopes.Add(scope.ToString().Replace('_', ' '));
            }

            scopeDropdown.AddOptions(scopes);

            // The reset at this phase hides target, event and input controls without reading the
            // scope. This lets the new list be stored after it.
            Reset(Phase.Set_Scope);
            this.activeScopeList = scopeList;
            scopeSet = false;
            scopeDropdown.value = 0;
        }

        /// <summary>
        /// Rebuilds the target and event dropdowns for the current scope and clears both text
        /// inputs. Event entries and the events list are kept in the same order, so an event's
        /// dropdown value is its list index plus one.
        /// </summary>
        private void InitTargetAndEvents()
        {
            targetDropdown.ClearOptions();
            eventDropdown.ClearOptions();
            tagInputField.SetText("");
            numericInputField.SetText("");

            List<string> targetOptions = new List<string>();
            List<string> eventOptions = new List<string>();
            targetOptions.Add("<Select Target>");
            eventOptions.Add("<Select Event>");

            EventScope scope = curScope;
            activeMechs = null;
            activePilots = null;
            events = null;

            // For example, with published events A and B and an unpublished C, the options are
            // placeholder, A, B and "C (state)", and events is A, B, C. Picking option 3 then
            // gives eventIdx 2, which is C.
            if (this.curType == DebugType.Insert_Event)
            {
                events = new List<SimGameEventDef>();
                var publishedDummyEvents = new List<SimGameEventDef>();
                var dummyEventStrings = new List<string>();
                // Metadata supplies the events that qualify for this scope. Only those whose
                // definitions are loaded in the data manager are listed.
                IEnumerable<EventDef_MDD> simGameEventDefSEs = BattleTech.Data.MetadataDatabase.Instance.GetQualifyingEventDefs(scope);

                //query contextual qualifying events from metadatabase
                //query all queried events from data manager. Filter for published = true
                //build list of valid events
                foreach (EventDef_MDD eventDef in simGameEventDefSEs)
                {
                    if (this.Sim.DataManager.SimGameEventDefs.Exists(eventDef.EventDefID))
                    {
                        SimGameEventDef simGameEventDef = this.Sim.DataManager.SimGameEventDefs.Get(eventDef.EventDefID);
                        string eventTitle = simGameEventDef.Description.Id;


                        // Unpublished events are tagged with their publish state and held back so
                        // they list after all published ones.
                        if (simGameEventDef.PublishState != SimGameEventDef.EventPublishState.PUBLISHED)
                        {
                            eventTitle += $" ({simGameEventDef.PublishState})";
                            publishedDummyEvents.Add(simGameEventDef);
                            dummyEventStrings.Add(eventTitle);
                        }
                        else
                        {
                            events.Add(simGameEventDef);
                            eventOptions.Add(eventTitle);
                        }

                    }
                }

                if (dummyEventStrings.Count > 0)
                {
                    events.AddRange(publishedDummyEvents);
                    eventOptions.AddRange(dummyEventStrings);
                }

                eventDropdown.AddOptions(eventOptions);
            }

            // Only Mech and MechWarrior have selectable targets; pilots come from the roster and
            // mechs from the active mechs, in the order their dropdown entries are added.
            switch (scope)
            {
                case EventScope.MechWarrior:
                    this.activePilots = Sim.PilotRoster.ToList();
                    foreach (var pilot in this.activePilots)
                    {
                        targetOptions.Add(pilot.pilotDef.Description.Callsign);
                    }
                    break;
                case EventScope.Mech:
                    this.activeMechs = new List<MechDef>(this.Sim.ActiveMechs.Values);
                    foreach (var mech in this.activeMechs)
                    {
                        targetOptions.Add(mech.Description.Name);
                    }
                    break;
            }

            // Other scopes get no target options, leaving the target dropdown cleared.
            if (scope == EventScope.Mech || scope == EventScope.MechWarrior)
            {
                targetDropdown.AddOptions(targetOptions);
            }
        }

        /// <summary>
        /// Resolves the tag set and stat collection for the current scope, reading the Mech and
        /// MechWarrior lists at targetIdx. It returns references to the live collections, so edits
        /// made through them change game state.
        /// </summary>
        private void GetStatAndTags(out TagSet tags, out StatCollection stats)
        {
            if (this.curScope == EventScope.Mech)
            {
                //list of mechs added in init
                var mech = this.activeMechs[targetIdx];
                tags = mech.MechTags;
                stats = mech.Stats;
            }
            else if(this.curScope == EventScope.Commander)
            {
                var pilot = this.Sim.Commander;
                tags = pilot.pilotDef.PilotTags;
                stats = pilot.StatCollection;
            }
            else if (this.curScope == EventScope.MechWarrior)
            {
                //list of all pilots initialized in Init
                var pilot = this.activePilots[targetIdx];
                tags = pilot.pilotDef.PilotTags;
                stats = pilot.StatCollection;
            }
            else if (this.curScope == EventScope.Company)
            {
                tags = this.Sim.CompanyTags;
                stats = this.Sim.CompanyStats;
            }
            else if (this.curScope == EventScope.StarSystem)
            {
                tags = this.Sim.CurSystem.Tags;
                stats = this.Sim.CurSystem.Stats;
            }
            else if (this.curScope == EventScope.Flashpoint)
            {
                tags = this.Sim.ActiveFlashpoint.Tags;
                stats = this.Sim.ActiveFlashpoint.Stats;
            }
            else
            {
                // Scopes with no stored tags, such as RandomMech from an unset scope list, end
                // here.
                throw new Exception("Invalid Scope");
            }
        }

        /// <summary>
        /// Writes the section headers, then fills them from the collections of the current scope
        /// and target.
        /// </summary>
        private void PopulateTargetData()
        {
            leftText[0].SetText("Stats:\n");
            leftText[2].SetText("Tags:\n");

            TagSet tagSet;
            StatCollection stats;
            GetStatAndTags(out tagSet, out stats);

            PopulateTargetData(tagSet, stats);
        }

        /// <summary>
        /// Tags are appended under the header in column 2 with a refresh after each one. Stats go
        /// into column 0 until MAX_STATS_PER_COLUMN lines, then into column 1. For example, 55
        /// stats put stats 1–40 in column 0 and 41–55 in column 1. Column 1 gets its own header
        /// only when there are more than 40 stats.
        /// </summary>
        private void PopulateTargetData(TagSet tagSet, StatCollection stats)
        {
            foreach (var tag in tagSet)
            {
                //tags appear immediately to make it easy to paste in more tags
                leftText[2].AppendTextAndRefresh("{0}\n", tag);
            }

            //this is for display, increment to change text blocks to keep all stats and tags on visible canvas
            int lineCount = 0;
            //this is a pointer to an array index for the above lineCount;
            int statDisplayIdx = 0;
            if (stats.Items.Count > MAX_STATS_PER_COLUMN)
            {
                leftText[1].SetText("Stats:\n");
            }
            //stats appear after iterating through them and refresh all at once
            foreach (var stat in stats)
            {
                // Stat text is appended without refreshing and each column is refreshed once it is
                // complete.
                leftText[statDisplayIdx].AppendTextWithoutRefresh("{0}: {1}\n", stat.Key, stat.Value.CurrentValue.objVal);
                lineCount++;
                if (lineCount >= MAX_STATS_PER_COLUMN)
                {
                    leftText[statDisplayIdx].RefreshText(false);
                    statDisplayIdx = 1;
                }
            }

            //refresh the last block
            leftText[statDisplayIdx].RefreshText(false);
        }

        /// <summary>
        /// Treats the numeric text as a float only if it contains a '.', e.g. "5.0" is a float and
        /// "5" an int.
        /// </summary>
        private bool IsNumberFloat()
        {
            if (string.IsNullOrEmpty(numericInputField.text))
            {
                return false;
            }
            return numericInputField.text.Contains(".");
        }

        /// <summary>
        /// Empty text reads as 0. Other text goes to Convert.ToInt32, which throws FormatException
        /// for non-integer text such as "1.5".
        /// </summary>
        private int GetInt()
        {
            
            if (string.IsNullOrEmpty(numericInputField.text))
            {
                return 0;
            }

            return Convert.ToInt32(numericInputField.text);
        }

        /// <summary>
        /// Empty text reads as 0; otherwise the text is parsed with Convert.ToSingle.
        /// </summary>
        private float GetFloat()
        {
            if (string.IsNullOrEmpty(numericInputField.text))
            {
                return 0;
            }

            return Convert.ToSingle(numericInputField.text);
        }

        private string GetInputField()
        {
            return tagInputField.text;
        }

        /// <summary>
        /// Needs both a stat name and a number. A missing stat is created with the typed value,
        /// whatever the operation, as a float if the text has a '.' and as an int otherwise. An
        /// existing float stat is changed by the float value. An existing int stat has the float
        /// add and subtract swapped for int ones, and the value rounded, e.g. "2.6" becomes 3. The
        /// display is then rebuilt and the typed text restored.
        /// </summary>
        private void ModifyStat(string statName, StatCollection.StatOperation op)
        {
            if (string.IsNullOrEmpty(tagInputField.text) || string.IsNullOrEmpty(numericInputField.text))
            {
                return;
            }

            TagSet tagSet;
            StatCollection stats;
            string statInput = GetInputField();
            string numericInput = numericInputField.text;
            GetStatAndTags(out tagSet, out stats);

            // Stat existence is checked by the name typed in the tag field, which callers pass in
            // as statName.
            if (!stats.ContainsStatistic(statName))
            {
                if (IsNumberFloat())
                {
                    stats.AddStatistic(statName,GetFloat());
                }
                else
                {
                    stats.AddStatistic(statName,GetInt());
                }
            }
            else if (stats.GetStatistic(statName).ValueType() == typeof(float))
            {
                stats.ModifyStat("DEBUG", 0, statName, op, GetFloat());
            }
            else
            {
                //hack for ints
                if (op == StatCollection.StatOperation.Float_Add)
                {
                    op = StatCollection.StatOperation.Int_Add;
                } else if (op == StatCollection.StatOperation.Float_Subtract)
                {
                    op = StatCollection.StatOperation.Int_Subtract;
                }

                stats.ModifyStat("DEBUG", 0, statName, op, Mathf.RoundToInt(GetFloat()));
            }

            // Indices are saved because Reset and the selection handler overwrite them. Re-running
            // the scope handler rebuilds the lists and, for static scopes, refreshes the data.
            var sIdx = scopeIdx;
            var tIdx = targetIdx;
            Reset(Phase.Set_Event);
            scopeIdx = -1;
            OnScopeSelected(sIdx+1);
            // For Mech and MechWarrior the scope handler leaves targetSet false, so the earlier
            // target is selected again to redisplay its data.
            if (!targetSet)
            {
                targetIdx = -1;
                targetDropdown.value = tIdx + 1;
                OnTargetSelected(tIdx+1);
            }
            // SetInput cleared both fields during the rebuild, so the typed values are put back
            // for repeated presses.
            tagInputField.SetText(statInput);
            numericInputField.SetText(numericInput);
            
            this.Sim.RoomManager.RefreshDisplay();
        }

        /// <summary>
        /// Float_Add adds the tag if it is absent and Float_Subtract removes it if present. A
        /// no-change case returns before the rebuild, so the display is left as is. After a change
        /// the display is rebuilt as in ModifyStat and the tag text restored.
        /// </summary>
        private void ModifyTag(string tag, StatCollection.StatOperation op)
        {
            if (string.IsNullOrEmpty(tagInputField.text))
            {
                return;
            }

            TagSet tagSet;
            StatCollection stats;
            GetStatAndTags(out tagSet, out stats);
            var statInput = GetInputField();

            if (op == StatCollection.StatOperation.Float_Add)
            {
                if (tagSet.Contains(tag))
                {
                    return;
                }
                tagSet.Add(tag);
            }else if (op == StatCollection.StatOperation.Float_Subtract)
            {
                if (!tagSet.Contains(tag))
                {
                    return;
                }
                tagSet.Remove(tag);
            }

            var sIdx = scopeIdx;
            var tIdx = targetIdx;
            Reset(Phase.Set_Event);
            scopeIdx = -1;
            OnScopeSelected(sIdx+1);
            if (!targetSet)
            {
                targetIdx = -1;
                targetDropdown.value = tIdx + 1;
                OnTargetSelected(tIdx+1);
            }
            tagInputField.SetText(statInput);
            this.Sim.RoomManager.RefreshDisplay();
        }

        /// <summary>
        /// The first success shows "Success" and later ones add a tally. For example, a second
        /// submit with successCount 1 shows the count 2.
        /// </summary>
        private void DisplaySuccessText()
        {
            if (successCount > 0)
            {
                successText.SetText("Sucess x {0}", successCount + 1);
            }
            else
            {
                successText.SetText("Success");
            }
            successText.gameObject.SetActive(true);
            successCount++;
        }

        /// <summary>
        /// Carries out the selected operation. Funds, mech and experience operations finish early
        /// and always report success. Event insertion needs a valid event, checks it against the
        /// target and the sim, then forces it, and on failure shows the requirement report.
        /// </summary>
        void Submit()
        {
            // A zero amount, including an empty field, skips AddFunds but still shows success.
            if (curType == DebugType.Add_Funds)
            {
                int result = GetInt();
                if (result != 0)
                {
                    Sim.AddFunds(result);
                }
                DisplaySuccessText();
                return;
            }

            if (curType == DebugType.Add_Mech)
            {
                // The mech dropdown has no placeholder, so its value indexes allMechs directly,
                // and the chosen definition is copied into a new MechDef before being added.
                int result = this.targetDropdown.value;
                var mechDef = new MechDef(allMechs[result]);
                Sim.AddMech(0, mechDef);
                DisplaySuccessText();
                return;
            }

            if (curType == DebugType.Add_Pilot_Exp)
            {
                int result = GetInt();
                if (result != 0)
                {
                    var target = this.targetDropdown.value;
                    // Target 0 is the commander and target n is PilotRoster[n - 1], matching
                    // InitializeAddExp.
                    if (target == 0)
                    {
                        Sim.Commander.AddExperience(0, "Debug", result);
                    }
                    else
                    {
                        Sim.PilotRoster[target - 1].AddExperience(0, "Debug", result);
                    }
                    numericInputField.SetText("");
                }
                DisplaySuccessText();
                return;
            }

            // Any operation without a valid event choice, including stat and tag editing, stops
            // here with nothing shown.
            if (this.eventIdx < 0 || this.eventIdx >= events.Count)
            {
                return;
            }

            if (curType != DebugType.Insert_Event)
            {
                return;
            }

            // Only MechWarrior scope passes a pilot to the sim; other scopes pass null.
            Pilot targetPilot = null;
            EventScope scope = curScope;

            if (scope == EventScope.MechWarrior)
            {
                //always populated in Init
                targetPilot = activePilots[targetIdx];
            }

            // One report entry collects the log of every requirement check so a failure can be
            // shown in full.
            var entry = new SimGameReport.ReportEntry("EventTag", "");
            this.GetStatAndTags(out var tagSet, out var statCollection);
            
            SimGameEventDef eventDef = this.events[eventIdx];
            // The event's main requirements are tested against the selected target's tags and
            // stats. Additional requirements are tested against the sim's tags and stats for their
            // own scope, stopping at the first failure.
            bool passed = SimGameState.MeetsRequirements(eventDef.Requirements, tagSet, statCollection, entry);
            if (passed && eventDef.AdditionalRequirements != null)
            {
                foreach (RequirementDef additionalRequirement in eventDef.AdditionalRequirements)
                {
                    TagSet scopeTags = this.Sim.GetTagsByScope(additionalRequirement.Scope);
                    StatCollection scopeStats = this.Sim.GetStatsByScope(additionalRequirement.Scope);
                    if (!SimGameState.MeetsRequirements(additionalRequirement, scopeTags, scopeStats, entry))
                    {
                        passed = false;
                        break;
                    }

                    if (!passed)
                        break;
                }
            }
            // Evaluated even when the requirements failed, so the report also covers additional
            // objects.
            bool additionalObjectsMet = CheckAdditionalObjects(eventDef, entry);
            if (passed & additionalObjectsMet)
            {
                // Forces the event for the chosen scope with no waiting and full probability.
                SimGameForcedEvent simGameForcedEvent = new SimGameForcedEvent();
                simGameForcedEvent.Scope = scope;
                simGameForcedEvent.EventID = events[eventIdx].Description.Id;
                simGameForcedEvent.MinDaysWait = 0;
                simGameForcedEvent.MaxDaysWait = 0;
                simGameForcedEvent.Probability = 100;
                // passed now holds whether the sim accepted the event, so a refusal also shows the
                // report.
                passed = this.Sim.DEBUG_AddSpecialEventAndPopulateAdditionalObjects(simGameForcedEvent, targetPilot, entry);
            }

            // Shows the collected report in the right column along with the failure label.
            if (!passed || !additionalObjectsMet)
            {
                rightText[0].SetText(entry.ToString());
                failureText.gameObject.SetActive(true);
                return;
            }

            DisplaySuccessText();
        }

        /// <summary>
        /// Passes when the event lists no additional objects. Otherwise it returns true as soon as
        /// any object's requirements are met by one candidate: roster pilots for Secondary or
        /// Tertiary MechWarrior, active mechs for SecondaryMech. Objects with other scopes are
        /// skipped, and false is returned when nothing matched.
        /// </summary>
        private bool CheckAdditionalObjects(SimGameEventDef def, SimGameReport.ReportEntry entry)
        {
            if (def.AdditionalObjects.Length == 0)
                return true;
            List<Pilot> pilots = this.Sim.PilotRoster.ToList();
            List<MechDef> mechs = new List<MechDef>(this.Sim.ActiveMechs.Values);
            entry.Log("/// Testing Tags and StatCollections for AdditionalObjects ///");
            foreach (SimGameEventObject additionalObject in def.AdditionalObjects)
            {
                switch (additionalObject.Scope)
                {
                    case EventScope.SecondaryMechWarrior:
                    case EventScope.TertiaryMechWarrior:
                        foreach (Pilot current in pilots)
                        {
                            entry.Log(string.Format("/// Testing Tags/Stats on Pilot: {0} ///", current.Name));
                            TagSet tags = current.pilotDef.PilotTags;
                            StatCollection stats = current.StatCollection;
                            if (SimGameState.MeetsRequirements(additionalObject.Requirements, tags, stats, entry))
                            {
                                return true;
                            }
                        }
                        break;
                    case EventScope.SecondaryMech:
                        foreach (MechDef current in mechs)
                        {
                            entry.Log(string.Format("/// Testing Tags/Stats on Mech: {0} ///", current.Name));
                            TagSet tags = current.MechTags;
                            StatCollection stats = current.Stats;
                            if (SimGameState.MeetsRequirements(additionalObject.Requirements, tags, stats, entry))
                            {
                                return true;
                            }
                        }
                        break;
                }
            }
            return false;
        }
    }
}
