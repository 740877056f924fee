/*
 * Holds a reference to one mech component definition by ID and type. It also carries per-instance
 * save-game state such as damage, hardpoint slot and a sim-game UID. Def is resolved from a
 * DataManager: assigning ComponentDefID runs a lookup, and GatherDependencies requests the
 * resource and reruns that lookup once loading finishes. Save and Load handle the same six values
 * in one fixed order, and Size sums their storage cost, so the three must change together.
 */
using System;
using UnityEngine;
using BattleTech.Data;
using ZENVORIA.Util;
using BattleTech.Serialization;
using fastJSON;

namespace BattleTech
{
	[SerializableContract("BaseComponentRef")]
	public class BaseComponentRef : ISaveable, DataManager.ILoadDependencies, IGuid
	{
		/// <summary>
		/// Set through the DataManager property or by GatherDependencies; while it is null,
		/// RefreshComponentDef returns at once and Def stays unresolved.
		/// </summary>
		[JsonIgnore]
		private DataManager dataManager;

		/// <summary>
		/// Backing field for ComponentDefID; writing it directly skips the Def lookup that the
		/// property setter performs.
		/// </summary>
		[SerializableMember(SerializationTarget.SaveGame)]
		protected string componentDefID;

		[SerializableMember(SerializationTarget.SaveGame)]
		public ComponentDamageLevel DamageLevel;

		[SerializableMember(SerializationTarget.SaveGame)]
		public string prefabName;

		[SerializableMember(SerializationTarget.SaveGame)]
		public bool hasPrefabName;

		[SerializableMember(SerializationTarget.SaveGame)]
		public string SimGameUID { get; set; }

		public void SetSimGameUID(string newUID)
		{
			this.SimGameUID = newUID;
		}

		[SerializableMember(SerializationTarget.SaveGame)]
		public ComponentType ComponentDefType { get; protected set; }

		[JsonIgnore]
		public MechComponentDef Def { get; protected set; }

		public BaseComponentRef()
		{
		}

		/// <summary>
		/// Every assignment, including those from the constructors and Load, calls
		/// RefreshComponentDef, so ComponentDefType and DataManager should already be set when this
		/// is written.
		/// </summary>
		public string ComponentDefID
		{
			get
			{
				return this.componentDefID;
			}
			set
			{
				this.componentDefID = value;
				this.RefreshComponentDef();
			}
		}

		[JsonIgnore]
		public DataManager DataManager
		{
			get
			{
				return this.dataManager;
			}
			set
			{
				this.dataManager = value;
			}
		}

		[SerializableMember(SerializationTarget.SaveGame)]
		public int HardpointSlot { get; protected set; }

		public bool IsFixed { get; protected set; }

		/// <summary>
		/// DataManager and ComponentDefType are copied before ComponentDefID so the setter's lookup
		/// resolves Def against the source's manager. A null or empty simGameUID keeps the source's
		/// UID.
		/// </summary>
		public BaseComponentRef(BaseComponentRef other, string simGameUID = null)
		{
			this.DataManager = other.DataManager;
			this.ComponentDefType = other.ComponentDefType;
			this.HardpointSlot = other.HardpointSlot;
			this.DamageLevel = other.DamageLevel;
			this.prefabName = other.prefabName;
			this.hasPrefabName = other.hasPrefabName;
			this.IsFixed = other.IsFixed;
			this.ComponentDefID = other.ComponentDefID;
			if (string.IsNullOrEmpty(simGameUID))
			{
				this.SimGameUID = other.SimGameUID;
			}
			else
			{
				this.SimGameUID = simGameUID;
			}
		}

		/// <summary>
		/// DataManager is still null here, so Def stays unresolved until RefreshComponentDef runs
		/// later, for example through the GatherDependencies callback. HardpointSlot defaults to
		/// -1.
		/// </summary>
		public BaseComponentRef(string ID, string SimGameUID, ComponentType type, int HardpointSlot = -1, ComponentDamageLevel DamageLevel = ComponentDamageLevel.Functional, bool IsFixed = false)
		{
			this.ComponentDefType = type;
			this.ComponentDefID = ID;
			this.SimGameUID = SimGameUID;
			this.HardpointSlot = HardpointSlot;
			this.DamageLevel = DamageLevel;
			this.IsFixed = IsFixed;
		}

		public virtual void SetData(int HardpointSlot, ComponentDamageLevel DamageLevel, bool IsFixed)
		{
			this.HardpointSlot = HardpointSlot;
			this.DamageLevel = DamageLevel;
			this.IsFixed = IsFixed;
		}

		/// <summary>
		/// Takes the type from the given def and leaves ComponentDefID as it was.
		/// </summary>
		public void SetComponentDef(MechComponentDef def)
		{
			this.Def = def;
			this.ComponentDefType = def.ComponentType;
		}

