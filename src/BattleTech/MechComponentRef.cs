/*
 * Extends the base component reference with the chassis location it is mounted in, and handles
 * that location after the base fields when saving, loading and sizing. Two static helpers pick a
 * UI color and a type icon for a reference. They read the resolved Def and otherwise fall back to
 * shared equipment styling from the UIManager singleton.
 */
using System;
using UnityEngine;
using ZENVORIA;
using BattleTech.Data;
using ZENVORIA.Util;
using BattleTech.Serialization;
using BattleTech.UI;

namespace BattleTech
{
	[SerializableContract("MechComponentRef")]
	public class MechComponentRef : BaseComponentRef
	{
		[SerializableMember(SerializationTarget.SaveGame)]
		public ChassisLocations MountedLocation { get; private set; }

		public MechComponentRef()
		{
		}

		/// <summary>
		/// The base constructor copies the shared state and runs the Def lookup before the mounted
		/// location is copied here.
		/// </summary>
		public MechComponentRef(MechComponentRef other, string simGameUID = null) : base(other, simGameUID)
		{
			this.MountedLocation = other.MountedLocation;
		}

		public MechComponentRef(string ID, string simGameUID, ComponentType type, ChassisLocations loc, int HardpointSlot = -1, ComponentDamageLevel DamageLevel = ComponentDamageLevel.Functional, bool isFixed = false) : base(ID, simGameUID, type, HardpointSlot, DamageLevel, isFixed)
		{
			this.MountedLocation = loc;
		}

		public void SetData(ChassisLocations loc, int HardpointSlot, ComponentDamageLevel DamageLevel, bool isFixed)
		{
			base.SetData(HardpointSlot, DamageLevel, isFixed);
			this.MountedLocation = loc;
		}

		/// <summary>
		/// Null input gives white. Before Ammo is read, an ammunition box refreshes its ammo
		/// against the ref's DataManager. The branch is chosen by ComponentDefType: weapons take
		/// their category color, boxes take their ammo category color or the equipment color when
		/// Ammo is null, and every other type gets the equipment color.
		/// </summary>
		public static UIColor GetUIColor(MechComponentRef componentRef)
		{
			UIColor result = UIColor.White;
			if (componentRef == null)
			{
				return result;
			}
			WeaponDef weaponDef = componentRef.Def as WeaponDef;
			AmmunitionBoxDef ammunitionBoxDef = componentRef.Def as AmmunitionBoxDef;
			if (ammunitionBoxDef != null)
			{
				ammunitionBoxDef.refreshAmmo(componentRef.DataManager);
			}
			if (componentRef.ComponentDefType == ComponentType.Weapon)
			{
				result = weaponDef.WeaponCategoryValue.GetUIColor();
			}
			else if (componentRef.ComponentDefType == ComponentType.AmmunitionBox)
			{
				AmmunitionDef ammo = ammunitionBoxDef.Ammo;
				if (ammo != null)
				{
					result = ammo.AmmoCategoryValue.GetUIColor();
				}
				else
				{
					result = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.Equipment.UIColor;
				}
			}
			else
			{
				result = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.Equipment.UIColor;
			}
			return result;
		}

		/// <summary>
		/// Uses the same refresh and branching as GetUIColor and returns null for null input. Jump
		/// jets get their own icon, while heat sinks, boxes without ammo and all other types share
		/// the general equipment icon.
		/// </summary>
		public static SVGImporter.SVGAsset GetComponentTypeIconAsset(MechComponentRef componentRef)
		{
			SVGImporter.SVGAsset result = null;
			if (componentRef == null)
			{
				return result;
			}
			WeaponDef weaponDef = componentRef.Def as WeaponDef;
			AmmunitionBoxDef ammunitionBoxDef = componentRef.Def as AmmunitionBoxDef;
			if (ammunitionBoxDef != null)
			{
				ammunitionBoxDef.refreshAmmo(componentRef.DataManager);
			}
			if (componentRef.ComponentDefType == ComponentType.Weapon)
			{
				result = weaponDef.WeaponCategoryValue.GetIcon();
			}
			else if (componentRef.ComponentDefType == ComponentType.AmmunitionBox)
			{
				AmmunitionDef ammo = ammunitionBoxDef.Ammo;
				if (ammo != null)
				{
					result = ammo.AmmoCategoryValue.GetIcon();
				}
				else
				{
					result = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.GeneralEquipIcon;
				}
			}
			else if (componentRef.ComponentDefType == ComponentType.JumpJet)
			{
				result = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.JumpjetEquipIcon;
			}
			else if (componentRef.ComponentDefType == ComponentType.HeatSink)
			{
				result = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.GeneralEquipIcon;
			}
			else
			{
				result = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.GeneralEquipIcon;
			}
			return result;
		}

		public override int Size()
		{
			return base.Size() + ZENVORIA.Util.Serialization.StorageSpaceString(this.MountedLocation.ToString());
		}

		public override bool ShouldSave()
		{
			return base.ShouldSave();
		}

		public override void Save(SerializationStream stream)
		{
			base.Save(stream);
			// Written after the base fields, so Load must read it last and Size adds its cost on
			// top of base.Size.
			stream.PutString(this.MountedLocation.ToString());
		}

		public override void Load(SerializationStream stream)
		{
			base.Load(stream);
			this.MountedLocation = (ChassisLocations)Enum.Parse(typeof(ChassisLocations), stream.GetString());
		}

		public override void LoadComplete()
		{
			base.LoadComplete();
		}
	}
}
