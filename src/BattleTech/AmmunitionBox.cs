/*
 * Models an ammunition box mounted on a mech, vehicle or turret. Each constructor binds the
 * component to its parent and reference, resolves the ammo definition through the data manager and
 * creates an empty StatCollection. InitStats then fills that collection with the box's current
 * ammo and capacity. When the box is destroyed while at least half full and its definition can
 * explode, DamageComponent runs the ammo explosion: it flags the attack sequence, posts a
 * critical-hit floatie, may mark the pilot for injury and, on a mech only, wipes the box's
 * structure location.
 */
using BattleTech.Serialization;

namespace BattleTech
{
    [SerializableContract("AmmunitionBox")]
    public class AmmunitionBox : MechComponent
    {
        /// <summary>
        /// Uses an "as" cast, so this is null when componentDef is some other kind of definition,
        /// and the ammo properties below would then throw.
        /// </summary>
        public AmmunitionBoxDef ammunitionBoxDef
        {
            get
            {
                return this.componentDef as AmmunitionBoxDef;
            }
        }

        public AmmunitionDef ammoDef
        {
            get
            {
                return this.ammunitionBoxDef.Ammo;
            }
        }

        public AmmunitionTypeValue AmmunitionTypeValue
        {
            get
            {
                return this.ammunitionBoxDef.Ammo.AmmunitionTypeValue;
            }
        }

        public AmmoCategoryValue ammoCategoryValue
        {
            get
            {
                return this.ammunitionBoxDef.Ammo.AmmoCategoryValue;
            }
        }

        public int CurrentAmmo
        {
            get
            {
                // A damaged or destroyed box reports 0 here even though the stored statistic may
                // still hold rounds.
                if (this.DamageLevel == ComponentDamageLevel.Functional)
                    return this.statCollection.GetValue<int>("CurrentAmmo");
                return 0;
            }
        }

        public int AmmoCapacity
        {
            get
            {
                return this.statCollection.GetValue<int>("AmmoCapacity");
            }
        }

        public AmmunitionBox(Mech parent, MechComponentRef mcRef, string UID)
        {
            this.parent = parent;
            this.combat = parent.Combat;
            this.baseComponentRef = mcRef;
            this.mechComponentRef = mcRef;
            this.componentDef = mcRef.Def;
            // The ammo definition is resolved here, before any statistics exist.
            this.ammunitionBoxDef.refreshAmmo(parent.Combat.DataManager);
            this.location = (int)mcRef.MountedLocation;
            if (parent != null)
                this.locationDef = parent.MechDef.GetChassisLocationDef(mcRef.MountedLocation);
            else
                this.locationDef = new LocationDef();
            // The collection starts empty; "CurrentAmmo" and "AmmoCapacity" are added later by
            // InitStats.
            this.statCollection = new StatCollection();
        }

        public AmmunitionBox(Vehicle parent, VehicleComponentRef vcRef, string UID)
        {
            this.parent = parent;
            this.baseComponentRef = vcRef;
            this.vehicleComponentRef = vcRef;
            this.componentDef = vcRef.Def;
            this.ammunitionBoxDef.refreshAmmo(parent.Combat.DataManager);
            this.location = (int)vcRef.MountedLocation;
            if (parent != null)
                this.vehicleLocationDef = parent.VehicleDef.GetChassisLocationDef(vcRef.MountedLocation);
            else
                this.vehicleLocationDef = new VehicleLocationDef();
            this.statCollection = new StatCollection();
        }

        public AmmunitionBox(Turret parent, TurretComponentRef tcRef, string UID)
        {
            this.parent = parent;
            this.baseComponentRef = tcRef;
            this.turretComponentRef = tcRef;
            this.componentDef = tcRef.Def;
            this.ammunitionBoxDef.refreshAmmo(parent.Combat.DataManager);
            this.statCollection = new StatCollection();
        }

        /// <summary>
        /// Used when the box is rebuilt from saved data; InitFromSave then resolves the ammo
        /// definition against the loaded state's data manager.
        /// </summary>
        public AmmunitionBox()
        {
        }

        public override void InitFromSave(CombatGameState LoadedState, AbstractActor Parent)
        {
            base.InitFromSave(LoadedState, Parent);
            this.ammunitionBoxDef.refreshAmmo(LoadedState.DataManager);
        }

        public override void InitStats()
        {
            base.InitStats();
            // Both statistics start at the definition's capacity, so a new box is full.
            this.statCollection.AddStatistic<int>("CurrentAmmo", this.ammunitionBoxDef.Capacity);
            this.statCollection.AddStatistic<int>("AmmoCapacity", this.ammunitionBoxDef.Capacity);
        }

