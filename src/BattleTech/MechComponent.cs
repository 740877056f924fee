/*
 * Represents one component mounted on a mech, vehicle or turret in combat. It is built from a
 * component ref that supplies its definition and mount location, and keeps a damage level in its
 * stat collection. It applies the passive status effects listed in its definition under IDs of the
 * form "PassiveEffect_{parent GUID}_{uid}" and records those IDs so they can be cancelled when it
 * is damaged. Saving runs Dehydrate, which stores the stat history and the typed refs in a
 * reference container. Loading runs Hydrate and then InitFromSave, which rebuilds the definition
 * and location data through SetComponentByType.
 */
using System;
using System.Collections.Generic;
using fastJSON;
using BattleTech.Serialization;
using UnityEngine;
using ZENVORIA;
using ZENVORIA.Util;

namespace BattleTech {
    /// <summary>
    /// Saved as the "MechComponent" contract; its members marked SaveGame are what a save keeps of
    /// a component.
    /// </summary>
    [SerializableContract("MechComponent")]
    public class MechComponent : IJsonTemplated, IGuid {
        /// <summary>
        /// Backing store for both _uid and uid; it is set by every constructor and by Init(string).
        /// </summary>
        [JsonSerialized]
        [SerializableMember(SerializationTarget.SaveGame)]
        protected string thisUID;

        /// <summary>
        /// Holds the "DamageLevel" stat, which InitStats adds and DamageComponent changes with a
        /// Set operation.
        /// </summary>
        [JsonSerialized]
        [SerializableMember(SerializationTarget.SaveGame)]
        protected StatCollection statCollection = new StatCollection();

        /// <summary>
        /// The owning actor; it is kept out of JSON, so after loading InitFromSave must set it
        /// before any effect or damage code runs.
        /// </summary>
        [JsonIgnore]
        public AbstractActor parent;

        /// <summary>
        /// Source of the EffectManager, DataManager, actor list and constants; it is set by the
        /// constructors or by InitFromSave.
        /// </summary>
        [JsonIgnore]
        protected CombatGameState combat;

        /// <summary>
        /// IDs of the passive effects this component created; CancelCreatedEffects cancels every
        /// effect under each ID and then clears the list. Entries can repeat, because all passive
        /// effects of one component share a single ID string.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public List<string> createdEffectIDs = new List<string>();

        /// <summary>
        /// Taken from whichever typed ref was used; every derived property such as Name, tonnage or
        /// componentType reads through it.
        /// </summary>
        public MechComponentDef componentDef { get; protected set; }
        /// <summary>
        /// Points at whichever of the three typed refs below is in use; InitStats reads the
        /// starting damage level from it.
        /// </summary>
        public BaseComponentRef baseComponentRef { get; protected set; }
        public MechComponentRef mechComponentRef { get; protected set; }
        public VehicleComponentRef vehicleComponentRef { get; protected set; }
        public TurretComponentRef turretComponentRef { get; protected set; }

        public ComponentRepresentation componentRep { get; protected set; }

        /// <summary>
        /// Set only for mech-mounted components; vehicles use vehicleLocationDef, and a turret
        /// leaves both unset.
        /// </summary>
        [NonSerialized]
        protected LocationDef locationDef;
        /// <summary>
        /// Holds a ChassisLocations value for mechs and a VehicleChassisLocations value for
        /// vehicles and turrets, stored as an int so that one field serves all three.
        /// </summary>
        [NonSerialized]
        protected int location;
        [NonSerialized]
        protected VehicleLocationDef vehicleLocationDef;

        /// <summary>
        /// Filled by Dehydrate from the live stat history and read back by Hydrate; it is null
        /// until one of them runs.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        private StatHistory serializedStatHistory;

        protected string _uid {
            get { return this.thisUID; }
            set {
                this.thisUID = value;
            }
        }

        public string uid {
            get { return _uid; }
        }

        public string Name {
            get { return this.componentDef.Description.Name; }
        }

        public string defId {
            get { return this.componentDef.Description.Id; }
        }

