/*
 * Drives the combat HUD panel that lists the displayed actor's weapons and equipment abilities and
 * refreshes their readouts against the current target. Init must run first: it stores the combat
 * state and HUD, gathers the child slots, sets the melee and DFA slots aside and subscribes to
 * targeting, hover, damage, movement and ability messages. Setting DisplayedActor rebuilds the
 * weapon order, starts a timed load or unload of the panel, and rebuilds the equipment slots.
 * Update advances that Off/Loading/Loaded/Unloading state machine frame by frame and reveals or
 * hides weapon rows as it goes. The message handlers update the locked and hovered targets and
 * then call RefreshDisplayedWeapons and RefreshDisplayedEquipment, which push the chosen target
 * and per-slot data into each slot.
 */
using System;
using System.Collections.Generic;
using InControl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
    [RequireComponent(typeof(CanvasGroup))]
    public class CombatHUDWeaponPanel : MonoBehaviour, IUIRefreshable
    {
        // Weapons
        private List<CombatHUDWeaponSlot> WeaponSlots = new List<CombatHUDWeaponSlot>();
        /// <summary>
        /// Seconds of unscaled time the row-by-row reveal takes; Update measures against it with
        /// Time.unscaledDeltaTime, so a changed Time.timeScale does not speed up or stall the
        /// animation.
        /// </summary>
        public float TimeToLoad = 0.3f;
        /// <summary>
        /// Seconds of unscaled time the row-by-row hide takes before the panel switches to Off.
        /// </summary>
        public float TimeToUnload = 0.15f;
        /// <summary>
        /// Taken out of WeaponSlots in Init, so loops over WeaponSlots never touch it; it is
        /// refreshed and shown separately from the regular rows.
        /// </summary>
        private CombatHUDWeaponSlot meleeSlot;
        private CombatHUDWeaponSlot dfaSlot;
        /// <summary>
        /// Backing field for DisplayedActor; internal code reads it directly so the setter's
        /// rebuild and reload steps only run on outside assignment.
        /// </summary>
        private AbstractActor displayedActor;
        /// <summary>
        /// Composite format strings with two placeholders, the second wrapped in a rich-text color
        /// tag.
        /// </summary>
        public string HeatFormatString = "{0} <color=#F79232>({1})</color>";
        public string StructureFormatString = "{0} <color=#F04228>({1})</color>";
        public string SelfDFAFormatString = "{0} <color=#F04228>({1})</color>";

        //Equipment
        private List<CombatHUDEquipmentSlot> EquipmentSlots = new List<CombatHUDEquipmentSlot>();

        //List used to sort weapons by how much damage they do per shot
        List<Weapon> sortedWeaponsList = new List<Weapon>();
        /// <summary>
        /// Equipment abilities that belong to a component, in the actor's own order; rebuilt by
        /// RefreshDisplayedEquipment and read by ResetAbilityButtons, so the two must run in that
        /// order.
        /// </summary>
        List<Ability> sortedEquipmentAbilityList = new List<Ability>();


        // So tooltips will snap to a more neutral position
        public GameObject ToolTipPosition;

        /// <summary>
        /// Starts at the enum's first value, None, so the SetState(Off) call in Init is not skipped
        /// by SetState's same-state check and the panel is hidden at startup.
        /// </summary>
        WPState state;
        /// <summary>
        /// Reset to zero on every state change; Update compares it with TimeToLoad or TimeToUnload.
        /// </summary>
        float timeInCurrentState;

        /// <summary>
        /// The CanvasGroup that RequireComponent guarantees on this object; assigned in Init.
        /// </summary>
        public CanvasGroup Canvas { get; private set; }

        public AbstractActor DisplayedActor
        {
            get => displayedActor;
            // Order matters: the sorted weapon list must be rebuilt before ResetDisplayedWeapons
            // starts loading, because each loading frame reads sortedWeaponsList to fill the rows.
            set
            {
                displayedActor = value;
                ResetSortedWeaponList();
                ResetDisplayedWeapons();
                RefreshDisplayedEquipment();
            }
        }

        /// <summary>
        /// Row count the unload animation shrinks from; set to the actor's weapon count when
        /// loading starts.
        /// </summary>
        private int numWeaponsDisplayed { get; set; }

        /// <summary>
        /// Builds a new list on each read, holding only regular rows that currently show a weapon;
        /// the melee and DFA slots are never included because Init removed them from WeaponSlots.
        /// </summary>
        public List<CombatHUDWeaponSlot> DisplayedWeaponSlots
        {
            get
            {
                List<CombatHUDWeaponSlot> list = new List<CombatHUDWeaponSlot>();
                for (int i = 0; i < WeaponSlots.Count; i++)
                {
                    if (WeaponSlots[i].DisplayedWeapon != null)
                    {
                        list.Add(WeaponSlots[i]);
                    }
                }
                return list;
            }
        }

        private int numEquipmentDisplayed { get; set; }

        /// <summary>
        /// The locked target; RefreshDisplayedWeapons prefers it over hoveredTarget except while a
        /// move is being planned.
        /// </summary>
        private ICombatant target { get; set; }

        /// <summary>
        /// Set only for a hovered combatant that passes the checks in OnActorHovered, and cleared
        /// on unhover or when the same combatant stops being the target.
        /// </summary>
        private ICombatant hoveredTarget { get; set; }

        private CombatGameState Combat { get; set; }

        private CombatHUD HUD { get; set; }

        private HostilityMatrix HostilityMatrix => Combat.HostilityMatrix;

        /// <summary>
        /// Averages the hit chance over enabled, shown weapons whose chance is above 0.001, so
        /// weapons that cannot hit do not pull the mean down; for example chances 0.6, 0.8 and 0
        /// give 1.4 / 2 = 0.7. With no such weapon, n stays zero and 0 is returned instead of
        /// dividing by zero.
        /// </summary>
        public float AverageHitChanceFiring
        {
            get
            {
                float n = 0f;
                float hitChanceSum = 0f;
                for (int i = 0; i < WeaponSlots.Count; i++)
                {
                    if (WeaponSlots[i].DisplayedWeapon != null && WeaponSlots[i].DisplayedWeapon.IsEnabled &&
                        WeaponSlots[i].HitChance > 0.001f)
                    {
                        n += 1f;
                        hitChanceSum += WeaponSlots[i].HitChance;
                    }
                }
                // n only holds whole counts, so comparing with 0.1 is a float-friendly test for
                // "at least one weapon".
                if (n > 0.1f)
                {
                    return hitChanceSum / n;
                }
                return 0f;
            }
        }

        /// <summary>
        /// Must be called before any other member, since the message handlers and refreshes all
        /// read Combat and HUD.
        /// </summary>
        public void Init(CombatGameState Combat, CombatHUD HUD)
        {
            this.Combat = Combat;
            this.HUD = HUD;


            // Passing true includes inactive children, so rows that start hidden are still
            // collected.
            GetComponentsInChildren(true, WeaponSlots);
            for (int i = 0; i < WeaponSlots.Count; i++)
            {
                WeaponSlots[i].Init(Combat, this.HUD, ToolTipPosition);
            }
            GetComponentsInChildren(true, EquipmentSlots);
            for (int j = 0; j < EquipmentSlots.Count; j++)
            {
                EquipmentSlots[j].Init(Combat, this.HUD, InputManagerExtended.Key_None(BTInput.Instance), true);
            }

            // The melee and DFA slots must be found before they are removed from WeaponSlots just
            // below.
            meleeSlot = WeaponSlots.Find(x => x.weaponSlotType == CombatHUDWeaponSlot.WeaponSlotType.Melee);
            dfaSlot = WeaponSlots.Find(x => x.weaponSlotType == CombatHUDWeaponSlot.WeaponSlotType.DFA);

            // Once removed, WeaponSlots holds only the regular rows, which ShowWeaponsUpTo fills
            // by index from sortedWeaponsList.
            WeaponSlots.Remove(meleeSlot);
            WeaponSlots.Remove(dfaSlot);

            Canvas = GetComponent<CanvasGroup>();
            // Paired with SubscribeMessages(false) in OnCombatGameDestroyed, which unregisters the
            // same handlers.
            SubscribeMessages(true);
            SetState(WPState.Off);
            numWeaponsDisplayed = 0;
            numEquipmentDisplayed = 0;
        }

        public void OnCombatGameDestroyed()
        {
            // Removes each handler Init registered, so no message reaches this panel after the
            // combat game ends.
            SubscribeMessages(false);
        }

        /// <summary>
        /// The same list registers or unregisters depending on the flag, which keeps subscribe and
        /// unsubscribe symmetric; damage and move-end share one handler, as do ability activation
        /// and deactivation.
        /// </summary>
        private void SubscribeMessages(bool subscribe)
        {
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.ActorTargetedMessage,
                OnActorTargeted, subscribe);
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.ActorMultiTargetedMessage,
                OnActorMultiTargeted, subscribe);
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.ActorMultiTargetClearedMessage,
                OnActorMultiTargetCleared, subscribe);
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.TargetClearedMessage,
                OnTargetCleared, subscribe);
            Combat.MessageCenter.Subscribe(
                MessageCenterMessageType.ActorHoveredMessage, OnActorHovered, subscribe);
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.ActorUnHoveredMessage,
                OnActorUnHovered, subscribe);
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnTakeDamage,
                OnActorInfoChanged, subscribe);
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.ActorMoveEnd,
                OnActorInfoChanged, subscribe);
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnAbilityActivated,
                OnAbilityChange, subscribe);
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnAbilityDeactivated,
                OnAbilityChange, subscribe);
        }

        /// <summary>
        /// Update runs only while the GameObject is active, so SetState reactivates the object on
        /// Loading before any animation can run.
        /// </summary>
        private void Update()
        {
            timeInCurrentState += Time.unscaledDeltaTime;
            // The first switch moves on to the next state once the timer passes its limit;
            // SetState then resets the timer, so the second switch sees the new state.
            switch (state)
            {
                case WPState.Loading:

                    if (timeInCurrentState > TimeToLoad)
                    {
                        SetState(WPState.Loaded);
                    }

                    break;
                case WPState.Unloading:

                    if (timeInCurrentState > TimeToUnload)
                    {
                        SetState(WPState.Off);
                    }

                    break;
            }
            switch (state)
            {
                case WPState.Loading:
                {
                    // Reveals rows in proportion to elapsed time: with 6 weapons, TimeToLoad 0.3
                    // and 0.15 s elapsed, p is 0.5 and 3 rows are shown.
                    float p = timeInCurrentState / TimeToLoad;
                    int n = (int)(displayedActor.Weapons.Count * p);
                    ShowWeaponsUpTo(n);
                    return;
                }
                case WPState.Unloading:
                {
                    // Counts down from numWeaponsDisplayed: with 6 rows, TimeToUnload 0.15 and
                    // 0.05 s elapsed, p is about 0.667 and 4 rows remain.
                    float p = 1f - timeInCurrentState / TimeToUnload;
                    int n = (int)(numWeaponsDisplayed * p);
                    ShowWeaponsUpTo(n);
                    break;
                }
            }
        }

        /// <summary>
        /// Refreshes weapon and equipment readouts for a prospective position; consideringJump
        /// makes the COIL evasive preview measure a jump instead of a walked path.
        /// </summary>
        public void RefreshInfoForPosition(bool consideringJump)
        {
            RefreshDisplayedWeapons(consideringJump);
            RefreshDisplayedEquipment();
        }

        // Event handlers
        public void OnActorTargeted(MessageCenterMessage message)
        {
            // The message names the new target by GUID; the combatant is looked up in the combat
            // state and becomes the locked target.
            EncounterObjectMessage encounterObjectMessage = (EncounterObjectMessage)message;
            target = Combat.FindCombatantByGUID(encounterObjectMessage.affectedObjectGuid);
            RefreshDisplayedWeapons();
        }

        public void OnActorMultiTargeted(MessageCenterMessage message)
        {
            EncounterObjectMessage encounterObjectMessage = (EncounterObjectMessage)message;
            // Each regular row decides on its own whether to take the new combatant as its
            // multi-target.
            ICombatant combatant = Combat.FindCombatantByGUID(encounterObjectMessage.affectedObjectGuid);
            for (int i = 0; i < WeaponSlots.Count; i++)
            {
                WeaponSlots[i].AutoAssignMultiTarget(combatant);
            }
            RefreshDisplayedWeapons();
        }

        private void OnActorMultiTargetCleared(MessageCenterMessage message)
        {
            ActorMultiTargetClearedMessage actorMultiTargetClearedMessage = (ActorMultiTargetClearedMessage)message;
            // For this message the GUID field carries the numeric index of the cleared
            // multi-target, which is parsed and passed to every row.
            int targetIndex = int.Parse(actorMultiTargetClearedMessage.affectedObjectGuid);
            for (int i = 0; i < WeaponSlots.Count; i++)
            {
                WeaponSlots[i].ClearMultiTarget(targetIndex, actorMultiTargetClearedMessage.ClearedForFiring);
            }
            RefreshDisplayedWeapons();
        }

        public void OnTargetCleared(MessageCenterMessage message)
        {
            EncounterObjectMessage encounterObjectMessage = (EncounterObjectMessage)message;
            // Only a clear for the current locked target has an effect; a clear for any other GUID
            // leaves both targets unchanged and skips the refresh.
            if (target != null && encounterObjectMessage.affectedObjectGuid == target.GUID)
            {
                target = null;
                // Also drops the hover when it points at the same combatant, so the panel does not
                // keep showing it after the clear.
                if (hoveredTarget != null && hoveredTarget.GUID == encounterObjectMessage.affectedObjectGuid)
                {
                    hoveredTarget = null;
                }
                RefreshDisplayedWeapons();
            }
        }

        public void OnActorHovered(MessageCenterMessage message)
        {
            EncounterObjectMessage encounterObjectMessage = (EncounterObjectMessage)message;
            ICombatant combatant = Combat.FindCombatantByGUID(encounterObjectMessage.affectedObjectGuid);
            // The hover is kept only for a combatant with a team that is not friendly to the local
            // player, while an actor is selected and the local team has full line of sight to it;
            // any other hover leaves hoveredTarget as it was.
            if (combatant != null && combatant.team != null &&
                !HostilityMatrix.IsLocalPlayerFriendly(combatant.team) && HUD.SelectedActor != null &&
                Combat.LocalPlayerTeam.VisibilityToTarget(combatant) == VisibilityLevel.LOSFull)
            {
                hoveredTarget = combatant;
                RefreshDisplayedWeapons();
            }
        }

        public void OnActorUnHovered(MessageCenterMessage message)
        {
            if (hoveredTarget != null)
            {
                EncounterObjectMessage encounterObjectMessage = (EncounterObjectMessage)message;
                // Only the unhover of the combatant currently held clears it, so a stray unhover
                // for another actor does nothing.
                if (hoveredTarget.GUID == encounterObjectMessage.affectedObjectGuid)
                {
                    hoveredTarget = null;
                    RefreshDisplayedWeapons();
                }
            }
        }

        public void OnActorInfoChanged(MessageCenterMessage message)
        {
            // Damage and move-end messages for any actor arrive here; only ones about the
            // displayed actor trigger a refresh.
            if (DisplayedActor != null)
            {
                EncounterObjectMessage encounterObjectMessage = (EncounterObjectMessage)message;
                if (encounterObjectMessage.affectedObjectGuid == displayedActor.GUID)
                {
                    RefreshDisplayedWeapons();
                    RefreshDisplayedEquipment();
                }
            }
        }

        public void OnAbilityChange(MessageCenterMessage message)
        {
            if (DisplayedActor != null)
            {
                AbilityMessage abilityMessage = (AbilityMessage)message;
                // Refreshes when the displayed actor either used the ability or was the one it
                // affected.
                if (abilityMessage.actingObjectGuid == DisplayedActor.GUID ||
                    abilityMessage.affectedObjectGuid == DisplayedActor.GUID)
                {
                    RefreshDisplayedWeapons();
                    RefreshDisplayedEquipment();
                }
            }
        }

        // State Management
        // Weapon State Management
        public void RefreshDisplayedWeapons(bool consideringJump = false, bool useCOILPathingPreview = true)
        {
            // Chooses one target for all rows: while a move is being planned the hover wins over
            // the locked target, in every other state the locked target wins and the hover is the
            // fallback.
            ICombatant combatant = null;
            SelectionState activeState = HUD.SelectionHandler.ActiveState;
            if (activeState != null && activeState is SelectionStateMove)
            {
                combatant = hoveredTarget;
                if (combatant == null)
                {
                    combatant = target;
                }
            }
            else
            {
                combatant = target;
                if (combatant == null)
                {
                    combatant = hoveredTarget;
                }
            }
            bool hasSprintedThisRound = false;
            if (displayedActor != null)
            {
                // The melee and DFA slots are given the actor's current melee and DFA weapons on
                // every refresh.
                meleeSlot.DisplayedWeapon = (displayedActor as Mech).MeleeWeapon;
                dfaSlot.DisplayedWeapon = (displayedActor as Mech).DFAWeapon;
                hasSprintedThisRound = displayedActor.HasSprintedThisRound;
            }
            // Non-null only while multi-firing, in which case each non-melee row gets the target
            // selected for its own weapon.
            SelectionStateFireMulti selectionStateFireMulti = HUD.SelectionHandler.ActiveState as SelectionStateFireMulti;
            int? evasivePipOverride = null;
            for (int i = 0; i < WeaponSlots.Count; i++)
            {
                CombatHUDWeaponSlot combatHUDWeaponSlot = WeaponSlots[i];
                // The value assigned here stays in combatant for the following rows and for the
                // melee and DFA refresh after the loop, so later slots start from the last target
                // chosen.
                if (selectionStateFireMulti != null && combatHUDWeaponSlot.DisplayedWeapon != null &&
                    combatHUDWeaponSlot.DisplayedWeapon.Type != WeaponType.Melee)
                {
                    combatant = selectionStateFireMulti.GetSelectedTarget(combatHUDWeaponSlot.DisplayedWeapon);
                    if (combatant == null)
                    {
                        combatant = target;
                        if (combatant == null)
                        {
                            combatant = hoveredTarget;
                        }
                    }
                }
                // The evasive-pip preview is computed once, for the first COIL row, and only if
                // the actor has not moved this round; because evasivePipOverride keeps its value
                // across iterations, every later row receives it too while earlier rows receive
                // null.
                if (combatHUDWeaponSlot.DisplayedWeapon != null &&
                    combatHUDWeaponSlot.DisplayedWeapon.Type == WeaponType.COIL && !evasivePipOverride.HasValue &&
                    displayedActor != null && !displayedActor.HasMovedThisRound &&
                    (useCOILPathingPreview || (activeState != null && activeState.SelectionType == SelectionType.Move)))
                {
                    if (consideringJump)
                    {
                        // A jump is previewed by straight-line distance from the current position
                        // to the jump destination.
                        float distance = Vector3.Distance(displayedActor.CurrentPosition, displayedActor.JumpPathing.ResultDestination);
                        evasivePipOverride = displayedActor.GetEvasivePipsResult(distance, true, false, false);
                    }
                    else
                    {
                        // A walked move is previewed by the length of the waypoint path built from
                        // the pending path, with sprint and melee move types passed on as flags.
                        float distFromWaypointList = WayPoint.GetDistFromWaypointList(displayedActor.CurrentPosition,
                            ActorMovementSequence.ExtractWaypointsFromPath(displayedActor,
                                displayedActor.Pathing.CurrentPath, displayedActor.Pathing.ResultDestination, null,
                                displayedActor.Pathing.MoveType));
                        evasivePipOverride = displayedActor.GetEvasivePipsResult(distFromWaypointList, false,
                            displayedActor.Pathing.MoveType == MoveType.Sprinting,
                            displayedActor.Pathing.MoveType == MoveType.Melee);
                    }
                }
                combatHUDWeaponSlot.RefreshDisplayedWeapon(combatant, evasivePipOverride, consideringJump, hasSprintedThisRound);
            }
            meleeSlot.RefreshDisplayedWeapon(combatant, null, false, false);
            // The DFA row is refreshed only for an actor with at least one working jump jet,
            // matching when ShowWeaponsUpTo shows it.
            if (displayedActor != null && displayedActor.WorkingJumpjets > 0)
            {
                dfaSlot.RefreshDisplayedWeapon(combatant, null, false, false);
            }
        }

        private void ResetDisplayedWeapons()
        {
            // A new displayed actor always drops the locked target.
            target = null;
            if (displayedActor == null)
            {
                // With no actor the panel animates out and ends hidden in the Off state.
                SetState(WPState.Unloading);
                return;
            }
            numWeaponsDisplayed = displayedActor.Weapons.Count;
            SetState(WPState.Loading);
            // SetState does nothing when already Loading, so the timer is reset here as well to
            // restart the reveal when the actor changes mid-load.
            timeInCurrentState = 0f;
        }

        // Equipment State Management
        public void RefreshDisplayedEquipment()
        { 
            // Collects only abilities that have a parent component; the slot at index i then shows
            // the ability at index i.
            sortedEquipmentAbilityList.Clear();
            if (displayedActor != null)
            {
                for (int i = 0; i < displayedActor.ComponentAbilities.Count; i++)
                {
                    if (displayedActor.ComponentAbilities[i].parentComponent != null)
                    {
                        sortedEquipmentAbilityList.Add(displayedActor.ComponentAbilities[i]);
                    }
                }
            }

            bool anyAbilityAssigned = false;
            for (int i = 0; i < EquipmentSlots.Count; i++)
            {
                // Slots beyond the ability count are disabled and hidden; DisableButton runs first
                // on every slot so a reused slot never keeps the previous actor's state.
                if (i >= sortedEquipmentAbilityList.Count)
                {
                    EquipmentSlots[i].DisableButton();
                    if (EquipmentSlots[i].gameObject.activeSelf)
                    {
                        EquipmentSlots[i].gameObject.SetActive(false);
                    }
                }
                else
                {
                    EquipmentSlots[i].DisableButton();
                    if (displayedActor != null)
                    {
                        if (!EquipmentSlots[i].gameObject.activeSelf)
                        {
                            EquipmentSlots[i].gameObject.SetActive(true);
                        }
                        anyAbilityAssigned = true;
                        // The button's selection type is derived from the ability's targeting, and
                        // the button is given the ability, its icon, id, name and the actor.
                        EquipmentSlots[i].InitButton(CombatHUDMechwarriorTray.GetSelectionTypeFromTargeting(
                                sortedEquipmentAbilityList[i].Def.Targeting, false),
                            sortedEquipmentAbilityList[i], sortedEquipmentAbilityList[i].Def.AbilityIcon,
                            sortedEquipmentAbilityList[i].Def.Description.Id, sortedEquipmentAbilityList[i].Def.Description.Name,
                            displayedActor);
                    }
                    else
                    {
                        EquipmentSlots[i].gameObject.SetActive(false);
                    }
                }
            }
            // Only the first slot's parent is toggled, shown when at least one ability was
            // assigned and hidden otherwise.
            if (EquipmentSlots.Count > 0 && EquipmentSlots[0].transform.parent.gameObject.activeSelf != anyAbilityAssigned)
            {
                EquipmentSlots[0].transform.parent.gameObject.SetActive(anyAbilityAssigned);
            }
            // InitButton above only sets up each slot; whether it is usable this moment is decided
            // afterward from the actor's state.
            ResetAbilityButtons(displayedActor);
        }

        // General State Management
        private void SetState(WPState newState)
        {
            // A repeat of the current state is ignored and the timer keeps running.
            if (state == newState)
            {
                return;
            }
            state = newState;
            timeInCurrentState = 0f;
            switch (newState)
            {
                case WPState.Loading:

                    // Turn on the main panel if it was off
                    if (!gameObject.activeSelf)
                    {
                        gameObject.SetActive(true);
                    }

                    break;
                case WPState.Loaded:
                    // Loaded fills every row directly, so a load that ends between frames still
                    // shows all weapons.
                    ShowWeaponsUpTo(displayedActor.Weapons.Count);
                    break;
                case WPState.Off:
                    // Off clears every row, the melee and DFA rows too, before hiding the whole
                    // panel.
                    ShowWeaponsUpTo(0);

                    if (gameObject.activeSelf)
                    {
                        gameObject.SetActive(false);
                    }

                    break;
            }
        }

        /// <summary>
        /// Rebuilds the order of weapons for the regular rows, either by one sort or by weapon
        /// groups, depending on a combat UI constant.
        /// </summary>
        private void ResetSortedWeaponList()
        {
            sortedWeaponsList.Clear();
            if (displayedActor != null)
            {
                if (Combat.Constants.CombatUIConstants.sortWeaponsByAttackOrder)
                {
                    sortedWeaponsList.AddRange(displayedActor.Weapons);
                    // Sorts by damage per shot times one plus heat damage per shot, largest first
                    // because y is compared with x; a 15-damage weapon with 0.5 heat scores 22.5
                    // and comes before a 20-damage weapon with no heat.
                    sortedWeaponsList.Sort((x, y) =>
                        (y.DamagePerShot * (1f + y.HeatDamagePerShot)).CompareTo(x.DamagePerShot *
                                                                                (1f + x.HeatDamagePerShot)));
                }
                else
                {
                    // Otherwise weapons are grouped by subtype, each group in the listed subtype
                    // order; subtypes not listed in any group are not added.
                    List<Weapon> LargeLasers = new List<Weapon>();
                    LargeLasers.AddRange(displayedActor.Weapons.FindAll(x => x.WeaponSubType == WeaponSubType.Gauss));
                    LargeLasers.AddRange(displayedActor.Weapons.FindAll(x => x.WeaponSubType == WeaponSubType.AC20));
                    LargeLasers.AddRange(displayedActor.Weapons.FindAll(x => x.WeaponSubType == WeaponSubType.AC10));
                    LargeLasers.AddRange(displayedActor.Weapons.FindAll(x => x.WeaponSubType == WeaponSubType.AC5));
                    LargeLasers.AddRange(displayedActor.Weapons.FindAll(x => x.WeaponSubType == WeaponSubType.AC2));
                    LargeLasers.AddRange(displayedActor.Weapons.FindAll(x => x.WeaponSubType == WeaponSubType.UAC20));
                    LargeLasers.AddRange(displayedActor.Weapons.FindAll(x => x.WeaponSubType == WeaponSubType.UAC10));
                    LargeLasers.AddRange(displayedActor.Weapons.FindAll(x => x.WeaponSubType == WeaponSubType.UAC5));
                    LargeLasers.AddRange(displayedActor.Weapons.FindAll(x => x.WeaponSubType == WeaponSubType.UAC2));
                    LargeLasers.AddRange(displayedActor.Weapons.FindAll(x => x.WeaponSubType == WeaponSubType.LB20X));
                    LargeLasers.AddRange(displayedActor.Weapons.FindAll(x => x.WeaponSubType == WeaponSubType.LB10X));
                    LargeLasers.AddRange(displayedActor.Weapons.FindAll(x => x.WeaponSubType == WeaponSubType.LB5X));
                    LargeLasers.AddRange(displayedActor.Weapons.FindAll(x => x.WeaponSubType == WeaponSubType.LB2X));

                    List<Weapon> SRMs = new List<Weapon>();
                    SRMs.AddRange(displayedActor.Weapons.FindAll(x => x.WeaponSubType == WeaponSubType.LRM20));
                    SRMs.AddRange(displayedActor.Weapons.FindAll(x => x.WeaponSubType == WeaponSubType.LRM15));
                    SRMs.AddRange(displayedActor.Weapons.FindAll(x => x.WeaponSubType == WeaponSubType.LRM10));
                    SRMs.AddRange(displayedActor.Weapons.FindAll(x => x.WeaponSubType == WeaponSubType.LRM5));
                    SRMs.AddRange(displayedActor.Weapons.FindAll(x => x.WeaponSubType == WeaponSubType.SRM6));
                    SRMs.AddRange(displayedActor.Weapons.FindAll(x => x.WeaponSubType == WeaponSubType.SRM4));
                    SRMs.AddRange(displayedActor.Weapons.FindAll(x => x.WeaponSubType == WeaponSubType.SRM2));
                    SRMs.AddRange(displayedActor.Weapons.FindAll(x => x.WeaponSubType == WeaponSubType.SRMInferno));
                    SRMs.AddRange(displayedActor.Weapons.FindAll(x => x.WeaponSubType == WeaponSubType.Narc));

                    List<Weapon> MediumLasers = new List<Weapon>();
                    MediumLasers.AddRange(displayedActor.Weapons.FindAll(x => x.WeaponSubType == WeaponSubType.PPC));
                    MediumLasers.AddRange(displayedActor.Weapons.FindAll(x => x.WeaponSubType == WeaponSubType.PPCER));
                    MediumLasers.AddRange(displayedActor.Weapons.FindAll(x => x.WeaponSubType == WeaponSubType.PPCSnub));
                    MediumLasers.AddRange(displayedActor.Weapons.FindAll(x => x.WeaponSubType == WeaponSubType.COILL));
                    MediumLasers.AddRange(displayedActor.Weapons.FindAll(x => x.WeaponSubType == WeaponSubType.LargeLaser));
                    MediumLasers.AddRange(displayedActor.Weapons.FindAll(x => x.WeaponSubType == WeaponSubType.COILM));
                    MediumLasers.AddRange(displayedActor.Weapons.FindAll(x => x.WeaponSubType == WeaponSubType.MediumLaser));
                    MediumLasers.AddRange(displayedActor.Weapons.FindAll(x => x.WeaponSubType == WeaponSubType.TAG));

                    List<Weapon> SmallerLasers = new List<Weapon>();
                    MediumLasers.AddRange(displayedActor.Weapons.FindAll(x => x.WeaponSubType == WeaponSubType.COILS));
                    SmallerLasers.AddRange(displayedActor.Weapons.FindAll(x => x.WeaponSubType == WeaponSubType.SmallLaser));
                    SmallerLasers.AddRange(displayedActor.Weapons.FindAll(x => x.WeaponSubType == WeaponSubType.MachineGun));
                    SmallerLasers.AddRange(displayedActor.Weapons.FindAll(x => x.WeaponSubType == WeaponSubType.Flamer));

                    // Each group is ranked by its first weapon's damage per shot times shots when
                    // fired, or 0 when the group is empty.
                    float LargeLasersTotalDamage = LargeLasers.Count > 0 ? LargeLasers[0].DamagePerShot * LargeLasers[0].ShotsWhenFired : 0f;
                    float SRMTotalDamage = SRMs.Count > 0 ? SRMs[0].DamagePerShot * SRMs[0].ShotsWhenFired : 0f;
                    float MediumLaserTotalDamage = MediumLasers.Count > 0 ? MediumLasers[0].DamagePerShot * MediumLasers[0].ShotsWhenFired : 0f;

                    // Orders the three groups by that score; for example LargeLasers 20, SRMs 12
                    // and MediumLasers 25 fail the second test and give MediumLasers, LargeLasers,
                    // SRMs.
                    if (LargeLasersTotalDamage > SRMTotalDamage)
                    {
                        if (LargeLasersTotalDamage > MediumLaserTotalDamage)
                        {
                            sortedWeaponsList.AddRange(LargeLasers);

                            if (SRMTotalDamage > MediumLaserTotalDamage)
                            {
                                sortedWeaponsList.AddRange(SRMs);
                                sortedWeaponsList.AddRange(MediumLasers);
                            }
                            else
                            {
                                sortedWeaponsList.AddRange(MediumLasers);
                                sortedWeaponsList.AddRange(SRMs);
                            }
                        }
                        else
                        {
                            sortedWeaponsList.AddRange(MediumLasers);
                            sortedWeaponsList.AddRange(LargeLasers);
                            sortedWeaponsList.AddRange(SRMs);
                        }
                    } else if (LargeLasersTotalDamage < MediumLaserTotalDamage)
                    {
                        if (SRMTotalDamage < MediumLaserTotalDamage)
                        {
                            sortedWeaponsList.AddRange(MediumLasers);
                            sortedWeaponsList.AddRange(SRMs);
                        }
                        else
                        {
                            sortedWeaponsList.AddRange(SRMs);
                            sortedWeaponsList.AddRange(MediumLasers);
                        }
                        sortedWeaponsList.AddRange(LargeLasers);
                    }
                    else
                    {
                        // Reached on ties, for example LargeLasers and SRMs both 12 with
                        // MediumLasers 10, which gives SRMs, LargeLasers, MediumLasers.
                        sortedWeaponsList.AddRange(SRMs);
                        sortedWeaponsList.AddRange(LargeLasers);
                        sortedWeaponsList.AddRange(MediumLasers);
                    }
                    // SmallerLasers always ends the list, after the three ranked groups.
                    sortedWeaponsList.AddRange(SmallerLasers);
                }
            }
        }

        /// <summary>
        /// Shows rows below topIndex and clears and hides the rest; visibility is toggled on each
        /// slot's parent object, and only when it differs from the wanted value.
        /// </summary>
        private void ShowWeaponsUpTo(int topIndex)
        {
            for (int i = 0; i < WeaponSlots.Count; i++)
            {
                if (i >= topIndex)
                {
                    WeaponSlots[i].DisplayedWeapon = null;
                    if (WeaponSlots[i].transform.parent.gameObject.activeSelf)
                    {
                        WeaponSlots[i].transform.parent.gameObject.SetActive(false);
                    }
                }
                else
                {
                    if (!WeaponSlots[i].transform.parent.gameObject.activeSelf)
                    {
                        WeaponSlots[i].transform.parent.gameObject.SetActive(true);
                    }
                    if (displayedActor != null)
                    {
                        // A row past the end of the sorted list shows the DFA weapon while a jump
                        // is being selected and the melee weapon otherwise.
                        if (i >= sortedWeaponsList.Count)
                        {
                            SelectionState activeState = HUD.SelectionHandler.ActiveState;
                            if (activeState != null && activeState.SelectionType == SelectionType.Jump)
                            {
                                WeaponSlots[i].DisplayedWeapon = (displayedActor as Mech).DFAWeapon;
                            }
                            else
                            {
                                WeaponSlots[i].DisplayedWeapon = (displayedActor as Mech).MeleeWeapon;
                            }
                        }
                        else
                        {
                            WeaponSlots[i].DisplayedWeapon = sortedWeaponsList[i];
                        }
                    }
                }
            }
            // The melee row shows whenever any regular row shows; the DFA row also needs a working
            // jump jet and is hidden without one. The returns only skip the end of the method.
            if (topIndex > 0)
            {
                if (!meleeSlot.transform.parent.gameObject.activeSelf)
                {
                    meleeSlot.transform.parent.gameObject.SetActive(true);
                }
                if (displayedActor != null && displayedActor.WorkingJumpjets > 0)
                {
                    if (!dfaSlot.transform.parent.gameObject.activeSelf)
                    {
                        dfaSlot.transform.parent.gameObject.SetActive(true);
                        return;
                    }
                }
                else if (dfaSlot.transform.parent.gameObject.activeSelf)
                {
                    dfaSlot.transform.parent.gameObject.SetActive(false);
                    return;
                }
            }
            else
            {
                if (meleeSlot.transform.parent.gameObject.activeSelf)
                {
                    meleeSlot.transform.parent.gameObject.SetActive(false);
                }
                if (dfaSlot.transform.parent.gameObject.activeSelf)
                {
                    dfaSlot.transform.parent.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Works on a copy of the ability list and derives one forceInactive flag for the actor
        /// before setting each slot's button.
        /// </summary>
        private void ResetAbilityButtons(AbstractActor actor)
        {
            if (actor != null)
            {
                // Abilities are blocked for an actor that has already activated, is still moving,
                // or while an order runs in an interleaved turn.
                bool forceInactive = actor.HasActivatedThisRound || actor.MovingToPosition != null || (Combat.StackManager.IsAnyOrderActive && Combat.TurnDirector.IsInterleaved);
                List<Ability> componentAbilities = new List<Ability>(sortedEquipmentAbilityList);
                for (int i = 0; i < EquipmentSlots.Count; i++)
                {
                    if (i < componentAbilities.Count)
                    {
                        ResetAbilityButton(actor, EquipmentSlots[i], componentAbilities[i], forceInactive);
                    }
                    else
                    {
                        // Slots without an ability get a null ability, which ResetAbilityButton
                        // leaves unchanged.
                        ResetAbilityButton(actor, EquipmentSlots[i], null, false);
                    }
                }
            }
        }

        /// <summary>
        /// Checks run in a fixed order and the first match decides; for example an ability whose
        /// button is already activated is reset before availability is checked.
        /// </summary>
        private void ResetAbilityButton(AbstractActor actor, CombatHUDActionButton button, Ability ability,
            bool forceInactive)
        {
            if (ability == null)
            {
                return;
            }
            if (forceInactive)
            {
                button.DisableButton();
                return;
            }
            if (button.IsAbilityActivated)
            {
                button.ResetButtonIfNotActive(actor);
                return;
            }
            if (!ability.IsAvailable)
            {
                button.DisableButton();
                return;
            }
            // Both flags stay false, so any shut-down or prone actor reaches a DisableButton call
            // below.
            bool usableWhileShutDown = false;
            bool usableWhileProne = false;
            bool consumedByFiring = ability.Def.ActivationTime == AbilityDef.ActivationTiming.ConsumedByFiring;
            if (actor.HasActivatedThisRound || !actor.IsAvailableThisPhase || actor.MovingToPosition != null ||
                (Combat.StackManager.IsAnyOrderActive && Combat.TurnDirector.IsInterleaved))
            {
                button.DisableButton();
                return;
            }
            if (actor.IsShutDown)
            {
                if (!usableWhileShutDown)
                {
                    button.DisableButton();
                    return;
                }
                button.ResetButtonIfNotActive(actor);
                return;
            }
            else if (actor.IsProne)
            {
                if (!usableWhileProne)
                {
                    button.DisableButton();
                    return;
                }
                button.ResetButtonIfNotActive(actor);
                return;
            }
            else
            {
                // A ConsumedByFiring ability is disabled once the actor has fired, or at any time
                // outside an interleaved turn.
                if ((actor.HasFiredThisRound || !Combat.TurnDirector.IsInterleaved) &&
                    ability.Def.ActivationTime == AbilityDef.ActivationTiming.ConsumedByFiring)
                {
                    button.DisableButton();
                    return;
                }
                // After moving, only ConsumedByFiring abilities stay usable; others are disabled.
                if (actor.HasMovedThisRound)
                {
                    if (consumedByFiring)
                    {
                        button.ResetButtonIfNotActive(actor);
                        return;
                    }
                    button.DisableButton();
                    return;
                }
                else
                {
                    button.ResetButtonIfNotActive(actor);
                }
            }
        }

        /// <summary>
        /// Repaints both lists by running the same refreshes the message handlers use.
        /// </summary>
        public void RefreshUIColors()
        {
            RefreshDisplayedWeapons();
            RefreshDisplayedEquipment();
        }

        // Enums

        // WPState = Weapon Panel State
        private enum WPState
        {
            /// <summary>
            /// The default value of the state field, so the first SetState call always takes
            /// effect.
            /// </summary>
            None,
            Off,
            Loading,
            /// <summary>
            /// The fully shown state; Update does nothing in it until a new actor or null starts
            /// another transition.
            /// </summary>
            Loaded,
            Unloading
        }
    }
}
