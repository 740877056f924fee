/*
 * Drives a combat HUD panel that shows armor and structure, a weapon list, a status panel and
 * multi-target tabs for one combatant. The combatant shown is the explicitly displayed one if set;
 * otherwise it is the hovered one or the selection handler's info target, depending on
 * HUD.AllInfoOnHover. Init must run first: it caches the child panels and subscribes six message
 * handlers, which OnCombatGameDestroyed removes again. Changing either combatant property, damage
 * to the shown unit and multi-target messages all call RefreshActorInfo, which activates one of
 * four armor readouts by runtime type. Update runs every frame, hides the panel when the local
 * team lacks visibility and otherwise refreshes armor.
 */
using System;
using UnityEngine;
using Localize;
using System.Collections.Generic;
using UnityEngine.UI;
using SVGImporter;
using BattleTech.UI.TMProWrapper;


namespace BattleTech.UI
{
    /// <summary>
    /// Holds four armor readouts. Each show method leaves exactly one of them active, so the kind
    /// of readout always matches the last non-null combatant passed through RefreshActorInfo.
    /// </summary>
    [UIModule.PrefabNameAttr("uixPrfPanl_targetingComputer")]
    public class CombatHUDTargetingComputer : UIModule
    {
        /// <summary>
        /// Assigned in Init and dereferenced by ActivelyShownCombatant whenever no combatant is
        /// explicitly displayed, so the getter needs Init to have run.
        /// </summary>
        private CombatHUD HUD;
        [Header("--- Mech ---")]
        public HUDMechArmorReadout MechArmorDisplay;

        [Header("--- Vehicle ---")]
        public HUDVehicleArmorReadout VehicleArmorDisplay;

        [Header("--- Building ---")]
        public HUDBuildingStructureReadout BuildingArmorDisplay;

        [Header("--- Turret ---")]
        public HUDTurretArmorReadout TurretArmorDisplay;

        [Header("--- Weapons List ---")]
        public GameObject WeaponList;

        [Header("--- MultiTargeting Tabs ---")]
        public GameObject MultiTargetTabs;
        /// <summary>
        /// RefreshMultiTargetTabs reads indices 0 to 2 of each of these five arrays, so each needs
        /// at least three entries, and entry i of every array belongs to the same tab.
        /// </summary>
        public Image[] TabUnselectedBackground = new Image[3];
        public Image[] TabSelectedBackground = new Image[3];
        public SVGImage[] TabHexBackground = new SVGImage[3];
        public SVGImage[] TabHexOutline = new SVGImage[3];
        public LocalizableText[] TabNumber = new LocalizableText[3];

        /// <summary>
        /// Both this and WeaponListGO are hidden only for buildings; the mech, vehicle and turret
        /// displays turn them back on.
        /// </summary>
        public GameObject LoadoutLabelGO;
        public GameObject WeaponListGO;

        /// <summary>
        /// Filled in Init from WeaponList's children, inactive ones included. Slot i shows weapon
        /// i, and each text's parent object is what gets shown or hidden.
        /// </summary>
        private List<LocalizableText> weaponNames = new List<LocalizableText>();

        /// <summary>
        /// May be absent from the prefab, so every use is null-checked.
        /// </summary>
        private CombatHUDStatusPanel StatusPanel;

        public CombatHUDActorInfo ActorInfo { get; private set; }

        private UILookAndColorConstants LookAndColorConstants { get; set; }

        /// <summary>
        /// Takes precedence over both the hovered combatant and the info target when non-null.
        /// </summary>
        private ICombatant displayedCombatant;
        /// <summary>
        /// Handed to the status panel in Init, placing its tooltip 16 units lower.
        /// </summary>
        public Vector3 StatusPanelTooltipOffset = new Vector3(0, -16f, 0);
        public ICombatant DisplayedCombatant
        {
            get { return displayedCombatant; }
            // Refreshes on every assignment, even when the same combatant is set again.
            set
            {
                displayedCombatant = value;
                RefreshActorInfo();
            }
        }


        private ICombatant hoveredCombatant;
        /// <summary>
        /// Set only by OnActorHovered, for combatants outside the local team, and cleared by the
        /// matching unhover message.
        /// </summary>
        protected ICombatant HoveredCombatant
        {
            get { return hoveredCombatant; }
            set
            {
                hoveredCombatant = value;
                RefreshActorInfo();
            }
        }