        /// <summary>
        /// Uses the definition's UIName when it has text, and falls back to Name when UIName is
        /// null or empty.
        /// </summary>
        public Localize.Text UIName {
            get {
                return new Localize.Text(string.IsNullOrEmpty(this.componentDef.Description.UIName) ? this.Name : this.componentDef.Description.UIName, new object[0]);
            }
        }

        public StatCollection StatCollection {
            get { return this.statCollection; }
        }

        public DescriptionDef Description {
            get { return this.componentDef.Description; }
        }

        public LocationDef LocationDef {
            get { return this.locationDef; }
        }

        public int Location {
            get { return this.location; }
        }

        public VehicleLocationDef VehicleLocationDef {
            get { return this.vehicleLocationDef; }
        }

        /// <summary>
        /// Reads the stat that InitStats adds, so it depends on InitStats having run on this
        /// instance.
        /// </summary>
        public ComponentDamageLevel DamageLevel {
            get { return this.statCollection.GetValue<ComponentDamageLevel>("DamageLevel"); }
        }

        /// <summary>
        /// Depends on enum order: every level ranked below NonFunctional counts as working.
        /// </summary>
        public bool IsFunctional {
            get { return this.DamageLevel < ComponentDamageLevel.NonFunctional; }
        }

        public ComponentType componentType {
            get { return this.componentDef.ComponentType; }
        }

        public MechComponentType subType {
            get { return this.componentDef.ComponentSubType; }
        }

        public int inventorySize {
            get { return this.componentDef.InventorySize; }
        }

        public float tonnage {
            get { return this.componentDef.Tonnage; }
        }

        public MechComponent()
        {
        }

        /// <summary>
        /// Mech variant; a null parent is allowed, as GenerateJSONTemplate shows, and then the
        /// location def stays at its default.
        /// </summary>
        public MechComponent(Mech parent, CombatGameState combat, MechComponentRef mcRef, string UID) {
            this.parent = parent;
            this.combat = combat;
            this.baseComponentRef = mcRef;
            this.mechComponentRef = mcRef;
            this.componentDef = mcRef.Def;
            this.location = (int)mcRef.MountedLocation;

            if (parent != null) {
                this.locationDef = parent.MechDef.GetChassisLocationDef(mcRef.MountedLocation);
            } else {
                this.locationDef = default(LocationDef);
            }
            
            _uid = UID;
        }

        /// <summary>
        /// Vehicle variant; it fills vehicleLocationDef instead of locationDef.
        /// </summary>
        public MechComponent(Vehicle parent, CombatGameState combat, VehicleComponentRef vcRef, string UID) {
            this.parent = parent;
            this.combat = combat;
            this.baseComponentRef = vcRef;
            this.vehicleComponentRef = vcRef;
            this.componentDef = vcRef.Def;
            this.location = (int)vcRef.MountedLocation;

            if (parent != null) {
                this.vehicleLocationDef = parent.VehicleDef.GetChassisLocationDef(vcRef.MountedLocation);
            } else {
                this.vehicleLocationDef = default(VehicleLocationDef);
            }
            
            _uid = UID;
        }

        /// <summary>
        /// Turret variant; the location is fixed to the turret slot whatever the ref says, and no
        /// location def is looked up.
        /// </summary>
        public MechComponent(Turret parent, CombatGameState combat, TurretComponentRef tcRef, string UID) {
            this.parent = parent;
            this.combat = combat;
            this.location = (int)VehicleChassisLocations.Turret;
            this.baseComponentRef = tcRef;
            this.turretComponentRef = tcRef;
            this.componentDef = tcRef.Def;
            _uid = UID;
        }

        /// <summary>
        /// Replaces only the uid; the definition, refs and stats are left as they are.
        /// </summary>
        public virtual void Init(string UID) {
            _uid = UID;
        }
        
        public virtual void Init() {
        }

        /// <summary>
        /// Restores the runtime links that JSON leaves out; parent must be set before
        /// SetComponentByType, which reads it to choose location defs. Hydrate must already have
        /// restored the typed refs.
        /// </summary>
        public virtual void InitFromSave(CombatGameState LoadedState, AbstractActor Parent) {
            this.combat = LoadedState;
            this.parent = Parent;
            SetComponentByType();
        }

