/*
 * Creates, tracks and tears down the in-world HUD widgets tied to combatants: weapon tick marks,
 * number flags, floatie anchors and stacks, aura reticles and attack direction indicators, plus
 * one flag per named region. Init builds widgets for every living actor and for misc combatants
 * that ask for them, then subscribes to unit-spawned and floatie messages so later spawns and
 * floatie events go through the same add methods. Each widget is taken from the data manager's
 * pool, usually registered with the UI manager as an in-world module, and kept in a per-kind list
 * that the lookup, show/hide and teardown methods scan, mostly matching by GUID. If the encounter
 * has not begun, number flags and floatie stacks start hidden and are turned back on either in a
 * staggered reveal after encounter begin or all at once when the intro completes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using fastJSON;
using ZENVORIA;
using ZENVORIA.Logging;
using UnityEngine;

namespace BattleTech.UI {

    public class CombatHUDInWorldElementMgr : MonoBehaviour {

        [NonSerialized]
        [JsonIgnore]
        private static readonly ILog uiLogger = ZENVORIA.Logging.Logger.GetLogger("UI", LogLevel.Warning);

        /// <summary>
        /// One entry per combatant, deduplicated by Owner reference in AddTickMark; RemoveInWorldUI
        /// takes entries out and returns them to the pool.
        /// </summary>
        private List<CombatHUDWeaponTickMarks> WeaponTickMarks = new List<CombatHUDWeaponTickMarks>();

        /// <summary>
        /// One flag per combatant, deduplicated by GUID; a flag's presence also blocks re-adding
        /// that combatant's floatie anchor, floatie stack and reticle.
        /// </summary>
        private List<CombatHUDNumFlagHex> NumFlags = new List<CombatHUDNumFlagHex>();

        /// <summary>
        /// Filled only for combatants that are AbstractActor; GetFloatieAnchor matches these by
        /// actor GUID.
        /// </summary>
        private List<CombatHUDFloatieAnchor> FloatieAnchors = new List<CombatHUDFloatieAnchor>();

        /// <summary>
        /// One stack per combatant added alongside its number flag; ShowStackedFloatie matches
        /// these by GUID.
        /// </summary>
        private List<CombatHUDFloatieStackActor> FloatieStacks = new List<CombatHUDFloatieStackActor>();

        private List<AttackDirectionIndicator> AttackDirectionIndicators = new List<AttackDirectionIndicator>();

        private List<CombatAuraReticle> AuraReticles = new List<CombatAuraReticle>();
        private List<CombatHUDRegionFlag> RegionFlags = new List<CombatHUDRegionFlag>();

        private CombatGameState combat;
        private CombatHUD HUD;

        /// <summary>
        /// Fallback anchor for floaties whose GUID matches no per-actor anchor, created once in
        /// Init.
        /// </summary>
        private CombatHUDFloatieAnchor genericFloatie;

        /// <summary>
        /// combat and HUD must be assigned first because every Add method reads combat.DataManager
        /// and passes HUD to the new widget. Misc combatants get tick marks, flags and stacks but
        /// no attack direction indicator, because that method takes only AbstractActor.
        /// </summary>
        public void Init(CombatGameState combat, CombatHUD HUD) {
            this.combat = combat;
            this.HUD = HUD;

            List<AbstractActor> allActors = combat.AllActors;
            for (int i = 0; i < allActors.Count; i++) {
                if (!allActors[i].IsDead) {
                    AddTickMark(allActors[i]);
                    AddInWorldActorElements(allActors[i]);
                    AddAttackDirectionIndicator(allActors[i]);
                }
            }

            List<ICombatant> allMiscCombatants = combat.GetAllMiscCombatants();
            // Keeps only misc combatants that opt in through NeedsWorldActorElements; the rest get
            // no in-world widgets.
            allMiscCombatants = allMiscCombatants.FindAll((ICombatant x) => { return x.NeedsWorldActorElements; });
            for (int i = 0; i < allMiscCombatants.Count; i++) {
                if (!allMiscCombatants[i].IsDead) {
                    AddTickMark(allMiscCombatants[i]);
                    AddInWorldActorElements(allMiscCombatants[i]);
                }
            }

            SetupRegionFlagsFromCombatGameState();

            // The generic floatie is created after the per-actor widgets and is set up like them,
            // except that it is registered with an extra argument of -1.
            GameObject anchorObject = combat.DataManager.PooledInstantiate(UIModule.GetPrefabName<CombatHUDFloatieAnchor>(), BattleTechResourceType.UIModulePrefabs);
            this.genericFloatie = anchorObject.GetComponent<CombatHUDFloatieAnchor>();
            this.genericFloatie.Init(combat, HUD);
            LazySingletonBehavior<UIManager>.Instance.AddInWorldModule(this.genericFloatie, -1);
            this.genericFloatie.GetComponent<Canvas>().overrideSorting = true;

            // Only after this call do spawned units and floatie messages reach OnUnitSpawned and
            // AddFloatieMessage.
            SubscribeToMessages(true);

            // The intro handlers are wired only while the game has not begun, which is the same
            // condition under which AddInWorldActorElements hid the flags and stacks. Each handler
            // removes itself after it runs.
            if (!combat.TurnDirector.GameHasBegun) {
                combat.MessageCenter.AddSubscriber(MessageCenterMessageType.OnEncounterBegin, OnEncounterBegin);
                combat.MessageCenter.AddSubscriber(MessageCenterMessageType.OnEncounterIntroComplete, OnEncounterIntroComplete);
            }
        }

        /// <summary>
        /// Unsubscribes before starting the coroutine, so a repeated message cannot start a second
        /// staggered reveal.
        /// </summary>
        public void OnEncounterBegin(MessageCenterMessage message) {
            combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnEncounterBegin, OnEncounterBegin);
            StartCoroutine(TurnOnUI());
        }

        /// <summary>
        /// After a fixed 3 second wait, turns on auto visibility for flag i and stack i together,
        /// pausing a random time between steps. For example, 4 flags and 2 stacks give maxCount 4
        /// and eachDelay 0.75, so each pause is 0.075 to 0.75 seconds and the reveal after the wait
        /// lasts at most 3 seconds. With no flags or stacks it does nothing.
        /// </summary>
        private IEnumerator TurnOnUI() {
            // Wait till the camera zoom & camera introduction at the start of the encounter is done
            yield return new WaitForSeconds(3f);

            int maxCount = Mathf.Max(NumFlags.Count, FloatieStacks.Count);
            if (maxCount > 0) {
                float eachDelay = 3f / maxCount;

                for (int i = 0; i < maxCount; i++) {

                    if (i < NumFlags.Count) {
                        NumFlags[i].AutoUpdateVisibility = true;
                    }

                    if (i < FloatieStacks.Count) {
                        FloatieStacks[i].AutoUpdateVisibility = true;
                    }

                    // Spread out the speed a little so it doesn't fade in or run out at the same time
                    yield return new WaitForSeconds(UnityEngine.Random.Range(eachDelay * 0.1f, eachDelay));
                }
            }
        }

        /// <summary>
        /// Enables auto visibility on every flag and stack at once. If TurnOnUI is still running,
        /// the remaining items appear immediately and its later steps set values that are already
        /// true.
        /// </summary>
        public void OnEncounterIntroComplete(MessageCenterMessage message) {

            for (int i = 0; i < NumFlags.Count; i++) {
                NumFlags[i].AutoUpdateVisibility = true;
            }

            for (int i = 0; i < FloatieStacks.Count; i++) {
                FloatieStacks[i].AutoUpdateVisibility = true;
            }


            combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnEncounterIntroComplete, OnEncounterIntroComplete);
        }

        /// <summary>
        /// true subscribes and false unsubscribes the same two handlers, so Init and
        /// OnCombatGameDestroyed must pass opposite values.
        /// </summary>
        protected void SubscribeToMessages(bool shouldAdd) {
            combat.MessageCenter.Subscribe(MessageCenterMessageType.OnUnitSpawned, new ReceiveMessageCenterMessage(this.OnUnitSpawned), shouldAdd);
            combat.MessageCenter.Subscribe(MessageCenterMessageType.FloatieMessage, new ReceiveMessageCenterMessage(this.AddFloatieMessage), shouldAdd);
        }

        /// <summary>
        /// Unsubscribes first so no spawn or floatie message creates new widgets during teardown,
        /// then forwards teardown to flags, floatie anchors, stacks, region flags and the generic
        /// floatie.
        /// </summary>
        public void OnCombatGameDestroyed() {
            this.SubscribeToMessages(false);
            for (int i = 0; i < this.NumFlags.Count; i++) {
                NumFlags[i].OnCombatGameDestroyed();
            }

            for (int i = 0; i < this.FloatieAnchors.Count; i++) {
                this.FloatieAnchors[i].OnCombatGameDestroyed();
            }
            for (int i = 0; i < this.FloatieStacks.Count; i++) {
                this.FloatieStacks[i].OnCombatGameDestroyed();
            }

            for (int i = 0; i < this.RegionFlags.Count; i++) {
                this.RegionFlags[i].OnCombatGameDestroyed();
            }
            this.genericFloatie.OnCombatGameDestroyed();
        }

        /// <summary>
        /// Unity calls this on focus changes; on regaining focus it clears any hover highlight
        /// still shown on flags and tick marks.
        /// </summary>
        void OnApplicationFocus(bool hasFocus) {
            if (hasFocus) {
                for (int i = 0; i < this.NumFlags.Count; i++) {
                    this.NumFlags[i].ForceClearHoverState();
                }

                for (int i = 0; i < this.WeaponTickMarks.Count; i++) {
                    this.WeaponTickMarks[i].ForceClearHoverState();
                }
            }
        }

        /// <summary>
        /// Converts a world position to screen pixels, then scales by the UI camera's orthographic
        /// size over half the screen height. For example, with a 1080 pixel screen and an
        /// orthographic size of 540 the factor is 1, so pixel coordinates pass through unchanged.
        /// </summary>
        public Vector3 GetInWorldScreenPos(Vector3 worldPos) {
            Vector3 result = CameraControl.Instance.WorldToScreenPoint(worldPos);
            return result * LazySingletonBehavior<UIManager>.Instance.MainUICamera.orthographicSize / (Screen.height * 0.5f);
        }

        /// <summary>
        /// Finds the spawned actor by the message's GUID; if no actor matches, it logs an error and
        /// adds nothing.
        /// </summary>
        public void OnUnitSpawned(MessageCenterMessage message) {
            UnitSpawnedMessage unitSpawnedMessage = message as UnitSpawnedMessage;
            AbstractActor abstractActor = this.combat.AllActors.Find((AbstractActor x) => x.GUID == unitSpawnedMessage.affectedObjectGuid);
            if (abstractActor == null) {
                uiLogger.LogError("Error finding mech by GUID " + unitSpawnedMessage.affectedObjectGuid);
                return;
            }
            // We only want to create tick marks for enemy actors. Ticks for our own dudes are on the combat bar itself
            if (abstractActor.team != this.combat.LocalPlayerTeam) {
                AddTickMark(abstractActor);
            }
            AddInWorldActorElements(abstractActor);
            AddAttackDirectionIndicator(abstractActor);
        }

        /// <summary>
        /// Returns early if a tick mark already has this exact combatant as Owner, so repeated
        /// spawn messages do not duplicate it. A null result from the pool is logged and nothing is
        /// added.
        /// </summary>
        private void AddTickMark(ICombatant combatant) {

            foreach (CombatHUDWeaponTickMarks marks in this.WeaponTickMarks) {
                if (marks.Owner == combatant) {
                    return;
                }
            }

            GameObject gameObj = combat.DataManager.PooledInstantiate(UIModule.GetPrefabName<CombatHUDWeaponTickMarks>(), BattleTechResourceType.UIModulePrefabs);
            if (gameObj != null) {
                CombatHUDWeaponTickMarks tickMarks = gameObj.GetComponent<CombatHUDWeaponTickMarks>();
                tickMarks.Init(this.HUD);
                tickMarks.Owner = combatant;
                this.WeaponTickMarks.Add(tickMarks);
                LazySingletonBehavior<UIManager>.Instance.AddInWorldModule(tickMarks);
                // Sorting override lets the tick mark's canvas order separately from its parent
                // canvas.
                tickMarks.GetComponent<Canvas>().overrideSorting = true;
            } else {
                uiLogger.LogError("Failed to Instantiate CombatHUDWeaponTickMarks");
            }
        }

        // This shows the tick marks for possible targets
        public void ShowMeleeTargets(List<ICombatant> possibleMeleeTargets, ICombatant potentialMeleeTarget) { 
            // The potential target is checked first, so it is highlighted even when it is also in
            // the possible list. Tick marks without melee tween animations are skipped in every
            // branch.
            for (int i = 0; i < WeaponTickMarks.Count; i++) {
                if (potentialMeleeTarget != null && WeaponTickMarks[i].Owner == potentialMeleeTarget) {
                    if (WeaponTickMarks[i].MeleeTweenAnimations != null)
                        WeaponTickMarks[i].MeleeTweenAnimations.SetState(ButtonState.Highlighted, false);
                } else if (possibleMeleeTargets.Contains(WeaponTickMarks[i].Owner)) {
                    if (WeaponTickMarks[i].MeleeTweenAnimations != null)
                        WeaponTickMarks[i].MeleeTweenAnimations.SetState(ButtonState.Enabled, false);
                } else {
                    if (WeaponTickMarks[i].MeleeTweenAnimations != null)
                        WeaponTickMarks[i].MeleeTweenAnimations.SetState(ButtonState.Disabled, false);
                }                    
            }
        }

        //This is a paired method just to be tidy
        public void HideMeleeTargets() {
            // Sets every tick mark's melee animation to Disabled, the same state ShowMeleeTargets
            // gives to non-targets.
            for (int i = 0; i < WeaponTickMarks.Count; i++) {
                if(WeaponTickMarks[i].MeleeTweenAnimations != null)
                    WeaponTickMarks[i].MeleeTweenAnimations.SetState(ButtonState.Disabled, false);
            }
        }

        /// <summary>
        /// Only AbstractActor targets can match, by GUID; any other combatant, or an actor without
        /// tick marks, yields 0.
        /// </summary>
        public int NumWeaponsTargeting(ICombatant target) {

            AbstractActor targetActor = target as AbstractActor;
            if (targetActor != null) {
                CombatHUDWeaponTickMarks ticks = WeaponTickMarks.Find((CombatHUDWeaponTickMarks x) => x.Owner != null && x.Owner.GUID == targetActor.GUID);
                if (ticks != null) {
                    return ticks.WeaponsRepresentedByTickMarks;
                }
            }

            return 0;
        }

        /// <summary>
        /// This and the next three setters share one pattern: find the flag whose displayed
        /// combatant has the target's GUID and forward the call. They do nothing when no flag shows
        /// the target.
        /// </summary>
        public void SetGuardedBypass(AbstractActor target) {
            CombatHUDNumFlagHex targetFlag = NumFlags.Find((CombatHUDNumFlagHex x) => x.DisplayedCombatant != null && x.DisplayedCombatant.GUID == target.GUID);
            if (targetFlag != null) {
                targetFlag.SetGuardedBypass();
            }
        }

        public void SetEvasiveBypass(AbstractActor target) {
            CombatHUDNumFlagHex targetFlag = NumFlags.Find((CombatHUDNumFlagHex x) => x.DisplayedCombatant != null && x.DisplayedCombatant.GUID == target.GUID);
            if (targetFlag != null) {
                targetFlag.SetEvasiveBypass();
            }
        }

        public void SetGuardedActive(AbstractActor target) {
            CombatHUDNumFlagHex targetFlag = NumFlags.Find((CombatHUDNumFlagHex x) => x.DisplayedCombatant != null && x.DisplayedCombatant.GUID == target.GUID);
            if (targetFlag != null) {
                targetFlag.SetGuardedActive();
            }
        }

        public void SetEvasiveActive(AbstractActor target) {
            CombatHUDNumFlagHex targetFlag = NumFlags.Find((CombatHUDNumFlagHex x) => x.DisplayedCombatant != null && x.DisplayedCombatant.GUID == target.GUID);
            if (targetFlag != null) {
                targetFlag.SetEvasiveActive();
            }
        }

        /// <summary>
        /// Only regions with a non-empty display name get a flag. Each flag is stored on its region
        /// and in RegionFlags so OnCombatGameDestroyed can reach it.
        /// </summary>
        public void SetupRegionFlagsFromCombatGameState() {
            var regionsList = combat.RegionsList;

            for (int i = 0; i < regionsList.Count; i++) {
                if (!string.IsNullOrEmpty(regionsList[i].DisplayName)) {
                    regionsList[i].regionFlag = LazySingletonBehavior<UIManager>.Instance.CreateInWorldModule<CombatHUDRegionFlag>("");
                    regionsList[i].regionFlag.Init(regionsList[i], HUD);
                    // Add all Objectives
                    regionsList[i].AddAllObjectivesToRegionFlag();
                    this.RegionFlags.Add(regionsList[i].regionFlag);

                   
                }
            }
        }

        /// <summary>
        /// Creates a number flag and floatie stack for any combatant, and a floatie anchor and aura
        /// reticle only when it is an AbstractActor. The early return on an existing flag also
        /// skips these other widgets, so all of them are created at most once per GUID.
        /// </summary>
        private void AddInWorldActorElements(ICombatant combatant) {
            AbstractActor actor = combatant as AbstractActor;

            foreach (CombatHUDNumFlagHex item in NumFlags) {
                if (item.DisplayedCombatant.GUID == combatant.GUID) {
                    return;  //don't add multiple tickmarks to a combatant
                }
            }

            GameObject gameObj = combat.DataManager.PooledInstantiate(UIModule.GetPrefabName<CombatHUDNumFlagHex>(), BattleTechResourceType.UIModulePrefabs);
            CombatHUDNumFlagHex numFlag = gameObj.GetComponent<CombatHUDNumFlagHex>();
            numFlag.Init(combat, HUD);
            numFlag.DisplayedCombatant = combatant;
            NumFlags.Add(numFlag);
            LazySingletonBehavior<UIManager>.Instance.AddInWorldModule(numFlag);
            numFlag.GetComponent<Canvas>().overrideSorting = true;

            // Only show them if we're not in an intro sequence
            if (!combat.TurnDirector.GameHasBegun) {
                // Hidden flags with auto update off stay hidden until TurnOnUI or
                // OnEncounterIntroComplete sets AutoUpdateVisibility back to true. Widgets added
                // after the game has begun keep their default visibility.
                numFlag.Visible = false;
                numFlag.AutoUpdateVisibility = false;
            }

            if (actor != null) {
                GameObject floatieObj = combat.DataManager.PooledInstantiate(UIModule.GetPrefabName<CombatHUDFloatieAnchor>(), BattleTechResourceType.UIModulePrefabs);
                CombatHUDFloatieAnchor floatieAnchor = floatieObj.GetComponent<CombatHUDFloatieAnchor>();
                floatieAnchor.Init(combat, HUD);
                floatieAnchor.DisplayedActor = actor;
                FloatieAnchors.Add(floatieAnchor);
                LazySingletonBehavior<UIManager>.Instance.AddInWorldModule(floatieAnchor);
                floatieAnchor.GetComponent<Canvas>().overrideSorting = true;
            }

            GameObject floatieStackObj = combat.DataManager.PooledInstantiate(UIModule.GetPrefabName<CombatHUDFloatieStackActor>(), BattleTechResourceType.UIModulePrefabs);
            CombatHUDFloatieStackActor floatieStackAnchor = floatieStackObj.GetComponent<CombatHUDFloatieStackActor>();
            floatieStackAnchor.Init(combat, HUD);
            floatieStackAnchor.DisplayedCombatant = combatant;
            this.FloatieStacks.Add(floatieStackAnchor);
            LazySingletonBehavior<UIManager>.Instance.AddInWorldModule(floatieStackAnchor);
            floatieStackAnchor.GetComponent<Canvas>().overrideSorting = true;

            // Only show them if we're not in an intro sequence
            if (!combat.TurnDirector.GameHasBegun) {
                floatieStackAnchor.Visible = false;
                floatieStackAnchor.AutoUpdateVisibility = false;
            }

            if (actor != null) {
                GameObject reticleObj = combat.DataManager.PooledInstantiate(CombatAuraReticle.PrefabName, BattleTechResourceType.UIModulePrefabs);
                CombatAuraReticle reticle = reticleObj.GetComponent<CombatAuraReticle>();
                reticle.Init(actor, HUD);
                AuraReticles.Add(reticle);
            }
        }

        /// <summary>
        /// Deduplicates by Owner reference, and on a failed pool instantiation it logs and returns
        /// without adding anything. This is the only widget created by a literal prefab name.
        /// </summary>
        private void AddAttackDirectionIndicator(AbstractActor actor) {
            foreach (AttackDirectionIndicator item in AttackDirectionIndicators) {
                if (item.Owner == actor) {
                    return;  //don't add multiple indicators to an actor
                }
            }

            GameObject indicatorObject = combat.DataManager.PooledInstantiate("AttackDirectionIndicator", BattleTechResourceType.UIModulePrefabs);
            if (indicatorObject == null) {
                uiLogger.LogError("============ ERROR CREATING ATTACKDIRECTIONINDICATOR!!!! ==============");
                return;
            }
            AttackDirectionIndicator indicator = indicatorObject.GetComponent<AttackDirectionIndicator>();
            indicator.Init(actor, HUD);
            AttackDirectionIndicators.Add(indicator);
        }

        /// <summary>
        /// Only the first indicator owned by the target is updated. Worked cases: a ranged shot
        /// FromBack with no fury or breaching shot gives isInternal true and isCritical false; any
        /// melee type gives both true; AttackDirection.None forces both false.
        /// </summary>
        public void ShowAttackDirection(AbstractActor attacker, AbstractActor target, AttackDirection direction, float yOffset, MeleeAttackType meleeAttackType, int firingWeapons) {
            for (var i = 0; i < AttackDirectionIndicators.Count; ++i) {
                if (AttackDirectionIndicators[i].Owner == target) {
                    bool noDirection = direction == AttackDirection.None;
                    bool isFuryInspired = attacker != null && attacker.IsFuryInspired;
                    bool isBreachingShot = attacker != null && attacker.IsUsingBreachingShotAbility(firingWeapons);
                    bool isInternal = !noDirection && (meleeAttackType != MeleeAttackType.NotSet || direction == AttackDirection.FromBack || isFuryInspired || isBreachingShot);
                    bool isCritical = !noDirection && (meleeAttackType != MeleeAttackType.NotSet || isFuryInspired);
                    AttackDirectionIndicators[i].ShowAttackDirection(direction, yOffset, isCritical, isInternal);
                    break;
                }
            }

            // The targeting computer is updated even when no indicator matched, as long as the
            // target is the combatant it displays.
            if (target == HUD.TargetingComputer.DisplayedCombatant) {
                HUD.TargetingComputer.shownAttackDirection = direction;
            }
        }

        /// <summary>
        /// Only tick marks and number flags are removed for the destroyed actor; its other widgets
        /// stay in their lists.
        /// </summary>
        public void OnActorDestroyed(string guid) {
            RemoveInWorldUI(guid);
        }

        /// <summary>
        /// Flags, floatie anchors and stacks are hidden and deactivated, but tick marks are only
        /// hidden. Nothing is removed from the lists.
        /// </summary>
        public void HandleMissionComplete() {
            for (int i = 0; i < NumFlags.Count; i++) {
                NumFlags[i].Visible = false;
                NumFlags[i].gameObject.SetActive(false);
            }

            for (int i = 0; i < FloatieAnchors.Count; i++) {
                FloatieAnchors[i].Visible = false;
                FloatieAnchors[i].gameObject.SetActive(false);
            }

            for (int i = 0; i < FloatieStacks.Count; i++) {
                FloatieStacks[i].Visible = false;
                FloatieStacks[i].gameObject.SetActive(false);
            }

            for (int i = 0; i < WeaponTickMarks.Count; i++) {
                WeaponTickMarks[i].Visible = false;
            }
        }

        /// <summary>
        /// Each widget is taken out of its list before being returned to the pool, so later scans
        /// never see a pooled widget. Only the first match per list is removed.
        /// </summary>
        private void RemoveInWorldUI(string GUID) {
            CombatHUDWeaponTickMarks tickMarks = WeaponTickMarks.Find((CombatHUDWeaponTickMarks x) => x.Owner.GUID == GUID);
            if (tickMarks != null) {
                WeaponTickMarks.Remove(tickMarks);
                tickMarks.Pool(false);
            }

            CombatHUDNumFlagHex numFlag = NumFlags.Find((CombatHUDNumFlagHex x) => x.DisplayedCombatant.GUID == GUID);
            if (numFlag != null) {
                NumFlags.Remove(numFlag);
                numFlag.Pool(false);
                numFlag.OnCombatGameDestroyed();
            }
        }

        /// <summary>
        /// Matches by reference rather than GUID as the other lookups do; returns null when no flag
        /// shows the combatant.
        /// </summary>
        public CombatHUDNumFlagHex GetNumFlagForCombatant(ICombatant combatant) {
            return NumFlags.Find((CombatHUDNumFlagHex x) => x.DisplayedCombatant == combatant);
        }

        /// <summary>
        /// Damage and melee-miss floaties always go to the actor's anchor. Dodges and misses go
        /// there only when their combat UI constants are set, and are otherwise dropped. Every
        /// other nature goes to the combatant's floatie stack.
        /// </summary>
        public void AddFloatieMessage(MessageCenterMessage message) {
            FloatieMessage floatieMessage = message as FloatieMessage;

            switch (floatieMessage.nature) {
                case FloatieMessage.MessageNature.MeleeMiss:
                case FloatieMessage.MessageNature.ArmorDamage:
                case FloatieMessage.MessageNature.StructureDamage:
                    ShowFloatie(floatieMessage);
                    break;
                case FloatieMessage.MessageNature.Dodge:
                    if (combat.Constants.CombatUIConstants.showFloatiesForDodges) {
                        ShowFloatie(floatieMessage);
                    }
                    break;
                case FloatieMessage.MessageNature.Miss:
                    if (combat.Constants.CombatUIConstants.showFLoatiesForMisses) {
                        ShowFloatie(floatieMessage);
                    }
                    break;
                default:
                    ShowStackedFloatie(floatieMessage);
                    break;
            }
        }

        /// <summary>
        /// The offset is built from the message's three components and passed to the anchor with
        /// the text, font size and nature.
        /// </summary>
        private void ShowFloatie(FloatieMessage msg) {
            var anchor = GetFloatieAnchor(msg);
            if (anchor != null) {
                float fontSize = msg.fontSize;
                Vector3 offset = new Vector3(msg.vX, msg.vY, msg.vZ);

                anchor.AddFloatie(msg.text, fontSize, msg.nature, offset);
            }
        }

        /// <summary>
        /// Falls back to genericFloatie when no per-actor anchor matches, so a result exists once
        /// Init has run.
        /// </summary>
        private CombatHUDFloatieAnchor GetFloatieAnchor(FloatieMessage msg) {
            var result = this.FloatieAnchors.Find((CombatHUDFloatieAnchor x) => { return x.DisplayedActor != null && x.DisplayedActor.GUID == msg.affectedObjectGuid; });
            if (result == null) {
                result = this.genericFloatie;
            }
            return result;
        }

        /// <summary>
        /// If the combatant has no stack, for example because it never got in-world elements, the
        /// message falls back to a plain anchor floatie.
        /// </summary>
        private void ShowStackedFloatie(FloatieMessage msg) {
            var existingAnchor = FloatieStacks.Find((CombatHUDFloatieStackActor x) => {
                return x.DisplayedCombatant != null && x.DisplayedCombatant.GUID == msg.affectedObjectGuid;
            });
            if(existingAnchor != null) {
                existingAnchor.AddFloatie(msg);
            } else {
                ShowFloatie(msg);
            }
        }



    }
}
