/*
 * Two combat HUD components live here. CombatHUDWeaponTickMarks hides itself on each LateUpdate
 * unless its Owner is a valid target in the current selection state. Otherwise it places itself on
 * screen between the owner's current and target positions and moves a row of bracket pairs one
 * step at a time toward the number of usable weapon slots, sizing each bracket by predicted damage
 * and colouring it by range. HUDBuildingStructureReadout shows a building's structure bar and a
 * colour that can flash. Assigning DisplayedBuilding resets its bars and cached colour, and
 * OnActorTakeDamage restarts the flash, which UpdateBuildingStructureAndArmor blends out frame by
 * frame; both classes need Init before use, because the HUD they read is set there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfIndc_weaponTickMarks")]
    public class CombatHUDWeaponTickMarks : UIModule
    {
        /// <summary>
        /// Minimum seconds between one-step changes of tickMarksShown; it is also how long the
        /// newest mark takes to grow in.
        /// </summary>
        public float timeEachTickMark = 0.1f;
        /// <summary>
        /// Starts far above timeEachTickMark so the first change happens at once; it grows by
        /// unscaled time, so a change of time scale does not slow the marks.
        /// </summary>
        float timeSinceLastTickMarkChange = 999.9f;

        /// <summary>
        /// Blend factor between Owner.CurrentPosition and Owner.TargetPosition; 0.5 places the
        /// marks at the midpoint.
        /// </summary>
        public float LerpPositionFactor = 0.5f;
        CombatHUD HUD;
        public HorizontalLayoutGroup[] Layouts;
        /// <summary>
        /// Index i in LeftBrackets and RightBrackets is one tick mark. The loops index
        /// RightBrackets with indices bounded by tickMarksShown and LeftBrackets.Length, so both
        /// arrays are expected to have the same length.
        /// </summary>
        public GameObject[] LeftBrackets;
        public GameObject[] RightBrackets;

        /// <summary>
        /// The x of -1 mirrors the brackets horizontally; every computed bracket scale is this
        /// vector times a factor, so the mirroring is kept.
        /// </summary>
        Vector3 origScale = new Vector3(-1, 1, 1);

        /// <summary>
        /// Lower bound for the distance-based scale in updateScreenPosition, so far targets keep
        /// readable marks.
        /// </summary>
        public float minOverallScale = 0.4f;

        /// <summary>
        /// Extra multiplier on every mark when the owner is the enemy being faced.
        /// </summary>
        public float scaleFacingTarget = 1.5f;

        /// <summary>
        /// Damage divided by maxDamage is mapped into this range; for example 50 damage with
        /// maxDamage 100 gives t 0.5 and a scale of 0.7. Mathf.Lerp clamps t, so damage at or above
        /// maxDamage gives 1.0.
        /// </summary>
        public float minIndividualScale = 0.4f;
        public float maxIndividualScale = 1.0f;
        public float maxDamage = 100f;

        public bool showOutOfFiringArcTargets = true;

        /// <summary>
        /// Number of bracket pairs now active; it moves toward the wanted count by at most one per
        /// timeEachTickMark.
        /// </summary>
        int tickMarksShown = 0;
        /// <summary>
        /// Counts every qualifying weapon, including those merged into one mark by weapon subtype,
        /// so it can exceed the number of marks.
        /// </summary>
        private int numWeaponsAimingAt = 0;

        /// <summary>
        /// Filled in Init with the same indices as LeftBrackets, so LeftBracketSVGs[i] colours
        /// LeftBrackets[i].
        /// </summary>
        private SVGImporter.SVGImage[] LeftBracketSVGs
        {
            get; set;
        }
        private SVGImporter.SVGImage[] RightBracketSVGs
        {
            get; set;
        }
        public int WeaponsRepresentedByTickMarks
        {
            get { return numWeaponsAimingAt; }
        }

        public HBSDOTweenButton MeleeTweenAnimations;
        public HBSDOTweenButton faceTargetAnimations;

        /// <summary>
        /// Must run before the first LateUpdate, which reads HUD. Passing true to
        /// GetComponentInChildren also finds images on inactive children, since brackets are
        /// switched off while unused.
        /// </summary>
        public void Init(CombatHUD HUD)
        {
            this.HUD = HUD;
            LeftBracketSVGs = new SVGImporter.SVGImage[LeftBrackets.Length];
            RightBracketSVGs = new SVGImporter.SVGImage[RightBrackets.Length];
            for (int i = 0; i < LeftBrackets.Length; i++)
            {
                LeftBracketSVGs[i] = LeftBrackets[i].GetComponentInChildren<SVGImporter.SVGImage>(true);
            }
            for (int i = 0; i < RightBrackets.Length; i++)
            {
                RightBracketSVGs[i] = RightBrackets[i].GetComponentInChildren<SVGImporter.SVGImage>(true);
            }
        }

        protected override void LateUpdate()
        {
            base.LateUpdate();
            // The timer advances before any early return, so time spent hidden still counts toward
            // the next step.
            timeSinceLastTickMarkChange += Time.unscaledDeltaTime;
            // Both of these checks hide the marks without touching bracket state, so the old
            // brackets come back unchanged when the module is shown again.
            if (Owner == null || HUD.SelectedActor == null)
            {
                Visible = false;
                return;
            }

            // A different combatant is selected as target; only multi-target fire keeps marks on
            // the others.
            if (HUD.SelectedTarget != null && HUD.SelectedTarget != Owner && HUD.SelectionHandler.ActiveState.SelectionType != SelectionType.FireMulti)
            {
                Visible = false;
                return;
            }

            // In the three firing states, only combatants listed as possible targets get marks.
            if (HUD.SelectionHandler.ActiveState.SelectionType == SelectionType.Fire || HUD.SelectionHandler.ActiveState.SelectionType == SelectionType.FireMulti || HUD.SelectionHandler.ActiveState.SelectionType == SelectionType.FireMorale)
            {
                if (!HUD.SelectionHandler.ActiveState.AllPossibleTargets.Contains(Owner))
                {
                    Visible = false;
                    return;
                }
            }

            Visible = true;

            updateScreenPosition();

            UpdateTicksShown();

            UpdateFacingTweens();

        }

        public void ForceClearHoverState()
        {
        }


        public ICombatant Owner
        {
            get; set;
        }

        /// <summary>
        /// Screen-space z acts as depth: scale = 100 / z, so z 200 gives 0.5, and z 400 gives 0.25,
        /// which is raised to minOverallScale 0.4.
        /// </summary>
        private void updateScreenPosition()
        {
            transform.position = HUD.GetInWorldScreenPos(Vector3.Lerp(Owner.CurrentPosition, Owner.TargetPosition, LerpPositionFactor));
            float scale = 100.0f / transform.position.z;
            scale = Mathf.Max(scale, minOverallScale);
            transform.localScale = Vector3.one * scale;
        }

        /// <summary>
        /// Outside multi-target fire every slot passes. In multi-target fire, a slot whose index is
        /// negative or past the targeted list passes, and any other slot passes only when its index
        /// matches the owner's target index.
        /// </summary>
        private bool shouldShowThisWeapon(int multiTargetIndex)
        {
            return !(HUD.SelectionHandler.ActiveState is SelectionStateFireMulti)
                || multiTargetIndex < 0
                || multiTargetIndex >= HUD.SelectionHandler.ActiveState.AllTargetedCombatants.Count
                || HUD.SelectionHandler.ActiveState.GetTargetIndex(Owner) == multiTargetIndex;
        }

        /// <summary>
        /// Pending orders hide the marks; multi-target fire shows them. Movement states show them
        /// unless a melee target is pending, and every other state hides them only when some other
        /// combatant is the selected target.
        /// </summary>
        private bool ShouldShowTickMarks
        {
            get
            {
                SelectionState activeState = HUD.SelectionHandler.ActiveState;
                if (activeState.Orders != null)
                {
                    return false;
                }
                else if (activeState.SelectionType == SelectionType.FireMulti)
                {
                    return true;
                }
                else if (activeState is SelectionStateMoveBase)
                {
                    if (activeState.PotentialMeleeTarget != null)
                    {
                        return false;
                    }
                    return true;
                }
                else if (HUD.SelectedTarget != null && HUD.SelectedTarget != Owner)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// True only when no orders are pending and the faced enemy is this owner.
        /// </summary>
        private bool ShouldShowFacingTarget
        {
            get
            {
                SelectionState activeState = HUD.SelectionHandler.ActiveState;
                if (activeState.Orders != null)
                {
                    return false;
                }
                else if (activeState.FacingEnemy == null)
                {
                    return false;
                }
                else if (activeState.FacingEnemy != Owner)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Appends to the caller's list and resets numWeaponsAimingAt. When weapon types are
        /// collapsed, a slot is skipped if a slot of the same subtype is already in the list; so
        /// with two weapons of one subtype, the first gives the mark and the count is 2.
        /// </summary>
        private void GetValidSlots(List<CombatHUDWeaponSlot> weaponSlots, float dist, bool hasLOF)
        {
            numWeaponsAimingAt = 0;
            List<CombatHUDWeaponSlot> possibleWeaponSlots = HUD.WeaponPanel.DisplayedWeaponSlots;
            for (int i = 0; i < possibleWeaponSlots.Count; i++)
            {
                Weapon weapon = possibleWeaponSlots[i].DisplayedWeapon;

                bool skip = false;
                if (HUD.Combat.Constants.CombatUIConstants.collapseWeaponTypesInTickMarks)
                {
                    skip = weaponSlots.Find(x => x.DisplayedWeapon != null && x.DisplayedWeapon.WeaponSubType == weapon.WeaponSubType) != null;
                }
                // A weapon qualifies when it is not melee, belongs to this target, is enabled and
                // will fire, has line of fire or can fire indirectly, and is strictly inside
                // MaxRange.
                if (weapon.Type != WeaponType.Melee
                    && shouldShowThisWeapon(possibleWeaponSlots[i].TargetIndex)
                    && weapon.IsEnabled && weapon.WillFire
                    && (hasLOF || weapon.IndirectFireCapable)
                    && dist < weapon.MaxRange)
                {
                    numWeaponsAimingAt++;
                    if (skip == false)
                    {
                        weaponSlots.Add(possibleWeaponSlots[i]);
                    }
                }
            }
        }

        /// <summary>
        /// The wanted count is weaponSlots.Count, and tickMarksShown walks toward it. Marks with a
        /// weapon get a damage-based scale and a range colour, while the last surplus mark shrinks
        /// until the next step removes it.
        /// </summary>
        private void UpdateTicksShown()
        {
            List<CombatHUDWeaponSlot> weaponSlots = new List<CombatHUDWeaponSlot>();
            bool show = ShouldShowTickMarks;
            if (show)
            {
                FiringPreviewManager.PreviewInfo firingState = HUD.SelectionHandler.ActiveState.FiringPreview.GetPreviewInfo(Owner);
                // With no preview the list stays empty, so the shown marks step down to zero.
                if (firingState.availability != FiringPreviewManager.TargetAvailability.NotSet)
                {
                    bool availability = firingState.IsCurrentlyAvailable;
                    if (availability || showOutOfFiringArcTargets)
                    {
                        // Range filtering measures to the owner's current position, while
                        // colouring uses the distance to TargetPosition taken below.
                        float distance = Vector3.Distance(HUD.SelectionHandler.ActiveState.PreviewPos, Owner.CurrentPosition);
                        bool hasLOF = firingState.HasLOF;
                        GetValidSlots(weaponSlots, distance, hasLOF);
                    }
                }
            }
            float distanceToTarget = Vector3.Distance(HUD.SelectionHandler.ActiveState.PreviewPos, Owner.TargetPosition);

            // One step per interval. Going from 0 to 3 marks with a 0.1 s interval gives 1 mark on
            // the first frame, 2 once a further 0.1 s has passed, and 3 after another 0.1 s.
            if (weaponSlots.Count != tickMarksShown && timeSinceLastTickMarkChange > timeEachTickMark)
            {
                if (weaponSlots.Count < tickMarksShown)
                {
                    tickMarksShown -= 1;
                }
                else
                {
                    tickMarksShown += 1;
                }
                timeSinceLastTickMarkChange = 0.0f;
            }

            for (int i = 0; i < tickMarksShown; i++)
            {
                if (!LeftBrackets[i].activeSelf)
                {
                    LeftBrackets[i].SetActive(true);
                }
                if (!RightBrackets[i].activeSelf)
                {
                    RightBrackets[i].SetActive(true);
                }
                if (i < weaponSlots.Count)
                {
                    Weapon weapon = weaponSlots[i].DisplayedWeapon;
                    // Damage per shot at the preview position times shots fired gives the weapon's
                    // total per volley.
                    float damagePerShot = weapon.DamagePerShotFromPosition(MeleeAttackType.NotSet, HUD.SelectionHandler.ActiveState.PreviewPos, Owner) * weapon.ShotsWhenFired;
                    damagePerShot /= maxDamage;
                    damagePerShot = Mathf.Lerp(minIndividualScale, maxIndividualScale, damagePerShot);
                    if (HUD.SelectionHandler.ActiveState.FacingEnemy == Owner)
                    {
                        damagePerShot *= scaleFacingTarget;
                    }
                    // Only the newest mark grows in; 0.05 s into a 0.1 s interval it is at half
                    // its full scale.
                    if (timeSinceLastTickMarkChange < timeEachTickMark)
                    {
                        if (i == tickMarksShown - 1)
                        {
                            damagePerShot = Mathf.Lerp(0f, damagePerShot, timeSinceLastTickMarkChange / timeEachTickMark);
                        }
                    }
                    Vector3 newScale = origScale * damagePerShot;
                    LeftBrackets[i].transform.localScale = newScale;
                    RightBrackets[i].transform.localScale = newScale;

                    // Slots with no target index while nothing is selected use the plain colours;
                    // all other slots use the targeted colours. In both cases the optimal colour
                    // needs a distance strictly between MinRange and ShortRange.
                    if (weaponSlots[i].TargetIndex == -1 && HUD.SelectedTarget == null)
                    {
                        if (distanceToTarget < weapon.ShortRange && distanceToTarget > weapon.MinRange)
                        {
                            LeftBracketSVGs[i].color = this.uiManager.UILookAndColorConstants.TickMarkOptimal.color;
                            RightBracketSVGs[i].color = this.uiManager.UILookAndColorConstants.TickMarkOptimal.color;
                        }
                        else
                        {
                            LeftBracketSVGs[i].color = this.uiManager.UILookAndColorConstants.TickMarkNonOptimal.color;
                            RightBracketSVGs[i].color = this.uiManager.UILookAndColorConstants.TickMarkNonOptimal.color;
                        }
                    }
                    else
                    {
                        if (distanceToTarget < weapon.ShortRange && distanceToTarget > weapon.MinRange)
                        {
                            LeftBracketSVGs[i].color = this.uiManager.UILookAndColorConstants.TickMarkTargetedOptimal.color;
                            RightBracketSVGs[i].color = this.uiManager.UILookAndColorConstants.TickMarkTargetedOptimal.color;
                        }
                        else
                        {
                            LeftBracketSVGs[i].color = this.uiManager.UILookAndColorConstants.TickMarkTargetedNonOptimal.color;
                            RightBracketSVGs[i].color = this.uiManager.UILookAndColorConstants.TickMarkTargetedNonOptimal.color;
                        }
                    }
                }
                else if (i == tickMarksShown - 1)
                {
                    LeftBrackets[i].transform.localScale *= 0.95f;
                    RightBrackets[i].transform.localScale *= 0.95f;
                }
            }
            // Every bracket past tickMarksShown is switched off; checking activeSelf first avoids
            // calling SetActive when nothing would change.
            for (int i = tickMarksShown; i < LeftBrackets.Length; i++)
            {
                if (LeftBrackets[i].activeSelf)
                {
                    LeftBrackets[i].SetActive(false);
                }
                if (RightBrackets[i].activeSelf)
                {
                    RightBrackets[i].SetActive(false);
                }
            }
        }

        /// <summary>
        /// The enabled state shows the facing animation, and the disabled state turns it off.
        /// </summary>
        private void UpdateFacingTweens()
        {
            if (ShouldShowFacingTarget)
            {
                faceTargetAnimations.SetState(ButtonState.Enabled, false);
            }
            else
            {
                faceTargetAnimations.SetState(ButtonState.Disabled, false);
            }
        }
    }

    /// <summary>
    /// Shows a building's structure bar and hover text, plus a structure colour that flashes after
    /// damage and fades back over FlashArmorTime.
    /// </summary>
    public class HUDBuildingStructureReadout : HUDArmorReadout
    {
        [NonSerialized, fastJSON.JsonIgnore]
        private static readonly ZENVORIA.Logging.ILog uiLogger = ZENVORIA.Logging.Logger.GetLogger("UI", ZENVORIA.Logging.LogLevel.Warning);
        public SVGImporter.SVGImage BuildingStructure;
        public TMProWrapper.LocalizableText HoverInfoTextArmor;
        public TMProWrapper.LocalizableText HoverInfoTextStructure;
        Building displayedBuilding;

        private CombatHUD HUD
        {
            get; set;
        }
        /// <summary>
        /// Colour chosen by RefreshBuildingStructure and used by UpdateBuildingStructureAndArmor on
        /// every frame.
        /// </summary>
        private Color buildingStructureCached
        {
            get; set;
        }
        /// <summary>
        /// Seconds since the last damage; 99.9 after a reset keeps the flash blend at zero.
        /// </summary>
        private float timeSinceBuildingDamaged
        {
            get; set;
        }

        public Building DisplayedBuilding
        {
            get
            {
                return displayedBuilding;
            }
            set
            {

                // A new building resets the flash timer and the bars; any assignment with a
                // non-null building refreshes the colour, even if the building is the same.
                if (displayedBuilding != value)
                {
                    displayedBuilding = value;
                    this.ResetDamageTimes();
                    if (displayedBuilding != null)
                    {
                        this.ResetArmorStructureBars();
                    }
                }
                if (displayedBuilding != null)
                {
                    this.RefreshBuildingStructure();
                }
            }
        }

        public void Init(CombatHUD HUD)
        {
            this.HUD = HUD;
        }

        private void ResetDamageTimes()
        {
            this.timeSinceBuildingDamaged = 99.9f;
        }

        /// <summary>
        /// Armor is shown as an empty 0 of 1 with "--" hover text. With a zero structure maximum
        /// the error is logged, the bar shows 0 of 1, and the method returns before the structure
        /// hover text is updated.
        /// </summary>
        private void ResetArmorStructureBars()
        {
            if (this.displayedBuilding != null)
            {
                this.ArmorBar.ShowNewSummary(0f, 1f, true);
                if (this.displayedBuilding.SummaryStructureMax == 0f)
                {
                    uiLogger.LogError("Error: building " + displayedBuilding.DisplayName + " has zero structure.");
                    StructureBar.ShowNewSummary(0f, 1f, true);
                    return;
                }
                float structure = this.displayedBuilding.SummaryStructureCurrent;
                float maxStructure = this.displayedBuilding.SummaryStructureMax;
                StructureBar.ShowNewSummary(structure, maxStructure, displayedBuilding.IsAnyStructureExposed);
                HoverInfoTextArmor.SetText("--", new object[0]);
                HoverInfoTextStructure.SetText("{0}/{1}", new object[]
                {
            HUDMechArmorReadout.FormatForSummary(structure),
            HUDMechArmorReadout.FormatForSummary(maxStructure)
                });
            }
        }

        /// <summary>
        /// Moves the structure bar to the current value and rewrites the hover text; a zero maximum
        /// returns quietly here.
        /// </summary>
        private void UpdateArmorStructureBars()
        {
            if (this.displayedBuilding != null)
            {
                if (this.displayedBuilding.SummaryStructureMax == 0f)
                {
                    return;
                }
                float structure = this.displayedBuilding.SummaryStructureCurrent;
                float maxStructure = this.displayedBuilding.SummaryStructureMax;
                StructureBar.UpdateSummary(structure, displayedBuilding.IsAnyStructureExposed);
                // Values above 0.01 and below 1 are shown as 1, so a building with 0.4 structure
                // left reads "1/max" and not a fraction.
                if (structure > 0.01f && structure < 1f)
                {
                    structure = 1f;
                }
                HoverInfoTextStructure.SetText(string.Format("{0}/{1}", structure, maxStructure), new object[] { });
            }
        }

        private void RefreshBuildingStructure()
        {
            // The structure image is shown only for buildings with the default Building icon.
            if (DisplayedBuilding.BuildingDef.BuildingIcon == BuildingIconType.Building)
            {
                BuildingStructure.gameObject.SetActive(true);
            }
            else
            {
                BuildingStructure.gameObject.SetActive(false);
            }

            // Destroyed buildings get the destroyed colour, and undamaged ones get the first
            // ArmorColors entry. Otherwise the colour is taken from StructureColors at the damage
            // fraction; 30 of 120 structure gives a ratio of 0.25 and t 0.75.
            float currentStructure = DisplayedBuilding.CurrentStructure;
            float startingStructure = DisplayedBuilding.StartingStructure;
            if (currentStructure <= 0)
            {
                this.buildingStructureCached = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UIColorRefs.structureDestroyed;
                return;
            }
            if (currentStructure == startingStructure)
            {
                this.buildingStructureCached = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.ArmorColors[0];
                return;
            }
            float structureRatio = (float)currentStructure / (float)startingStructure;
            Color structureColor = UIHelpers.getLerpedColorFromArray(ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.StructureColors, 1f - structureRatio, ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.StructureUseStairSteps, ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.StructureNumStairSteps);
            this.buildingStructureCached = structureColor;
        }

        /// <summary>
        /// Called each frame. flashBlend is 1 right after damage, 0.5 at half of FlashArmorTime and
        /// 0 afterwards, and it blends the cached colour toward the flash colour. Scaled
        /// Time.deltaTime is used here, unlike the tick marks.
        /// </summary>
        public void UpdateBuildingStructureAndArmor()
        {
            this.timeSinceBuildingDamaged += Time.deltaTime;
            float flashBlend = UnityEngine.Mathf.Clamp01(1f - this.timeSinceBuildingDamaged / ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FlashArmorTime);
            UIHelpers.SetImageColor(this.BuildingStructure, UnityEngine.Color.Lerp(this.buildingStructureCached, ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.ArmorFlash.color, flashBlend));
        }

        /// <summary>
        /// Restarts the flash and refreshes the bars for any message received. The cached colour is
        /// not recomputed here; only assigning DisplayedBuilding does that.
        /// </summary>
        public void OnActorTakeDamage(MessageCenterMessage message)
        {
            this.timeSinceBuildingDamaged = 0f;
            this.UpdateArmorStructureBars();
        }
    }
}