		/// <summary>
		/// Picks the store by ComponentDefType and replaces Def only when the ID exists there, so a
		/// missing ID leaves any earlier Def in place. Special leaves Def untouched, and an unknown
		/// type only logs an error.
		/// </summary>
		public void RefreshComponentDef()
		{
			if (this.DataManager == null)
			{
				return;
			}
			switch (this.ComponentDefType)
			{
			case ComponentType.Weapon:
				if (this.DataManager.WeaponDefs.Exists(this.ComponentDefID))
				{
					this.Def = this.DataManager.WeaponDefs.Get(this.ComponentDefID);
				}
				break;
			case ComponentType.AmmunitionBox:
				if (this.DataManager.AmmoBoxDefs.Exists(this.ComponentDefID))
				{
					this.Def = this.DataManager.AmmoBoxDefs.Get(this.ComponentDefID);
				}
				break;
			case ComponentType.HeatSink:
				if (this.DataManager.HeatSinkDefs.Exists(this.ComponentDefID))
				{
					this.Def = this.DataManager.HeatSinkDefs.Get(this.ComponentDefID);
				}
				break;
			case ComponentType.JumpJet:
				if (this.DataManager.JumpJetDefs.Exists(this.ComponentDefID))
				{
					this.Def = this.DataManager.JumpJetDefs.Get(this.ComponentDefID);
				}
				break;
			case ComponentType.Upgrade:
				if (this.DataManager.UpgradeDefs.Exists(this.ComponentDefID))
				{
					this.Def = this.DataManager.UpgradeDefs.Get(this.ComponentDefID);
				}
				break;
			case ComponentType.Special:
				break;
			default:
				Debug.LogError("MechDef RefreshComponentDef had invalid component type: " + this.ComponentDefType);
				break;
			}
		}

		/// <summary>
		/// Special and any unmapped type throw NotImplementedException, which GatherDependencies
		/// passes on to its caller.
		/// </summary>
		public BattleTechResourceType GetResourceType()
		{
			switch (this.ComponentDefType)
			{
			case ComponentType.Weapon:
				return BattleTechResourceType.WeaponDef;
			case ComponentType.AmmunitionBox:
				return BattleTechResourceType.AmmunitionBoxDef;
			case ComponentType.HeatSink:
				return BattleTechResourceType.HeatSinkDef;
			case ComponentType.JumpJet:
				return BattleTechResourceType.JumpJetDef;
			case ComponentType.Upgrade:
				return BattleTechResourceType.UpgradeDef;
			case ComponentType.Special:
			default:
				throw new NotImplementedException("GetResourceType has not been implemented for " + this.ComponentDefType);
			}
		}

		public bool DependenciesLoaded(uint loadWeight)
		{
			DataManager.ILoadDependencies defDependencies = this.Def;
			// A null Def counts as loaded, so the result then rests only on the resource existing;
			// for example, a null Def with the ID present in the manager gives true.
			bool defLoaded = defDependencies == null || defDependencies.DependenciesLoaded(loadWeight);
			// With no DataManager the && stops before GetResourceType is called, so the method
			// returns false instead of throwing for Special.
			bool resourceExists = this.dataManager != null && this.dataManager.Exists(this.GetResourceType(), this.componentDefID);
			return resourceExists && defLoaded;
		}

		public void GatherDependencies(DataManager dataManager, DataManager.DependencyLoadRequest dependencyLoad, uint activeRequestWeight)
		{
			this.dataManager = dataManager;
			dependencyLoad.RequestResource(this.GetResourceType(), this.componentDefID);
			// Makes the lookup run after the requested resource arrives, which is how Def gets
			// filled for refs built without a manager.
			dependencyLoad.RegisterLoadCompleteCallback(new Action(this.RefreshComponentDef));
		}

		/// <summary>
		/// Counts the same six values Save writes, in the same order: type name, ID, UID, one int
		/// for HardpointSlot, damage level name and one bool for IsFixed; prefabName and
		/// hasPrefabName are not counted.
		/// </summary>
		public virtual int Size()
		{
			return ZENVORIA.Util.Serialization.StorageSpaceString(this.ComponentDefType.ToString()) + ZENVORIA.Util.Serialization.StorageSpaceString(this.ComponentDefID) + ZENVORIA.Util.Serialization.StorageSpaceString(this.SimGameUID) + ZENVORIA.Util.Serialization.STORAGE_SPACE_INT + ZENVORIA.Util.Serialization.StorageSpaceString(this.DamageLevel.ToString()) + ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL;
		}

		public virtual bool ShouldSave()
		{
			return true;
		}

		public virtual void Save(SerializationStream stream)
		{
			stream.PutString(this.ComponentDefType.ToString());
			stream.PutString(this.ComponentDefID);
			stream.PutString(this.SimGameUID);
			stream.PutInt(this.HardpointSlot);
			stream.PutString(this.DamageLevel.ToString());
			stream.PutBool(this.IsFixed);
		}

		public virtual void Load(SerializationStream stream)
		{
			// The type is read before the ID because the ComponentDefID setter looks Def up by
			// type; Enum.Parse throws if the stored name is not a ComponentType member.
			this.ComponentDefType = (ComponentType)Enum.Parse(typeof(ComponentType), stream.GetString());
			this.ComponentDefID = stream.GetString();
			this.SimGameUID = stream.GetString();
			this.HardpointSlot = stream.GetInt();
			this.DamageLevel = (ComponentDamageLevel)Enum.Parse(typeof(ComponentDamageLevel), stream.GetString());
			this.IsFixed = stream.GetBool();
		}

		public virtual void LoadComplete()
		{
		}

		[SerializableMember(SerializationTarget.SaveGame)]
		public string GUID { get; protected set; }

		public void SetGuid(string newGuid)
		{
			this.GUID = newGuid;
		}

		public virtual void Hydrate()
		{
		}

		public virtual void Dehydrate()
		{
		}
	}
}