        /// <summary>
        /// Seeds DamageLevel from the ref, so a component saved as damaged starts combat at that
        /// level.
        /// </summary>
        public virtual void InitStats() {
            this.statCollection.AddStatistic<ComponentDamageLevel>("DamageLevel", this.baseComponentRef.DamageLevel);
        }
        
        /// <summary>
        /// Applies passive effects that target the creator to the parent and records their IDs. For
        /// a parent GUID "A" and uid "7", every such effect gets ID "PassiveEffect_A_7". Passive
        /// effects with any other target type only log a warning.
        /// </summary>
        public virtual void InitPassiveSelfEffects() {
            if (this.componentDef.statusEffects != null) {
                for (int index = 0; index < this.componentDef.statusEffects.Length; ++index) {
                    EffectData statusEffect = this.componentDef.statusEffects[index];
                    if (statusEffect.targetingData.effectTriggerType == EffectTriggerType.Passive) {
                        if (statusEffect.targetingData.effectTargetType == EffectTargetType.Creator) {
                            string str = string.Format("PassiveEffect_{0}_{1}", this.parent.GUID, this.uid);
                            this.ApplyPassiveEffectToTarget(statusEffect, this.parent, this.parent, str);
                            this.createdEffectIDs.Add(str);
                        }
                        else
                            Debug.LogWarning("InitEffects for " + statusEffect.Description.Id + " has an unsupported effectTargetType: " + statusEffect.targetingData.effectTargetType);
                    }
                    // Aura registration is checked for every status effect, whatever its trigger
                    // type; the Contains check keeps the component from being listed twice.
                    if (statusEffect.targetingData.specialRules == AbilityDef.SpecialRules.Aura && !this.parent.AuraComponents.Contains(this))
                        this.parent.AuraComponents.Add(this);
                }
            }
        }

        /// <summary>
        /// Does the aura registration from InitPassiveSelfEffects on its own, without creating any
        /// effects.
        /// </summary>
        public void UpdateToAuraIfNeeded() {
            if (this.componentDef.statusEffects != null) {
                for (int index = 0; index < this.componentDef.statusEffects.Length; ++index) {
                    if (this.componentDef.statusEffects[index].targetingData.specialRules == AbilityDef.SpecialRules.Aura && !this.parent.AuraComponents.Contains(this))
                        this.parent.AuraComponents.Add(this);
                }
            }
        }

        /// <summary>
        /// Handles only passive effects aimed at all lance mates; other target types are skipped
        /// here without a warning.
        /// </summary>
        public virtual void InitPassiveTeamEffects() {
            if (this.componentDef.statusEffects != null) {
                for (int index = 0; index < this.componentDef.statusEffects.Length; ++index) {
                    EffectData statusEffect = this.componentDef.statusEffects[index];
                    if (statusEffect.targetingData.effectTriggerType == EffectTriggerType.Passive) {
                        // Built before the target check, so the same ID string is made even for
                        // effects this method skips.
                        string effectID = string.Format("PassiveEffect_{0}_{1}", this.parent.GUID, this.uid);
                        if (statusEffect.targetingData.effectTargetType == EffectTargetType.AllLanceMates) {
                            this.ApplyLanceEffect(statusEffect, this.parent, effectID);
                            this.createdEffectIDs.Add(effectID);
                        }
                    }
                }
            }
        }

        protected virtual void ApplyLanceEffect(EffectData effect, AbstractActor creator, string effectID) {
            // The filter matches on team alone, so the creator itself is among the targets.
            List<AbstractActor> abstractActorList = this.combat.AllActors.FindAll(x => x.team == creator.team);
            for (int index = 0; index < abstractActorList.Count; ++index)
                this.ApplyPassiveEffectToTarget(effect, creator, abstractActorList[index], effectID);
        }

        protected virtual void ApplyPassiveEffectToTarget(EffectData effect, AbstractActor creator, ICombatant target, string effectID) {
            // The parent is always passed as the effect's creator, and an empty WeaponHitInfo is
            // used because no attack caused the effect.
            this.combat.EffectManager.CreateEffect(effect, effectID, -1, this.parent, target, new WeaponHitInfo(), 0, false);
        }