        public override void DamageComponent(WeaponHitInfo hitInfo, ComponentDamageLevel damageLevel, bool applyEffects)
        {
            base.DamageComponent(hitInfo, damageLevel, applyEffects);
            // The explosion needs applyEffects, a Destroyed level and an explodable definition. It
            // also needs a fill ratio of at least one half. The raw statistic is read because
            // CurrentAmmo would already return 0 for a box that is no longer Functional. The float
            // division keeps fractions: with capacity 10, a count of 5 gives 0.5 and explodes,
            // while 4 gives 0.4 and returns.
            if (!applyEffects || damageLevel == ComponentDamageLevel.Penalized || (damageLevel != ComponentDamageLevel.Destroyed || !this.componentDef.CanExplode) || !(this.statCollection.GetValue<int>("CurrentAmmo") / (float)this.ammunitionBoxDef.Capacity >= 0.5f))
                return;
            // If no attack sequence matches the id, the flag is skipped and the explosion still
            // goes ahead.
            this.parent.Combat.AttackDirector.GetAttackSequence(hitInfo.attackSequenceId)?.FlagAttackCausedAmmoExplosion(this.parent.GUID);
            string text = Localize.Strings.T("{0} EXPLOSION", this.Name);
            this.parent.Combat.MessageCenter.PublishMessage(new FloatieMessage(this.parent.GUID, this.parent.GUID, text, FloatieMessage.MessageNature.CriticalHit));
            // Pilot injury depends on the combat constant, and it is skipped when the parent has
            // no pilot.
            if (this.parent.Combat.Constants.PilotingConstants.InjuryFromAmmoExplosion)
                this.parent.GetPilot()?.SetNeedsInjury(InjuryReason.AmmoExplosion);
            // Only mechs lose the structure location; vehicles and turrets get the floatie and
            // possible injury but no location damage.
            Mech parent = this.parent as Mech;
            if (parent != null)
                parent.NukeStructureLocation(hitInfo, this.Location, (ChassisLocations)this.Location, UnityEngine.Random.onUnitSphere, DamageType.AmmoExplosion);
        }

        /// <summary>
        /// Builds a new definition from this box's current definition values, using the same ammo
        /// and capacity.
        /// </summary>
        public AmmunitionBoxDef ToAmmunitionBoxDef()
        {
            return new AmmunitionBoxDef(this.ammunitionBoxDef.Description, this.ammunitionBoxDef.BonusValueA, this.ammunitionBoxDef.BonusValueB, this.ammunitionBoxDef.InventorySize, this.ammunitionBoxDef.Tonnage, this.ammunitionBoxDef.AllowedLocations, this.ammunitionBoxDef.DisallowedLocations, this.ammunitionBoxDef.Ammo, this.ammunitionBoxDef.Capacity, this.ammunitionBoxDef.statusEffects, this.ammunitionBoxDef.ComponentTags);
        }

        public void FromAmmunitionBoxRef(MechComponentRef mcRef)
        {
            this.baseComponentRef = mcRef;
            this.mechComponentRef = mcRef;
            this.componentDef = mcRef.Def;
            // Casts the parent to Mech, so this overload throws when the parent is a vehicle or
            // turret.
            this.locationDef = ((Mech)this.parent).MechDef.GetChassisLocationDef(mcRef.MountedLocation);
            this.location = (int)mcRef.MountedLocation;
            // The statistics are cleared and Init runs again, so the box picks up values from the
            // new reference's definition.
            this.statCollection.Reset(false);
            this.Init();
        }

        public void FromAmmunitionBoxRef(VehicleComponentRef vcRef)
        {
            this.baseComponentRef = vcRef;
            this.vehicleComponentRef = vcRef;
            this.componentDef = vcRef.Def;
            // Casts the parent to Vehicle, so this overload throws when the parent is a mech or
            // turret.
            this.vehicleLocationDef = ((Vehicle)this.parent).VehicleDef.GetChassisLocationDef(vcRef.MountedLocation);
            this.location = (int)vcRef.MountedLocation;
            this.statCollection.Reset(false);
            this.Init();
        }

        /// <summary>
        /// These three overrides only delegate to the base component's serialization.
        /// </summary>
        public override string ToJSON()
        {
            return base.ToJSON();
        }

        public override void FromJSON(string json)
        {
            base.FromJSON(json);
        }

        public override string GenerateJSONTemplate()
        {
            return base.GenerateJSONTemplate();
        }
    }
}