        public ICombatant ActivelyShownCombatant
        {
            // Example: with nothing displayed and AllInfoOnHover true, a hovered enemy is shown,
            // or null if nothing is hovered; with AllInfoOnHover false, the selection handler's
            // info target is shown instead, and any hover is ignored.
            get { return displayedCombatant != null ? displayedCombatant : (HUD.AllInfoOnHover ? hoveredCombatant : HUD.SelectionHandler.InfoTarget); }
        }

        /// <summary>
        /// Only the mech and vehicle readouts receive this; the turret and building updates take no
        /// direction.
        /// </summary>
        public AttackDirection shownAttackDirection { get; set; }

        /// <summary>
        /// Order matters: the child panels use the HUD parameter directly, but the combatant resets
        /// below need this.HUD to be set first.
        /// </summary>
        public void Init(CombatHUD HUD)
        {
            this.LookAndColorConstants = uiManager.UILookAndColorConstants;


            // Passing true finds the status panel even when its object starts inactive.
            StatusPanel = GetComponentInChildren<CombatHUDStatusPanel>(true);
            if (StatusPanel != null)
            {
                StatusPanel.ToolTipOffset = StatusPanelTooltipOffset;
                StatusPanel.Init(HUD, CombatHUDTooltipHoverElement.ToolTipOrientation.Down);
            }

            ActorInfo = GetComponentInChildren<CombatHUDActorInfo>(true);

            if (ActorInfo != null)
            {
                ActorInfo.Init(HUD.Combat, HUD);
            }

            // Must come before the resets below, because their setters call RefreshActorInfo,
            // which reads ActivelyShownCombatant and so dereferences HUD.
            this.HUD = HUD;
            if (WeaponList != null)
            {
                WeaponList.GetComponentsInChildren<LocalizableText>(true, weaponNames);
            }

            // Each of these six subscriptions has a matching RemoveSubscriber in
            // OnCombatGameDestroyed, and any new one needs the same.
            HUD.Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.OnTakeDamage, OnActorTakeDamage);
            HUD.Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.ActorDeselectedMessage, OnActorDeselected);
            HUD.Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.ActorHoveredMessage, OnActorHovered);
            HUD.Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.ActorUnHoveredMessage, OnActorUnHovered);
            HUD.Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.ActorMultiTargetedMessage, OnMultiTargetUpdate);
            // Both multi-target messages share one handler, because any change to the target set
            // only needs a full refresh.
            HUD.Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.ActorMultiTargetClearedMessage, OnMultiTargetUpdate);

            // Each assignment triggers RefreshActorInfo. If there is no info target, this sets
            // every readout's displayed unit to null.
            DisplayedCombatant = null;
            HoveredCombatant = null;

            // The readouts are initialized only after the refresh above has already written their
            // displayed-unit properties.
            VehicleArmorDisplay.Init(HUD, false);
            BuildingArmorDisplay.Init(HUD);
            MechArmorDisplay.Init(this.HUD, false, false, false);
            TurretArmorDisplay.Init(this.HUD);
        }

        /// <summary>
        /// Undoes the six subscriptions from Init and forwards teardown to ActorInfo.
        /// </summary>
        public void OnCombatGameDestroyed()
        {
            HUD.Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnTakeDamage, OnActorTakeDamage);
            if (ActorInfo != null)
            {
                ActorInfo.OnCombatGameDestroyed();
            }
            HUD.Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.ActorDeselectedMessage, OnActorDeselected);
            HUD.Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.ActorHoveredMessage, OnActorHovered);
            HUD.Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.ActorUnHoveredMessage, OnActorUnHovered);
            HUD.Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.ActorMultiTargetedMessage, OnMultiTargetUpdate);
            HUD.Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.ActorMultiTargetClearedMessage, OnMultiTargetUpdate);
        }

        /// <summary>
        /// Pushes the current combatant to ActorInfo every frame, even when the panel is about to
        /// be hidden.
        /// </summary>
        protected override void Update()
        {
            base.Update();

            if (ActorInfo != null)
            {
                ActorInfo.DisplayedCombatant = ActivelyShownCombatant;
            }

            // Make sure we can't see all enemy info if we don't have visibility
            if (ActivelyShownCombatant != null && (ActivelyShownCombatant.team == HUD.Combat.LocalPlayerTeam  || HUD.Combat.HostilityMatrix.IsFriendly(
                ActivelyShownCombatant.team.GUID,
                HUD.Combat.LocalPlayerTeamGuid)
                || HUD.Combat.LocalPlayerTeam.VisibilityToTarget(ActivelyShownCombatant) >= VisibilityLevel.Blip0Minimum || HUD.Combat.LocalPlayerTeam.VisibilityToTarget(ActivelyShownCombatant) == VisibilityLevel.BlipGhost))
            {
                // Shown when the combatant is on the local team, is friendly under the hostility
                // matrix, or the local team sees it at Blip0Minimum or above or exactly as
                // BlipGhost. A null combatant or any other visibility hides it.
                if (!Visible)
                {
                    Visible = true;
                }
            }
            else
            {
                if (Visible)
                {
                    Visible = false;
                }

                // Returning here skips the armor update for a hidden or empty panel.
                return;
            }

            if (ActivelyShownCombatant != null)
            {
                // Re-evaluates armor every frame so changes to shownAttackDirection show up
                // without a refresh.
                UpdateStructureAndArmor();
            }
        }

        /// <summary>
        /// Clears only the displayed combatant; a hovered combatant or info target can still keep
        /// the panel populated.
        /// </summary>
        public void OnActorDeselected(MessageCenterMessage message)
        {
            DisplayedCombatant = null;
        }

        void OnActorHovered(MessageCenterMessage message)
        {
            // Assumes every hover message is an EncounterObjectMessage; a different type would
            // make this cast throw.
            var hoverMessage = (EncounterObjectMessage)message;

            ICombatant combatant = HUD.Combat.FindCombatantByGUID(hoverMessage.affectedObjectGuid, false);
            // Units on the local team are never taken as hovered. Friendly units on other teams
            // are allowed.
            if (combatant != null && combatant.team != HUD.Combat.LocalPlayerTeam)
            {
                AbstractActor hoverActor = combatant as AbstractActor;
                // Make sure we can't see all enemy info if we don't have visibility
                if (hoverActor == null || HUD.Combat.LocalPlayerTeam.VisibilityToTarget(hoverActor) == VisibilityLevel.LOSFull)
                {
                    // When the test fails, the previous hovered combatant is kept rather than
                    // cleared.
                    HoveredCombatant = combatant;
                }
            }
        }

        void OnActorUnHovered(MessageCenterMessage message)
        {
            if (hoveredCombatant != null)
            {
                EncounterObjectMessage unHoverMessage = (EncounterObjectMessage)message;
                // Matching the GUID keeps a late unhover for an earlier unit from wiping out a
                // newer hover.
                if (hoveredCombatant.GUID == unHoverMessage.affectedObjectGuid)
                {
                    HoveredCombatant = null;
                }
            }
        }

        /// <summary>
        /// Damage to any other unit is ignored. For the shown unit, the message is routed by
        /// UnitType to the readout that handles that type, then the whole panel refreshes.
        /// </summary>
        public void OnActorTakeDamage(MessageCenterMessage message)
        {
            TakeDamageMessage msg = (TakeDamageMessage) message;
            if (ActivelyShownCombatant != null && msg.affectedObjectGuid == ActivelyShownCombatant.GUID)
            {
                if (ActivelyShownCombatant.UnitType == UnitType.Turret)
                {
                    TurretArmorDisplay.OnActorTakeDamage(message);
                }
                else if (ActivelyShownCombatant.UnitType == UnitType.Building)
                {
                    BuildingArmorDisplay.OnActorTakeDamage(message);
                }
                else if (ActivelyShownCombatant.UnitType == UnitType.Vehicle)
                {
                    VehicleArmorDisplay.OnActorTakeDamage(message);
                }
                else if (ActivelyShownCombatant.UnitType == UnitType.Mech)
                {
                    MechArmorDisplay.OnActorTakeDamage(message);
                }
                // The full refresh also recolors the weapon list, so a weapon destroyed by this
                // hit changes color at once.
                RefreshActorInfo();
            }
        }

        public void OnMultiTargetUpdate(MessageCenterMessage message)
        {
            RefreshActorInfo();
        }

        public void RefreshActorInfo()
        {
            // The empty case clears every readout's unit but leaves active objects and tabs as
            // they were.
            if (ActivelyShownCombatant == null)
            {
                if (StatusPanel != null)
                    StatusPanel.DisplayedCombatant = null;
                MechArmorDisplay.DisplayedMech = null;
                VehicleArmorDisplay.DisplayedVehicle = null;
                BuildingArmorDisplay.DisplayedBuilding = null;
                TurretArmorDisplay.DisplayedTurret = null;
                return;
            }

            if(StatusPanel != null)
                StatusPanel.DisplayedCombatant = ActivelyShownCombatant;

            // The weapon list refreshes before the readouts are swapped, so it reflects the same
            // combatant.
            RefreshWeaponList();

            // Runtime types are tested in the order mech, vehicle, turret. Anything else falls
            // into the last branch with whatever the Building cast yields.
            Mech displayedMech = ActivelyShownCombatant as Mech;
            Vehicle displayedVehicle = ActivelyShownCombatant as Vehicle;
            Turret displayedTurret = ActivelyShownCombatant as Turret;
            Building displayedBuilding = ActivelyShownCombatant as Building;

            if (displayedMech != null)
            {

                MechArmorDisplay.DisplayedMech = displayedMech;
                ShowMechDisplay();
                VehicleArmorDisplay.DisplayedVehicle = null;
                BuildingArmorDisplay.DisplayedBuilding = null;
                TurretArmorDisplay.DisplayedTurret = null;
            }
            else if (displayedVehicle != null)
            {
                VehicleArmorDisplay.DisplayedVehicle = displayedVehicle;
                showVehicleDisplay();
                MechArmorDisplay.DisplayedMech = null;
                BuildingArmorDisplay.DisplayedBuilding = null;
                TurretArmorDisplay.DisplayedTurret = null;
            }
            else if (displayedTurret != null)
            {
                TurretArmorDisplay.DisplayedTurret = displayedTurret;
                showTurretDisplay();
                MechArmorDisplay.DisplayedMech = null;
                VehicleArmorDisplay.DisplayedVehicle = null;
                BuildingArmorDisplay.DisplayedBuilding = null;
            }
            else
            {
                BuildingArmorDisplay.DisplayedBuilding = displayedBuilding;
                showBuildingDisplay();
                MechArmorDisplay.DisplayedMech = null;
                VehicleArmorDisplay.DisplayedVehicle = null;
                TurretArmorDisplay.DisplayedTurret = null;
            }
            
            // Armor values are filled only after the right readout is active, and the tabs refresh
            // last.
            UpdateStructureAndArmor();

            RefreshMultiTargetTabs();
        }

        /// <summary>
        /// Pairs slot i with Weapons[i]. Example: with 5 slots and 3 weapons, slots 0 to 2 show
        /// names and slots 3 and 4 are hidden; weapons beyond the slot count never appear. For a
        /// combatant that is not an AbstractActor, every slot is hidden.
        /// </summary>
        private void RefreshWeaponList()
        {
            if(WeaponList == null)
            {
                return;
            }

            AbstractActor displayedActor = this.ActivelyShownCombatant as AbstractActor;

            for (int i = 0; i < weaponNames.Count; i++)
            {
                if (displayedActor != null && i < displayedActor.Weapons.Count)
                {
                    Weapon weapon = displayedActor.Weapons[i];
                    weaponNames[i].SetText(weapon.UIName);

                    // Having no ammo overrides the damage state and uses the same color as a
                    // non-functional weapon.
                    if(!weapon.HasAmmo)
                    {
                        weaponNames[i].color = uiManager.UIColorRefs.qualityD;
                    }
                    else
                    {
                        // The switch has no default, so any unlisted damage level keeps the color
                        // set by the previous refresh.
                        switch (weapon.DamageLevel)
                        {
                            case ComponentDamageLevel.Functional:
                                weaponNames[i].color = uiManager.UIColorRefs.qualityA;
                                break;
                            case ComponentDamageLevel.Misaligned:
                            case ComponentDamageLevel.Penalized:
                                weaponNames[i].color = uiManager.UIColorRefs.structureUndamaged;
                                break;
                            case ComponentDamageLevel.NonFunctional:
                            case ComponentDamageLevel.Destroyed:
                                weaponNames[i].color = uiManager.UIColorRefs.qualityD;
                                break;
                        }
                    }

                    // The activeSelf checks skip SetActive calls when the slot is already in the
                    // wanted state.
                    if (!weaponNames[i].transform.parent.gameObject.activeSelf)
                    {
                        weaponNames[i].transform.parent.gameObject.SetActive(true);
                    }
                }
                else
                {
                    if (weaponNames[i].transform.parent.gameObject.activeSelf)
                    {
                        weaponNames[i].transform.parent.gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Vehicle readout on, every other readout off, loadout label and weapon list on.
        /// </summary>
        private void showVehicleDisplay()
        {
            if (MechArmorDisplay.gameObject.activeSelf)
            {
                MechArmorDisplay.gameObject.SetActive(false);
            }
            if (!VehicleArmorDisplay.gameObject.activeSelf)
            {
                VehicleArmorDisplay.gameObject.SetActive(true);
            }
            if (BuildingArmorDisplay.gameObject.activeSelf)
            {
                BuildingArmorDisplay.gameObject.SetActive(false);
            }
            if (TurretArmorDisplay.gameObject.activeSelf)
            {
                TurretArmorDisplay.gameObject.SetActive(false);
            }

            if (!LoadoutLabelGO.activeSelf)
            {
                LoadoutLabelGO.SetActive(true);
            }
            if (!WeaponListGO.activeSelf)
            {
                WeaponListGO.SetActive(true);
            }
        }

        /// <summary>
        /// The only display that hides the loadout label and weapon list.
        /// </summary>
        private void showBuildingDisplay()
        {
            if (MechArmorDisplay.gameObject.activeSelf)
            {
                MechArmorDisplay.gameObject.SetActive(false);
            }
            if (VehicleArmorDisplay.gameObject.activeSelf)
            {
                VehicleArmorDisplay.gameObject.SetActive(false);
            }
            if (!BuildingArmorDisplay.gameObject.activeSelf)
            {
                BuildingArmorDisplay.gameObject.SetActive(true);
            }
            if (TurretArmorDisplay.gameObject.activeSelf)
            {
                TurretArmorDisplay.gameObject.SetActive(false);
            }

            if (LoadoutLabelGO.activeSelf)
            {
                LoadoutLabelGO.SetActive(false);
            }
            if (WeaponListGO.activeSelf)
            {
                WeaponListGO.SetActive(false);
            }
        }

        /// <summary>
        /// Mech readout on, every other readout off, loadout label and weapon list on.
        /// </summary>
        private void ShowMechDisplay()
        {
            if (!MechArmorDisplay.gameObject.activeSelf)
            {
                MechArmorDisplay.gameObject.SetActive(true);
            }
            if (VehicleArmorDisplay.gameObject.activeSelf)
            {
                VehicleArmorDisplay.gameObject.SetActive(false);
            }
            if (BuildingArmorDisplay.gameObject.activeSelf)
            {
                BuildingArmorDisplay.gameObject.SetActive(false);
            }
            if (TurretArmorDisplay.gameObject.activeSelf)
            {
                TurretArmorDisplay.gameObject.SetActive(false);
            }

            if (!LoadoutLabelGO.activeSelf)
            {
                LoadoutLabelGO.SetActive(true);
            }
            if (!WeaponListGO.activeSelf)
            {
                WeaponListGO.SetActive(true);
            }
        }

        /// <summary>
        /// Turret readout on, every other readout off, loadout label and weapon list on.
        /// </summary>
        private void showTurretDisplay()
        {
            if (MechArmorDisplay.gameObject.activeSelf)
            {
                MechArmorDisplay.gameObject.SetActive(false);
            }
            if (VehicleArmorDisplay.gameObject.activeSelf)
            {
                VehicleArmorDisplay.gameObject.SetActive(false);
            }
            if (BuildingArmorDisplay.gameObject.activeSelf)
            {
                BuildingArmorDisplay.gameObject.SetActive(false);
            }
            if (!TurretArmorDisplay.gameObject.activeSelf)
            {
                TurretArmorDisplay.gameObject.SetActive(true);
            }

            if (!LoadoutLabelGO.activeSelf)
            {
                LoadoutLabelGO.SetActive(true);
            }
            if (!WeaponListGO.activeSelf)
            {
                WeaponListGO.SetActive(true);
            }
        }

        /// <summary>
        /// Dispatches on UnitType, unlike RefreshActorInfo, which tests runtime types. A UnitType
        /// other than these four updates nothing.
        /// </summary>
        private void UpdateStructureAndArmor()
        {
            if (ActivelyShownCombatant.UnitType == UnitType.Mech)
            {
                MechArmorDisplay.UpdateMechStructureAndArmor(shownAttackDirection);
            }
            else if (ActivelyShownCombatant.UnitType == UnitType.Vehicle)
            {
                VehicleArmorDisplay.UpdateVehicleStructureAndArmor(shownAttackDirection);
            }
            else if (ActivelyShownCombatant.UnitType == UnitType.Turret)
            {
                TurretArmorDisplay.UpdateTurretStructureAndArmor();
            }
            else if (ActivelyShownCombatant.UnitType == UnitType.Building)
            {
                BuildingArmorDisplay.UpdateBuildingStructureAndArmor();
            }
        }

        /// <summary>
        /// Tabs show only while the active selection state is FireMulti. The current tab comes from
        /// displayedCombatant, never from the hovered one. Example: with 2 targets and index 1, tab
        /// 0 is unselected, tab 1 is selected and tab 2 is greyed out.
        /// </summary>
        private void RefreshMultiTargetTabs()
        {
            if (HUD.SelectionHandler.ActiveState == null || HUD.SelectionHandler.ActiveState.SelectionType != SelectionType.FireMulti)
            {
                if (MultiTargetTabs.activeSelf)
                {
                    MultiTargetTabs.SetActive(false);
                }
            }
            else 
            {
                SelectionStateFireMulti activeState = HUD.SelectionHandler.ActiveState as SelectionStateFireMulti;
                int currentIndex = activeState.GetTargetIndex(displayedCombatant);
                int count = activeState.AllTargetedCombatantsCount;

                if (!MultiTargetTabs.activeSelf)
                {
                    MultiTargetTabs.SetActive(true);
                }

                // The tab count is fixed at three, so targets past the third get no tab. An index
                // outside 0 to count-1 leaves every used tab unselected.
                for (int i = 0; i < 3; i++)
                {
                    if (i >= count)
                    {
                        if (TabUnselectedBackground[i].gameObject.activeSelf) TabUnselectedBackground[i].gameObject.SetActive(false);
                        if (TabSelectedBackground[i].gameObject.activeSelf) TabSelectedBackground[i].gameObject.SetActive(false);
                        // The hex background gets the same color in all three cases; only the
                        // outline, the number and the two backgrounds tell the tab states apart.
                        TabHexBackground[i].color = LookAndColorConstants.WeaponSlotColors.DisabledToggleColor;
                        TabHexOutline[i].color = LookAndColorConstants.WeaponSlotColors.UnavailableSelBGColor;
                        TabNumber[i].color = LookAndColorConstants.WeaponSlotColors.UnavailableSelBGColor;
                    }
                    else
                    {
                        if (i == currentIndex)
                        {
                            if (TabUnselectedBackground[i].gameObject.activeSelf) TabUnselectedBackground[i].gameObject.SetActive(false);
                            if (!TabSelectedBackground[i].gameObject.activeSelf) TabSelectedBackground[i].gameObject.SetActive(true);
                            TabHexBackground[i].color = LookAndColorConstants.WeaponSlotColors.DisabledToggleColor;
                            TabHexOutline[i].color = LookAndColorConstants.WeaponSlotColors.SelectedToggleColor;
                            TabNumber[i].color = LookAndColorConstants.WeaponSlotColors.HighlightedTextColor;
                        }
                        else
                        {
                            if (!TabUnselectedBackground[i].gameObject.activeSelf) TabUnselectedBackground[i].gameObject.SetActive(true);
                            if (TabSelectedBackground[i].gameObject.activeSelf) TabSelectedBackground[i].gameObject.SetActive(false);
                            TabHexBackground[i].color = LookAndColorConstants.WeaponSlotColors.DisabledToggleColor;
                            TabHexOutline[i].color = LookAndColorConstants.WeaponSlotColors.UnavailableSelTextColor;
                            TabNumber[i].color = LookAndColorConstants.WeaponSlotColors.UnavailableSelTextColor;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Both subclasses only call the base Update, so they behave exactly like the base panel and
    /// differ only in their prefab attribute.
    /// </summary>
    [UIModule.PrefabNameAttr("uixPrfPanl_TargetTabL")]
    public class CombatHUDTargetingTabLeft: CombatHUDTargetingComputer
    {
        protected override void Update()
        {
            base.Update();
        }
    }

    [UIModule.PrefabNameAttr("uixPrfPanl_TargetTabR")]
    public class CombatHUDTargetingTabRight : CombatHUDTargetingComputer
    {
        protected override void Update()
        {
            base.Update();
        }
    }
}