        /// <summary>
        /// Does nothing when the prefab name is null or empty, so componentRep stays null for
        /// components that have no visual.
        /// </summary>
        public virtual void InitGameRep(string prefabName, Transform parentBone, string parentDisplayName) {
            if (string.IsNullOrEmpty(prefabName))
                return;
            // The instance comes from the data manager's pool; the prefab must carry a
            // ComponentRepresentation for the next line to find it.
            GameObject gameObject = this.combat.DataManager.PooledInstantiate(prefabName, BattleTechResourceType.Prefab, new Vector3?(), new Quaternion?(), null);
            this.componentRep = gameObject.GetComponent<ComponentRepresentation>();
            this.componentRep.Init(this.parent, parentBone, true, false, parentDisplayName);
        }

        public virtual void DamageComponent(WeaponHitInfo hitInfo, ComponentDamageLevel damageLevel, bool applyEffects) {
            this.StatCollection.ModifyStat<ComponentDamageLevel>(hitInfo.attackerId, hitInfo.stackItemUID, "DamageLevel", StatCollection.StatOperation.Set, damageLevel, -1, true);
            // Every passive effect this component created is cancelled once the new level is
            // NonFunctional or higher in enum order. RestartPassiveEffects will not reapply them
            // at those levels.
            if (damageLevel >= ComponentDamageLevel.NonFunctional)
                this.CancelCreatedEffects(true);
            // An explosion needs all four conditions: effects allowed, the new level Destroyed, a
            // definition that can explode, and a type other than ammunition box.
            if (applyEffects && damageLevel == ComponentDamageLevel.Destroyed && componentDef.CanExplode && this.componentDef.ComponentType != ComponentType.AmmunitionBox) {
                // The sequence lookup may return null, for example when the damage came from
                // outside an attack sequence, so flagging the explosion is skipped then.
                AttackDirector.AttackSequence attackSequence = this.parent.Combat.AttackDirector.GetAttackSequence(hitInfo.attackSequenceId);
                if (attackSequence != null)
                    attackSequence.FlagAttackCausedAmmoExplosion(this.parent.GUID);
                string floatieString = Localize.Strings.T("{0} EXPLOSION", new object[1] {
                    this.Name
                });
                this.parent.Combat.MessageCenter.PublishMessage(new FloatieMessage(this.parent.GUID, this.parent.GUID, floatieString, FloatieMessage.MessageNature.CriticalHit));
                // The injury is requested only when the combat constants enable it and the parent
                // has a pilot.
                if (this.combat.Constants.PilotingConstants.InjuryFromAmmoExplosion) {
                    Pilot pilot = this.parent.GetPilot();
                    if (pilot != null)
                        pilot.SetNeedsInjury(InjuryReason.AmmoExplosion);
                }
                // Only mechs lose the whole structure location; other parents get the floatie and
                // the injury but no location damage. The direction passed is a random unit vector.
                Mech mech = this.parent as Mech;
                if (mech != null) {
                    Vector3 onUnitSphere = UnityEngine.Random.onUnitSphere;
                    mech.NukeStructureLocation(hitInfo, this.Location, (ChassisLocations)this.Location, onUnitSphere, DamageType.AmmoExplosion);
                }
            }
            // This check runs whatever the damage level or applyEffects, so every call on a
            // critical component flags its parent for death.
            if (!this.componentDef.CriticalComponent)
                return;
            this.parent.FlagForDeath("Vital component destroyed: " + this.Description.Name, DeathMethod.VitalComponentDestroyed, DamageType.Unknown, (int)this.locationDef.Location, hitInfo.stackItemUID, hitInfo.attackerId, false);
        }

        /// <summary>
        /// For each recorded ID, finds all effects with that ID and cancels each one on the parent,
        /// then empties the list. The optional aura refresh recomputes auras at the parent's
        /// current position.
        /// </summary>
        public virtual void CancelCreatedEffects(bool performAuraRefresh = true) {
            for (int idIndex = 0; idIndex < this.createdEffectIDs.Count; ++idIndex) {
                List<Effect> allEffectsWithId = this.parent.Combat.EffectManager.GetAllEffectsWithID(this.createdEffectIDs[idIndex]);
                for (int effectIndex = 0; effectIndex < allEffectsWithId.Count; ++effectIndex)
                    parent.CancelEffect(allEffectsWithId[effectIndex], false);
            }
            this.createdEffectIDs.Clear();
            if (!performAuraRefresh)
                return;
            AuraCache.UpdateAurasToActor(this.parent.Combat.AllActors, this.parent, this.parent.CurrentPosition, EffectTriggerType.OnDamaged, true);
        }

        public virtual void RestartPassiveEffects(bool performAuraRefresh = true) {
            // A component at NonFunctional or worse restarts nothing and skips the aura refresh as
            // well.
            if (this.DamageLevel >= ComponentDamageLevel.NonFunctional)
                return;
            if (this.componentDef.statusEffects != null) {
                for (int index = 0; index < this.componentDef.statusEffects.Length; ++index) {
                    EffectData statusEffect = this.componentDef.statusEffects[index];
                    if (statusEffect.targetingData.effectTriggerType == EffectTriggerType.Passive) {
                        // Combines the self and lance branches of the two Init methods under one
                        // ID. New IDs are added to createdEffectIDs without clearing it first.
                        string str = string.Format("PassiveEffect_{0}_{1}", this.parent.GUID, this.uid);
                        switch (statusEffect.targetingData.effectTargetType) {
                            case EffectTargetType.Creator:
                                this.ApplyPassiveEffectToTarget(statusEffect, this.parent, this.parent, str);
                                this.createdEffectIDs.Add(str);
                                continue;
                            case EffectTargetType.AllLanceMates:
                                this.ApplyLanceEffect(statusEffect, this.parent, str);
                                this.createdEffectIDs.Add(str);
                                continue;
                            default:
                                Debug.LogWarning("InitEffects for " + statusEffect.Description.Id + " has an unsupported effectTargetType: " + statusEffect.targetingData.effectTargetType);
                                continue;
                        }
                    }
                }
            }
            if (!performAuraRefresh)
                return;
            AuraCache.UpdateAurasToActor(this.parent.Combat.AllActors, this.parent, this.parent.CurrentPosition, EffectTriggerType.OnDamaged, true);
        }

        /// <summary>
        /// Copies the definition's fields into a new MechComponentDef, passing false for the final
        /// constructor argument.
        /// </summary>
        public MechComponentDef ToMechComponentDef() {
            return new MechComponentDef(this.componentDef.ComponentType, this.componentDef.ComponentSubType, this.componentDef.statusEffects, this.componentDef.ComponentTags, this.componentDef.Description, this.componentDef.BonusValueA, this.componentDef.BonusValueB, this.componentDef.PrefabIdentifier, this.componentDef.InventorySize, this.componentDef.Tonnage, this.componentDef.AllowedLocations, this.componentDef.DisallowedLocations, false);
        }

        /// <summary>
        /// Rebinds this component to another mech ref. The parent must be a Mech, or the cast
        /// throws InvalidCastException. The stat collection is reset before Init runs.
        /// </summary>
        public void FromMechComponentRef(MechComponentRef mcRef) {
            this.baseComponentRef = mcRef;
            this.mechComponentRef = mcRef;
            this.componentDef = mcRef.Def;
            this.locationDef = ((Mech)this.parent).MechDef.GetChassisLocationDef(mcRef.MountedLocation);
            this.location = (int)mcRef.MountedLocation;
            this.statCollection.Reset(false);
            this.Init();
        }

        /// <summary>
        /// Vehicle version of FromMechComponentRef; the parent must be a Vehicle for the cast to
        /// succeed.
        /// </summary>
        public void FromVehicleComponentRef(VehicleComponentRef vcRef) {
            this.baseComponentRef = vcRef;
            this.vehicleComponentRef = vcRef;
            this.componentDef = vcRef.Def;
            this.vehicleLocationDef = ((Vehicle)this.parent).VehicleDef.GetChassisLocationDef(vcRef.MountedLocation);
            this.location = (int)vcRef.MountedLocation;
            this.statCollection.Reset(false);
            this.Init();
        }

        public virtual string ToJSON() {
            return JSONSerializationUtility.ToJSON<MechComponent>(this);
        }

        public virtual void FromJSON(string json) {
            JSONSerializationUtility.FromJSON<MechComponent>(this, json);
        }

        /// <summary>
        /// Serializes a blank instance with null parent and combat, which the mech constructor
        /// allows by leaving the location def at its default.
        /// </summary>
        public virtual string GenerateJSONTemplate() {
            return JSONSerializationUtility.ToJSON<MechComponent>(new MechComponent(null, null, new MechComponentRef(), "0"));
        }

        /// <summary>
        /// A separate identifier from uid; it is saved with the component and changed only through
        /// SetGuid.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public string GUID { get; private set; }

        public void SetGuid(string newGuid) {
            this.GUID = newGuid;
        }

        /// <summary>
        /// Restores the saved stat history into the live collection first, then fetches the three
        /// typed refs. The "Mech", "Vehicle" and "Turret" keys must match those used in Dehydrate.
        /// </summary>
        public virtual void Hydrate(global::BattleTech.Save.Test.SerializableReferenceContainer References) {
            if (this.serializedStatHistory != null) {
                this.serializedStatHistory.Hydrate(this.statCollection);
                this.statCollection.OverrideHistoryFromSave(this.serializedStatHistory);
            }
            this.mechComponentRef = References.GetItem<MechComponentRef>(this, "Mech");
            this.vehicleComponentRef = References.GetItem<VehicleComponentRef>(this, "Vehicle");
            this.turretComponentRef = References.GetItem<TurretComponentRef>(this, "Turret");
        }

        /// <summary>
        /// Checks the refs in the order mech, vehicle, turret and uses the first that is not null.
        /// When all three are null it returns and leaves the definition and location fields as they
        /// were.
        /// </summary>
        public void SetComponentByType() {
            if (this.mechComponentRef != null) {
                this.mechComponentRef.Hydrate();
                this.baseComponentRef = this.mechComponentRef;
                this.componentDef = this.mechComponentRef.Def;
                this.location = (int)this.mechComponentRef.MountedLocation;
                if (this.parent != null) {
                    Debug.Log(this.parent.GetType().ToString());
                    // With a mech ref present, a parent that is not a Mech makes this cast throw.
                    Mech parent = (Mech)this.parent;
                    this.locationDef = parent.MechDef.GetChassisLocationDef(this.mechComponentRef.MountedLocation);
                } else
                    this.locationDef = new LocationDef();
            } else if (this.vehicleComponentRef != null) {
                this.vehicleComponentRef.Hydrate();
                this.baseComponentRef = this.vehicleComponentRef;
                this.componentDef = this.vehicleComponentRef.Def;
                this.location = (int)this.vehicleComponentRef.MountedLocation;
                if (this.parent != null)
                    this.vehicleLocationDef = ((Vehicle)this.parent).VehicleDef.GetChassisLocationDef(this.vehicleComponentRef.MountedLocation);
                else
                    this.vehicleLocationDef = new VehicleLocationDef();
            }
            else {
                if (this.turretComponentRef == null)
                    return;
                this.turretComponentRef.Hydrate();
                this.baseComponentRef = this.turretComponentRef;
                this.componentDef = this.turretComponentRef.Def;
                this.location = (int)VehicleChassisLocations.Turret;
            }
        }

        /// <summary>
        /// Captures the current stat history for saving and stores all three typed refs, including
        /// the null ones, under the keys that Hydrate reads back.
        /// </summary>
        public virtual void Dehydrate(global::BattleTech.Save.Test.SerializableReferenceContainer RefContainer) {
            this.serializedStatHistory = this.statCollection.History;
            this.serializedStatHistory.Dehydrate();
            RefContainer.AddItem<MechComponentRef>(this, "Mech", this.mechComponentRef);
            RefContainer.AddItem<VehicleComponentRef>(this, "Vehicle", this.vehicleComponentRef);
            RefContainer.AddItem<TurretComponentRef>(this, "Turret", this.turretComponentRef);
        }
    }
}
